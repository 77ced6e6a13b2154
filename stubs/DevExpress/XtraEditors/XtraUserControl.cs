// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the skinned user control and split container.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    public class SplitContainerControl : SplitContainer
    {
    }
}
