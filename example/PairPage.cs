/*
 * Builds the single-pair example: a page with a model viewer in single-pair mode, a context for
 * its filters and root levels, a grid controller for its rows, and a manager for the pair. The
 * manager stores no target; Script computes either side from the model object on each call. Each
 * side leaves out one object, and the target side edits three scripts. StatusOf compares the two
 * computed scripts, and both the object list and the tree view call it. Template, node lookup,
 * checkability and dependency trees are delegated to an ExampleModelManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Options;
using Quest.Schema.Common.UI.ModelViewers.Pair;
using Quest.Schema.Common.UI.ModelViewers.Pair.Single;
using Quest.Common.Forms.DE;
using Quest.Shared.Options;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Pair": the model viewer for a pair, a source and a target made from the in-memory model
    /// </summary>
    class PairPage : SchemaBaseControl
    {
        readonly ModelViewer m_viewer = new ModelViewer { ModelViewerType = ModelViewerType.SinglePair, Dock = DockStyle.Fill };

        public PairPage()
        {
            Controls.Add(m_viewer);
        }

        /// <summary>
        /// Loads the pair viewer's options; before the page is made
        /// </summary>
        internal static void LoadOptions()
        {
            // Loads the options from pair-options.xml in ModelPage.Folder, passing a factory for a
            // default options object.
            OptionsWorker<SinglePairModelViewerOptions>.Instance.Load(Path.Combine(ModelPage.Folder, "pair-options.xml"), () => new SinglePairModelViewerOptions());
        }

        protected override void OnDIContainerActivated()
        {
            base.OnDIContainerActivated();
            // Unlike the multi-pair page, no target controller is passed. A new manager is made on
            // each activation.
            m_viewer.Initialize(new ExamplePairManager());
            FiltersPage.RestoreProfileWhenShown(this, m_viewer.Filters);
        }
    }

    /// <summary>
    /// The host's context of the pair viewer: filters by compare status and type, the database as the root level
    /// </summary>
    class ExamplePairContext : SinglePairModelViewerContext
    {
        /// <summary>
        /// One array shared by every read of Filters, ordered compare status first, then type.
        /// </summary>
        static readonly FilterInfo[] s_filters = { CommonFilters.CompareStatus, CommonFilters.PairModelTypes };
        readonly SchemaService m_schema;
        readonly SchemaUIService m_ui;

        public ExamplePairContext(SchemaService schema, SchemaUIService ui)
        {
            m_schema = schema;
            m_ui = ui;
        }

        public override IEnumerable<FilterInfo> Filters
        {
            get { return s_filters; }
        }

        /// <summary>
        /// Both root-level lists hold only 1, so the default is the only choice.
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
        /// Ignores its arguments and always returns a new model context of the filters page.
        /// </summary>
        public override FilterValuesContext GetFilterContext(List<byte> rootLevels, IModelViewManager manager)
        {
            return new FiltersPage.ModelContext();
        }
    }

    /// <summary>
    /// The host's part of the pair grid: a row of each object of the pair, named by the template's name resolver
    /// </summary>
    class ExamplePairGridController : PairModelPlainGridViewController<SinglePairRecord, PairModelTreeViewNodeContent>
    {
        public ExamplePairGridController(ProviderPlatforms platform)
            : base(platform)
        {
        }

        /// <summary>
        /// Each record takes the decorator's node and its pair content, which carries the compare
        /// status.
        /// </summary>
        protected override SinglePairRecord CreateRecord(string levels, SelectedRowObject<PairModelTreeViewNodeContent> decorator)
        {
            return new SinglePairRecord(levels, decorator.Node, false, decorator.Content);
        }
    }

    /// <summary>
    /// A source and a target made from the in-memory model: the target changes two tables and a view; the
    /// procedure sales.TopProducts is only in the source, hr.ListStaff only in the target; the rest are equal
    /// </summary>
    class ExamplePairManager : ISinglePairModelViewManager
    {
        static readonly PropertyInfo<string> s_name = new PropertyInfo<string>("Name");
        static readonly PropertyInfo<string> s_schema = new PropertyInfo<string>("Schema");
        static readonly PropertyInfo<string> s_columns = new PropertyInfo<string>("Columns");
        /// <summary>
        /// Target-side edits keyed by full name. Objects not in this map keep the same script on
        /// both sides, unless they are the source-only or target-only object.
        /// </summary>
        static readonly Dictionary<string, Func<string, string>> s_changes = new Dictionary<string, Func<string, string>>
        {
            { "dbo.Orders", script => script.Replace("Total money", "Total decimal(18,2),\r\n    Status int") },
            { "hr.Employees", script => script.Replace("Name nvarchar(100)", "Name nvarchar(200)") },
            { "sales.ProductSales", script => script.Replace("GROUP BY", "WHERE l.Quantity > 0\r\nGROUP BY") }
        };
        /// <summary>
        /// The full names of the one object the target lacks and the one object the source lacks.
        /// </summary>
        const string SourceOnly = "sales.TopProducts", TargetOnly = "hr.ListStaff";
        /// <summary>
        /// Supplies the template, node lookup, checkability and dependency trees that this manager
        /// delegates to.
        /// </summary>
        readonly ExampleModelManager m_model = new ExampleModelManager();

        public FriendlyName SourceFriendlyName
        {
            get { return new FriendlyName("Development"); }
        }

        public FriendlyName TargetFriendlyName
        {
            get { return new FriendlyName("Production"); }
        }

        public TreeViewTemplate Template
        {
            get { return m_model.Template; }
            set { m_model.Template = value; }
        }

        public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
        {
            return m_model.TryGetNode(levels, out node);
        }

        public bool CanCheckNode(TreeViewNode<string> node)
        {
            return m_model.CanCheckNode(node);
        }

        public IEnumerable GetObjects(byte[] rootLevels)
        {
            // Each object's status is computed through Script on both sides at the time of the
            // call.
            return ExampleModel.Objects.Select(o => new SelectedRowObject<PairModelTreeViewNodeContent>(
                new TreeViewNode<string>(ExampleModelManager.LevelsOf(o), false, o.Columns.Count > 0),
                new PairModelTreeViewNodeContent(o.Name, o.Type, true, StatusOf(o)))).ToList();
        }

        public void GetObjectScripts(SearchLevels<string> levels, out string source, out string target)
        {
            // Find may return null for levels that match no object, and Script then gives null on
            // both sides.
            var obj = ExampleModelManager.Find(levels);
            source = Script(obj, true);
            target = Script(obj, false);
        }

        public IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent> GetTreeView()
        {
            // Creates a new tree view on each call, initialized with the template current at that
            // moment.
            var view = new PairTreeView();
            view.Initialize(Template);
            return view;
        }

        public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetSourceDependenciesView(ProviderPlatforms platform)
        {
            // Source and target share the model's dependency tree, so both sides show the same
            // dependencies.
            return (ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent>)m_model.GetDependenciesTreeView(platform);
        }

        public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTargetDependenciesView(ProviderPlatforms platform)
        {
            return (ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent>)m_model.GetDependenciesTreeView(platform);
        }

        /// <summary>
        /// The object's script in the source or the target; null where it is missing (a column has none of its own)
        /// </summary>
        static string Script(ExampleObject obj, bool source)
        {
            // Example: hr.ListStaff gives null on the source side and sales.TopProducts gives null
            // on the target side. An object whose Script is null gives null on both sides.
            if (obj == null || obj.Script == null || obj.FullName == (source ? TargetOnly : SourceOnly))
            {
                return null;
            }
            Func<string, string> change;
            // Only the target side is edited, and only for names in s_changes. string.Replace
            // leaves a script unchanged when the text is absent, and that object would then
            // compare as equal.
            return !source && s_changes.TryGetValue(obj.FullName, out change) ? change(obj.Script) : obj.Script;
        }

        static CompareStatuses StatusOf(ExampleObject obj)
        {
            string source = Script(obj, true), target = Script(obj, false);
            // Both sides null counts as Common. A null source alone is RightLonely (hr.ListStaff),
            // and a null target alone is LeftLonely (sales.TopProducts). Otherwise the texts
            // decide, so dbo.Orders with its changed Total column is Modified.
            return source == null && target == null ? CompareStatuses.Common
                : source == null ? CompareStatuses.RightLonely
                : target == null ? CompareStatuses.LeftLonely
                : source == target ? CompareStatuses.Common : CompareStatuses.Modified;
        }

        /// <summary>
        /// The model's tree with the compare status of each node and the properties of an object on both sides
        /// </summary>
        class PairTreeView : ExampleTreeView, ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent>
        {
            PairModelTreeViewNodeContent IViewWithNodeContent<string, PairModelTreeViewNodeContent>.GetContent(TreeViewNode<string> node, TreeViewNode<string> parent)
            {
                // Reuses the base tree's name, type and checkability, and adds only the compare
                // status.
                var content = GetContent(node, parent);
                // Folders, and levels that match no object, get no object and show Common.
                var obj = node.IsFolder ? null : ExampleModelManager.Find(node.Levels);
                return new PairModelTreeViewNodeContent(content.NodeName, content.TypeIndex, content.CanCheck, obj == null ? CompareStatuses.Common : StatusOf(obj));
            }

            public PairModelTreeViewNodeOverviewContent GetOverviewContent(TreeViewNode<string> node)
            {
                var obj = ExampleModelManager.Find(node.Levels);
                var properties = new List<SinglePairPropertyViewRecord>();
                if (obj == null)
                {
                    // Levels that match no object get an empty property list and no type.
                    return new PairModelTreeViewNodeOverviewContent(properties, null);
                }
                string source = Script(obj, true), target = Script(obj, false);
                properties.Add(Property(s_name, source, target, obj.Name));
                properties.Add(Property(s_schema, source, target, obj.Schema));
                // Only tables get a Columns row, compared as text between the two scripts.
                if (obj.Type == ExampleSchemaService.Table)
                {
                    properties.Add(new SinglePairPropertyViewRecord(s_columns, Value(Columns(source)), Value(Columns(target)), null));
                }
                var schema = GlobalServices.GetContainer(Program.Platform).Get<SchemaService>();
                return new PairModelTreeViewNodeOverviewContent(properties, schema.Types[obj.Type]);
            }

            static SinglePairPropertyViewRecord Property(PropertyInfo info, string source, string target, string value)
            {
                // Both sides carry the same value; a side is blank only when its script is
                // missing.
                return new SinglePairPropertyViewRecord(info, source == null ? null : Value(value), target == null ? null : Value(value), null);
            }

            static IPropertyValue Value(string value)
            {
                return value == null ? null : new PropertiesPage.PropertyValue<string>(value);
            }

            /// <summary>
            /// The columns a table's script lists, one a line between its parentheses
            /// </summary>
            static string Columns(string script)
            {
                // Splits on CRLF and keeps the lines that start with four spaces, trimmed and
                // stripped of a trailing comma. For example, a script whose indented lines are Id
                // int, and Total money gives "Id int, Total money". A null script gives null,
                // which Value leaves blank.
                return script == null ? null
                    : string.Join(", ", script.Split(new[] { "\r\n" }, StringSplitOptions.None).Where(l => l.StartsWith("    ")).Select(l => l.Trim().TrimEnd(',')));
            }
        }
    }
}
