// Stand-in for DevExpress.XtraGrid.Views.Grid (DevExpress WinForms): the grid view's behaviour options, its
// focused and selected rows by handle, group rows opened and closed by handle, the rows in view, the header
// images, the cell click and the find panel, a text box above the rows that shows only the rows whose cells
// hold its text.
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.Data
{
    public enum CacheRowValuesMode
    {
        CacheAll,
        Disabled
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType
    {
        Default,
        AnimateAllContent,
        AnimateFocusedItem,
        NeverAnimate
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum RowVisibleState
    {
        Hidden,
        Visible,
        Partially
    }

    [Flags]
    public enum ScrollStyleFlags
    {
        None = 0,
        LiveVertScroll = 1,
        LiveHorzScroll = 2
    }

    /// <summary>
    /// Editable false keeps the cells' editors closed; AutoExpandAllGroups builds the groups expanded each time the
    /// rows are read again (data, filters, grouping); the other settings are kept only.
    /// </summary>
    public class GridOptionsBehavior
    {
        public GridOptionsBehavior()
        {
            Editable = true;
        }

        public bool Editable { get; set; }

        public DefaultBoolean AllowAddRows { get; set; }

        public DefaultBoolean AllowDeleteRows { get; set; }

        public bool AutoExpandAllGroups { get; set; }

        public bool AutoPopulateColumns { get; set; }

        public bool AutoUpdateTotalSummary { get; set; }

        public CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
    }

    /// <summary>
    /// Kept only: the stand-in saves no layouts.
    /// </summary>
    public class GridOptionsLayout
    {
        public GridOptionsLayout()
        {
            Columns = new OptionsColumnLayout();
        }

        public OptionsColumnLayout Columns { get; private set; }
    }

    public class OptionsColumnLayout
    {
        public bool AddNewColumns { get; set; }

        public bool RemoveOldColumns { get; set; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class RowCellClickEventArgs : EventArgs
    {
        public RowCellClickEventArgs(int rowHandle, GridColumn column, object cellValue)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public object CellValue { get; private set; }
    }

    public partial class GridView
    {
        readonly GridOptionsBehavior m_optionsBehavior = new GridOptionsBehavior();
        readonly GridOptionsLayout m_optionsLayout = new GridOptionsLayout();
        TextBox m_findBox;
        string m_findText = string.Empty;

        public GridOptionsBehavior OptionsBehavior
        {
            get { return m_optionsBehavior; }
        }

        public GridOptionsLayout OptionsLayout
        {
            get { return m_optionsLayout; }
        }

        /// <summary>
        /// The column headers' images: an image collection or an image list.
        /// </summary>
        public object Images { get; set; }

        public ScrollStyleFlags ScrollStyle { get; set; }

        /// <summary>
        /// The handle of the focused row; setting it focuses and selects that row (expanding the groups it is in), an
        /// unknown handle none.
        /// </summary>
        public int FocusedRowHandle
        {
            get { return m_focusedRowHandle; }
            set
            {
                for (var group = GetParentRowHandle(value); group != InvalidRowHandle; group = GetParentRowHandle(group))
                {
                    SetGroupExpanded(group, true);
                }
                var index = DisplayIndexOf(value);
                if (m_table != null && index >= 0 && m_table.ColumnCount > 0)
                {
                    m_table.CurrentCell = m_table[0, index];
                }
                else if (m_table != null)
                {
                    m_table.CurrentCell = null;
                }
                SetFocusedRow(index >= 0 ? value : InvalidRowHandle);
            }
        }

        public object GetFocusedRow()
        {
            return GetRow(m_focusedRowHandle);
        }

        /// <summary>
        /// The handle of the data source's row at the index; the invalid handle where the filters hide it.
        /// </summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            var data = GridControl == null ? null : GridControl.DataSource as IEnumerable;
            var row = data == null ? null : data.Cast<object>().ElementAtOrDefault(dataSourceIndex);
            var handle = row == null ? -1 : m_rows.IndexOf(row);
            return handle < 0 ? InvalidRowHandle : handle;
        }

        public void ClearSelection()
        {
            if (m_table != null)
            {
                m_table.ClearSelection();
            }
        }

        public void SelectRow(int rowHandle)
        {
            var index = DisplayIndexOf(rowHandle);
            if (m_table != null && index >= 0)
            {
                m_table.Rows[index].Selected = true;
            }
        }

        /// <summary>
        /// Paints the row again, with its values read anew.
        /// </summary>
        public void RefreshRow(int rowHandle)
        {
            var index = DisplayIndexOf(rowHandle);
            if (m_table != null && index >= 0)
            {
                m_table.InvalidateRow(index);
            }
        }

        public void ExpandGroupRow(int rowHandle)
        {
            SetGroupExpanded(rowHandle, true);
        }

        public void CollapseGroupRow(int rowHandle)
        {
            SetGroupExpanded(rowHandle, false);
        }

        void SetGroupExpanded(int rowHandle, bool expanded)
        {
            if (rowHandle >= 0 || rowHandle == InvalidRowHandle || -rowHandle > m_groups.Count)
            {
                return;
            }
            var key = m_groups[-rowHandle - 1].Key;
            if (expanded ? m_expandedGroups.Add(key) : m_expandedGroups.Remove(key))
            {
                FillTable(GetSelectedRows().Select(GetRow).ToList(), false);
            }
        }

        /// <summary>
        /// The handle of the group row a data row or group row is in; the invalid handle for a row outside groups.
        /// </summary>
        public int GetParentRowHandle(int rowHandle)
        {
            if (rowHandle == InvalidRowHandle || -rowHandle > m_groups.Count)
            {
                return InvalidRowHandle;
            }
            var group = rowHandle < 0 ? m_groups.IndexOf(m_groups[-rowHandle - 1].Parent) : m_groups.FindLastIndex(g => rowHandle >= g.FirstRow && rowHandle < g.FirstRow + g.Count);
            return group < 0 ? InvalidRowHandle : -group - 1;
        }

        /// <summary>
        /// The number of data rows in a group row, those of its inner groups too; none for a data row.
        /// </summary>
        public int GetChildRowCount(int rowHandle)
        {
            return rowHandle >= 0 || rowHandle == InvalidRowHandle || -rowHandle > m_groups.Count ? 0 : m_groups[-rowHandle - 1].Count;
        }

        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            return m_groups[-rowHandle - 1].FirstRow + childIndex;
        }

        public RowVisibleState IsRowVisible(int rowHandle)
        {
            var index = DisplayIndexOf(rowHandle);
            if (m_table == null || index < 0 || m_table.FirstDisplayedScrollingRowIndex < 0)
            {
                return RowVisibleState.Hidden;
            }
            var first = m_table.FirstDisplayedScrollingRowIndex;
            if (index >= first && index < first + m_table.DisplayedRowCount(false))
            {
                return RowVisibleState.Visible;
            }
            return index >= first && index < first + m_table.DisplayedRowCount(true) ? RowVisibleState.Partially : RowVisibleState.Hidden;
        }

        /// <summary>
        /// Scrolls the rows so that the row is the first shown, where it is not shown whole.
        /// </summary>
        public void MakeRowVisible(int rowHandle)
        {
            if (IsRowVisible(rowHandle) != RowVisibleState.Visible && DisplayIndexOf(rowHandle) >= 0)
            {
                m_table.FirstDisplayedScrollingRowIndex = DisplayIndexOf(rowHandle);
            }
        }

        /// <summary>
        /// Shows the rows that fit the columns' filters; the stand-in applies a filter when it is set, and again here.
        /// </summary>
        public void ApplyColumnsFilter()
        {
            RefreshData();
        }

        public override void CloseEditor()
        {
            CloseComboEditor();
        }

        /// <summary>
        /// Writes the open editor's value to its cell; the stand-in's editors write theirs when the user picks it.
        /// </summary>
        public void PostEditor()
        {
        }

        /// <summary>
        /// Shows the find panel above the rows and puts the focus in it; Escape hides it and shows all rows.
        /// </summary>
        public void ShowFindPanel()
        {
            if (GridControl == null)
            {
                return;
            }
            if (m_findBox == null)
            {
                m_findBox = new TextBox { Dock = DockStyle.Top };
                m_findBox.TextChanged += (sender, e) =>
                {
                    m_findText = m_findBox.Text;
                    RefreshData();
                };
                m_findBox.KeyDown += (sender, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        m_findBox.Text = string.Empty;
                        m_findBox.Visible = false;
                        m_table.Focus();
                    }
                };
                GridControl.Controls.Add(m_findBox);
            }
            m_findBox.Visible = true;
            m_findBox.Focus();
        }

        /// <summary>
        /// Whether a shown cell of the row holds the find panel's text, in any case; every row fits no text.
        /// </summary>
        bool FitsFindText(object row)
        {
            return m_findText.Length == 0 || m_columns.Where(c => c.Visible).Any(c =>
                (GetDisplayText(row, c, c.ColumnEdit) ?? string.Empty).IndexOf(m_findText, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        /// <summary>
        /// Paints the column's image from the view's images in its header, centred where it shows no caption.
        /// </summary>
        void PaintColumnHeader(DataGridViewCellPaintingEventArgs e, GridColumn column)
        {
            var list = Images as ImageList ?? (Images is ImageCollection ? (ImageList)(ImageCollection)Images : null);
            if (list == null || column.ImageIndex < 0 || column.ImageIndex >= list.Images.Count)
            {
                return;
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            var image = list.Images[column.ImageIndex];
            var x = column.OptionsColumn.ShowCaption ? e.CellBounds.X + 2 : e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2;
            e.Graphics.DrawImage(image, x, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2, image.Width, image.Height);
            e.Handled = true;
        }
    }
}
