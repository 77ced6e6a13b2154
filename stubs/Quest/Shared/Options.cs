// Stand-in for Quest.Shared.Options (the maker's shared library): options sets, their worker, which loads
// a set from an XML file and saves it back (or hands out a named child set of another worker's set), and
// the controller a control edits a worker's set through.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quest.Shared.Options.Base;

namespace Quest.Shared.Options.Base
{
    /// <summary>
    /// A named, cloneable options set; a new set starts from its defaults. It may hold named child sets.
    /// </summary>
    [Serializable]
    public abstract class BaseOptions : ICloneable
    {
        readonly Dictionary<string, BaseOptions> m_childOptions = new Dictionary<string, BaseOptions>();

        protected BaseOptions()
        {
            RestoreDefaultOptions();
        }

        /// <summary>
        /// Copies the original's child sets.
        /// </summary>
        protected BaseOptions(BaseOptions original)
        {
            foreach (var pair in original.m_childOptions)
            {
                m_childOptions.Add(pair.Key, (BaseOptions)pair.Value.Clone());
            }
        }

        [XmlIgnore]
        public abstract string Name { get; }

        /// <summary>
        /// The child sets by name.
        /// </summary>
        [XmlIgnore]
        public IDictionary<string, BaseOptions> ChildOptions
        {
            get { return m_childOptions; }
        }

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

        /// <summary>
        /// Sets an option; a null value takes the option's default.
        /// </summary>
        protected void ChangeOption<T>(string name, ref T field, T value, bool force, T defaultValue)
        {
            field = value == null ? defaultValue : value;
        }

        /// <summary>
        /// Sets the named child set; a null one takes away the child.
        /// </summary>
        protected void ChangeChildOptions<T>(string name, T value, bool force) where T : BaseOptions
        {
            if (value == null)
            {
                m_childOptions.Remove(name);
            }
            else
            {
                m_childOptions[name] = value;
            }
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
    /// Gives a named child set of a worker's options, and saves through that worker.
    /// </summary>
    public sealed class OptionsSubscriber
    {
        readonly Func<BaseOptions> m_getParent;
        readonly Action m_save;

        internal OptionsSubscriber(string name, Func<BaseOptions> getParent, Action save)
        {
            Name = name;
            m_getParent = getParent;
            m_save = save;
        }

        public string Name { get; private set; }

        public BaseOptions Options
        {
            get
            {
                BaseOptions options;
                return m_getParent().ChildOptions.TryGetValue(Name, out options) ? options : null;
            }
        }

        public void Save()
        {
            m_save();
        }
    }

    /// <summary>
    /// Holds the options set of one type: loaded from a file (and saved back there), set directly, or
    /// taken from a subscriber to another worker's set.
    /// </summary>
    public class OptionsWorker<T> where T : BaseOptions
    {
        static readonly OptionsWorker<T> s_instance = new OptionsWorker<T>();

        T m_options;
        string m_fileName;
        OptionsSubscriber m_subscriber;

        public static OptionsWorker<T> Instance
        {
            get { return s_instance; }
        }

        public static T OptionsInst
        {
            get { return s_instance.Options; }
        }

        public OptionsWorkerStatus Status
        {
            get { return IsInitialized ? OptionsWorkerStatus.Loaded : OptionsWorkerStatus.NotLoaded; }
        }

        public bool IsInitialized
        {
            get { return m_options != null || m_subscriber != null; }
        }

        public T Options
        {
            get { return m_subscriber != null ? (T)m_subscriber.Options : m_options; }
            set { m_options = value; }
        }

        public OptionsSubscriber Subscriber
        {
            get { return m_subscriber; }
            set { m_subscriber = value; }
        }

        public void SetFromStrongOptions(T options)
        {
            m_options = options;
        }

        /// <summary>
        /// Loads the set from the XML file, or takes a new one with its defaults when there is no file;
        /// <see cref="Save"/> writes it there.
        /// </summary>
        public void Load(string fileName, Func<T> create)
        {
            m_fileName = fileName;
            m_options = null;
            if (File.Exists(fileName))
            {
                try
                {
                    using (var stream = File.OpenRead(fileName))
                    {
                        m_options = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    }
                }
                catch (InvalidOperationException)
                {
                    m_options = null;
                }
            }
            if (m_options == null)
            {
                m_options = create();
            }
        }

        /// <summary>
        /// Writes the set to the file it was loaded from, or saves through the subscriber.
        /// </summary>
        public void Save()
        {
            if (m_subscriber != null)
            {
                m_subscriber.Save();
                return;
            }
            if (m_fileName == null || m_options == null)
            {
                return;
            }
            var folder = Path.GetDirectoryName(m_fileName);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            using (var stream = File.Create(m_fileName))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, m_options);
            }
        }

        /// <summary>
        /// A subscriber to the named child set of this worker's options.
        /// </summary>
        public OptionsSubscriber GetOptionsSubscriber(string name)
        {
            return new OptionsSubscriber(name, () => Options, Save);
        }
    }

    public interface IOptionsWorkerController<T> where T : BaseOptions
    {
        T Options { get; }

        /// <summary>
        /// While set, nothing is saved.
        /// </summary>
        bool IgnoreRaiseSave { get; set; }

        bool CanSave { get; }

        void Save();
    }

    /// <summary>
    /// Edits the options of a worker (<typeparamref name="TS"/>) as <typeparamref name="T"/> and saves them
    /// through it.
    /// </summary>
    public class OptionsWorkerController<T, TS> : IOptionsWorkerController<T> where T : BaseOptions where TS : BaseOptions
    {
        readonly OptionsWorker<TS> m_worker;

        public OptionsWorkerController(OptionsWorker<TS> worker)
        {
            m_worker = worker;
        }

        public T Options
        {
            get { return (T)(BaseOptions)m_worker.Options; }
        }

        public bool IgnoreRaiseSave { get; set; }

        public bool CanSave
        {
            get { return !IgnoreRaiseSave && m_worker.Options != null; }
        }

        public void Save()
        {
            if (CanSave)
            {
                m_worker.Save();
            }
        }
    }
}
