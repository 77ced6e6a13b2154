// Stand-in for DevExpress.XtraGrid (DevExpress WinForms): the grid control, its views and columns.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control
    {
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView
    {
    }
}
