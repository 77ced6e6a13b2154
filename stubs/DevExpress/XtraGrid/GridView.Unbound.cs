// Stand-in for DevExpress.XtraGrid.Views.Grid and .Views.Base (DevExpress WinForms): the values of unbound
// columns, which the view asks of its handler, and the appearance of a column's cells and header, which a
// handler may change for one cell as it is drawn.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, bool isGetData)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Row = row;
            IsGetData = isGetData;
        }

        public GridColumn Column { get; private set; }

        public int ListSourceRowIndex { get; private set; }

        public object Row { get; private set; }

        public bool IsGetData { get; private set; }

        public bool IsSetData
        {
            get { return !IsGetData; }
        }

        public object Value { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>
        /// Asks the value of a cell of an unbound column, one whose field name names no property of the row.
        /// </summary>
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        /// <summary>
        /// Raised as a data cell is drawn, with the column's cell appearance, which the handler may change.
        /// </summary>
        public event RowCellCustomDrawEventHandler CustomDrawCell;

        /// <summary>
        /// The value of the row's property the column's field name names; for an unbound column without such a
        /// property, the value the CustomUnboundColumnData handler gives.
        /// </summary>
        object GetCellValue(object row, GridColumn column)
        {
            if (row == null || column.UnboundType == UnboundColumnType.Bound || CustomUnboundColumnData == null
                || TypeDescriptor.GetProperties(row)[column.FieldName ?? string.Empty] != null)
            {
                return GetValue(row, column.FieldName);
            }
            var data = GridControl.DataSource as System.Collections.IList;
            var args = new CustomColumnDataEventArgs(column, data == null ? -1 : data.IndexOf(row), row, true);
            CustomUnboundColumnData(this, args);
            return args.Value;
        }

        /// <summary>
        /// The back colour of the column's cell appearance (its second colour where the first is empty), as the
        /// CustomDrawCell handler leaves it.
        /// </summary>
        void ApplyCellAppearance(DataGridViewCellFormattingEventArgs e, GridColumn column, int rowHandle)
        {
            if (rowHandle < 0)
            {
                return;
            }
            var back = column.AppearanceCell.BackColor.IsEmpty ? column.AppearanceCell.BackColor2 : column.AppearanceCell.BackColor;
            var appearance = new AppearanceObject();
            if (!back.IsEmpty)
            {
                appearance.BackColor = back;
            }
            CustomDrawCell?.Invoke(this, new RowCellCustomDrawEventArgs(rowHandle, column, appearance));
            if (!appearance.BackColor.IsEmpty)
            {
                e.CellStyle.BackColor = appearance.BackColor;
            }
        }

        /// <summary>
        /// Draws the header in the font of the column's header appearance, where it has one.
        /// </summary>
        static void ApplyHeaderAppearance(DataGridViewCellPaintingEventArgs e, GridColumn column)
        {
            if (column.AppearanceHeader.Options.UseFont)
            {
                e.CellStyle.Font = column.AppearanceHeader.Font;
            }
        }
    }
}
