// Stand-in for DevExpress.XtraGrid (DevExpress WinForms): group summary items, the column group interval and
// the grid's embedded navigator.
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.Data
{
    public enum SummaryItemType
    {
        None,
        Count
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval
    {
        Default,
        Value
    }

    public class GridSummaryItem
    {
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }

        public SummaryItemType SummaryType { get; private set; }

        public string FieldName { get; private set; }

        /// <summary>
        /// The format of the summary's text; {0} is the value.
        /// </summary>
        public string DisplayFormat { get; private set; }
    }

    /// <summary>
    /// A summary shown in each group row.
    /// </summary>
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
        }
    }

    public class GridControlNavigator
    {
        public string Name { get; set; }
    }
}
