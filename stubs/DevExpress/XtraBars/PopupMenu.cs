// Stand-in for DevExpress.XtraBars (DevExpress WinForms): the popup menu, here only as the type a grid refers to.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component
    {
    }
}
