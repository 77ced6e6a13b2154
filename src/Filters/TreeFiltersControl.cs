/*
 * Shows filters as a two-level checkable tree: each FilterInfo is a top-level node, and its values
 * are child nodes. The nodes come from a flat list of records, linked to their filter by ParentID
 * and bound to the tree list. Initialize loads the saved layout and the filter localizer, so it
 * must run before FillFilters, which rebuilds the list, applies the layout and re-checks the
 * values that were checked before. Check changes flow down from a filter to its visible values and
 * up from a value to its filter, and then raise Changed. Expanding and collapsing update the
 * layout and write it back to the named stream, except while m_saveEnabled is off during a
 * rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.UI.Interfaces;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Extenders;
using Quest.Shared.Localization;
using Quest.Shared.Memorizing;
using Quest.Shared.Resources;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.UI.Filters
{
    public sealed class TreeFiltersControl : SchemaBaseControl
    {
        /// <summary>
        /// Fields shared by both kinds of row in the flat data source; top-level records keep
        /// ParentID at 0 while IDs start at 1, so a ParentID of 0 matches no record.
        /// </summary>
        private class FilterRecordBase
        {
            /// <summary>
            /// Gets or sets the image index.
            /// </summary>
            public int ImageIndex { get; set; }
            /// <summary>
            /// Gets or sets the ID.
            /// </summary>
            public int ID { get; set; }
            /// <summary>
            /// Gets or sets the parent ID.
            /// </summary>
            public int ParentID { get; set; }
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>The name.</value>
            public string Name { get; set; }
        }
        /// <summary>
        /// One value of a filter, shown as a child node; Item is the raw value, compared with
        /// Equals against the layout and status lists, and Enabled is false for values the service
        /// reports as disabled.
        /// </summary>
        private sealed class FilterItemRecord : FilterRecordBase
        {
            /// <summary>
            /// Gets or sets the item.
            /// </summary>
            public object Item { get; set; }
            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="FilterItemRecord"/> is enabled.
            /// </summary>
            /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
            public bool Enabled { get; set; }
        }
        /// <summary>
        /// A top-level row; Info is the key used by the layout and by every status collection.
        /// </summary>
        private sealed class FilterRecord : FilterRecordBase
        {
            /// <summary>
            /// Gets or sets the info.
            /// </summary>
            /// <value>The info.</value>
            public FilterInfo Info { get; set; }
        }
        private IContainer components = null;
        private ImageList imageList;
        private DETreeList filtersTree;
        /// <summary>
        /// Source and target of the serialized layout under m_layoutName; when it is null the
        /// layout is never saved.
        /// </summary>
        private INamedStreamExtractor m_layoutExtractor;
        private string m_layoutName;
        private TreeFiltersLayout m_layout;
        private ILocalizerWithNameAndIcon<FilterInfo> m_localizer;
        /// <summary>
        /// Value localizers keyed by FilterInfo, each built once by the factory set in the
        /// constructor.
        /// </summary>
        private readonly ObjectCache<FilterInfo, ILocalizerWithNameAndIcon<object>> m_filterValuesLocalizers;
        /// <summary>
        /// Set while this control changes check states itself, so filtersTree_AfterCheckNode does
        /// not propagate those changes a second time.
        /// </summary>
        private bool m_checkedChanging;
        /// <summary>
        /// Filters given to the last FillFilters call; null until then.
        /// </summary>
        private IEnumerable<FilterInfo> m_filters = null;
        /// <summary>
        /// Turned off while the tree is rebuilt or a layout is applied, so the expand and collapse
        /// events fired by that work neither change nor save the layout.
        /// </summary>
        private bool m_saveEnabled = true;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeFiltersControl));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.filtersTree = new Quest.Common.Forms.DE.DETreeList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.filtersTree)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Options_Save.ico");
            this.imageList.Images.SetKeyName(1, "Options_Delete.ico");
            this.imageList.Images.SetKeyName(2, "Options_New.ico");
            // 
            // filtersTree
            // 
            this.filtersTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filtersTree.Location = new System.Drawing.Point(0, 0);
            this.filtersTree.Name = "filtersTree";
            this.filtersTree.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.filtersTree.OptionsBehavior.AutoMoveRowFocus = true;
            this.filtersTree.OptionsBehavior.Editable = false;
            this.filtersTree.OptionsBehavior.ImmediateEditor = false;
            this.filtersTree.OptionsLayout.AddNewColumns = false;
            this.filtersTree.OptionsMenu.EnableColumnMenu = false;
            this.filtersTree.OptionsMenu.EnableFooterMenu = false;
            this.filtersTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.filtersTree.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.filtersTree.OptionsSelection.MultiSelect = true;
            this.filtersTree.OptionsView.ShowCheckBoxes = true;
            this.filtersTree.OptionsView.ShowColumns = false;
            this.filtersTree.OptionsView.ShowHorzLines = false;
            this.filtersTree.OptionsView.ShowIndicator = false;
            this.filtersTree.OptionsView.ShowVertLines = false;
            this.filtersTree.SelectImageList = this.imageList;
            this.filtersTree.Size = new System.Drawing.Size(389, 362);
            this.filtersTree.TabIndex = 4;
            this.filtersTree.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.filtersTree_AfterCollapse);
            this.filtersTree.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.filtersTree_AfterExpand);
            this.filtersTree.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.filtersTree_AfterCheckNode);
            // 
            // TreeFiltersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filtersTree);
            this.Name = "TreeFiltersControl";
            this.Size = new System.Drawing.Size(389, 362);
            ((System.ComponentModel.ISupportInitialize)(this.filtersTree)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Event Changed.
        /// </summary>
        public event EventHandler Changed;
        private void OnChanged()
        {
            if (!ReferenceEquals(Changed, null))
            {
                Changed.Invoke(this, EventArgs.Empty);
            }
        }
        public TreeFiltersControl()
        {
            InitializeComponent();
            // The factory runs on the first request for a FilterInfo and appends that localizer's
            // icons to imageList, so the IcoIndex values it returns point into the shared image
            // list.
            this.m_filterValuesLocalizers = new ObjectCache<FilterInfo, ILocalizerWithNameAndIcon<object>>(delegate(FilterInfo info)
            {
                ILocalizerWithNameAndIcon<object> filterLocalizer = DIContainer.Get<FilterUIService>().GetFilterLocalizer(info);
                filterLocalizer.FillAppend(imageList);
                return filterLocalizer;
            });
        }
        internal IEnumerable<FilterInfo> RawFilters
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_filters;
            }
        }
        /// <summary>
        /// Setting a layout writes it to the stream at once, if saving is on and an extractor
        /// exists, and then applies it to the current nodes.
        /// </summary>
        internal TreeFiltersLayout FiltersLayout
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_layout;
            }
            set
            {
                this.m_layout = value;
                SaveLayout();
                RestoreLayout();
            }
        }
        /// <summary>
        /// Must be called before FillFilters, which needs m_localizer; a null extractor, or a name
        /// the extractor does not list, starts from a new TreeFiltersLayout.
        /// </summary>
        public void Initialize(INamedStreamExtractor layoutExtractor, string layoutName)
        {
            this.m_layoutExtractor = layoutExtractor;
            this.m_layoutName = layoutName;
            if (!ReferenceEquals(this.m_layoutExtractor, null) && this.m_layoutExtractor.Names.Contains(this.m_layoutName))
            {
                using (Stream stream = this.m_layoutExtractor.GetStream(this.m_layoutName))
                {
                    this.m_layout = Quest.Shared.Serialization.Formatters.GetFormatter<TreeFiltersLayout>().DeserializeFrom(stream);
                }
            }
            else
            {
                this.m_layout = new TreeFiltersLayout();
            }
            this.m_localizer = DIContainer.Get<FilterUIService>().GetFilterInfoLocalizer();
            // Appends the filter icons to imageList so each filter's IcoIndex points into it.
            this.m_localizer.FillAppend(imageList);
        }

        /// <summary>
        /// Refills with the filters of the last call; throws ArgumentNullException if none were
        /// given yet.
        /// </summary>
        public void FillFilters(FilterValuesContext context)
        {
            FillFilters(this.m_filters, context);
        }

        public void FillFilters(IEnumerable<FilterInfo> filters, FilterValuesContext context)
        {
            if (ReferenceEquals(filters, null))
            {
                throw new ArgumentNullException("filters");
            }
            this.m_filters = filters;
            // Captures the checked values before the tree is cleared so they can be applied again
            // at the end. On the first fill the tree is empty, so this collection is empty and
            // SetStatusToFilterItems leaves every node unchecked.
            FiltersCollection statusFromFilterItems = GetStatusFromFilterItems();
            FilterUIService filterService = DIContainer.Get<FilterUIService>();
            List<FilterRecordBase> list = new List<FilterRecordBase>();
            filtersTree.DataSource = null;
            // One counter numbers filters and values alike, so every ID in the list is unique; for
            // example, two filters with three values each get 1, 2-4, 5, 6-8.
            int id = 1;
            foreach (FilterInfo filterInfo in this.m_filters)
            {
                NameAndIconPair filterNameIconPair = this.m_localizer.Localize(filterInfo);
                FilterRecord filterRecord = new FilterRecord
                {
                    Info = filterInfo,
                    ID = id++,
                    Name = filterNameIconPair.Name,
                    ImageIndex = filterNameIconPair.IcoIndex
                };
                list.Add(filterRecord);
                // Null value lists make FillFilterItems ask the service for this filter's values
                // and disabled values under context.
                FillFilterItems(list, null, null, filterRecord, filterService, context, ref id);
            }
            // Binding and ForceInitialize create the nodes; with saving off, expand or collapse
            // events raised meanwhile leave the layout untouched.
            this.m_saveEnabled = false;
            this.filtersTree.DataSource = list;
            this.filtersTree.RefreshDataSource();
            this.filtersTree.ForceInitialize();
            RestoreLayout();
            this.m_saveEnabled = true;
            // Values that no longer exist in the rebuilt tree are not found and are dropped from
            // the selection.
            SetStatusToFilterItems(statusFromFilterItems);
        }

        /// <summary>
        /// Adds values from collection that have no node yet, under filters already in the tree.
        /// FillFilters must have bound a list first, because the DataSource is cast back to
        /// List&lt;FilterRecordBase&gt;.
        /// </summary>
        public void FillMissed(FiltersCollection collection)
        {
            FilterUIService service = DIContainer.Get<FilterUIService>();
            List<FilterRecordBase> list = (List<FilterRecordBase>)this.filtersTree.DataSource;
            this.filtersTree.DataSource = null;
            // New IDs continue after the highest existing one; for example, IDs 1 to 8 give 9 for
            // the first added value.
            int id = ((list.Count == 0) ? 1 : (list.Max((FilterRecordBase record) => record.ID) + 1));
            using (IEnumerator<KeyValuePair<FilterInfo, List<object>>> enumerator = collection.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<FilterInfo, List<object>> _filterPair = enumerator.Current;
                    Func<FilterRecordBase, bool> predicate = delegate(FilterRecordBase record)
                    {
                        if (record is FilterRecord)
                        {
                            FilterInfo info = ((FilterRecord)record).Info;
                            return info == _filterPair.Key;
                        }
                        return false;
                    };
                    // Filters in collection that have no record in the tree are skipped.
                    FilterRecord filterRecord = list.FirstOrDefault(predicate) as FilterRecord;
                    if (!ReferenceEquals(filterRecord, null))
                    {
                        List<object> missingValues = new List<object>();
                        using (List<object>.Enumerator enumerator2 = _filterPair.Value.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                object _value = enumerator2.Current;
                                Func<FilterRecordBase, bool> itemPredicate = delegate(FilterRecordBase record)
                                {
                                    return record is FilterItemRecord && ((FilterItemRecord)record).Item.Equals(_value);
                                };
                                // A value counts as present when any item record in the list,
                                // under any filter, equals it.
                                if (!list.Any(itemPredicate))
                                {
                                    missingValues.Add(_value);
                                }
                            }
                        }
                        // Passing both lists means the service is not asked for values; the new
                        // records join the same list and point to filterRecord by ParentID.
                        FillFilterItems(list, missingValues, Quest.Shared.Collections.NullList<object>.Instance, filterRecord, service, null, ref id);
                    }
                }
            }
            // Unlike FillFilters, this does not apply the layout again.
            this.m_saveEnabled = false;
            this.filtersTree.DataSource = list;
            this.filtersTree.RefreshDataSource();
            this.filtersTree.ForceInitialize();
            this.m_saveEnabled = true;
        }

        /// <summary>
        /// Looks only at top-level nodes and leaves hidden filters out.
        /// </summary>
        public List<FilterInfo> GetCheckedFilters()
        {
            List<FilterInfo> list = new List<FilterInfo>();
            foreach (TreeListNode node in filtersTree.Nodes)
            {
                if (node.Visible && node.Checked)
                {
                    list.Add(GetRecord(node).Info);
                }
            }
            return list;
        }

        public void SetStatusToFilters(List<FilterInfo> filters)
        {
            SetStatusToFilters(filters, true);
        }

        /// <summary>
        /// Each filter in filters gets status and every other filter the opposite; visible values
        /// follow their filter, while hidden ones keep their state. With status false, for example,
        /// the listed filters are cleared and all others are checked.
        /// </summary>
        public void SetStatusToFilters(List<FilterInfo> filters, bool status)
        {
            IEnumerator enumerator = filtersTree.Nodes.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    TreeListNode node = (TreeListNode)enumerator.Current;
                    bool check = !filters.Contains(GetRecord(node).Info) ? (!status) : status;
                    node.Checked = check;
                    foreach (TreeListNode child in node.Nodes)
                    {
                        if (child.Visible)
                        {
                            child.Checked = check;
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        public void SetStatusToFilterItems(FiltersCollection collection)
        {
            SetStatusToFilterItems(collection, true);
        }

        public void SetStatusToFilterItems(FiltersCollection collection, bool status)
        {
            SetStatusToFilterItems(collection, status, null);
        }

        /// <summary>
        /// Each filter in collection gets its listed values set to status and its other values,
        /// hidden ones included, set to the opposite, and its own state is then derived from them.
        /// A filter missing from collection is set to the opposite along with all its values.
        /// Filters in ignoreFilters keep their states, and Changed is raised once at the end.
        /// </summary>
        public void SetStatusToFilterItems(FiltersCollection collection, bool status, IList<FilterInfo> ignoreFilters)
        {
            // Keeps filtersTree_AfterCheckNode from reacting to the check changes made below.
            this.m_checkedChanging = true;
            IList<FilterInfo> ignored = ignoreFilters;
            if (ignoreFilters == null)
            {
                ignored = Quest.Shared.Collections.NullList<FilterInfo>.Instance;
            }
            ignoreFilters = ignored;
            IEnumerator enumerator = filtersTree.Nodes.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    TreeListNode node = (TreeListNode)enumerator.Current;
                    FilterInfo info = GetRecord(node).Info;
                    if (!ignoreFilters.Contains(info))
                    {
                        List<object> list;
                        if (collection.TryGetValue(info, out list))
                        {
                            foreach (TreeListNode child in node.Nodes)
                            {
                                child.Checked = ((list.Contains(GetItemRecord(child).Item)) ? status : (!status));
                            }
                            // The values were set one by one without the handler, so the filter's
                            // checked, unchecked or indeterminate state is derived here.
                            RefreshCheckStatus(node);
                        }
                        else
                        {
                            node.Checked = !status;
                            foreach (TreeListNode child in node.Nodes)
                            {
                                child.Checked = !status;
                            }
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            OnChanged();
            this.m_checkedChanging = false;
        }

        /// <summary>
        /// Indeterminate filters belong to neither status and are never returned.
        /// </summary>
        public List<FilterInfo> GetStatusFromFilters(bool status)
        {
            List<FilterInfo> list = new List<FilterInfo>();
            foreach (TreeListNode node in filtersTree.Nodes)
            {
                if (node.Visible && node.CheckState != CheckState.Indeterminate && node.Checked == status)
                {
                    list.Add(GetRecord(node).Info);
                }
            }
            return list;
        }

        public FiltersCollection GetStatusFromFilterItems()
        {
            return GetStatusFromFilterItems(true, true);
        }

        /// <summary>
        /// A filter is listed when it is partly checked, or when it is wholly at status and
        /// returnItemsForWholeFilter is set; its list holds its visible values whose check equals
        /// status. For example, value A checked and B unchecked give an indeterminate filter,
        /// listed as [A] for status true; with both checked and the flag false, the filter is left
        /// out.
        /// </summary>
        public FiltersCollection GetStatusFromFilterItems(bool status, bool returnItemsForWholeFilter)
        {
            FiltersCollection filtersCollection = new FiltersCollection();
            IEnumerator enumerator = filtersTree.Nodes.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    TreeListNode node = (TreeListNode)enumerator.Current;
                    if (node.Visible && (node.CheckState == CheckState.Indeterminate || (node.Checked == status && returnItemsForWholeFilter)))
                    {
                        List<object> list = new List<object>();
                        foreach (TreeListNode child in node.Nodes)
                        {
                            if (child.Visible && child.Checked == status)
                            {
                                list.Add(GetItemRecord(child).Item);
                            }
                        }
                        filtersCollection.Add(GetRecord(node).Info, list);
                    }
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            return filtersCollection;
        }

        /// <summary>
        /// Gets a text of the checked filters, a line each: the filter's name and its checked values.
        /// </summary>
        /// <param name="allowHtmlText">If set to <c>true</c>, names are bold and lines end with a break tag.</param>
        public string GetOverview(bool allowHtmlText)
        {
            System.Text.StringBuilder overview = new System.Text.StringBuilder();
            // Uses the default of checked values, including both partly and wholly checked visible
            // filters.
            foreach (KeyValuePair<FilterInfo, List<object>> pair in GetStatusFromFilterItems())
            {
                ILocalizerWithNameAndIcon<object> valueLocalizer = this.m_filterValuesLocalizers.GetValue(pair.Key);
                string name = this.m_localizer.Localize(pair.Key).Name;
                // Values are localized with the same cached localizer that named the value nodes.
                string values = string.Join(", ", pair.Value.Select(value => valueLocalizer.Localize(value).Name));
                if (allowHtmlText)
                {
                    // Names and values are HTML-encoded before the tags are added, so a character
                    // such as '<' in a value cannot break the markup.
                    overview.Append("<b>" + System.Net.WebUtility.HtmlEncode(name) + "</b>: " + System.Net.WebUtility.HtmlEncode(values) + "<br>");
                }
                else
                {
                    overview.AppendLine(name + ": " + values);
                }
            }
            return overview.ToString();
        }

        public void ExpandAll()
        {
            filtersTree.ExpandAll();
        }

        public void CollapseAll()
        {
            filtersTree.CollapseAll();
        }

        /// <summary>
        /// Writes the whole of m_layout to a new stream under m_layoutName; it is skipped while
        /// m_saveEnabled is off or when no extractor was given.
        /// </summary>
        private void SaveLayout()
        {
            if (!this.m_saveEnabled)
            {
                return;
            }
            if (ReferenceEquals(this.m_layoutExtractor, null))
            {
                return;
            }
            using (Stream stream = this.m_layoutExtractor.GenerateStream(this.m_layoutName))
            {
                Quest.Shared.Serialization.Formatters.GetFormatter<TreeFiltersLayout>().SerializeTo(this.m_layout, stream);
            }
        }

        private void RestoreLayout()
        {
            RestoreLayout(this.m_layout);
        }

        /// <summary>
        /// Turns saving off so that setting Expanded below does not fire handlers that rewrite
        /// CollapsedFilters and the stream; the finally block turns it back on even if a lookup
        /// throws. A null layout changes nothing.
        /// </summary>
        private void RestoreLayout(TreeFiltersLayout layout)
        {
            this.m_saveEnabled = false;
            try
            {
                if (!ReferenceEquals(layout, null))
                {
                    ArrayList arrayList = new ArrayList(filtersTree.Nodes);
                    foreach (TreeListNode node in arrayList)
                    {
                        FilterInfo info = GetRecord(node).Info;
                        if (layout.HiddenFilters.Contains(info))
                        {
                            node.Visible = false;
                        }
                        else
                        {
                            node.Visible = true;
                            // A hidden filter keeps its expanded state and its values' visibility
                            // as they were; only visible filters take both from the layout.
                            node.Expanded = !layout.CollapsedFilters.Contains(info);
                            List<object> list;
                            // TryGetValue leaves list null for a filter with no hidden values, and
                            // then every value of that filter is shown.
                            layout.HiddenItems.TryGetValue(info, out list);
                            {
                                foreach (TreeListNode child in node.Nodes)
                                {
                                    child.Visible = (list == null || !list.Contains(GetItemRecord(child).Item));
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                this.m_saveEnabled = true;
            }
        }

        /// <summary>
        /// Appends one FilterItemRecord per value under parent, numbering from recordId and
        /// advancing it for the caller. A null filterValues or filterDisabledValues is fetched from
        /// service for parent.Info and context.
        /// </summary>
        private void FillFilterItems(List<FilterRecordBase> dataSource, IList<object> filterValues, IList<object> filterDisabledValues, FilterRecord parent, FilterUIService service, FilterValuesContext context, ref int recordId)
        {
            filterValues = (filterValues ?? (IList<object>)service.GetFilterValues(parent.Info, context));
            filterDisabledValues = (filterDisabledValues ?? (IList<object>)service.GetFilterDisabledValues(parent.Info, context));
            ILocalizerWithNameAndIcon<object> localizerWithNameAndIcon = this.m_filterValuesLocalizers.GetValue(parent.Info);
            foreach (object value in filterValues)
            {
                NameAndIconPair nameAndIconPair = localizerWithNameAndIcon.Localize(value);
                FilterItemRecord item = new FilterItemRecord
                {
                    Item = value,
                    ID = recordId++,
                    ParentID = parent.ID,
                    Name = nameAndIconPair.Name,
                    ImageIndex = nameAndIconPair.IcoIndex,
                    Enabled = !filterDisabledValues.Contains(value)
                };
                dataSource.Add(item);
            }
        }

        /// <summary>
        /// Gives the filter the common state of all its values, hidden ones included, or
        /// Indeterminate when any two differ; for example, Checked, Checked, Unchecked gives
        /// Indeterminate. A filter with no values is left as it is.
        /// </summary>
        private static void RefreshCheckStatus(TreeListNode filterNode)
        {
            if (filterNode.Nodes.Count == 0)
            {
                return;
            }
            CheckState checkState = filterNode.Nodes.FirstNode.CheckState;
            foreach (TreeListNode node in filterNode.Nodes)
            {
                if (checkState != node.CheckState)
                {
                    checkState = CheckState.Indeterminate;
                    break;
                }
            }
            filterNode.CheckState = checkState;
        }

        /// <summary>
        /// Handles check changes: a node left indeterminate becomes checked, a change to a value
        /// recomputes its filter's state, and a change to a filter is copied to its visible values.
        /// m_checkedChanging stops the changes made here from being handled again.
        /// </summary>
        private void filtersTree_AfterCheckNode(object sender, NodeEventArgs e)
        {
            if (!this.m_checkedChanging)
            {
                this.m_checkedChanging = true;
                if (e.Node.CheckState == CheckState.Indeterminate)
                {
                    e.Node.Checked = true;
                }
                if (!ReferenceEquals(e.Node.ParentNode, null))
                {
                    RefreshCheckStatus(e.Node.ParentNode);
                }
                else
                {
                    foreach (TreeListNode node in e.Node.Nodes)
                    {
                        if (node.Visible)
                        {
                            node.Checked = e.Node.Checked;
                        }
                    }
                }
                OnChanged();
                this.m_checkedChanging = false;
            }
        }

        /// <summary>
        /// Only filter records are parents in the list, so the node here holds a FilterRecord; the
        /// handler is skipped while the tree is filled or a layout is applied.
        /// </summary>
        private void filtersTree_AfterCollapse(object sender, NodeEventArgs e)
        {
            if (!this.m_saveEnabled)
            {
                return;
            }
            this.m_layout.CollapsedFilters.Add(GetRecord(e.Node).Info);
            SaveLayout();
        }

        /// <summary>
        /// Reverses the collapse handler by removing the filter from CollapsedFilters and saving.
        /// </summary>
        private void filtersTree_AfterExpand(object sender, NodeEventArgs e)
        {
            if (!this.m_saveEnabled)
            {
                return;
            }
            this.m_layout.CollapsedFilters.Remove(GetRecord(e.Node).Info);
            SaveLayout();
        }

        /// <summary>
        /// The cast throws for value nodes, so callers pass only top-level nodes.
        /// </summary>
        private FilterRecord GetRecord(TreeListNode node)
        {
            object dataRecordByNode = filtersTree.GetDataRecordByNode(node);
            return (FilterRecord)dataRecordByNode;
        }

        /// <summary>
        /// Used for child nodes, which hold FilterItemRecord.
        /// </summary>
        private FilterItemRecord GetItemRecord(TreeListNode node)
        {
            return (FilterItemRecord)filtersTree.GetDataRecordByNode(node);
        }
    }
}
