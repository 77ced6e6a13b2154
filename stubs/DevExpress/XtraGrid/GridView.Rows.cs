// Stand-in for DevExpress.XtraGrid.Views.Grid (DevExpress WinForms): the grid view's group rows, row
// selection, hit test and cell editors (a check box toggled by a click, an image combo picked from a list).
using System;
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
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public object Value { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest
    {
        None,
        Column,
        Row,
        RowCell
    }

    public class GridHitInfo
    {
        public GridHitInfo(GridHitTest hitTest, GridColumn column)
        {
            HitTest = hitTest;
            Column = column;
        }

        /// <summary>
        /// What the point is over: a column header, a row's indicator, a row's cell or none of them.
        /// </summary>
        public GridHitTest HitTest { get; private set; }

        /// <summary>
        /// Whether the point is over a data or group row.
        /// </summary>
        public bool InRow
        {
            get { return HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell; }
        }

        public bool InRowCell
        {
            get { return HitTest == GridHitTest.RowCell; }
        }

        /// <summary>
        /// The column whose header or cell the point is over; null elsewhere.
        /// </summary>
        public GridColumn Column { get; private set; }

        public bool InColumn
        {
            get { return HitTest == GridHitTest.Column; }
        }

        public bool InColumnPanel
        {
            get { return HitTest == GridHitTest.Column; }
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// The read-only table in virtual mode that the grid and the tree list show their rows in, a whole row selected.
    /// </summary>
    class VirtualTable : DataGridView
    {
        public VirtualTable()
        {
            Dock = DockStyle.Fill;
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = System.Drawing.SystemColors.Window;
        }
    }

    /// <summary>
    /// The table of a grid control; a right click keeps the selected rows, for the menu it opens, and a plain left
    /// click on a group row the focused row, as the group opens or closes.
    /// </summary>
    class GridTable : VirtualTable
    {
        internal Predicate<int> IsGroupRow = index => false;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right && (e.Button != MouseButtons.Left || ModifierKeys != Keys.None || !IsGroupRow(HitTest(e.X, e.Y).RowIndex)))
            {
                base.OnMouseDown(e);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }

        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    /// <summary>
    /// A click on a data row: the mouse button, the number of clicks (2 for a double click) and the row.
    /// </summary>
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        /// <summary>
        /// The editor of the cell; the column's editor unless a handler sets another.
        /// </summary>
        public RepositoryItem RepositoryItem { get; set; }
    }

    public partial class GridView
    {
        /// <summary>
        /// The rows of a group: its value, its first row and its number of rows; its level, the group it is in and
        /// its key, the values of its group and its own.
        /// </summary>
        class Group
        {
            public object Value;
            public int FirstRow;
            public int Count;
            public int Level;
            public Group Parent;
            public object Key;
        }

        readonly GridOptionsSelection m_optionsSelection = new GridOptionsSelection();
        readonly ItemCollection<GridSummaryItem> m_groupSummary = new ItemCollection<GridSummaryItem>();
        readonly HashSet<object> m_expandedGroups = new HashSet<object>();
        readonly List<Group> m_groups = new List<Group>();
        readonly List<int> m_displayRows = new List<int>();
        ComboBox m_comboEditor;

        public event SelectionChangedEventHandler SelectionChanged;

        public event CellValueChangedEventHandler CellValueChanging;

        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        public event MouseEventHandler MouseUp;

        public event MouseEventHandler MouseDown;

        public event KeyEventHandler KeyUp;

        public event CellValueChangedEventHandler CellValueChanged;

        public event RowCellClickEventHandler RowCellClick;

        public event RowClickEventHandler RowClick;

        public event EventHandler Click;

        /// <summary>
        /// Greater than 0: the rows are grouped by the first GroupCount sort columns, a level of groups each, which are
        /// then not shown as columns.
        /// </summary>
        public int GroupCount { get; set; }

        /// <summary>
        /// The text of a group row: {0} the column's caption, {1} the group's value, {2} the summaries, [#image] the value's icon.
        /// </summary>
        public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";

        public ItemCollection<GridSummaryItem> GroupSummary
        {
            get { return m_groupSummary; }
        }

        public GridOptionsSelection OptionsSelection
        {
            get { return m_optionsSelection; }
        }

        List<GridColumn> GroupColumns
        {
            get { return m_sortInfo.Take(GroupCount).Select(i => i.Column).ToList(); }
        }

        public void ExpandAllGroups()
        {
            foreach (var group in m_groups)
            {
                m_expandedGroups.Add(group.Key);
            }
            RefreshData();
        }

        public void CollapseAllGroups()
        {
            m_expandedGroups.Clear();
            RefreshData();
        }

        /// <summary>
        /// The column's place among the grouping columns, which lead the sort; -1 where the rows are not grouped by it.
        /// </summary>
        internal int GetGroupIndex(GridColumn column)
        {
            for (var i = 0; i < GroupCount && i < m_sortInfo.Count; i++)
            {
                if (m_sortInfo[i].Column == column)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Groups the rows by the column at the place (its sort kept, else ascending), or no longer by it for -1.
        /// </summary>
        internal void SetGroupIndex(GridColumn column, int index)
        {
            var sort = m_sortInfo.FirstOrDefault(i => i.Column == column);
            if (GetGroupIndex(column) >= 0)
            {
                GroupCount--;
            }
            m_sortInfo.Remove(sort);
            if (index >= 0)
            {
                m_sortInfo.Insert(Math.Min(index, GroupCount), sort ?? new GridColumnSortInfo(column, ColumnSortOrder.Ascending));
                GroupCount++;
            }
            RefreshData();
        }

        /// <summary>
        /// The handles of the selected rows in the order they are shown; group rows have negative handles.
        /// </summary>
        public override int[] GetSelectedRows()
        {
            if (m_table == null)
            {
                return new int[0];
            }
            return m_table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).Select(RowHandleAt).ToArray();
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var hit = m_table == null ? DataGridView.HitTestInfo.Nowhere : m_table.HitTest(point.X, point.Y);
            var test = hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0 ? GridHitTest.Column
                : hit.RowIndex < 0 ? GridHitTest.None
                : hit.Type == DataGridViewHitTestType.Cell ? GridHitTest.RowCell : hit.Type == DataGridViewHitTestType.RowHeader ? GridHitTest.Row : GridHitTest.None;
            var column = (test == GridHitTest.Column || test == GridHitTest.RowCell) ? (GridColumn)m_table.Columns[hit.ColumnIndex].Tag : null;
            return new GridHitInfo(test, column);
        }

        int RowHandleAt(int index)
        {
            return index >= 0 && index < m_displayRows.Count ? m_displayRows[index] : InvalidRowHandle;
        }

        int DisplayIndexOf(int handle)
        {
            return m_displayRows.IndexOf(handle);
        }

        /// <summary>
        /// Lays out the shown rows: without grouping the sorted rows; grouped, a group row (handle -1, -2, ...)
        /// before each run of equal values of a group column within the group of the column before, followed by its
        /// groups or rows if it is expanded (and expanded first where expand says so).
        /// </summary>
        int BuildDisplayRows(bool expand)
        {
            m_displayRows.Clear();
            m_groups.Clear();
            var columns = GroupColumns;
            var open = new Group[columns.Count];
            for (var handle = 0; handle < m_rows.Count; handle++)
            {
                var shown = true;
                for (var level = 0; level < columns.Count; level++)
                {
                    var value = GetValue(m_rows[handle], columns[level].FieldName);
                    var parent = level == 0 ? null : open[level - 1];
                    if (open[level] == null || open[level].Parent != parent || !Equals(open[level].Value, value))
                    {
                        open[level] = new Group { Value = value, FirstRow = handle, Level = level, Parent = parent, Key = Tuple.Create(parent == null ? null : parent.Key, value) };
                        m_groups.Add(open[level]);
                        if (expand)
                        {
                            m_expandedGroups.Add(open[level].Key);
                        }
                        if (shown)
                        {
                            m_displayRows.Add(-m_groups.Count);
                        }
                    }
                    open[level].Count++;
                    shown = shown && m_expandedGroups.Contains(open[level].Key);
                }
                if (shown)
                {
                    m_displayRows.Add(handle);
                }
            }
            return m_displayRows.Count;
        }

        void SelectRows(List<object> rows)
        {
            if (rows.Count(r => r != null) == 0)
            {
                return;
            }
            m_table.ClearSelection();
            foreach (var row in rows.Where(r => r != null))
            {
                var index = DisplayIndexOf(m_rows.IndexOf(row));
                if (index >= 0)
                {
                    m_table.Rows[index].Selected = true;
                }
            }
        }

        void AttachTable()
        {
            m_table.MouseUp += (sender, e) => MouseUp?.Invoke(this, e);
            m_table.MouseDown += (sender, e) => MouseDown?.Invoke(this, e);
            m_table.KeyUp += (sender, e) => KeyUp?.Invoke(this, e);
            m_table.Click += (sender, e) => Click?.Invoke(this, e);
            m_table.CellMouseClick += (sender, e) => table_RowClick(e, 1);
            m_table.CellMouseDoubleClick += (sender, e) => table_RowClick(e, 2);
            m_table.SelectionChanged += (sender, e) =>
            {
                if (!m_filling)
                {
                    SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
                }
            };
            m_table.RowPrePaint += table_RowPrePaint;
            m_table.CellMouseClick += table_CellMouseClick;
            m_table.Scroll += (sender, e) => CloseComboEditor();
            ((GridTable)m_table).IsGroupRow = index => index >= 0 && RowHandleAt(index) < 0;
        }

        /// <summary>
        /// Raises RowClick for a click on a data row, with the number of clicks.
        /// </summary>
        void table_RowClick(DataGridViewCellMouseEventArgs e, int clicks)
        {
            var handle = RowHandleAt(e.RowIndex);
            if (handle >= 0)
            {
                RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, clicks, e.X, e.Y, e.Delta), handle));
            }
        }

        RepositoryItem GetCellEditor(int rowHandle, GridColumn column)
        {
            var args = new CustomRowCellEditEventArgs(rowHandle, column, column.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, args);
            return args.RepositoryItem;
        }

        /// <summary>
        /// Raises CellValueChanging, sets the row's property of the column's field name, then raises CellValueChanged.
        /// </summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            var row = GetRow(rowHandle);
            TypeDescriptor.GetProperties(row)[column.FieldName].SetValue(row, value);
            m_table.Invalidate();
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        /// <summary>
        /// Paints a check box cell as a check box, and the cell of a plain editor empty.
        /// </summary>
        void PaintCell(DataGridViewCellPaintingEventArgs e, RepositoryItem editor, object value)
        {
            if (editor == null || editor is RepositoryItemTextEdit)
            {
                return;
            }
            var selected = (e.State & DataGridViewElementStates.Selected) != 0;
            using (var back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
            {
                e.Graphics.FillRectangle(back, e.CellBounds);
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            if (editor is RepositoryItemCheckEdit)
            {
                var box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, Equals(value, true) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Paints a group row across the table, indented by its level: expand sign, the group column's caption, the
        /// icon and text of the group's value, and the group summaries.
        /// </summary>
        void table_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            var handle = RowHandleAt(e.RowIndex);
            if (handle >= 0 || handle == InvalidRowHandle)
            {
                return;
            }
            var group = m_groups[-handle - 1];
            var column = GroupColumns[group.Level];
            var bounds = e.RowBounds;
            e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            var sign = new Rectangle(bounds.X + 4 + group.Level * 16, bounds.Y + (bounds.Height - 9) / 2, 9, 9);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, sign);
            e.Graphics.DrawLine(SystemPens.ControlText, sign.X + 2, sign.Y + 4, sign.Right - 2, sign.Y + 4);
            if (!m_expandedGroups.Contains(group.Key))
            {
                e.Graphics.DrawLine(SystemPens.ControlText, sign.X + 4, sign.Y + 2, sign.X + 4, sign.Bottom - 2);
            }
            var x = sign.Right + 6;
            var combo = column.ColumnEdit as RepositoryItemImageComboBox;
            var item = combo == null ? null : combo.Items.GetItem(group.Value);
            if (GroupFormat.Contains("[#image]") && item != null && combo.SmallImages != null && item.ImageIndex >= 0 && item.ImageIndex < combo.SmallImages.Images.Count)
            {
                e.Graphics.DrawImage(combo.SmallImages.Images[item.ImageIndex], x, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
                x += 18;
            }
            var summaries = string.Join(" ", m_groupSummary.OfType<GridGroupSummaryItem>().Where(s => s.SummaryType == SummaryItemType.Count)
                .Select(summary => string.Format(summary.DisplayFormat, group.Count)));
            var text = string.Format(GroupFormat.Replace("[#image]", string.Empty), column.Caption, GetDisplayText(m_rows[group.FirstRow], column), summaries).TrimEnd();
            TextRenderer.DrawText(e.Graphics, text, m_table.Font, new Rectangle(x, bounds.Y, Math.Max(0, bounds.Right - x), bounds.Height), SystemColors.ControlText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Handled = true;
        }

        /// <summary>
        /// A plain left click on a group row expands or collapses it; on a data cell it raises RowCellClick and, where
        /// the view and the cell are editable, toggles a check box (raising its editor's EditValueChanged) or opens
        /// the list of an image combo.
        /// </summary>
        void table_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var handle = RowHandleAt(e.RowIndex);
            if (e.Button != MouseButtons.Left || Control.ModifierKeys != Keys.None || handle == InvalidRowHandle)
            {
                return;
            }
            if (handle < 0)
            {
                SetGroupExpanded(handle, !m_expandedGroups.Contains(m_groups[-handle - 1].Key));
                return;
            }
            var column = e.ColumnIndex < 0 ? null : (GridColumn)m_table.Columns[e.ColumnIndex].Tag;
            if (column != null)
            {
                RowCellClick?.Invoke(this, new RowCellClickEventArgs(handle, column, GetValue(GetRow(handle), column.FieldName)));
            }
            if (column == null || !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly)
            {
                return;
            }
            var editor = GetCellEditor(handle, column);
            if (editor is RepositoryItemCheckEdit)
            {
                var value = GetValue(GetRow(handle), column.FieldName);
                if (editor.RaiseEditValueChanging(value, !Equals(value, true)))
                {
                    SetRowCellValue(handle, column, !Equals(value, true));
                    ((RepositoryItemCheckEdit)editor).OnEditValueChanged();
                }
            }
            else if (editor is RepositoryItemImageComboBox)
            {
                ShowComboEditor(handle, column, (RepositoryItemImageComboBox)editor, m_table.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false));
            }
        }

        void ShowComboEditor(int rowHandle, GridColumn column, RepositoryItemImageComboBox combo, Rectangle bounds)
        {
            CloseComboEditor();
            m_comboEditor = combo.ShowList(m_table, bounds, GetValue(GetRow(rowHandle), column.FieldName), value =>
            {
                CloseComboEditor();
                SetRowCellValue(rowHandle, column, value);
            });
        }

        void CloseComboEditor()
        {
            if (m_comboEditor != null)
            {
                var box = m_comboEditor;
                m_comboEditor = null;
                m_table.Controls.Remove(box);
                m_table.BeginInvoke((MethodInvoker)box.Dispose);
            }
        }
    }
}
