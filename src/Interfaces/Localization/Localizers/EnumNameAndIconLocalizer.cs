using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.UI.Properties;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers
{
    /// <summary>
    /// Localizes the values of an enum to a name, from a name localizer, and an icon, read from the library's
    /// resources under the prefix and the value's name. Icon indexes count from where the icons were last appended.
    /// </summary>
    public abstract class EnumNameAndIconLocalizer<T> : ILocalizerWithNameAndIcon<T>
        where T : struct
    {
        private readonly ILocalizer<T, string> m_nameLocalizer;
        private readonly string m_resourcePrefix;
        private readonly T[] m_values;
        private int m_offset;

        protected EnumNameAndIconLocalizer(ILocalizer<T, string> nameLocalizer, string resourcePrefix)
        {
            if (ReferenceEquals(nameLocalizer, null))
                throw new ArgumentNullException("nameLocalizer");
            m_nameLocalizer = nameLocalizer;
            m_resourcePrefix = resourcePrefix;
            m_values = (T[])Enum.GetValues(typeof(T));
        }

        protected ILocalizer<T, string> NameLocalizer
        {
            get { return m_nameLocalizer; }
        }

        public bool CloneSupported
        {
            get { return true; }
        }

        public abstract ILocalizerWithNameAndIcon<T> Clone();

        public NameAndIconPair Localize(T value)
        {
            int index = Array.IndexOf(m_values, value);
            return new NameAndIconPair(m_nameLocalizer.Localize(value), index < 0 ? -1 : m_offset + index);
        }

        public void FillAppend(ImageList list)
        {
            m_offset = list.Images.Count;
            foreach (T value in m_values)
                list.Images.Add((Image)Resources.ResourceManager.GetObject(m_resourcePrefix + value, Resources.Culture));
        }
    }
}
