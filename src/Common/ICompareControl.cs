/*
 * Contract for a side-by-side comparison control that exposes its left and right panes, each with
 * a header.
 */
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.Common
{
    public interface ICompareControl
    {
        IControlWithHeader LeftControl { get; }
        IControlWithHeader RightControl { get; }
    }
}
