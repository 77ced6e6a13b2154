/*
 * Lets the user choose which tree view filters a template uses. The upper grid has one row per
 * filter definition, and the lower grid shows the candidate values of the focused row. Initialize
 * builds a FilterItem for each definition, with its values and a localizing editor. SetFilters and
 * GetFilters work only on those items, so Initialize must run first. SetFilters copies existing
 * filters into the check marks, the grids edit the same objects in place, and GetFilters turns the
 * marks back into filters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.DE.SplitPanel;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.Filters;
using Quest.Shared;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
    public class TreeViewFiltersEditor : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Keyed by filter definition, so SetFilters can find the row for an incoming filter by its
        /// Info. Initialize replaces the whole map.
        /// </summary>
        private Dictionary<TreeViewFilterInfo, FilterItem> m_filters;

        private IContainer components;
        private SplitContainerAdv splitContainer;
        private GridControl gridFilters;
        private GridView gridViewFilters;
        private ImageList imageList;
        private GridColumn gridColCheck;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private GridColumn gridColName;
        private GridControl gridValues;
        private GridView gridViewValues;
        private GridColumn gridColValueChecked;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private GridColumn gridColValue;
        private GridColumn gridColShowCheckAll;

        /// <summary>
        /// Carries no detail about what changed; the current choices are read through GetFilters.
        /// </summary>
        public event EventHandler Changed;

        private void OnChanged()
        {
            if (!ReferenceEquals(Changed, null))
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The map starts empty, so SetFilters and GetFilters do nothing before Initialize. Both
        /// check editors share one handler, so ticking a filter, its check-all option or any value
        /// raises Changed.
        /// </summary>
        public TreeViewFiltersEditor()
        {
            InitializeComponent();

            m_filters = new Dictionary<TreeViewFilterInfo, FilterItem>();

            repositoryItemCheckEdit1.EditValueChanged += checkChanged;
            repositoryItemCheckEdit2.EditValueChanged += checkChanged;
        }

        /// <summary>
        /// Rebuilds every row from scratch and discards earlier marks; every value starts
        /// unchecked. A definition that appears twice in dictionary.Values makes Add throw.
        /// </summary>
        public void Initialize(TreeViewFilterInfoDictionary dictionary, IViewEditTreeSet set, TreeViewFilterLocalizerDictionary localizer)
        {
            m_filters = new Dictionary<TreeViewFilterInfo, FilterItem>();
            IList<object> values;
            List<ValueItem> items;
            ILocalizerWithNameAndIcon<object> localizerItem;
            RepositoryItemsFiller filler;
            DEColumnEditor editor;

            foreach (TreeViewFilterInfo info in dictionary.Values)
            {
                values = info.GetValues(set);
                items = new List<ValueItem>(values.Count);

                foreach (object value in values)
                {
                    items.Add(new ValueItem(value));
                }

                localizerItem = localizer[info];
                // Each filter gets its own editor, built from its localizer and value list, which
                // the focus handler later puts on the value column.
                filler = new RepositoryItemsLocalizeFiller<object>(localizerItem, values);
                editor = DEColumnEditor.CreateWithFillImages(gridValues.RepositoryItems, imageList.ToHost(),
                                                                DEColumnEditorConfig.LocalizeString, filler);

                m_filters.Add(info, new FilterItem(info.Name, items, editor));
            }

            // The grid gets a copy of the list, but the FilterItem objects are shared, so grid
            // edits land in m_filters.
            gridFilters.DataSource = new List<FilterItem>(m_filters.Values);
        }

        /// <summary>
        /// Unchecks every filter row but leaves ShowCheckAll and the value marks of filters missing
        /// from value unchanged. Filters whose Info is not in the map are skipped. With a null list
        /// only the unchecking happens and the grids are not refreshed.
        /// </summary>
        public void SetFilters(List<TreeViewFilter> value)
        {
            foreach (KeyValuePair<TreeViewFilterInfo, FilterItem> item in m_filters)
            {
                item.Value.Checked = false;
            }

            FilterItem dst;
            ValueItem sub;

            if (!ReferenceEquals(value, null))
            {
                foreach (TreeViewFilter filter in value)
                {
                    if (m_filters.TryGetValue(filter.Info, out dst))
                    {
                        dst.Checked = true;
                        dst.ShowCheckAll = filter.ShowCheckAllButton;

                        foreach (ValueItem item in dst.Items)
                        {
                            item.Checked = false;
                        }

                        // Each stored value checks the first candidate whose Value is Equal to it;
                        // stored values no longer offered are dropped. For example, candidates A,
                        // B, C with stored B, D leave only B checked.
                        foreach (object item in filter.GetItems())
                        {
                            sub = dst.Items.Find(item1 => Equals(item1.Value, item));

                            if (!ReferenceEquals(sub, null))
                            {
                                sub.Checked = true;
                            }
                        }
                    }
                }

                gridFilters.RefreshDataSource();
                gridValues.RefreshDataSource();
            }
        }

        /// <summary>
        /// Emits one filter per checked row, built by its definition from the checked values in
        /// list order. A checked filter with no checked values still yields a filter with an empty
        /// list. Unchecked rows are left out whatever their value marks.
        /// </summary>
        public List<TreeViewFilter> GetFilters()
        {
            List<TreeViewFilter> list = new List<TreeViewFilter>();
            List<object> values;
            TreeViewFilter filter;

            foreach (KeyValuePair<TreeViewFilterInfo, FilterItem> item in m_filters)
            {
                if (item.Value.Checked)
                {
                    values = new List<object>();

                    foreach (ValueItem sub in item.Value.Items)
                    {
                        if (sub.Checked)
                        {
                            values.Add(sub.Value);
                        }
                    }

                    filter = item.Key.Generate(values);
                    filter.ShowCheckAllButton = item.Value.ShowCheckAll;
                    list.Add(filter);
                }
            }

            return list;
        }

        /// <summary>
        /// The lower grid is bound to the focused row's own Items list, so ticking a value changes
        /// the ValueItem that GetFilters later reads. The value column's editor is swapped at the
        /// same time so the values show with that filter's localization. With no focused row the
        /// lower grid is cleared.
        /// </summary>
        private void gridViewFilters_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            FilterItem item = (FilterItem)gridViewFilters.GetRow(e.FocusedRowHandle);

            if (ReferenceEquals(item, null))
            {
                gridValues.DataSource = null;

                return;
            }

            gridColValue.ColumnEdit = item.Editor;
            gridValues.DataSource = item.Items;
        }

        /// <summary>
        /// Hooked to EditValueChanged; posts the new mark into the row before raising Changed.
        /// </summary>
        private void checkChanged(object sender, EventArgs e)
        {
            gridViewFilters.PostEditor();
            gridViewValues.PostEditor();
            OnChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the filter grid sits in the top panel (131 pixels) and the value grid
        /// below. The Checked and Check all columns both use repositoryItemCheckEdit1.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            splitContainer = new SplitContainerAdv();
            gridFilters = new GridControl();
            gridViewFilters = new GridView();
            imageList = new ImageList(components);
            gridColCheck = new GridColumn();
            repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            gridColName = new GridColumn();
            gridValues = new GridControl();
            gridViewValues = new GridView();
            gridColValueChecked = new GridColumn();
            repositoryItemCheckEdit2 = new RepositoryItemCheckEdit();
            gridColValue = new GridColumn();
            gridColShowCheckAll = new GridColumn();
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.SuspendLayout();
            ((ISupportInitialize)gridFilters).BeginInit();
            ((ISupportInitialize)gridViewFilters).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            ((ISupportInitialize)gridValues).BeginInit();
            ((ISupportInitialize)gridViewValues).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEdit2).BeginInit();
            SuspendLayout();
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Horizontal = false;
            splitContainer.Location = new Point(0, 0);
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(gridFilters);
            splitContainer.Panel1.Text = "Panel1";
            splitContainer.Panel2.Controls.Add(gridValues);
            splitContainer.Panel2.Text = "Panel2";
            splitContainer.Size = new Size(526, 411);
            splitContainer.SplitterPosition = 131;
            splitContainer.TabIndex = 0;
            splitContainer.Text = "splitContainerControl1";
            // 
            // gridFilters
            // 
            gridFilters.Dock = DockStyle.Fill;
            gridFilters.Location = new Point(0, 0);
            gridFilters.MainView = gridViewFilters;
            gridFilters.Name = "gridFilters";
            gridFilters.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemCheckEdit1 });
            gridFilters.Size = new Size(526, 131);
            gridFilters.TabIndex = 0;
            gridFilters.ViewCollection.AddRange(new BaseView[] { gridViewFilters });
            // 
            // gridViewFilters
            // 
            gridViewFilters.Columns.AddRange(new GridColumn[] { gridColCheck, gridColName, gridColShowCheckAll });
            gridViewFilters.GridControl = gridFilters;
            gridViewFilters.Images = imageList;
            gridViewFilters.Name = "gridViewFilters";
            gridViewFilters.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            gridViewFilters.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            gridViewFilters.OptionsView.ShowDetailButtons = false;
            gridViewFilters.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            gridViewFilters.OptionsView.ShowGroupPanel = false;
            gridViewFilters.OptionsView.ShowIndicator = false;
            gridViewFilters.FocusedRowChanged += gridViewFilters_FocusedRowChanged;
            // 
            // imageList
            // 
            imageList.ColorDepth = ColorDepth.Depth24Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.TransparentColor = Color.Transparent;
            // 
            // gridColCheck
            // 
            gridColCheck.Caption = "Checked";
            gridColCheck.ColumnEdit = repositoryItemCheckEdit1;
            gridColCheck.FieldName = "Checked";
            gridColCheck.Name = "gridColCheck";
            gridColCheck.OptionsColumn.FixedWidth = true;
            gridColCheck.OptionsColumn.ShowCaption = false;
            gridColCheck.Visible = true;
            gridColCheck.VisibleIndex = 0;
            gridColCheck.Width = 23;
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gridColName
            // 
            gridColName.Caption = "Name";
            gridColName.FieldName = "Name";
            gridColName.Name = "gridColName";
            gridColName.Visible = true;
            gridColName.VisibleIndex = 1;
            gridColName.Width = 449;
            // 
            // gridValues
            // 
            gridValues.Dock = DockStyle.Fill;
            gridValues.Location = new Point(0, 0);
            gridValues.MainView = gridViewValues;
            gridValues.Name = "gridValues";
            gridValues.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemCheckEdit2 });
            gridValues.Size = new Size(526, 274);
            gridValues.TabIndex = 1;
            gridValues.ViewCollection.AddRange(new BaseView[] { gridViewValues });
            // 
            // gridViewValues
            // 
            gridViewValues.Columns.AddRange(new GridColumn[] { gridColValueChecked, gridColValue });
            gridViewValues.GridControl = gridValues;
            gridViewValues.Images = imageList;
            gridViewValues.Name = "gridViewValues";
            gridViewValues.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            gridViewValues.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            gridViewValues.OptionsView.ShowDetailButtons = false;
            gridViewValues.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            gridViewValues.OptionsView.ShowGroupPanel = false;
            gridViewValues.OptionsView.ShowIndicator = false;
            // 
            // gridColValueChecked
            // 
            gridColValueChecked.Caption = "Checked";
            gridColValueChecked.ColumnEdit = repositoryItemCheckEdit2;
            gridColValueChecked.FieldName = "Checked";
            gridColValueChecked.Name = "gridColValueChecked";
            gridColValueChecked.OptionsColumn.FixedWidth = true;
            gridColValueChecked.OptionsColumn.ShowCaption = false;
            gridColValueChecked.Visible = true;
            gridColValueChecked.VisibleIndex = 0;
            gridColValueChecked.Width = 23;
            // 
            // repositoryItemCheckEdit2
            // 
            repositoryItemCheckEdit2.AutoHeight = false;
            repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // gridColValue
            // 
            gridColValue.Caption = "Value";
            gridColValue.FieldName = "Value";
            gridColValue.Name = "gridColValue";
            gridColValue.Visible = true;
            gridColValue.VisibleIndex = 1;
            gridColValue.Width = 263;
            // 
            // gridColShowCheckAll
            // 
            gridColShowCheckAll.Caption = "Check all";
            gridColShowCheckAll.ColumnEdit = repositoryItemCheckEdit1;
            gridColShowCheckAll.FieldName = "ShowCheckAll";
            gridColShowCheckAll.Name = "gridColShowCheckAll";
            gridColShowCheckAll.OptionsColumn.FixedWidth = true;
            gridColShowCheckAll.Visible = true;
            gridColShowCheckAll.VisibleIndex = 2;
            gridColShowCheckAll.Width = 60;
            // 
            // TreeViewFiltersEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer);
            Name = "TreeViewFiltersEditor";
            Size = new Size(526, 411);
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ((ISupportInitialize)gridFilters).EndInit();
            ((ISupportInitialize)gridViewFilters).EndInit();
            ((ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ((ISupportInitialize)gridValues).EndInit();
            ((ISupportInitialize)gridViewValues).EndInit();
            ((ISupportInitialize)repositoryItemCheckEdit2).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// One row of the upper grid. Its items list is kept by reference, not copied. An empty
        /// name is also rejected with ArgumentNullException, while a null editor is accepted.
        /// </summary>
        public sealed class FilterItem
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private bool m_checked;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly string m_name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly List<ValueItem> m_items;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly RepositoryItem m_editor;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            // ReSharper disable InconsistentNaming
            private bool m_showCheckAll;
            // ReSharper restore InconsistentNaming

            public FilterItem(string name, List<ValueItem> items, RepositoryItem editor)
            {
                if (String.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }

                if (ReferenceEquals(items, null))
                {
                    throw new ArgumentNullException("items");
                }

                m_name = name;
                m_editor = editor;
                m_items = items;
            }

            public bool Checked
            {
                [DebuggerStepThrough]
                get { return m_checked; }
                [DebuggerStepThrough]
                set { m_checked = value; }
            }

            public string Name
            {
                [DebuggerStepThrough]
                get { return m_name; }
            }

            public List<ValueItem> Items
            {
                [DebuggerStepThrough]
                get { return m_items; }
            }

            public RepositoryItem Editor
            {
                [DebuggerStepThrough]
                get { return m_editor; }
            }

            public bool ShowCheckAll
            {
                [DebuggerStepThrough]
                get { return m_showCheckAll; }
                [DebuggerStepThrough]
                set { m_showCheckAll = value; }
            }
        }

        /// <summary>
        /// One candidate value with its mark. The value never changes after construction and is
        /// matched with Equals in SetFilters.
        /// </summary>
        public sealed class ValueItem
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private bool m_checked;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly object m_value;

            public ValueItem(object value)
            {
                m_value = value;
            }

            public bool Checked
            {
                [DebuggerStepThrough]
                get { return m_checked; }
                [DebuggerStepThrough]
                set { m_checked = value; }
            }

            public object Value
            {
                [DebuggerStepThrough]
                get { return m_value; }
            }
        }
    }
}
