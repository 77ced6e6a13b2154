// Stand-in for Quest.Common.Forms.DE.SplitPanel and Quest.Common.Forms.Layouts (the maker's forms
// library): a split container that keeps its layout settings.
using DevExpress.XtraEditors;
using Quest.Common.Forms.Layouts;

namespace Quest.Common.Forms.Layouts
{
    public enum SaveModes
    {
        None,
        ToFile,
        Context,
        DoNotSave,
        SaveLayout,
        ApiOnly
    }
}

namespace Quest.Common.Forms.DE.SplitPanel
{
    public class SplitContainerAdv : SplitContainerControl
    {
        DevExpress.LookAndFeel.UserLookAndFeel m_lookAndFeel;

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel
        {
            get { return m_lookAndFeel ?? (m_lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this)); }
        }

        public bool Panel1Hidden
        {
            get { return Panel1Collapsed; }
            set { Panel1Collapsed = value; }
        }

        public bool Panel2Hidden
        {
            get { return Panel2Collapsed; }
            set { Panel2Collapsed = value; }
        }

        /// <summary>
        /// The share of the first panel in the container's size.
        /// </summary>
        public float Ratio { get; set; }

        public SaveModes SaveLayoutMode { get; set; }

        public int SaveLayoutVersion { get; set; }
    }
}
