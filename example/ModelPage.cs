/*
 * Builds the single model viewer page and the services it draws on. RegisterServices loads the
 * viewer options and registers the viewers, UI, options and panels services for a platform. When
 * the page's container is activated, the viewer is initialized with an ExampleModelManager over
 * ExampleModel.Objects. The UI service picks a context per viewer type, and the single model
 * context and the plain grid share the type and schema filters of FiltersPage. The manager answers
 * tree, script, overview and dependency requests by finding objects through their search levels,
 * so each lookup rebuilds and compares the levels of the model's objects and their columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.DependencyInjection;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;
using Quest.Schema.Common.UI.ModelViewers.Options;
using Quest.Schema.Common.UI.ModelViewers.Single;
using Quest.Schema.Common.UI.Tree.TemplateEditor;
using Quest.Shared.Localization;
using Quest.Shared.Options;
using Quest.Shared.Resources;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Model": the model viewer for one model over the example's in-memory model
    /// </summary>
    class ModelPage : SchemaBaseControl
    {
        /// <summary>
        /// Where the viewer's options, layouts, filter profiles and templates are kept
        /// </summary>
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "Quest.Schema.Common.UI.Example", "Model");

        readonly ModelViewer m_viewer = new ModelViewer { ModelViewerType = ModelViewerType.Single, Dock = DockStyle.Fill };

        public ModelPage()
        {
            Controls.Add(m_viewer);
        }

        /// <summary>
        /// Loads the options and registers the viewer's services; before the page is made
        /// </summary>
        internal static void RegisterServices(ProviderPlatforms platform)
        {
            // Options are read from options.xml under Folder. The lambda lets Load create new
            // SingleModelViewerOptions.
            OptionsWorker<SingleModelViewerOptions>.Instance.Load(Path.Combine(Folder, "options.xml"), () => new SingleModelViewerOptions());
            PairPage.LoadOptions();
            // Services are registered per platform. ObjectsTreeView and the grid controllers read
            // them back through Program.Platform, so that has to be the platform passed here.
            GlobalServices.Register(platform, new ExampleSchemaViewerService());
            GlobalServices.Register(platform, new ExampleSchemaViewerUIService());
            GlobalServices.Register(platform, new ExampleViewerOptionsService(Folder));
            GlobalServices.Register(platform, new ExamplePanelsService());
        }

        /// <summary>
        /// The viewer is activated with the page; then it gets the model
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            // Base activation runs first. Then the viewer gets a new manager, and only after
            // Initialize does FiltersPage receive the viewer's filters.
            base.OnDIContainerActivated();
            m_viewer.Initialize(new ExampleModelManager());
            FiltersPage.RestoreProfileWhenShown(this, m_viewer.Filters);
        }
    }

    /// <summary>
    /// The host's viewers service: the tree's edit set, its template context and name resolvers, and the
    /// shared templates (a default one written on the first start)
    /// </summary>
    class ExampleSchemaViewerService : SchemaViewerService
    {
        public ExampleSchemaViewerService()
        {
            // Each viewer type gets the edit set of its own new ExampleTreeView, not one shared
            // instance.
            TreeViewEditSets.Add(ModelViewerType.Single, new ExampleTreeView().EditSet);
            TreeViewEditSets.Add(ModelViewerType.MultiPair, new ExampleTreeView().EditSet);
            TreeViewEditSets.Add(ModelViewerType.SinglePair, new ExampleTreeView().EditSet);
            // Shared templates are kept as .tvtx files in the Templates folder under
            // ModelPage.Folder.
            var shared = new FileStreamExtractor(Path.Combine(ModelPage.Folder, "Templates"), ".tvtx", true);
            // On the first start no template named default exists, so the default tree template is
            // written. The using closes the stream before the extractor is registered with the
            // viewers.
            if (!shared.Names.Contains("default"))
            {
                using (var stream = shared.GenerateStream("default"))
                {
                    TreeViewTemplate.Save(stream, ExampleTreeView.DefaultTemplate());
                }
            }
            // One extractor serves the templates of all three viewer types.
            DefaultTemplates.Add(ModelViewerType.Single, shared);
            DefaultTemplates.Add(ModelViewerType.MultiPair, shared);
            DefaultTemplates.Add(ModelViewerType.SinglePair, shared);
        }

        public override TreeViewTemplateContext TemplateContext
        {
            get { return ExampleTreeView.Context; }
        }

        /// <summary>
        /// Each get returns a new localizer, and it shows every name resolver by its raw Name,
        /// untranslated.
        /// </summary>
        public override ILocalizer<NameResolverInfo, string> NameResolverRawNameLocalizer
        {
            get { return new ResolverNames(); }
        }

        class ResolverNames : Localizer<NameResolverInfo, string>
        {
            public override string Localize(NameResolverInfo value)
            {
                return value.Name;
            }
        }
    }

    /// <summary>
    /// The host's model viewer service: the contexts of the single model and the pair viewers, their plain grids and
    /// root levels
    /// </summary>
    class ExampleSchemaViewerUIService : SchemaViewerUIService
    {
        /// <summary>
        /// Picks the context by viewer type: the multi pair, pair or single model context, and
        /// NotSupportedException for any other type. Each call builds a new context over the
        /// registered schema services.
        /// </summary>
        public override ModelViewerContext GetViewerContext(ModelViewerType viewer)
        {
            if (viewer == ModelViewerType.MultiPair)
            {
                return new ExampleMultiPairContext(Get<SchemaService>(), Get<SchemaUIService>());
            }
            if (viewer == ModelViewerType.SinglePair)
            {
                return new ExamplePairContext(Get<SchemaService>(), Get<SchemaUIService>());
            }
            if (viewer != ModelViewerType.Single)
            {
                throw new NotSupportedException("The example shows one model, a pair and one source against many targets only.");
            }
            return new ExampleModelContext(Get<SchemaService>(), Get<SchemaUIService>());
        }

        /// <summary>
        /// Only the types filter gets a localizer, taken from the container passed in, so its type
        /// indexes show as localized type names.
        /// </summary>
        public override TreeViewFilterLocalizerDictionary GetFilterLocalizerDictionary(Quest.Shared.DependencyInjection.DependencyInjectionContainer container)
        {
            var filters = new TreeViewFilterLocalizerDictionary();
            filters.Add(ExampleTreeView.TypesFilter, container.Get<SchemaUIService>().GetTypeLocalizer());
            return filters;
        }

        /// <summary>
        /// Each of these getters builds a new controller bound to Program.Platform.
        /// </summary>
        public override IPlainGridViewerController GetSingleModelPlainGridController()
        {
            return new ExampleGridController(Program.Platform);
        }

        public override IPlainGridViewerController GetPairModelPlainGridController()
        {
            return new ExamplePairGridController(Program.Platform);
        }

        public override IPlainGridViewerController GetMultiPairModelPlainGridController()
        {
            return new ExampleMultiPairGridController(Program.Platform);
        }

        /// <summary>
        /// Each get returns a new list holding only level 1, so a caller that changes it leaves the
        /// next caller's list as it was.
        /// </summary>
        public override List<byte> SingleModelViewDefaultRootLevels
        {
            get { return new List<byte> { 1 }; }
        }

        public override List<byte> PairModelViewDefaultRootLevels
        {
            get { return new List<byte> { 1 }; }
        }

        public override GridViewController<SelectedObject> GetSingleModelSelectedViewer()
        {
            return new ExampleSelectedGridController(Get<SchemaService>(), Get<SchemaUIService>());
        }

        public override GridViewController<SelectedObject> GetPairModelSelectedViewer()
        {
            return new ExampleSelectedGridController(Get<SchemaService>(), Get<SchemaUIService>());
        }
    }

    /// <summary>
    /// Options, layouts, filter profiles and templates in files under the page's folder
    /// </summary>
    class ExampleViewerOptionsService : SchemaViewerOptionsUIServiceDefault
    {
        public ExampleViewerOptionsService(string folder)
            : base(folder)
        {
        }

        /// <summary>
        /// viewType is ignored: every viewer type shares one folder of public filter profiles,
        /// Filters\Shared\ with the .tvf extension.
        /// </summary>
        public override INamedStreamExtractor GetFilterProfilePublicExtractor(ModelViewerType viewType)
        {
            return GetExtractor(@"Filters\Shared\", ".tvf");
        }

        /// <summary>
        /// Likewise, one Panels\Shared\ folder of .tvplx files serves every viewer type.
        /// </summary>
        public override INamedStreamExtractor GetPublicPanelsExtractor(ModelViewerType viewType)
        {
            return GetExtractor(@"Panels\Shared\", ".tvplx");
        }
    }

    /// <summary>
    /// The panels of the viewers; Mono has no WPF, so there the dependency graph is left out
    /// </summary>
    class ExamplePanelsService : SchemaViewerPanelsService
    {
        public override PanelInfoDictionary GetPanels(ModelViewerType viewer)
        {
            var panels = base.GetPanels(viewer);
            // Type.GetType returns null for Mono.Runtime outside Mono, so on .NET the base panels
            // come back unchanged.
            if (Type.GetType("Mono.Runtime") == null)
            {
                return panels;
            }
            // Under Mono, a new dictionary holds every base panel except the single model
            // dependency graph.
            return new PanelInfoDictionary(panels.Where(p => p != CommonPanels.Infos.SingleModel.DependencyGraph));
        }
    }

    /// <summary>
    /// The host's context of the single model viewer: the filters by type and schema, grouping by type, the whole
    /// database as the root level
    /// </summary>
    class ExampleModelContext : SingleModelViewerContext
    {
        /// <summary>
        /// Static, so every context shares these two filter instances. The plain grid tells them
        /// apart by their type in Filtered.
        /// </summary>
        static readonly FilterInfo[] s_filters = { new FiltersPage.ObjectTypeFilter(), new FiltersPage.SchemaFilter() };
        readonly SchemaService m_schema;
        readonly SchemaUIService m_ui;

        public ExampleModelContext(SchemaService schema, SchemaUIService ui)
        {
            m_schema = schema;
            m_ui = ui;
        }

        public override IEnumerable<FilterInfo> Filters
        {
            get { return s_filters; }
        }

        /// <summary>
        /// Each get returns a new list or array holding only level 1.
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
        /// Both arguments are ignored, and each call returns a new FiltersPage.ModelContext.
        /// </summary>
        public override FilterValuesContext GetFilterContext(List<byte> rootLevels, IModelViewManager manager)
        {
            return new FiltersPage.ModelContext();
        }
    }

    /// <summary>
    /// The host's plain grid: name, schema and type of each object; the filters keep the objects of the checked
    /// types and schemas
    /// </summary>
    class ExampleGridController : ModelPlainGridViewController
    {
        /// <summary>
        /// Starts empty, so Values is never null before the first data source. m_filters stays null
        /// until ApplyFilters, and Filtered reads null as no filtering.
        /// </summary>
        List<PlainViewRecord<ModelTreeViewNodeContent>> m_records = new List<PlainViewRecord<ModelTreeViewNodeContent>>();
        FiltersCollection m_filters;

        public ExampleGridController(ProviderPlatforms platform)
            : base(platform)
        {
        }

        public override Color BackColor { get; set; }

        public override IEnumerable Values
        {
            get { return m_records; }
        }

        /// <summary>
        /// Keeps the filters and rebinds the grid to the records they let through. Later calls of
        /// GetDataSource apply the same filters to the new records.
        /// </summary>
        public override void ApplyFilters(FiltersCollection filters)
        {
            m_filters = filters;
            View.GridControl.DataSource = Filtered();
        }

        /// <summary>
        /// Groups by the Type column whatever the grouping info says. First throws
        /// InvalidOperationException if InitializeView has not added that column.
        /// </summary>
        protected override GridColumn GetGroupingColumn(DataGroupInfo info)
        {
            return View.Columns.First(c => c.FieldName == "Type");
        }

        protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
        {
            var schema = DIContainer.Get<SchemaService>();
            // The Type column's editor shows each of the schema's type indexes with its localized
            // name and image.
            var types = DEColumnEditor.CreateWithFillImages(repositoryItems, new ImageHost(images), DEColumnEditorConfig.Images,
                new RepositoryItemsLocalizeFiller<int>(DIContainer.Get<SchemaUIService>().GetTypeLocalizer(), schema.Types.GetAllIndexes()));
            view.Columns.Add(new GridColumn { FieldName = "Name", Caption = "Name", Visible = true, VisibleIndex = 1, Width = 220 });
            view.Columns.Add(new GridColumn { FieldName = "Type", Caption = "Type", ColumnEdit = types, Visible = true, VisibleIndex = 2, Width = 100 });
        }

        protected override object GetDataSource(IEnumerable<ISearchLevelsDecorator<string>> dataSource)
        {
            // Rebuilds the records from scratch, named by the text of each object's levels. Every
            // item has to be a SelectedRowObject of ModelTreeViewNodeContent, or the cast throws
            // InvalidCastException.
            m_records = dataSource.Cast<SelectedRowObject<ModelTreeViewNodeContent>>()
                .Select(o => new PlainViewRecord<ModelTreeViewNodeContent>(o.Levels.ToString(), o.Node, false, o.Content)).ToList();
            // The whole sorted list is kept so that ApplyFilters can filter it again later.
            m_records.Sort();
            return Filtered();
        }

        /// <summary>
        /// A record stays only if every filter's values contain the record's value for it: the type
        /// for the object type filter, and the first level's name (the schema) for any other
        /// filter. With type values {T} and schema values {dbo}, an object of type T in dbo stays,
        /// and an object of another type in dbo goes. An empty filters collection keeps every
        /// record.
        /// </summary>
        List<PlainViewRecord<ModelTreeViewNodeContent>> Filtered()
        {
            if (m_filters == null)
            {
                return m_records;
            }
            // The object cast gives the two branches of the conditional a common type.
            return m_records.Where(r => m_filters.All(f => f.Value.Contains(f.Key is FiltersPage.ObjectTypeFilter ? (object)r.Type : r.Levels[0].Name))).ToList();
        }
    }

    /// <summary>
    /// The host's grid of the selected objects: name and type
    /// </summary>
    class ExampleSelectedGridController : GridViewController<SelectedObject>
    {
        readonly SchemaService m_schema;
        readonly SchemaUIService m_ui;

        public ExampleSelectedGridController(SchemaService schema, SchemaUIService ui)
        {
            m_schema = schema;
            m_ui = ui;
        }

        protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
        {
            var types = DEColumnEditor.CreateWithFillImages(repositoryItems, new ImageHost(images), DEColumnEditorConfig.Images,
                new RepositoryItemsLocalizeFiller<int>(m_ui.GetTypeLocalizer(), m_schema.Types.GetAllIndexes()));
            view.Columns.Add(new GridColumn { FieldName = "Levels", Caption = "Name", Visible = true, VisibleIndex = 0, Width = 160 });
            view.Columns.Add(new GridColumn { FieldName = "Type", Caption = "Type", ColumnEdit = types, Visible = true, VisibleIndex = 1, Width = 100 });
        }
    }

    /// <summary>
    /// The host's model of one database: its tables, views and procedures, their tree by a template, their scripts,
    /// properties and dependencies
    /// </summary>
    class ExampleModelManager : ISingleModelViewManager
    {
        /// <summary>
        /// Property keys of the overview, built once and shared by every overview.
        /// </summary>
        static readonly PropertyInfo<string> s_name = new PropertyInfo<string>("Name");
        static readonly PropertyInfo<string> s_schema = new PropertyInfo<string>("Schema");
        static readonly PropertyInfo<string> s_columns = new PropertyInfo<string>("Columns");
        TreeViewTemplate m_template;

        /// <summary>
        /// The template set, else the default one; a template without a name resolver names objects by name
        /// </summary>
        public TreeViewTemplate Template
        {
            get
            {
                // Created on the first read and kept. A template without a name resolver, whether
                // set or default, gets the Name resolver, so the template object itself is
                // changed.
                var template = m_template ?? (m_template = ExampleTreeView.DefaultTemplate());
                if (template.DefaultSettings.NameResolver == null)
                {
                    template.DefaultSettings.NameResolver = ExampleTreeView.Context.NameResolverInfos["Name"];
                }
                return template;
            }
            set { m_template = value; }
        }

        /// <summary>
        /// Searches by the full levels. A node is made only for an object or column that is found;
        /// otherwise node is null and the result is false.
        /// </summary>
        public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
        {
            var obj = Find(levels);
            node = obj == null ? null : new TreeViewNode<string>(levels, false, false);
            return node != null;
        }

        public bool CanCheckNode(TreeViewNode<string> node)
        {
            // Folders can't be checked, only object nodes.
            return !node.IsFolder;
        }

        public IEnumerable GetObjects(byte[] rootLevels)
        {
            // rootLevels is ignored: there is one row per entry of ExampleModel.Objects, and the
            // node's third flag is true only for objects with columns.
            return ExampleModel.Objects.Select(o => new SelectedRowObject<ModelTreeViewNodeContent>(new TreeViewNode<string>(LevelsOf(o), false, o.Columns.Count > 0),
                new ModelTreeViewNodeContent(o.Name, o.Type, true))).ToList();
        }

        public string GetScript(SearchLevels<string> levels)
        {
            var obj = Find(levels);
            // Never null: the result is empty for levels that match no object and for an object
            // without a script.
            return obj == null ? string.Empty : obj.Script ?? string.Empty;
        }

        public DependencyManager GetDependencyManager()
        {
            return new Dependencies();
        }

        public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTreeView()
        {
            // Each call makes a new tree initialized with Template, whose getter makes sure the
            // template has a name resolver.
            var view = new ObjectsTreeView();
            view.Initialize(Template);
            return view;
        }

        public ITreeView<string> GetDependenciesTreeView(ProviderPlatforms platform)
        {
            // platform is ignored, and each call makes a new dependencies tree.
            return new DependenciesTreeView();
        }

        /// <summary>
        /// An object with a parent gets three levels: schema, parent and itself. A column Amount of
        /// table Orders gives dbo / Orders / Amount, while a table Orders gives dbo / Orders.
        /// </summary>
        internal static SearchLevels<string> LevelsOf(ExampleObject obj)
        {
            return obj.Parent != null
                ? new SearchLevels<string>(new SearchLevel<string>(ExampleSchemaService.Schema, obj.Schema), new SearchLevel<string>(obj.Parent.Type, obj.Parent.Name),
                    new SearchLevel<string>(obj.Type, obj.Name))
                : new SearchLevels<string>(new SearchLevel<string>(ExampleSchemaService.Schema, obj.Schema), new SearchLevel<string>(obj.Type, obj.Name));
        }

        /// <summary>
        /// A linear search over the objects and their columns, one level deep, comparing full
        /// levels by Equals. The first match wins, and the result is null if none matches.
        /// </summary>
        internal static ExampleObject Find(SearchLevels<string> levels)
        {
            return ExampleModel.Objects.SelectMany(o => new[] { o }.Concat(o.Columns)).FirstOrDefault(o => LevelsOf(o).Equals(levels));
        }

        /// <summary>
        /// Unknown levels give an empty property list and no type. An object shows Name and Schema,
        /// plus Columns when it has any, joined as in "Id, Amount", and its type from the schema
        /// service.
        /// </summary>
        static ModelTreeViewNodeOverviewContent Overview(SearchLevels<string> levels, SchemaService schema)
        {
            var obj = Find(levels);
            if (obj == null)
            {
                return new ModelTreeViewNodeOverviewContent(new List<PropertyViewRecord>(), null);
            }
            var properties = new List<PropertyViewRecord>
            {
                new PropertyViewRecord(s_name, new PropertiesPage.PropertyValue<string>(obj.Name), PropertyContextStates.None),
                new PropertyViewRecord(s_schema, new PropertiesPage.PropertyValue<string>(obj.Schema), PropertyContextStates.None)
            };
            if (obj.Columns.Count > 0)
            {
                properties.Add(new PropertyViewRecord(s_columns, new PropertiesPage.PropertyValue<string>(string.Join(", ", obj.Columns.Select(c => c.Name))),
                    PropertyContextStates.None));
            }
            return new ModelTreeViewNodeOverviewContent(properties, schema.Types[obj.Type]);
        }

        /// <summary>
        /// The model's tree by the template, with the properties of its objects
        /// </summary>
        class ObjectsTreeView : ExampleTreeView, ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent>
        {
            public ModelTreeViewNodeOverviewContent GetOverviewContent(TreeViewNode<string> node)
            {
                // Reads the SchemaService registered for Program.Platform on each call.
                return Overview(node.Levels, GlobalServices.GetContainer(Program.Platform).Get<SchemaService>());
            }
        }

        /// <summary>
        /// Under an object the objects it uses (1) and those using it (2); under those, the objects they use
        /// </summary>
        class DependenciesTreeView : ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent>
        {
            /// <summary>
            /// An object's node; a node of levels that are no object (a schema, a folder) has nothing under it
            /// </summary>
            sealed class Node : TreeViewNode<string>
            {
                /// <summary>
                /// Dependence is 0 for the object the tree starts at, 1 for an object it uses and 2
                /// for an object using it. The node can expand when its object uses something, or,
                /// at 0 only, when anything uses it, which matches what GetItems lists.
                /// </summary>
                public Node(ExampleObject obj, uint dependence)
                    : base(LevelsOf(obj), false, obj.DependsOn.Count > 0 || (dependence == 0 && Users(obj).Any()))
                {
                    Object = obj;
                    Dependence = dependence;
                }

                /// <summary>
                /// A node for levels that match no object: Object stays null, Dependence is 0, and
                /// the node never expands.
                /// </summary>
                public Node(SearchLevels<string> levels)
                    : base(levels, false, false)
                {
                }

                public readonly ExampleObject Object;
                public readonly uint Dependence;
            }

            /// <summary>
            /// Scans ExampleModel.Objects for those whose DependsOn holds obj.
            /// </summary>
            static IEnumerable<ExampleObject> Users(ExampleObject obj)
            {
                return ExampleModel.Objects.Where(o => o.DependsOn.Contains(obj));
            }

            public bool IsInitialized
            {
                get { return true; }
            }

            public void Initialize(TreeViewTemplate template)
            {
            }

            public TreeViewNode<string> GetNode(SearchLevels<string> levels)
            {
                var obj = Find(levels);
                // Always returns a node, even for levels that match no object.
                return obj == null ? new Node(levels) : new Node(obj, 0);
            }

            public TreeViewNode<string> GetNode(byte level)
            {
                throw new NotSupportedException("The dependencies start at an object.");
            }

            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                var obj = Find(levels);
                node = obj == null ? null : new Node(obj, 0);
                return node != null;
            }

            /// <summary>
            /// all is ignored. Under the start node come the objects it uses (1), then its users
            /// (2); under any other node, only the objects it uses, marked 1. If A uses B and C
            /// uses A, starting at A lists B and then C, and under C only A again. The cast throws
            /// InvalidCastException for a node not made here.
            /// </summary>
            public IEnumerable<TreeViewNode<string>> GetItems(TreeViewNode<string> node, bool all)
            {
                var own = (Node)node;
                if (own.Object == null)
                {
                    return new List<TreeViewNode<string>>();
                }
                var items = own.Object.DependsOn.Select(d => new Node(d, 1u)).ToList();
                if (own.Dependence == 0)
                {
                    items.AddRange(Users(own.Object).Select(u => new Node(u, 2u)));
                }
                return items;
            }

            public ModelTreeViewNodeContent GetContent(TreeViewNode<string> node, TreeViewNode<string> parent)
            {
                // A node without an object shows its last level's name and type. An object shows
                // its FullName and, unless it is the start node, its dependence of 1 or 2.
                var own = (Node)node;
                if (own.Object == null)
                {
                    return new ModelTreeViewNodeContent(node.Levels.LastLevel.Name, node.Levels.LastLevelTypeIndex, false);
                }
                return new ModelTreeViewNodeContent(own.Object.FullName, own.Object.Type, true)
                {
                    DependenceType = own.Dependence == 0 ? null : new DependenceType(own.Dependence)
                };
            }

            public ModelTreeViewNodeOverviewContent GetOverviewContent(TreeViewNode<string> node)
            {
                return Overview(node.Levels, GlobalServices.GetContainer(Program.Platform).Get<SchemaService>());
            }
        }

        class Dependencies : DependencyManager
        {
            /// <summary>
            /// Both lists are lazy, so the model is scanned only when a caller enumerates them.
            /// Unknown levels give an empty list.
            /// </summary>
            public override IEnumerable<SearchLevels<string>> GetDependencies(SearchLevels<string> levels)
            {
                var obj = Find(levels);
                return obj == null ? Enumerable.Empty<SearchLevels<string>>() : obj.DependsOn.Select(LevelsOf);
            }

            /// <summary>
            /// Dependents are the objects whose DependsOn holds this one, found the same way Users
            /// finds them.
            /// </summary>
            public override IEnumerable<SearchLevels<string>> GetDependents(SearchLevels<string> levels)
            {
                var obj = Find(levels);
                return obj == null ? Enumerable.Empty<SearchLevels<string>>() : ExampleModel.Objects.Where(o => o.DependsOn.Contains(obj)).Select(LevelsOf);
            }
        }
    }
}
