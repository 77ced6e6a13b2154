/*
 * Builds the multi-pair example: a page hosts a model viewer in multi-pair mode, and a context
 * supplies its filters, its root levels and its selected-objects grid. A grid controller turns the
 * viewer's rows into records, and a manager holds the source and three targets. At construction
 * the manager builds each target as a dictionary from levels to scripts, copied from the in-memory
 * model with one script edited and some objects dropped. Statuses, scripts and the overview tree
 * all read these dictionaries through TargetIndex, so changing TargetIndex changes what every
 * later call reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Pair.Multi;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Multi": the model viewer for one source against many targets, the in-memory model against three
    /// versions of it that differ in different objects
    /// </summary>
    class MultiPage : SchemaBaseControl
    {
        /// <summary>
        /// The MultiPair viewer type goes with the multi-pair manager that the viewer receives in
        /// OnDIContainerActivated.
        /// </summary>
        readonly ModelViewer m_viewer = new ModelViewer { ModelViewerType = ModelViewerType.MultiPair, Dock = DockStyle.Fill };

        public MultiPage()
        {
            Controls.Add(m_viewer);
        }

        /// <summary>
        /// The viewer is activated with the page; then it gets the source, the targets and the targets' controller
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            // Base activation runs first. A new manager is then created, so each activation builds
            // the three targets afresh.
            base.OnDIContainerActivated();
            m_viewer.Initialize(new ExampleMultiPairManager(), MultiTargetController.Default);
            // Hands this page and the viewer's filters to FiltersPage, which restores a stored
            // filter profile when the page is shown.
            FiltersPage.RestoreProfileWhenShown(this, m_viewer.Filters);
        }
    }

    /// <summary>
    /// The host's context of the multi-pair viewer: the filters by compare status (against the target current when
    /// the objects were read) and by type, the whole database as the root level
    /// </summary>
    class ExampleMultiPairContext : MultiPairModelViewerContext
    {
        /// <summary>
        /// Both services are kept only to build the selected-objects grid controller in
        /// GetSelectedViewerGridController.
        /// </summary>
        readonly SchemaService m_schema;
        readonly SchemaUIService m_ui;

        public ExampleMultiPairContext(SchemaService schema, SchemaUIService ui)
        {
            m_schema = schema;
            m_ui = ui;
        }

        public override IEnumerable<FilterInfo> Filters
        {
            // Builds a new array on each read, with compare status first and type second.
            get { return new[] { CommonFilters.CompareStatus, CommonFilters.PairModelTypes }; }
        }

        /// <summary>
        /// DefaultRootLevels and RootLevels both hold only level 1, so the only root level offered
        /// is also the default. Each read returns a fresh collection.
        /// </summary>
        public override List<byte> DefaultRootLevels
        {
            get { return new List<byte> { 1 }; }
        }

        public override byte[] RootLevels
        {
            get { return new byte[] { 1 }; }
        }

        public override GridViewController<SelectedObject> GetSelectedViewerGridController()
        {
            return new ExampleSelectedGridController(m_schema, m_ui);
        }

        /// <summary>
        /// Ignores rootLevels and manager and returns a new model context of the filters page
        /// whatever is passed.
        /// </summary>
        public override FilterValuesContext GetFilterContext(List<byte> rootLevels, IModelViewManager manager)
        {
            return new FiltersPage.ModelContext();
        }
    }

    /// <summary>
    /// The host's plain grid of the multi-pair viewer: the records of the source's and the targets' objects
    /// </summary>
    class ExampleMultiPairGridController : MultiPairModelPlainGridViewController<MultiPairRecord>
    {
        public ExampleMultiPairGridController(ProviderPlatforms platform)
            : base(platform)
        {
        }

        /// <summary>
        /// Each grid row takes the decorator's node and content, including every target's status,
        /// under the given levels text.
        /// </summary>
        protected override MultiPairRecord CreateRecord(string levels, SelectedRowObject<MultiPairModelTreeViewNodeContent> decorator)
        {
            return new MultiPairRecord(levels, decorator.Node, false, decorator.Content);
        }
    }

    /// <summary>
    /// The in-memory model (the source) against three targets: "Test" has a column more in dbo.Customers and lacks
    /// dbo.AddOrder, "Staging" has sales.ProductSales changed and lacks sales.TopProducts, "Production" has
    /// hr.Managers changed and lacks hr.ListStaff
    /// </summary>
    class ExampleMultiPairManager : IMultiPairModelViewManager
    {
        /// <summary>
        /// Order matters here. A name's index is also its target's index in Targets and its
        /// StorageDescriptor id, and TargetIndex picks from both.
        /// </summary>
        internal static readonly string[] TargetNames = { "Test", "Staging", "Production" };

        /// <summary>
        /// Each target's objects by their levels
        /// </summary>
        internal readonly List<Dictionary<SearchLevels<string>, string>> Targets = new List<Dictionary<SearchLevels<string>, string>>();

        /// <summary>
        /// Stays null until Template is first read or set; the getter then builds the default and
        /// keeps it.
        /// </summary>
        TreeViewTemplate m_template;

        public ExampleMultiPairManager()
        {
            // Maps each object's levels to its script, and every target below starts as a copy of
            // this map. ToDictionary throws if two objects share the same levels.
            var source = ExampleModel.Objects.ToDictionary(ExampleModelManager.LevelsOf, o => o.Script);
            // Targets are added in the order of TargetNames, so index 0 is Test, 1 is Staging and
            // 2 is Production. If the replaced text is absent, string.Replace returns the script
            // unchanged and the object compares as equal.
            Targets.Add(Change(source, "dbo.Customers", s => s.Replace("City nvarchar(50)", "City nvarchar(50),\r\n    Email nvarchar(200)"), "dbo.AddOrder"));
            Targets.Add(Change(source, "sales.ProductSales", s => s.Replace("SUM(l.Quantity)", "COUNT(*)"), "sales.TopProducts"));
            Targets.Add(Change(source, "hr.Managers", s => s.Replace("DISTINCT m.Id, m.Name", "m.Id, m.Name"), "hr.ListStaff"));
        }

        /// <summary>
        /// A copy of the source with the script of one object changed and some objects left out
        /// </summary>
        static Dictionary<SearchLevels<string>, string> Change(Dictionary<SearchLevels<string>, string> source, string changed, Func<string, string> change,
            params string[] missing)
        {
            // Writes into a fresh dictionary, so the source and the other targets stay untouched.
            var target = new Dictionary<SearchLevels<string>, string>();
            foreach (var pair in source)
            {
                var obj = ExampleModelManager.Find(pair.Key);
                // Missing objects are matched by full name and left out, so Status later reports
                // them as LeftLonely for this target.
                if (missing.Contains(obj.FullName))
                {
                    continue;
                }
                // Only the object whose full name equals changed has its script passed through
                // change; every other script is copied as it is.
                target.Add(pair.Key, obj.FullName == changed ? change(pair.Value) : pair.Value);
            }
            return target;
        }

        /// <summary>
        /// Selects the current target. A negative value means none: TargetFriendlyName is then null
        /// and Scripts gives no target script.
        /// </summary>
        public int TargetIndex { get; set; }

        public FriendlyName SourceFriendlyName
        {
            get { return new FriendlyName("Development"); }
        }

        public FriendlyName TargetFriendlyName
        {
            // A negative index yields null; any other index is used directly as a position in
            // TargetNames.
            get { return TargetIndex < 0 ? null : new FriendlyName(TargetNames[TargetIndex]); }
        }

        public StorageDescriptor[] GetTargetDescriptors()
        {
            // Each descriptor's id is the target's index: Test 0, Staging 1, Production 2.
            return TargetNames.Select((name, i) => new StorageDescriptor(i, new FriendlyName(name))).ToArray();
        }

        /// <summary>
        /// The status of the object of the source against the target: only in the source, equal or changed
        /// </summary>
        internal CompareStatuses Status(SearchLevels<string> levels, int target)
        {
            string sourceScript, targetScript;
            Scripts(levels, target, out sourceScript, out targetScript);
            // Example for target 0: dbo.AddOrder has no script there and is LeftLonely, and
            // dbo.Customers differs by the added Email column and is Modified. Against target 1,
            // dbo.Customers is Common. The comparison is ordinal on the whole script text.
            if (targetScript == null)
            {
                return CompareStatuses.LeftLonely;
            }
            return sourceScript == targetScript ? CompareStatuses.Common : CompareStatuses.Modified;
        }

        void Scripts(SearchLevels<string> levels, int target, out string source, out string script)
        {
            // The source script comes from the in-memory model rather than a dictionary. It is
            // null for levels the model cannot find.
            var obj = ExampleModelManager.Find(levels);
            source = obj == null ? null : obj.Script;
            script = null;
            // A negative target skips the lookup. TryGetValue also leaves script null when the
            // target lacks the object.
            if (target >= 0)
            {
                Targets[target].TryGetValue(levels, out script);
            }
        }

        public void GetObjectScripts(SearchLevels<string> levels, out string source, out string target)
        {
            // Uses the current target, so the pair of scripts shown follows TargetIndex.
            Scripts(levels, TargetIndex, out source, out target);
        }

        public IEnumerable<ISearchLevelsDecorator<string>> GetObjects(byte[] rootLevels)
        {
            return ExampleModel.Objects.Select(o =>
            {
                var levels = ExampleModelManager.LevelsOf(o);
                // Every object gets its status against all targets, in target order. The content
                // keeps the whole list, and the current target's entry serves as its own status.
                var statuses = Enumerable.Range(0, Targets.Count).Select(t => Status(levels, t)).ToList();
                return (ISearchLevelsDecorator<string>)new SelectedRowObject<MultiPairModelTreeViewNodeContent>(new TreeViewNode<string>(levels, false, false),
                    new MultiPairModelTreeViewNodeContent(o.Name, o.Type, true, statuses[TargetIndex], statuses));
            }).ToList();
        }

        public TreeViewTemplate Template
        {
            get
            {
                // Builds the default template once and caches it; a template set from outside is
                // used instead.
                var template = m_template ?? (m_template = ExampleTreeView.DefaultTemplate());
                // Sets the Name resolver only when the template has none, so a resolver already in
                // place is kept. The check also covers templates assigned through the setter.
                if (template.DefaultSettings.NameResolver == null)
                {
                    template.DefaultSettings.NameResolver = ExampleTreeView.Context.NameResolverInfos["Name"];
                }
                return template;
            }
            set { m_template = value; }
        }

        public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
        {
            // Scans the model for an object with equal levels. Levels that match none give a null
            // node and false.
            node = ExampleModel.Objects.Any(o => ExampleModelManager.LevelsOf(o).Equals(levels)) ? new TreeViewNode<string>(levels, false, false) : null;
            return node != null;
        }

        public bool CanCheckNode(TreeViewNode<string> node)
        {
            // Folders cannot be checked; any other node can.
            return !node.IsFolder;
        }

        public IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent> GetTreeView()
        {
            return new PairTreeView(this);
        }

        /// <summary>
        /// The objects with their status and properties against the current target: name, schema and the script's
        /// number of lines
        /// </summary>
        class PairTreeView : ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent>
        {
            /// <summary>
            /// Property descriptors shared by every instance; the overview lists them as name,
            /// schema, then line count.
            /// </summary>
            static readonly PropertyInfo<string> s_name = new PropertyInfo<string>("Name");
            static readonly PropertyInfo<string> s_schema = new PropertyInfo<string>("Schema");
            static readonly PropertyInfo<int> s_lines = new PropertyInfo<int>("Lines");
            readonly ExampleMultiPairManager m_manager;

            public PairTreeView(ExampleMultiPairManager manager)
            {
                m_manager = manager;
            }

            /// <summary>
            /// Reports itself as initialized and ignores the template in Initialize, because every
            /// value is read from the manager.
            /// </summary>
            public bool IsInitialized
            {
                get { return true; }
            }

            public void Initialize(TreeViewTemplate template)
            {
            }

            /// <summary>
            /// Builds a node for any levels without checking that an object has them; TryGetNode
            /// does that check.
            /// </summary>
            public TreeViewNode<string> GetNode(SearchLevels<string> levels)
            {
                return new TreeViewNode<string>(levels, false, false);
            }

            public TreeViewNode<string> GetNode(byte level)
            {
                // There is no tree of levels here, so asking for a node by level alone throws.
                throw new NotSupportedException("The properties start at an object.");
            }

            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                return m_manager.TryGetNode(levels, out node);
            }

            public IEnumerable<TreeViewNode<string>> GetItems(TreeViewNode<string> node, bool all)
            {
                // Nodes have no children: every call returns a new empty list.
                return new List<TreeViewNode<string>>();
            }

            public PairModelTreeViewNodeContent GetContent(TreeViewNode<string> node, TreeViewNode<string> parent)
            {
                var levels = node.Levels;
                // Name and type come from the last level. The status is measured against the
                // manager's current target at the time of the call.
                return new PairModelTreeViewNodeContent(levels.LastLevel.Name, levels.LastLevelTypeIndex, true, m_manager.Status(levels, m_manager.TargetIndex));
            }

            public PairModelTreeViewNodeOverviewContent GetOverviewContent(TreeViewNode<string> node)
            {
                string source, target;
                // Either script is null where that side lacks the object, and the records below
                // then leave that side blank.
                m_manager.GetObjectScripts(node.Levels, out source, out target);
                var levels = node.Levels;
                // The object's name is the last level's name and its schema is the first level's
                // name.
                var properties = new List<SinglePairPropertyViewRecord>
                {
                    Record(s_name, levels.LastLevel.Name, source, target),
                    Record(s_schema, levels[0].Name, source, target),
                    new SinglePairPropertyViewRecord(s_lines, Lines(source), Lines(target), null)
                };
                // The type descriptor is looked up by the last level's type index, in the schema
                // service of the program's platform container.
                return new PairModelTreeViewNodeOverviewContent(properties, GlobalServices.GetContainer(Program.Platform).Get<SchemaService>().Types[levels.LastLevelTypeIndex]);
            }

            /// <summary>
            /// The value on the sides that have the object
            /// </summary>
            static SinglePairPropertyViewRecord Record(PropertyInfo<string> info, string value, string source, string target)
            {
                // Both sides carry the same value, so a side differs only by being blank when its
                // script is missing.
                return new SinglePairPropertyViewRecord(info, source == null ? null : new PropertiesPage.PropertyValue<string>(value),
                    target == null ? null : new PropertiesPage.PropertyValue<string>(value), null);
            }

            static IPropertyValue Lines(string script)
            {
                // Counts the pieces between newline characters. A script with two newline
                // characters gives 3, one with none gives 1, and a missing side gives null.
                return script == null ? null : new PropertiesPage.PropertyValue<int>(script.Split('\n').Length);
            }
        }
    }
}
