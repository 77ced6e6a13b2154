// Stand-in for DevExpress.XtraTab and DevExpress.XtraTabbedMdi (DevExpress WinForms): tab controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public XtraTabPage SelectedTabPage
        {
            get { return (XtraTabPage)SelectedTab; }
            set { SelectedTab = value; }
        }
    }

    public class XtraTabPage : TabPage
    {
    }
}

namespace DevExpress.XtraTabbedMdi
{
    /// <summary>
    /// Empty in this stub; the DevExpress manager shows an MDI parent's child forms as tabs.
    /// </summary>
    public class XtraTabbedMdiManager : Component
    {
    }
}
