using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.UI.Properties;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.MappingRowStatus
{
    /// <summary>
    /// Localizes whether a mapping row is required to the name and icon of its status, Required or Optional.
    /// Icon indexes count from where the icons were last appended.
    /// </summary>
    public sealed class MappingRowStatusLocalizer : ILocalizerWithNameAndIcon<bool>
    {
        private int m_offset;

        public bool CloneSupported
        {
            get { return true; }
        }

        public ILocalizerWithNameAndIcon<bool> Clone()
        {
            return new MappingRowStatusLocalizer();
        }

        public NameAndIconPair Localize(bool required)
        {
            return required ? new NameAndIconPair("Required", m_offset) : new NameAndIconPair("Optional", m_offset + 1);
        }

        public void FillAppend(ImageList list)
        {
            m_offset = list.Images.Count;
            list.Images.Add((Image)Resources.ResourceManager.GetObject("MappingRowStatus_Required", Resources.Culture));
            list.Images.Add((Image)Resources.ResourceManager.GetObject("MappingRowStatus_Optional", Resources.Culture));
        }
    }
}
