/*
 * Builds and feeds a DevExpress grid that lists pair records with a status icon, name and type,
 * plus hidden columns used for grouping, filtering and row colouring. InitializeView must run
 * first: it stores the image list, localizers, editors, columns and format condition that
 * ApplyFilters, GetGroupingColumn, the overview methods and BackColor all read. GetDataSource
 * turns each search decorator into a record through the abstract CreateRecord, sorts the results
 * and keeps them in one list, which Values, Count and RawValues all expose. GetOverview counts
 * records by type, by status then type, or by type then status, depending on OverviewGroup, and
 * its result feeds both the hint text and the super tooltip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.Utils;
using Quest.Common.Forms;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;
using Quest.Schema.Common.UI.ModelViewers.Pair.Multi;
using Quest.Shared;
using Quest.Shared.Collections.Comparison;
using Quest.Shared.Dictionary;
using Quest.Shared.Utils;
using ImageList = System.Windows.Forms.ImageList;

namespace Quest.Schema.Common.UI.ModelViewers.Pair
{
    /// <summary>
    /// Base for pair-record plain grids; derived classes supply CreateRecord. Because GetDataSource
    /// calls List.Sort with the default comparer, TRecord needs a default ordering once the list
    /// holds more than one record.
    /// </summary>
    public abstract class PairModelPlainGridViewController<TRecord, TTreeNodeContent> : ModelPlainGridViewController
        where TRecord : IPairRecord
        where TTreeNodeContent : PairModelTreeViewNodeContent
    {
        #region Consts.

        /// <summary>
        /// Visible position of the Type column, the last of the visible columns after the status
        /// image (0) and name (2).
        /// </summary>
        protected const int LastColumnVisibleIndex = 3;

        #endregion

        #region Members.

        /// <summary>
        /// Single backing list: GetDataSource, Values and RawValues all return this same instance,
        /// so refilling or clearing it changes what every holder of the reference sees.
        /// </summary>
        private readonly List<TRecord> m_list = new List<TRecord>();

        /// <summary>
        /// Only the status image, name and type columns are shown; the type index, format, status
        /// index and sync status index columns stay hidden and exist for grouping, filtering and
        /// the row colour rule.
        /// </summary>
        private GridColumn m_clmnName, m_clmnType, m_clmnFormat, m_clmnStatusImage, m_clmnTypeIndex, m_clmnStatusIndex, m_clmnSyncStatusIndex;
        /// <summary>
        /// Colours rows whose ByDepend value is true; BackColor reads and writes its appearance.
        /// </summary>
        private StyleFormatCondition m_byDependStyleFormatCondition;
        /// <summary>
        /// Shared image list into which the localizers append icons; tooltip items index into it by
        /// IcoIndex.
        /// </summary>
        private ImageList m_images;

        /// <summary>
        /// Maps a type index to a plural name and icon for overview lines.
        /// </summary>
        private ILocalizerWithNameAndIcon<int> m_pluralTypeLocalizer;
        /// <summary>
        /// Maps a compare status to the name and icon used in overviews and in the status index
        /// column.
        /// </summary>
        private ILocalizerWithNameAndIcon<CompareStatuses> m_overviewStatusLocalizer;

        #endregion

        protected PairModelPlainGridViewController(ProviderPlatforms platform)
            : base(platform)
        {
        }

        /// <summary>
        /// Overviews are grouped by status until a caller changes this.
        /// </summary>
        private PairModelPlainGridViewGroup m_overviewGroup = PairModelPlainGridViewGroup.ByStatus;
        public PairModelPlainGridViewGroup OverviewGroup
        {
            [DebuggerStepThrough]
            get
            {
                return m_overviewGroup;
            }
            set
            {
                // The field is assigned before SetOverview so any overview built during that call
                // already reads the new grouping; the call runs even when the value has not
                // changed.
                m_overviewGroup = value;

                SetOverview();
            }
        }

        /// <summary>
        /// Returns the live backing list, not a copy, so changes made through it reach the grid
        /// data.
        /// </summary>
        public List<TRecord> RawValues { [DebuggerStepThrough] get { return m_list; } }

        private DEColumnEditor m_compareStatusEditor;
        /// <summary>
        /// Null until InitializeView has created the editor; the status image column uses the same
        /// instance.
        /// </summary>
        public DEColumnEditor CompareStatusEditor { [DebuggerStepThrough] get { return m_compareStatusEditor; } }

        #region IModelViewController members

        /// <summary>
        /// Only the status image and type columns are offered to reports, keyed to the captions
        /// "Status" and "Type".
        /// </summary>
        public override Dictionary<GridColumn, string> GetReportBindingList()
        {
            return new Dictionary<GridColumn, string>
                    {
                        {m_clmnStatusImage, "Status"},
                        {m_clmnType, "Type"}
                    };
        }

        /// <summary>
        /// Empties the records only; columns, editors and format conditions stay in place.
        /// </summary>
        public void ClearDataSource()
        {
            m_list.Clear();
        }

        /// <summary>
        /// The base clear runs first, then the record list is emptied.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            ClearDataSource();
        }

        public override void ApplyFilters(FiltersCollection filters)
        {
            // When a filter key is absent, TryGetValue leaves the list null and that null is still
            // passed on through SafeCast, so each of the three hidden columns gets its filter
            // reapplied on every call.
            List<object> syncStatuses;
            filters.TryGetValue(CommonFilters.SyncStatus, out syncStatuses);
            CommonFiltersHelper.ChangeFilterBySyncStatus(m_clmnSyncStatusIndex, syncStatuses.SafeCast<SyncStatuses>());
            List<object> statuses;
            filters.TryGetValue(CommonFilters.CompareStatus, out statuses);
            CommonFiltersHelper.ChangeFilterByCompareStatus(m_clmnStatusIndex, statuses.SafeCast<CompareStatuses>());
            List<object> objTypes;
            filters.TryGetValue(CommonFilters.PairModelTypes, out objTypes);
            CommonFiltersHelper.ChangeFilterByObjectType(m_clmnTypeIndex, objTypes.SafeCast<int>());
        }

        /// <summary>
        /// Records pass through unchanged here; filtering happens on the hidden columns configured
        /// in ApplyFilters.
        /// </summary>
        public override IEnumerable FilterRecords(IEnumerable records, FiltersCollection filter)
        {
            return records;
        }

        #endregion

        #region DataSource

        #region Initialize columns.

        protected override void InitializeView(GridView view, ImageList images, DevExpress.XtraEditors.Repository.RepositoryItemCollection repositoryItems)
        {
            #region Localizers fill

            // Kept so overview tooltip items can point at the icons the localizers append below.
            m_images = images;

            m_pluralTypeLocalizer = DIContainer.Get<SchemaUIService>().GetPluralTypeLocalizer();
            // The plural type and overview status icons are appended to the shared list before any
            // editor is built from that list.
            m_pluralTypeLocalizer.FillAppend(m_images);

            m_overviewStatusLocalizer = DIContainer.Get<SchemaUIService>().GetOverviewCompareStatusLocalizer();
            m_overviewStatusLocalizer.FillAppend(m_images);

            // Compare status editor for the status image column, filled from the compare status
            // localizer for every CompareStatuses value.
            m_compareStatusEditor = DEColumnEditor.CreateWithFillImages(repositoryItems, images.ToHost(), DEColumnEditorConfig.CloseUpEditBox,
                                                                                   new RepositoryItemsLocalizeFiller<CompareStatuses>(DIContainer.Get<SchemaUIService>().GetCompareStatusLocalizer(), EnumHelper.GetValues<CompareStatuses>()));
            // One type editor, filled for every type index known to SchemaService, is shared by
            // the visible Type column and the hidden type index column.
            var typeEditor = DEColumnEditor.CreateWithFillImages(repositoryItems, images.ToHost(), DEColumnEditorConfig.CloseUpEditBox | DEColumnEditorConfig.SetImagesToItems,
                                                                                   new RepositoryItemsLocalizeFiller<int>(DIContainer.Get<SchemaUIService>().GetTypeLocalizer(), DIContainer.Get<SchemaService>().Types.GetAllIndexes()));


            #endregion

            #region Creating columns.

            m_clmnName = new GridColumn();

            m_clmnType = new GridColumn();
            m_clmnTypeIndex = new GridColumn();
            m_clmnFormat = new GridColumn();
            m_clmnStatusImage = new GridColumn();
            m_clmnStatusIndex = new GridColumn();
            m_clmnSyncStatusIndex = new GridColumn();


            #endregion

            #region Basic column properties.

            // Three columns are visible; the other four stay hidden but remain in the view so
            // grouping and filters can use them.
            m_clmnStatusImage.Visible = true;
            m_clmnName.Visible = true;
            m_clmnType.Visible = true;

            m_clmnTypeIndex.Visible = false;
            m_clmnFormat.Visible = false;
            m_clmnStatusIndex.Visible = false;
            m_clmnSyncStatusIndex.Visible = false;

            // Binds to the record's Status field, as the hidden status index column also does;
            // this one shows the compare status through m_compareStatusEditor.
            m_clmnStatusImage.Caption = "Status";
            m_clmnStatusImage.FieldName = "Status";
            m_clmnStatusImage.Name = "clmnStatusImage";
            m_clmnStatusImage.OptionsColumn.AllowEdit = false;
            m_clmnStatusImage.OptionsColumn.AllowFocus = false;
            m_clmnStatusImage.OptionsColumn.AllowGroup = DefaultBoolean.True;
            m_clmnStatusImage.OptionsColumn.AllowMerge = DefaultBoolean.True;
            m_clmnStatusImage.OptionsColumn.FixedWidth = true;
            m_clmnStatusImage.OptionsColumn.ReadOnly = true;
            m_clmnStatusImage.OptionsColumn.ShowInCustomizationForm = false;
            m_clmnStatusImage.OptionsFilter.AllowAutoFilter = false;
            m_clmnStatusImage.OptionsFilter.AllowFilter = false;
            m_clmnStatusImage.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // A narrow fixed width suits a column that shows only an image.
            m_clmnStatusImage.Width = 25;
            m_clmnStatusImage.ColumnEdit = m_compareStatusEditor;
            
            m_clmnName.Caption = "Name";
            m_clmnName.FieldName = "Name";
            m_clmnName.Name = "clmnName";
            m_clmnName.OptionsColumn.AllowEdit = false;
            m_clmnName.OptionsColumn.AllowFocus = false;
            m_clmnName.OptionsColumn.AllowGroup = DefaultBoolean.True;
            // Sorting by name is switched off in the grid; row order comes from the m_list.Sort
            // call in GetDataSource.
            m_clmnName.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_clmnName.OptionsColumn.ReadOnly = true;
            m_clmnName.OptionsFilter.AllowAutoFilter = false;
            m_clmnName.OptionsFilter.AllowFilter = false;
            m_clmnName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            
            m_clmnType.Caption = "Type";
            m_clmnType.FieldName = "Type";
            // Filtering by value compares the stored type number, not the text the editor shows.
            m_clmnType.FilterMode = ColumnFilterMode.Value;
            m_clmnType.MinWidth = 90;
            m_clmnType.Name = "clmnType";
            m_clmnType.OptionsColumn.AllowEdit = false;
            m_clmnType.OptionsColumn.AllowFocus = false;
            m_clmnType.OptionsColumn.AllowGroup = DefaultBoolean.True;
            m_clmnType.OptionsColumn.AllowSort = DefaultBoolean.False;
            m_clmnType.OptionsColumn.AllowIncrementalSearch = false;
            m_clmnType.OptionsColumn.ReadOnly = true;
            m_clmnType.OptionsFilter.AllowAutoFilter = false;
            m_clmnType.OptionsFilter.AllowFilter = false;
            m_clmnType.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            m_clmnType.ColumnEdit = typeEditor;
            // With Custom sort mode, DevExpress leaves the ordering of this column to the view's
            // custom sort handling.
            m_clmnType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;

            // Hidden column on StrongTypeIndex; GetGroupingColumn returns it for index -1 and
            // ApplyFilters filters it by object type.
            m_clmnTypeIndex.Caption = "clmnTypeIndex";
            m_clmnTypeIndex.FieldName = "StrongTypeIndex";
            m_clmnTypeIndex.Name = "clmnTypeIndex";
            m_clmnTypeIndex.OptionsColumn.AllowEdit = false;
            m_clmnTypeIndex.OptionsColumn.AllowFocus = false;
            m_clmnTypeIndex.OptionsColumn.AllowIncrementalSearch = false;
            m_clmnTypeIndex.OptionsColumn.AllowMerge = DefaultBoolean.True;
            m_clmnTypeIndex.OptionsColumn.AllowMove = false;
            m_clmnTypeIndex.OptionsColumn.AllowSize = false;
            m_clmnTypeIndex.OptionsColumn.ShowCaption = false;
            m_clmnTypeIndex.OptionsColumn.ShowInCustomizationForm = false;
            m_clmnTypeIndex.OptionsFilter.AllowAutoFilter = false;
            m_clmnTypeIndex.OptionsFilter.AllowFilter = false;
            m_clmnTypeIndex.OptionsFilter.ImmediateUpdateAutoFilter = false;
            m_clmnTypeIndex.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            m_clmnTypeIndex.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            m_clmnTypeIndex.ColumnEdit = typeEditor;

            // Hidden boolean ByDepend column; the format condition below colours a whole row when
            // its value is true.
            m_clmnFormat.Caption = "ByDepend";
            m_clmnFormat.FieldName = "ByDepend";
            m_clmnFormat.Name = "clmnFormat";
            m_clmnFormat.OptionsColumn.AllowGroup = DefaultBoolean.True;
            m_clmnFormat.OptionsFilter.AllowAutoFilter = false;
            m_clmnFormat.OptionsFilter.AllowFilter = false;
            m_clmnFormat.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;

            // Hidden second column on Status, used for grouping (index -2) and the compare status
            // filter; its editor uses the overview status localizer.
            m_clmnStatusIndex.Caption = "StatusIndex";
            m_clmnStatusIndex.FieldName = "Status";
            m_clmnStatusIndex.Name = "clmnStatusIndex";
            m_clmnStatusIndex.OptionsColumn.AllowEdit = false;
            m_clmnStatusIndex.OptionsColumn.AllowFocus = false;
            m_clmnStatusIndex.OptionsColumn.AllowIncrementalSearch = false;
            m_clmnStatusIndex.OptionsColumn.AllowMove = false;
            m_clmnStatusIndex.OptionsColumn.AllowSize = false;
            m_clmnStatusIndex.OptionsColumn.ShowCaption = false;
            m_clmnStatusIndex.OptionsColumn.ShowInCustomizationForm = false;
            m_clmnStatusIndex.OptionsFilter.AllowAutoFilter = false;
            m_clmnStatusIndex.OptionsFilter.AllowFilter = false;
            m_clmnStatusIndex.OptionsFilter.ImmediateUpdateAutoFilter = false;
            m_clmnStatusIndex.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            m_clmnStatusIndex.ColumnEdit = DEColumnEditor.Create(repositoryItems, images.ToHost(), DEColumnEditorConfig.CloseUpEditBox | DEColumnEditorConfig.SetImagesToItems,
                                                                                   new RepositoryItemsLocalizeFiller<CompareStatuses>(m_overviewStatusLocalizer, EnumHelper.GetValues<CompareStatuses>(default(CompareStatuses))));

            // Hidden column on SyncStatus, used for grouping (index -3) and the sync status
            // filter.
            m_clmnSyncStatusIndex.Caption = "SyncStatusIndex";
            m_clmnSyncStatusIndex.FieldName = "SyncStatus";
            m_clmnSyncStatusIndex.Name = "clmnSyncStatusIndex";
            m_clmnSyncStatusIndex.OptionsFilter.AllowAutoFilter = false;
            m_clmnSyncStatusIndex.OptionsFilter.AllowFilter = false;
            m_clmnSyncStatusIndex.OptionsColumn.AllowIncrementalSearch = false;

            m_clmnSyncStatusIndex.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            m_clmnSyncStatusIndex.ColumnEdit = DEColumnEditor.CreateWithFillImages(repositoryItems, images.ToHost(), DEColumnEditorConfig.CloseUpEditBox | DEColumnEditorConfig.SetImagesToItems,
                                                                                   new RepositoryItemsLocalizeFiller<SyncStatuses>(DIContainer.Get<SchemaUIService>().GetSyncStatusLocalizer(), EnumHelper.GetValues<SyncStatuses>(default(SyncStatuses))));

            #endregion

            #region Add Columns to View and set indeces.

            // Columns are added in this order, so the status image column sits at position 0 of
            // view.Columns.
            view.Columns.AddRange(new[] {m_clmnStatusImage, m_clmnName, m_clmnType, m_clmnTypeIndex, m_clmnFormat, m_clmnStatusIndex, m_clmnSyncStatusIndex});

            // Visible order: status image, name, then type at LastColumnVisibleIndex.
            m_clmnStatusImage.VisibleIndex = 0;
            view.Columns[0].VisibleIndex = 1;
            m_clmnName.VisibleIndex = 2;
            m_clmnName.Width = 311;
            m_clmnType.VisibleIndex = LastColumnVisibleIndex;
            m_clmnType.Width = 104;

            #endregion

            #region Format conditions.

            // Rows whose ByDepend value equals true get a light cyan background across the whole
            // row.
            m_byDependStyleFormatCondition = new StyleFormatCondition();
            m_byDependStyleFormatCondition.Appearance.BackColor = Color.LightCyan;
            m_byDependStyleFormatCondition.Appearance.Options.UseBackColor = true;
            m_byDependStyleFormatCondition.ApplyToRow = true;
            m_byDependStyleFormatCondition.Column = m_clmnFormat;
            m_byDependStyleFormatCondition.Condition = FormatConditionEnum.Equal;
            m_byDependStyleFormatCondition.Value1 = true;
            view.FormatConditions.AddRange(new[] {m_byDependStyleFormatCondition});

            #endregion

            #region DataGridView extra properties.

            // Group rows show the group value's image, then its display text and then the group
            // summary text.
            view.GroupFormat = "[#image]{1} {2}";
            // New groups open expanded, so grouping never hides records.
            view.OptionsBehavior.AutoExpandAllGroups = true;

            #endregion
        }

        #endregion

        protected override object GetDataSource(IEnumerable<ISearchLevelsDecorator<string>> dataSource)
        {

            // The previous records are discarded before each rebuild.
            m_list.Clear();

            {
                foreach (ISearchLevelsDecorator<string> item in dataSource)
                {
                    // Every item must be a SelectedRowObject of TTreeNodeContent; any other
                    // decorator makes this cast throw.
                    var decorator = (SelectedRowObject<TTreeNodeContent>)item;
                    var record = CreateRecord(Resolver.Resolve(decorator.Levels), decorator);
                    // CreateRecord may return null to leave a decorator out of the grid.
                    if (record != null)
                    {
                        m_list.Add(record);
                    }
                }
            }

            // Sorting uses TRecord's default comparison; the sorted list then becomes the grid's
            // data source.
            m_list.Sort();

            return m_list;
        }

        /// <summary>
        /// Builds a record from the resolved level string and its decorator; returning null skips
        /// that row.
        /// </summary>
        protected abstract TRecord CreateRecord(string levels, SelectedRowObject<TTreeNodeContent> decorator);

        protected override object GetAppendDataSource(IEnumerable<ISearchLevelsDecorator<string>> part, out IEnumerable appendData)
        {
            // Appending is never supported; every call throws.
            throw new NotSupportedException("Append not supported");
        }

        public override IEnumerable Values { [DebuggerStepThrough] get { return m_list; } }
        /// <summary>
        /// m_list is readonly and set at construction, so this always reports the list's current
        /// count.
        /// </summary>
        public override int Count { [DebuggerStepThrough] get { return m_list == null ? 0 : m_list.Count; } }

        /// <summary>
        /// Grouping infos carry negative indexes that select a hidden column: -1 type, -2 status,
        /// -3 sync status; any other index throws.
        /// </summary>
        protected override GridColumn GetGroupingColumn(DataGroupInfo info)
        {
            switch (info.Index)
            {
                case -1:
                    return m_clmnTypeIndex;
                case -2:
                    return m_clmnStatusIndex;
                case -3:
                    return m_clmnSyncStatusIndex;
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
        }

        protected override string GetOverviewHint(IEnumerable data)
        {
            // The outer overview key is a status in ByStatus mode and a type in ByType mode, so
            // the loop variable named statusItem can hold either.
            var overview = GetOverview(data);
            var overviewHint = new StringBuilder();
            if (OverviewGroup == PairModelPlainGridViewGroup.None)
            {
                // In None mode GetOverview returns exactly one entry under an empty key, so First
                // always finds it and only its type counts are listed.
                var objectTypeOverview = overview.First().Value;
                foreach (var typeItem in objectTypeOverview)
                {
                    overviewHint.AppendFormat("{0}: {1}", typeItem.Key.Name, typeItem.Value);
                    overviewHint.AppendLine();
                }
            }
            else
            {
                foreach (var statusItem in overview)
                {
                    // Each group line shows the sum of its inner counts; for inner counts of 3 and
                    // 2 the header reads "name: 5", followed by two indented lines.
                    overviewHint.AppendFormat("{0}: {1}", statusItem.Key.Name
                                                            , Convert.ToInt32(statusItem.Value.Sum(pair => pair.Value)));
                    overviewHint.AppendLine();

                    foreach (var typeItem in statusItem.Value)
                    {
                        overviewHint.AppendFormat("     {0}: {1}", typeItem.Key.Name, typeItem.Value);
                        overviewHint.AppendLine();
                    }
                }
            }

            return overviewHint.ToString();
        }

        /// <summary>
        /// Builds the same overview as GetOverviewHint, but as tooltip items with icons from the
        /// shared image list.
        /// </summary>
        protected override SuperToolTip GetOverviewSuperTip(IEnumerable data)
        {
            var superToolTip = new SuperToolTip();
            // Keeps stacked overview lines tight.
            superToolTip.DistanceBetweenItems = 1;
            var overview = GetOverview(data);
            if(OverviewGroup == PairModelPlainGridViewGroup.None)
            {
                var objectTypeOverview = overview.First().Value;
                foreach (var typeItem in objectTypeOverview)
                {
                    var toolTipItem = superToolTip.Items.Add(string.Format("{0}: {1}", typeItem.Key.Name, typeItem.Value));
                    toolTipItem.Images = m_images;
                    // IcoIndex points into m_images, which InitializeView filled through the
                    // localizers.
                    toolTipItem.ImageIndex = typeItem.Key.IcoIndex;
                }
            }
            else
            {
                foreach (var statusItem in overview)
                {
                    var rootToolTipItem = superToolTip.Items.Add(string.Format("{0}: {1}", statusItem.Key.Name
                                                                                        , Convert.ToInt32(statusItem.Value.Sum(pair => pair.Value))));
                    rootToolTipItem.Images = m_images;
                    rootToolTipItem.ImageIndex = statusItem.Key.IcoIndex;

                    foreach (var typeItem in statusItem.Value)
                    {
                        var toolTipItem = superToolTip.Items.Add(string.Format("{0}: {1}", typeItem.Key.Name, typeItem.Value));
                        toolTipItem.Images = m_images;
                        toolTipItem.ImageIndex = typeItem.Key.IcoIndex;
                        // Indents inner lines under their group header.
                        toolTipItem.LeftIndent = 15;
                    }

                    // A short separator follows every group, including the last one.
                    var separator = superToolTip.Items.AddSeparator();
                    separator.MaxWidth = 5;
                }

                // Drops the separator left after the last group; the count check keeps an empty
                // overview from failing here.
                if(superToolTip.Items.Count != 0)
                {
                    superToolTip.Items.RemoveAt(superToolTip.Items.Count - 1);
                }
            }

            return superToolTip;
        }

        /// <summary>
        /// Returns outer name-and-icon keys mapped to inner name-and-icon counts; the meaning of
        /// outer and inner depends on m_overviewGroup.
        /// </summary>
        private IEnumerable<KeyValuePair<NameAndIconPair, IDictionary<NameAndIconPair, int>>> GetOverview(IEnumerable data)
        {
            switch (m_overviewGroup)
            {
                case PairModelPlainGridViewGroup.None:
                    // First pass counts records per strong type index, in index order.
                    var typeGrouppedOverview = new SortedList<int, int>();

                    // Every record must be a PlainViewRecord of TTreeNodeContent; other records
                    // make the cast throw.
                    foreach (var record in data.Cast<PlainViewRecord<TTreeNodeContent>>())
                    {
                        if(!typeGrouppedOverview.ContainsKey(record.StrongTypeIndex))
                        {
                            typeGrouppedOverview.Add(record.StrongTypeIndex, 1);
                        }
                        else
                        {
                            ++typeGrouppedOverview[record.StrongTypeIndex];
                        }
                    }

                    // Different type indexes can localize to the same plural name and icon; their
                    // counts are merged, so counts of 2 and 3 for two such indexes give one line
                    // of 5.
                    var preparedTypeGrouppedOverview = new SortedList<NameAndIconPair, int>();
                    foreach (var typeGroupItem in typeGrouppedOverview)
                    {
                        var objectType = m_pluralTypeLocalizer.Localize(typeGroupItem.Key);
                        if(!preparedTypeGrouppedOverview.ContainsKey(objectType))
                        {
                            preparedTypeGrouppedOverview.Add(objectType, typeGroupItem.Value);
                        }
                        else
                        {
                            preparedTypeGrouppedOverview[objectType] += typeGroupItem.Value; 
                        }
                    }

                    // A single entry under NameAndIconPair.Empty, which the None branches of the
                    // hint and tooltip read with First.
                    return new Dictionary<NameAndIconPair, IDictionary<NameAndIconPair, int>>
                               {
                                   {NameAndIconPair.Empty, preparedTypeGrouppedOverview}
                               };
                case PairModelPlainGridViewGroup.ByStatus:
                    // Counts per status and then per type index come from the IPairOverviewItem
                    // extension.
                    var statusOverview = data.Cast<IPairOverviewItem>().GetStatusGroupedOverview();
                    var preparedStatusOverView = new Dictionary<NameAndIconPair, IDictionary<NameAndIconPair, int>>();
                    foreach (var pair in statusOverview)
                    {
                        var preparedStatusTypeOverview = new SortedList<NameAndIconPair, int>();
                        // Each localized status gets its own inner list, sorted by type name and
                        // icon, into which types that localize alike are merged.
                        preparedStatusOverView.Add(m_overviewStatusLocalizer.Localize(pair.Key), preparedStatusTypeOverview);
                        foreach (var statusTypeItem in pair.Value)
                        {
                            var objectType = m_pluralTypeLocalizer.Localize(statusTypeItem.Key);
                            if(!preparedStatusTypeOverview.ContainsKey(objectType))
                            {
                                preparedStatusTypeOverview.Add(objectType, statusTypeItem.Value);
                            }
                            else
                            {
                                preparedStatusTypeOverview[objectType] += statusTypeItem.Value;
                            }
                        }
                    }

                    return preparedStatusOverView;
                case PairModelPlainGridViewGroup.ByType:
                    var typeOverview = data.Cast<IPairOverviewItem>().GetTypeGroupedOverview();
                    // Outer entries are kept sorted by localized type; several type indexes that
                    // share a localized name fold into one entry.
                    var preparedTypeOverView = new SortedList<NameAndIconPair, IDictionary<NameAndIconPair, int>>();
                    foreach (var pair in typeOverview)
                    {
                        var objectType = m_pluralTypeLocalizer.Localize(pair.Key);
                        IDictionary<NameAndIconPair, int> preparedTypeStatusOverview;
                        if(!preparedTypeOverView.TryGetValue(objectType, out preparedTypeStatusOverview))
                        {
                            preparedTypeStatusOverview = new Dictionary<NameAndIconPair, int>();
                            preparedTypeOverView.Add(objectType, preparedTypeStatusOverview);
                        }

                        foreach (var typeStatusItem in pair.Value)
                        {
                            var status = m_overviewStatusLocalizer.Localize(typeStatusItem.Key);
                            int count;
                            // TryGetValue leaves count at 0 for a new status, so this single
                            // assignment handles both new and repeated statuses.
                            preparedTypeStatusOverview.TryGetValue(status, out count);
                            preparedTypeStatusOverview[status] = count + typeStatusItem.Value;
                        }
                    }

                    return preparedTypeOverView;
                default:
                    // Any grouping value other than the three handled ones throws.
                    throw new ApplicationException("Wrong logical branch.");
            }
        }


        /// <summary>
        /// Reads and writes the ByDepend row colour directly, so it needs InitializeView to have
        /// created the format condition first.
        /// </summary>
        public override Color BackColor
        {
            [DebuggerStepThrough]
            get { return m_byDependStyleFormatCondition.Appearance.BackColor; }
            [DebuggerStepThrough]
            set { m_byDependStyleFormatCondition.Appearance.BackColor = value; }
        }
        #endregion
    }
}
