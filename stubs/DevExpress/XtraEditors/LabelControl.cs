// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the label.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
    }
}
