// Stand-in for Quest.Common.Forms.DE (the maker's forms library): the grid control with its grid view, and
// the grid helpers.
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Common.Forms.DE
{
    public class DEGridControl : GridControl
    {
        public GridView GridView { get; set; }

        public PopupMenu PopupMenu { get; set; }

        public bool DisableGroupColumn { get; set; }
    }

    public static class DEGridHelper
    {
        /// <summary>
        /// A filter that lets through the rows whose value of the column is one of the values.
        /// </summary>
        public static CriteriaOperator CreateFilter(this GridColumn column, IEnumerable<int> values)
        {
            return new InOperator(column.FieldName, values);
        }
    }
}
