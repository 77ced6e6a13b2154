/*
 * Turns each SourceInfoTypes value into the name its name localizer gives and the icon of its kind of
 * source, Icons.Connection or Icons.Snapshot.
 */
namespace Quest.Schema.Common.UI.SourceInfo.Localization
{
    using System;
    using System.Windows.Forms;
    using Quest.Common.Forms.Localization;
    using Quest.Schema.Common.Interfaces.Sources;
    using Quest.Shared.Localization;

    /// <summary>
    /// Provides localization of <see cref="SourceInfoTypes"/> to a name and an icon. Icon indexes count from
    /// where the icons were last appended.
    /// </summary>
    public sealed class SourceInfoTypeLocalizer : ILocalizerWithNameAndIcon<SourceInfoTypes>
    {
        private readonly ILocalizer<SourceInfoTypes, string> m_nameLocalizer;
        private int m_offset;

        public SourceInfoTypeLocalizer(ILocalizer<SourceInfoTypes, string> nameLocalizer)
        {
            if (ReferenceEquals(nameLocalizer, null))
                throw new ArgumentNullException("nameLocalizer");
            m_nameLocalizer = nameLocalizer;
        }

        public bool CloneSupported
        {
            get { return true; }
        }

        public ILocalizerWithNameAndIcon<SourceInfoTypes> Clone()
        {
            return new SourceInfoTypeLocalizer(m_nameLocalizer);
        }

        public NameAndIconPair Localize(SourceInfoTypes value)
        {
            return new NameAndIconPair(m_nameLocalizer.Localize(value), value == SourceInfoTypes.Snapshot ? m_offset + 1 : m_offset);
        }

        public void FillAppend(ImageList list)
        {
            m_offset = list.Images.Count;
            list.Images.Add(Icons.Connection);
            list.Images.Add(Icons.Snapshot);
        }
    }
}
