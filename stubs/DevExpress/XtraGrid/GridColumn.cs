// Stand-in for DevExpress.XtraGrid.Columns (DevExpress WinForms): grid columns, their options, sort
// and filter.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        ColumnFilterInfo m_filterInfo;
        bool m_visible;

        public GridColumn()
        {
            VisibleIndex = -1;
            ImageIndex = -1;
            Width = 75;
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
            OptionsColumn = new OptionsColumn();
            OptionsFilter = new OptionsColumnFilter();
        }

        internal GridView View { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// The name of the row property the column shows.
        /// </summary>
        public string FieldName { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Data of the column's user.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Whether the view shows the column; a change shows or hides it at once, a column shown without a place
        /// after the others.
        /// </summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value)
                {
                    return;
                }
                m_visible = value;
                if (View != null)
                {
                    if (value && VisibleIndex < 0)
                    {
                        VisibleIndex = View.Columns.Where(c => c.Visible && c != this).Select(c => c.VisibleIndex).DefaultIfEmpty(-1).Max() + 1;
                    }
                    View.RefreshData();
                }
            }
        }

        public int VisibleIndex { get; set; }

        public int Width { get; set; }

        public int MinWidth { get; set; }

        /// <summary>
        /// Kept only: a fixed column is as wide as its width or its minimum width.
        /// </summary>
        public int MaxWidth { get; set; }

        /// <summary>
        /// The index of the header's image in the view's images; -1 for none.
        /// </summary>
        public int ImageIndex { get; set; }

        public System.Drawing.StringAlignment ImageAlignment { get; set; }

        public string ToolTip { get; set; }

        public ColumnGroupInterval GroupInterval { get; set; }

        public ColumnSortMode SortMode { get; set; }

        public ColumnFilterMode FilterMode { get; set; }

        /// <summary>
        /// The column's place among those the view groups its rows by; -1 for none.
        /// </summary>
        public int GroupIndex
        {
            get { return View == null ? -1 : View.GetGroupIndex(this); }
            set { View.SetGroupIndex(this, value); }
        }

        /// <summary>
        /// Kept only: a column reads the row property its field name names whatever this says.
        /// </summary>
        public UnboundColumnType UnboundType { get; set; }

        public RepositoryItem ColumnEdit { get; set; }

        public AppearanceObject AppearanceCell { get; private set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        public OptionsColumn OptionsColumn { get; private set; }

        public OptionsColumnFilter OptionsFilter { get; private set; }

        /// <summary>
        /// The column's filter; rows that do not fit it are hidden. Null when there is none.
        /// </summary>
        public ColumnFilterInfo FilterInfo
        {
            get { return m_filterInfo; }
            set
            {
                m_filterInfo = value;
                if (View != null)
                {
                    View.RefreshData();
                }
            }
        }

        public void ClearFilter()
        {
            FilterInfo = null;
        }

        internal DataGridViewColumn CreateTableColumn()
        {
            var column = new DataGridViewTextBoxColumn
            {
                Name = Name,
                HeaderText = OptionsColumn.ShowCaption ? Caption : string.Empty,
                Tag = this,
                ToolTipText = ToolTip ?? string.Empty,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                Width = Math.Max(Width, MinWidth),
                MinimumWidth = Math.Max(2, MinWidth)
            };
            if (OptionsColumn.FixedWidth || !OptionsColumn.AllowSize)
            {
                column.Resizable = DataGridViewTriState.False;
            }
            else
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.FillWeight = Width;
            }
            if (AppearanceCell.Options.UseTextOptions && AppearanceCell.TextOptions.HAlignment != HorzAlignment.Default)
            {
                column.DefaultCellStyle.Alignment = AppearanceCell.TextOptions.HAlignment == HorzAlignment.Near ? DataGridViewContentAlignment.MiddleLeft
                    : AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleRight;
            }
            return column;
        }
    }

    public class GridColumnCollection : ItemCollection<GridColumn>
    {
        readonly GridView m_view;

        internal GridColumnCollection(GridView view)
        {
            m_view = view;
        }

        /// <summary>
        /// Adds a new, hidden column and gives it.
        /// </summary>
        public GridColumn Add()
        {
            var column = new GridColumn();
            Add(column);
            return column;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = m_view;
            base.InsertItem(index, item);
        }
    }

    public class OptionsColumn
    {
        public OptionsColumn()
        {
            AllowEdit = AllowFocus = AllowMove = AllowSize = ShowCaption = ShowInCustomizationForm = true;
        }

        public bool AllowEdit { get; set; }

        public bool AllowFocus { get; set; }

        public DefaultBoolean AllowGroup { get; set; }

        public bool AllowIncrementalSearch { get; set; }

        public DefaultBoolean AllowMerge { get; set; }

        public bool AllowMove { get; set; }

        public bool AllowShowHide { get; set; }

        public bool AllowSize { get; set; }

        public DefaultBoolean AllowSort { get; set; }

        public bool FixedWidth { get; set; }

        public bool ReadOnly { get; set; }

        public bool ShowCaption { get; set; }

        public bool ShowInCustomizationForm { get; set; }
    }

    public class OptionsColumnFilter
    {
        public OptionsColumnFilter()
        {
            AllowAutoFilter = AllowFilter = true;
        }

        public bool AllowAutoFilter { get; set; }

        public bool AllowFilter { get; set; }

        public bool ImmediateUpdateAutoFilter { get; set; }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }

        public ColumnSortOrder SortOrder { get; private set; }
    }

    public class ColumnFilterInfo
    {
        public ColumnFilterInfo(CriteriaOperator filterCriteria)
        {
            FilterCriteria = filterCriteria;
        }

        public CriteriaOperator FilterCriteria { get; private set; }
    }
}
