// Stand-in for DevExpress.XtraGrid.Views (DevExpress WinForms): the grid view, which filters and sorts the
// rows of its grid control's data source, shows them in the control's table and keeps the focused row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode
    {
        Default,
        ShowAlways,
        Never
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }

        public int FocusedRowHandle { get; private set; }
    }

    public abstract class BaseView : Component
    {
        int m_updateCount;

        public string Name { get; set; }

        public GridControl GridControl { get; set; }

        protected bool IsUpdateLocked
        {
            get { return m_updateCount > 0; }
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Reads the rows again from the grid control's data source.
        /// </summary>
        public abstract void RefreshData();
    }

    /// <summary>
    /// A view of rows and columns.
    /// </summary>
    public abstract class ColumnView : BaseView
    {
        public abstract object GetRow(int rowHandle);

        public abstract int[] GetSelectedRows();

        /// <summary>
        /// Closes the cell editor open.
        /// </summary>
        public abstract void CloseEditor();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsCustomization
    {
        public GridOptionsCustomization()
        {
            AllowColumnMoving = AllowFilter = AllowGroup = true;
        }

        public bool AllowColumnMoving { get; set; }

        public bool AllowFilter { get; set; }

        public bool AllowGroup { get; set; }

        /// <summary>
        /// AllowQuickHideColumns starts false in this stub, while DevExpress turns it on by
        /// default.
        /// </summary>
        public bool AllowQuickHideColumns { get; set; }
    }

    public class GridOptionsFilter
    {
        /// <summary>
        /// All three filter options start false in this stub; DevExpress turns the MRU filter lists
        /// and the filter editor on by default.
        /// </summary>
        public bool AllowColumnMRUFilterList { get; set; }

        public bool AllowFilterEditor { get; set; }

        public bool AllowMRUFilterList { get; set; }
    }

    public class GridOptionsMenu
    {
        /// <summary>
        /// All three menus start disabled in this stub; DevExpress enables the column, footer and
        /// group panel menus by default.
        /// </summary>
        public bool EnableColumnMenu { get; set; }

        public bool EnableFooterMenu { get; set; }

        public bool EnableGroupPanelMenu { get; set; }
    }

    public class GridOptionsView
    {
        public GridOptionsView()
        {
            ShowColumnHeaders = ShowIndicator = ShowGroupPanel = ShowDetailButtons = true;
        }

        public bool ShowColumnHeaders { get; set; }

        public bool ShowIndicator { get; set; }

        public bool ShowGroupPanel { get; set; }

        public bool RowAutoHeight { get; set; }

        public bool ShowDetailButtons { get; set; }

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public GridAnimationType AnimationType { get; set; }

        public DefaultBoolean ShowHorizontalLines { get; set; }

        public DefaultBoolean ShowPreviewRowLines { get; set; }

        public DefaultBoolean ShowVerticalLines { get; set; }
    }

    public partial class GridView : ColumnView, ISupportInitialize
    {
        const int InvalidRowHandle = GridControl.InvalidRowHandle;

        readonly GridColumnCollection m_columns;
        readonly ItemCollection<GridColumnSortInfo> m_sortInfo = new ItemCollection<GridColumnSortInfo>();
        List<object> m_rows = new List<object>();
        DataGridView m_table;
        bool m_filling;
        int m_focusedRowHandle = InvalidRowHandle;
        object m_focusedRow;

        public GridView()
        {
            m_columns = new GridColumnCollection(this);
            OptionsCustomization = new GridOptionsCustomization();
            OptionsFilter = new GridOptionsFilter();
            OptionsMenu = new GridOptionsMenu();
            OptionsView = new GridOptionsView();
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public GridColumnCollection Columns
        {
            get { return m_columns; }
        }

        public ItemCollection<GridColumnSortInfo> SortInfo
        {
            get { return m_sortInfo; }
        }

        public GridOptionsCustomization OptionsCustomization { get; private set; }

        public GridOptionsFilter OptionsFilter { get; private set; }

        public GridOptionsMenu OptionsMenu { get; private set; }

        public GridOptionsView OptionsView { get; private set; }

        /// <summary>
        /// The number of rows that pass the filters.
        /// </summary>
        public int RowCount
        {
            get { return m_rows.Count; }
        }

        public override object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < m_rows.Count ? m_rows[rowHandle] : null;
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        public override void RefreshData()
        {
            if (IsUpdateLocked || GridControl == null)
            {
                return;
            }
            var data = GridControl.DataSource as IEnumerable;
            var rows = data == null ? Enumerable.Empty<object>() : data.Cast<object>().Where(Fits);
            IOrderedEnumerable<object> sorted = null;
            foreach (var info in m_sortInfo.Where(i => i.SortOrder != ColumnSortOrder.None))
            {
                var column = info.Column;
                Func<object, object> key = row => column.SortMode == ColumnSortMode.DisplayText ? GetDisplayText(row, column) : GetValue(row, column.FieldName);
                var descending = info.SortOrder == ColumnSortOrder.Descending;
                sorted = sorted == null
                    ? (descending ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default))
                    : (descending ? sorted.ThenByDescending(key, Comparer<object>.Default) : sorted.ThenBy(key, Comparer<object>.Default));
            }
            var selection = GetSelectedRows().Select(GetRow).ToList();
            m_rows = (sorted ?? rows).ToList();
            FillTable(selection, OptionsBehavior.AutoExpandAllGroups);
        }

        bool Fits(object row)
        {
            return m_columns.All(c => c.FilterInfo == null || c.FilterInfo.FilterCriteria.Fit(name => GetValue(row, name))) && FitsFindText(row);
        }

        /// <summary>
        /// The value of the row's property of the name; null where the row has no such property.
        /// </summary>
        internal static object GetValue(object row, string fieldName)
        {
            var property = row == null || string.IsNullOrEmpty(fieldName) ? null : TypeDescriptor.GetProperties(row)[fieldName];
            return property == null ? null : property.GetValue(row);
        }

        string GetDisplayText(object row, GridColumn column)
        {
            return GetDisplayText(row, column, column.ColumnEdit);
        }

        string GetDisplayText(object row, GridColumn column, RepositoryItem editor)
        {
            var value = GetCellValue(row, column);
            var combo = editor as RepositoryItemImageComboBox;
            if (combo == null)
            {
                return Convert.ToString(value);
            }
            return combo.GetDisplayText(value);
        }

        /// <summary>
        /// Shows the rows in the table, the groups built expanded where expand says so; the focused row stays, shown
        /// by its group row while a closed group hides it.
        /// </summary>
        void FillTable(List<object> selection, bool expand)
        {
            if (m_table == null)
            {
                m_table = GridControl.Table;
                m_table.CellValueNeeded += table_CellValueNeeded;
                m_table.CellPainting += table_CellPainting;
                m_table.CellFormatting += table_CellFormatting;
                m_table.CurrentCellChanged += table_CurrentCellChanged;
                AttachTable();
            }
            m_filling = true;
            m_table.Columns.Clear();
            var groupColumns = GroupColumns;
            foreach (var column in m_columns.Where(c => c.Visible && !groupColumns.Contains(c)).OrderBy(c => c.VisibleIndex))
            {
                m_table.Columns.Add(column.CreateTableColumn());
            }
            m_table.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            m_table.RowHeadersVisible = OptionsView.ShowIndicator;
            m_table.CellBorderStyle = OptionsView.ShowVerticalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.SingleHorizontal : DataGridViewCellBorderStyle.Single;
            m_table.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            m_table.MultiSelect = OptionsSelection.MultiSelect;
            if (m_table.ColumnCount > 0)
            {
                m_table.RowCount = BuildDisplayRows(expand);
            }
            m_table.Invalidate();

            var handle = m_rows.IndexOf(m_focusedRow);
            if (m_focusedRow == null && GetChildRowCount(m_focusedRowHandle) > 0)
            {
                handle = m_focusedRowHandle;
            }
            else if (handle < 0)
            {
                handle = m_rows.Count == 0 ? InvalidRowHandle : Math.Max(0, Math.Min(m_focusedRowHandle, m_rows.Count - 1));
            }
            for (var group = GetParentRowHandle(handle); DisplayIndexOf(handle) < 0 && group != InvalidRowHandle; group = GetParentRowHandle(group))
            {
                handle = group;
            }
            // Mono's table, scrolling to a row below its first while it has no room for one, runs past its rows.
            if (DisplayIndexOf(handle) >= 0 && m_table.ColumnCount > 0 && (DisplayIndexOf(handle) == 0 || m_table.DisplayedRowCount(false) > 0))
            {
                m_table.CurrentCell = m_table[0, DisplayIndexOf(handle)];
            }
            SelectRows(selection);
            m_filling = false;
            SetFocusedRow(handle);
        }

        void SetFocusedRow(int handle)
        {
            var row = GetRow(handle);
            if (handle == m_focusedRowHandle && ReferenceEquals(row, m_focusedRow))
            {
                return;
            }
            var previous = m_focusedRowHandle;
            m_focusedRowHandle = handle;
            m_focusedRow = row;
            var handler = FocusedRowChanged;
            if (handler != null)
            {
                handler(this, new FocusedRowChangedEventArgs(previous, handle));
            }
        }

        void table_CurrentCellChanged(object sender, EventArgs e)
        {
            if (!m_filling)
            {
                SetFocusedRow(m_table.CurrentCell == null ? InvalidRowHandle : RowHandleAt(m_table.CurrentCell.RowIndex));
            }
        }

        void table_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (RowHandleAt(e.RowIndex) >= 0)
            {
                var column = (GridColumn)m_table.Columns[e.ColumnIndex].Tag;
                e.Value = GetDisplayText(m_rows[RowHandleAt(e.RowIndex)], column, GetCellEditor(RowHandleAt(e.RowIndex), column));
            }
        }

        /// <summary>
        /// Paints a cell of an image combo column as its item's icon and, unless the icon is centred, its description.
        /// </summary>
        void table_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex >= 0)
            {
                ApplyHeaderAppearance(e, (GridColumn)m_table.Columns[e.ColumnIndex].Tag);
                PaintColumnHeader(e, (GridColumn)m_table.Columns[e.ColumnIndex].Tag);
            }
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || RowHandleAt(e.RowIndex) < 0)
            {
                return;
            }
            var column = (GridColumn)m_table.Columns[e.ColumnIndex].Tag;
            var editor = GetCellEditor(RowHandleAt(e.RowIndex), column);
            var combo = editor as RepositoryItemImageComboBox;
            if (combo == null)
            {
                PaintCell(e, editor, GetCellValue(m_rows[RowHandleAt(e.RowIndex)], column));
                return;
            }
            combo.PaintCell(e, GetCellValue(m_rows[RowHandleAt(e.RowIndex)], column));
            e.Handled = true;
        }
    }
}
