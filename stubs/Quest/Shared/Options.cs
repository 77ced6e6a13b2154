// Stand-in for Quest.Shared.Options (the maker's shared library): options sets and their loaded instance.
using System;
using Quest.Shared.Options.Base;

namespace Quest.Shared.Options.Base
{
    /// <summary>
    /// A named, cloneable options set; a new set starts from its defaults.
    /// </summary>
    [Serializable]
    public abstract class BaseOptions : ICloneable
    {
        protected BaseOptions()
        {
            RestoreDefaultOptions();
        }

        protected BaseOptions(BaseOptions original)
        {
        }

        public abstract string Name { get; }

        public abstract object Clone();

        public virtual void RestoreDefaultOptions()
        {
        }

        /// <summary>
        /// Sets an option; a null value takes the option's default.
        /// </summary>
        protected void ChangeOption<T>(string name, ref T field, T value, T defaultValue = default(T))
        {
            field = value == null ? defaultValue : value;
        }
    }
}

namespace Quest.Shared.Options
{
    public enum OptionsWorkerStatus
    {
        NotLoaded,
        Loaded
    }

    /// <summary>
    /// Holds the loaded options set of one type.
    /// </summary>
    public class OptionsWorker<T> where T : BaseOptions
    {
        static readonly OptionsWorker<T> s_instance = new OptionsWorker<T>();

        T m_options;

        public static OptionsWorker<T> Instance
        {
            get { return s_instance; }
        }

        public static T OptionsInst
        {
            get { return s_instance.m_options; }
        }

        /// <summary>
        /// The loaded options set; null before one is set
        /// </summary>
        internal T Options
        {
            get { return m_options; }
        }

        public OptionsWorkerStatus Status
        {
            get { return m_options == null ? OptionsWorkerStatus.NotLoaded : OptionsWorkerStatus.Loaded; }
        }

        public void SetFromStrongOptions(T options)
        {
            m_options = options;
        }
    }
}
