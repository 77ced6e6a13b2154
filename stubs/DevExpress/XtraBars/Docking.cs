// Stand-in for DevExpress.XtraBars.Docking (DevExpress WinForms): dock panels and their manager.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component
    {
        public ContainerControl Form { get; set; }
    }

    public class DockPanel : Panel
    {
        public DockManager DockManager { get; set; }
    }
}
