// Stand-in for Quest.Common.Forms.DE (the maker's forms library): the grid control with its grid view and
// popup menu, and the grid helpers.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Common.Forms.DE
{
    public class DEGridControl : GridControl
    {
        GridView m_gridView;

        /// <summary>
        /// The grid's view; a right click on its rows shows the popup menu.
        /// </summary>
        public GridView GridView
        {
            get { return m_gridView; }
            set
            {
                if (m_gridView != null)
                {
                    m_gridView.MouseUp -= gridView_MouseUp;
                }
                m_gridView = value;
                if (m_gridView != null)
                {
                    m_gridView.MouseUp += gridView_MouseUp;
                }
            }
        }

        public PopupMenu PopupMenu { get; set; }

        void gridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && PopupMenu != null)
            {
                PopupMenu.ShowPopup(Control.MousePosition);
            }
        }

        public bool DisableGroupColumn { get; set; }
    }

    public static class DEGridHelper
    {
        /// <summary>
        /// The handles of the data rows the view shows, in their order, those in closed groups too.
        /// </summary>
        public static IEnumerable<int> GetDataHandles(this GridView view)
        {
            return Enumerable.Range(0, view.RowCount);
        }

        /// <summary>
        /// The handles of the data rows among the rows, a group row standing for its data rows.
        /// </summary>
        public static IEnumerable<int> GetDataHandles(this GridView view, int[] rowHandles)
        {
            return rowHandles.SelectMany(handle => handle >= 0 ? new[] { handle }
                : Enumerable.Range(0, view.GetChildRowCount(handle)).Select(i => view.GetChildRowHandle(handle, i))).Distinct();
        }

        /// <summary>
        /// A filter that lets through the rows whose value of the column is one of the values.
        /// </summary>
        public static CriteriaOperator CreateFilter(this GridColumn column, IEnumerable<int> values)
        {
            return new InOperator(column.FieldName, values);
        }
    }
}
