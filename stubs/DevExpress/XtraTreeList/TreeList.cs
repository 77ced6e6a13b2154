// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms): the tree list and its nodes.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class TreeList : Control
    {
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
    }
}
