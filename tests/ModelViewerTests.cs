/*
 * Drives a WinForms ModelViewer in single-model mode against stub services registered under the
 * Oracle constant, fed by a stub manager with three objects in which each uses the one before it.
 * The static constructor registers the shared services once for the class. Each test instance then
 * works in a fixed order: it registers an options service rooted at a fresh temp folder, shows the
 * viewer on a form, activates it and initializes it with the manager. Tests act through private
 * members reached by reflection, such as bar items and grid mouse and key handlers, and read
 * results from the DataGridViews inside the controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Common.Forms.Settings;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.DependencyInjection;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;
using Quest.Schema.Common.UI.ModelViewers.Single;
using Quest.Schema.Common.UI.TextViewer;
using Quest.Schema.Common.UI.Tree.TemplateEditor;
using Quest.Shared.DependencyInjection;
using Quest.Shared.Localization;
using Quest.Shared.Resources;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    /// <summary>
    /// The model viewer for one model over three objects: table Orders, view Sales using it, procedure Report
    /// using the view; its services on a platform of their own
    /// </summary>
    public class ModelViewerTests : IDisposable
    {
        /// <summary>
        /// Every service registration, the activation call and the grid controller's base
        /// constructor use this key, so they all meet on the same platform.
        /// </summary>
        const ProviderPlatforms Platform = ProviderPlatforms.Oracle;
        /// <summary>
        /// Type indexes used as the second search level of each object's path and as the values of
        /// the type filter; the first level is always type 1, the schema "dbo".
        /// </summary>
        const int Table = 2, View = 3, Procedure = 4;
        /// <summary>
        /// Parallel to s_types: index i gives an object's name and type, e.g. index 1 is "Sales" of
        /// type 3 (View).
        /// </summary>
        static readonly string[] s_names = { "Orders", "Sales", "Report" };
        static readonly int[] s_types = { Table, View, Procedure };

        /// <summary>
        /// Runs once before the class's first test, so these registrations are shared by all tests;
        /// the options service needs a per-test folder and is registered in the instance
        /// constructor instead.
        /// </summary>
        static ModelViewerTests()
        {
            TestHost.RegisterHostServices(Platform);
            GlobalServices.Register(Platform, new ViewerService());
            GlobalServices.Register(Platform, new ViewerUIService());
            GlobalServices.Register(Platform, new PanelsService());
            GlobalServices.Register(Platform, new TypeFilterService());
        }

        /// <summary>
        /// Builds the two-level path of an object, e.g. Levels(2) is dbo (type 1) then Report (type
        /// 4); the tree, the manager and the asserts all build paths this way, so equality between
        /// them holds.
        /// </summary>
        static SearchLevels<string> Levels(int index)
        {
            // The schema level comes first and the object level is last, which LastLevel reads
            // throughout.
            return new SearchLevels<string>(new SearchLevel<string>(1, "dbo"), new SearchLevel<string>(s_types[index], s_names[index]));
        }

        /// <summary>
        /// Inverse of Levels: rebuilds each object's path and returns the first index that equals
        /// the argument; First throws InvalidOperationException when none matches, e.g. for the
        /// one-level root path.
        /// </summary>
        static int IndexOf(SearchLevels<string> levels)
        {
            return Enumerable.Range(0, s_names.Length).First(i => Levels(i).Equals(levels));
        }

        /// <summary>
        /// The objects each object uses
        /// </summary>
        static IEnumerable<int> Uses(int index)
        {
            // A chain: Uses(2) is {1} (Report uses Sales), Uses(1) is {0} (Sales uses Orders), and
            // Uses(0) is empty.
            return index == 0 ? new int[0] : new[] { index - 1 };
        }

        /// <summary>
        /// Filter whose values are type indexes written as Int32; Serialize throws
        /// InvalidCastException on a value that is not a boxed int, and Deserialize reads back
        /// exactly the four bytes Serialize writes.
        /// </summary>
        class TypeFilter : FilterInfo
        {
            public override void Serialize(object value, BinaryWriter writer) { writer.Write((int)value); }
            public override object Deserialize(BinaryReader reader) { return reader.ReadInt32(); }
        }

        class TypeFilterService : FilterUIService
        {
            public override ILocalizerWithNameAndIcon<FilterInfo> GetFilterInfoLocalizer() { return new TestHost.Names<FilterInfo>(); }
            public override ILocalizerWithNameAndIcon<object> GetFilterLocalizer(FilterInfo info) { return new TestHost.Names<object>(); }
            public override IList<object> GetFilterDisabledValues(FilterInfo info, FilterValuesContext context) { return new List<object>(); }
            /// <summary>
            /// Offers all three type indexes as values and disables none, so each type is a value
            /// row under the filter in the filters panel.
            /// </summary>
            public override IList<object> GetFilterValues(FilterInfo info, FilterValuesContext context) { return s_types.Cast<object>().ToList(); }
        }

        class ViewerService : SchemaViewerService
        {
            /// <summary>
            /// Only the Single viewer type gets an edit tree set, which matches the viewer type
            /// these tests create.
            /// </summary>
            public ViewerService() { TreeViewEditSets.Add(ModelViewerType.Single, new ViewEditTreeSet()); }
            public override TreeViewTemplateContext TemplateContext { get { return new TreeViewTemplateContext(); } }
            public override ILocalizer<NameResolverInfo, string> NameResolverRawNameLocalizer { get { return null; } }
        }

        class ViewerUIService : SchemaViewerUIService
        {
            public override ModelViewerContext GetViewerContext(ModelViewerType viewer) { return new Context(); }
            public override TreeViewFilterLocalizerDictionary GetFilterLocalizerDictionary(DependencyInjectionContainer container) { return new TreeViewFilterLocalizerDictionary(); }
            /// <summary>
            /// Only the single-model members return controllers; the pair and multi-pair ones throw
            /// NotSupportedException, so a call to them fails the test.
            /// </summary>
            public override IPlainGridViewerController GetSingleModelPlainGridController() { return new GridController(); }
            public override IPlainGridViewerController GetPairModelPlainGridController() { throw new NotSupportedException(); }
            public override IPlainGridViewerController GetMultiPairModelPlainGridController() { throw new NotSupportedException(); }
            public override List<byte> SingleModelViewDefaultRootLevels { get { return new List<byte> { 1 }; } }
            public override List<byte> PairModelViewDefaultRootLevels { get { return new List<byte> { 1 }; } }
            public override GridViewController<SelectedObject> GetSingleModelSelectedViewer() { return new SelectedController(); }
            public override GridViewController<SelectedObject> GetPairModelSelectedViewer() { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Options in memory; layouts, profiles and templates in files under the folder
        /// </summary>
        class OptionsService : SchemaViewerOptionsUIServiceDefault
        {
            public OptionsService(string folder) : base(folder) { }
            /// <summary>
            /// Shared filter profiles and panel layouts are read from subfolders of the per-test
            /// folder, with these extensions, so Dispose removes whatever was saved.
            /// </summary>
            public override INamedStreamExtractor GetFilterProfilePublicExtractor(ModelViewerType viewType) { return GetExtractor(@"Filters\Shared\", ".tvf"); }
            public override INamedStreamExtractor GetPublicPanelsExtractor(ModelViewerType viewType) { return GetExtractor(@"Panels\Shared\", ".tvplx"); }
        }

        /// <summary>
        /// The panels but the dependency graph, which needs WPF
        /// </summary>
        class PanelsService : SchemaViewerPanelsService
        {
            public override PanelInfoDictionary GetPanels(ModelViewerType viewer)
            {
                // Keeps every base panel except the dependency graph, which is dropped by
                // reference comparison.
                return new PanelInfoDictionary(base.GetPanels(viewer).Where(p => p != CommonPanels.Infos.SingleModel.DependencyGraph));
            }
        }

        class Context : SingleModelViewerContext
        {
            /// <summary>
            /// A single type filter; both the default and the current root level are 1, the schema
            /// level.
            /// </summary>
            public override IEnumerable<FilterInfo> Filters { get { return new FilterInfo[] { new TypeFilter() }; } }
            public override List<byte> DefaultRootLevels { get { return new List<byte> { 1 }; } }
            public override byte[] RootLevels { get { return new byte[] { 1 }; } }
            public override GridViewController<SelectedObject> GetSelectedViewerGridController() { return new SelectedController(); }
        }

        /// <summary>
        /// Name and type of each object; the type filter keeps the rows of the checked types
        /// </summary>
        class GridController : ModelPlainGridViewController
        {
            /// <summary>
            /// The full record list from the last data source; Filtered recomputes from it and
            /// m_filters each time, so a row hidden by one filter set comes back under the next.
            /// </summary>
            List<ObjRecord> m_records = new List<ObjRecord>();
            FiltersCollection m_filters = new FiltersCollection();

            public GridController() : base(Platform) { }
            public override Color BackColor { get; set; }
            public override IEnumerable Values { get { return m_records; } }
            /// <summary>
            /// Every grouping uses the Type column; First throws if InitializeView has not yet
            /// added it.
            /// </summary>
            protected override GridColumn GetGroupingColumn(DataGroupInfo info) { return View.Columns.First(c => c.FieldName == "Type"); }

            /// <summary>
            /// Stores the filters and rebinds the grid at once. View here is the base controller's
            /// grid view, which member lookup finds before the outer class's int constant.
            /// </summary>
            public override void ApplyFilters(FiltersCollection filters)
            {
                m_filters = filters;
                // Rebinding to a new list makes the grid show the filtered rows without waiting
                // for a reload of the data source.
                View.GridControl.DataSource = Filtered();
            }

            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                // Both field names must match the record properties; GetGroupingColumn looks the
                // Type column up by its field name.
                view.Columns.Add(new GridColumn { FieldName = "Name", Caption = "Name", Visible = true, VisibleIndex = 1 });
                view.Columns.Add(new GridColumn { FieldName = "Type", Caption = "Type", Visible = true, VisibleIndex = 2 });
            }

            protected override object GetDataSource(IEnumerable<ISearchLevelsDecorator<string>> dataSource)
            {
                // Each row object from the manager becomes an unchecked record named by its path's
                // last level, keeping its node and content; the cast throws if the source holds
                // any other type.
                m_records = dataSource.Cast<SelectedRowObject<ModelTreeViewNodeContent>>()
                    .Select(o => (ObjRecord)new PlainViewRecord<ModelTreeViewNodeContent>(o.Levels.LastLevel.Name, o.Node, false, o.Content)).ToList();
                return Filtered();
            }

            List<ObjRecord> Filtered()
            {
                // Keeps a record only if every filter's values contain its type; with no filters
                // All is true and every row shows. E.g. values {2, 4} keep Orders (2) and Report
                // (4) and drop Sales (3).
                return m_records.Where(r => m_filters.All(f => f.Value.Contains(r.Type))).ToList();
            }
        }

        class SelectedController : GridViewController<SelectedObject>
        {
            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                // The only column binds the selected object's Levels under the caption "Name".
                view.Columns.Add(new GridColumn { FieldName = "Levels", Caption = "Name", Visible = true, VisibleIndex = 0 });
            }
        }

        /// <summary>
        /// The three objects under the database's root; under an object among dependencies, the objects it uses
        /// </summary>
        class Tree : ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent>
        {
            /// <summary>
            /// True for the dependencies tree: only then do object nodes expand, following Uses.
            /// </summary>
            readonly bool m_dependencies;

            public Tree(bool dependencies) { m_dependencies = dependencies; }
            public bool IsInitialized { get { return true; } }
            public void Initialize(TreeViewTemplate template) { }
            public TreeViewNode<string> GetNode(SearchLevels<string> levels) { return new TreeViewNode<string>(levels, false, m_dependencies); }

            public TreeViewNode<string> GetNode(byte level)
            {
                // Every level resolves to the schema node dbo, built with true as its third
                // argument, the value GetItems gives nodes that have children.
                return new TreeViewNode<string>(new SearchLevels<string>(new SearchLevel<string>(1, "dbo")), false, true);
            }

            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                node = GetNode(levels);
                return true;
            }

            public IEnumerable<TreeViewNode<string>> GetItems(TreeViewNode<string> node, bool all)
            {
                // The one-level root lists all three objects; below that, only the dependencies
                // tree lists the used objects. E.g. Report (2) gives Sales (1), Sales gives Orders
                // (0), Orders gives none; IndexOf is reached only for two-level object paths.
                var objects = node.Levels.Count == 1 ? Enumerable.Range(0, s_names.Length) : m_dependencies ? Uses(IndexOf(node.Levels)) : new int[0];
                // A child gets true as its third argument only in the dependencies tree and only
                // if it uses something, so Orders gets false.
                return objects.Select(i => new TreeViewNode<string>(Levels(i), false, m_dependencies && Uses(i).Any())).ToList();
            }

            public ModelTreeViewNodeContent GetContent(TreeViewNode<string> node, TreeViewNode<string> parent)
            {
                var name = node.Levels.LastLevel.Name;
                // Content takes the node's name and type index; a DependenceType is set only for a
                // node listed under a parent, never for a root.
                return new ModelTreeViewNodeContent(name, node.Levels.LastLevelTypeIndex, true) { DependenceType = parent == null ? null : new DependenceType(1) };
            }

            public ModelTreeViewNodeOverviewContent GetOverviewContent(TreeViewNode<string> node)
            {
                // The overview has one "Name" property, which the focus test finds in column 2 of
                // the properties grid.
                return new ModelTreeViewNodeOverviewContent(new List<PropertyViewRecord>
                {
                    new PropertyViewRecord(new PropertyInfo<string>("Name"), new Text(node.Levels.LastLevel.Name), PropertyContextStates.None)
                }, null);
            }
        }

        class Text : IPropertyValue
        {
            public Text(string value) { Value = value; }
            public object Value { get; private set; }
        }

        class Manager : ISingleModelViewManager
        {
            TreeViewTemplate m_template;

            public TreeViewTemplate Template
            {
                get
                {
                    // Builds the default template on first read, resolving names by "Name";
                    // setting null makes the next read build a new one.
                    if (m_template == null)
                    {
                        m_template = new TreeViewTemplate();
                        m_template.DefaultSettings.NameResolver = new NameResolverInfo("Name");
                    }
                    return m_template;
                }
                set { m_template = value; }
            }

            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                // Any path resolves to a new node at once; nothing is looked up.
                node = new TreeViewNode<string>(levels, false, false);
                return true;
            }

            public bool CanCheckNode(TreeViewNode<string> node) { return true; }

            public IEnumerable GetObjects(byte[] rootLevels)
            {
                // One unchecked row per object in array order, ignoring rootLevels;
                // GridController.GetDataSource casts each item to exactly this SelectedRowObject
                // type.
                return Enumerable.Range(0, s_names.Length).Select(i => new SelectedRowObject<ModelTreeViewNodeContent>(new TreeViewNode<string>(Levels(i), false, false),
                    new ModelTreeViewNodeContent(s_names[i], s_types[i], true))).ToList();
            }

            /// <summary>
            /// E.g. the path of Report gives "CREATE Report", which the focus test reads in the
            /// script panel.
            /// </summary>
            public string GetScript(SearchLevels<string> levels) { return "CREATE " + levels.LastLevel.Name; }
            public DependencyManager GetDependencyManager() { return null; }
            /// <summary>
            /// The main tree never expands objects, while the dependencies tree does; each call
            /// builds a new tree.
            /// </summary>
            public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTreeView() { return new Tree(false); }
            public ITreeView<string> GetDependenciesTreeView(ProviderPlatforms platform) { return new Tree(true); }
        }

        /// <summary>
        /// A unique folder per test instance keeps saved profiles and layouts of one test out of
        /// the next.
        /// </summary>
        readonly string m_folder = Path.Combine(Path.GetTempPath(), "ModelViewerTests-" + Guid.NewGuid().ToString("N"));
        readonly Form m_form = new Form { Size = new Size(1000, 700) };
        readonly ModelViewer m_viewer = new ModelViewer { ModelViewerType = ModelViewerType.Single, Dock = DockStyle.Fill };

        public ModelViewerTests()
        {
            // Registered per instance because it needs this instance's folder, and before
            // Activate, which follows it.
            GlobalServices.Register(Platform, new OptionsService(m_folder));
            m_form.Controls.Add(m_viewer);
            // Showing the form creates the window handles of the viewer and its grids before
            // activation and initialization.
            m_form.Show();
            SchemaBaseControl.Activate(Platform, m_viewer);
            // Initialize takes rows from the manager's GetObjects, which the first test reads back
            // from the plain grid.
            m_viewer.Initialize(new Manager());
        }

        public void Dispose()
        {
            // Disposing the form also disposes the viewer it holds; the folder is deleted
            // recursively only if something created it.
            m_form.Dispose();
            if (Directory.Exists(m_folder))
            {
                Directory.Delete(m_folder, true);
            }
        }

        List<string> PlainNames()
        {
            // Reads names from the plain viewer's records in row order; the cast throws if a
            // record is not an ObjRecord.
            return m_viewer.GetPlainObjects().Cast<ObjRecord>().Select(r => r.Levels.LastLevel.Name).ToList();
        }

        static List<string> Cells(Control control, int column)
        {
            // Gathers one column's cell texts from every DataGridView under the control, skipping
            // rows with too few cells; Convert.ToString turns a null value into an empty string.
            return TestHost.All(control).OfType<DataGridView>().SelectMany(t => t.Rows.Cast<DataGridViewRow>())
                .Where(r => r.Cells.Count > column).Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
        }

        void ChooseView(ViewTypes view)
        {
            // Reads the private layouts submenu by reflection; if the field name does not match,
            // GetField returns null and the GetValue call throws NullReferenceException.
            var layouts = (BarSubItem)typeof(ModelViewer).GetField("barLayouts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_viewer);
            // Clicks the single item tagged with the check-group item for the requested view type;
            // Single throws if there are none or several.
            layouts.ItemLinks.Select(l => l.Item).Single(i => i.Tag is CheckGroupItem<ViewTypes> && ((CheckGroupItem<ViewTypes>)i.Tag).Value == view).PerformClick();
        }

        [Fact]
        public void ActivationAndInitializeFillThePlainGridWithTheModelsObjects()
        {
            // Activation plus Initialize is enough: the plain view is active and lists the three
            // names in array order.
            Assert.True(m_viewer.IsPlainViewerActive);
            Assert.Equal(s_names, PlainNames());
        }

        [Fact]
        public void FocusingAnObjectShowsItsPropertiesScriptAndDependencies()
        {
            ((ObjectsPlainViewer)m_viewer.PlainViewer).FocusedObject = Levels(2);

            // The viewer's focused object follows the plain viewer's, here Report at index 2.
            Assert.Equal(Levels(2), m_viewer.FocusedObject);
            // Column 2 of the properties grid holds the value of the single Name property built by
            // GetOverviewContent.
            Assert.Contains("Report", Cells(m_viewer.Properties, 2));
            // The script panel holds exactly one text Viewer, whose text comes from
            // Manager.GetScript.
            var script = TestHost.All(m_viewer.GetPanel(CommonPanels.Infos.SingleModel.Script).UserControl).OfType<Viewer>().Single();
            Assert.Equal("CREATE Report", script.Text);
            // The dependencies tree starts at the focused object and follows the Uses chain:
            // Report, Sales, then Orders.
            Assert.Equal(new[] { "Report", "Sales", "Orders" }, Cells(m_viewer.GetPanel(CommonPanels.Infos.SingleModel.Dependencies).UserControl, 0));
        }

        /// <summary>
        /// Clicks the check box of a row of the filters tree: a filter (level 0) or a value (level 1)
        /// </summary>
        void ClickFilter(int row, int level)
        {
            var table = TestHost.All(m_viewer.Filters).OfType<DataGridView>().Single();
            // The x offset moves 16 pixels per indent level plus 6, so level 0 clicks at 22 and
            // level 1 at 38, at half the row's height.
            var args = new DataGridViewCellMouseEventArgs(0, row, (level + 1) * 16 + 6, table.Rows[row].Height / 2, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // OnCellMouseClick is protected, so reflection delivers the click without real mouse
            // input.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { args });
        }

        [Fact]
        public void TheFilterPanelsUntickedTypeHidesItsRows()
        {
            // Clicking the filter row itself must leave all three objects shown.
            ClickFilter(0, 0);
            Assert.Equal(s_names, PlainNames());

            // Finds the value row whose text is "3", the View type, and clicks its value check box
            // at level 1, which hides Sales.
            ClickFilter(Cells(m_viewer.Filters, 0).IndexOf(View.ToString()), 1);

            Assert.Equal(new[] { "Orders", "Report" }, PlainNames());
        }

        [Fact]
        public void SwitchingToTheTreeAndBackKeepsTheCheckedObjects()
        {
            // Checks every object except Sales.
            m_viewer.SelectObjects(o => o.Levels.LastLevel.Name != "Sales", false);
            Assert.Equal(new[] { "Orders", "Report" }, m_viewer.GetSelectedObjects().Select(o => o.Levels.LastLevel.Name));

            // While the tree view is active, the plain viewer is not.
            ChooseView(ViewTypes.TreeView);
            Assert.False(m_viewer.IsPlainViewerActive);
            ChooseView(ViewTypes.PlainView);

            Assert.True(m_viewer.IsPlainViewerActive);
            Assert.Equal(new[] { "Orders", "Report" }, m_viewer.GetSelectedObjects().Select(o => o.Levels.LastLevel.Name));
            // The checked flags are read from the plain records in row order: Orders, Sales,
            // Report.
            Assert.Equal(new[] { true, false, true }, m_viewer.GetPlainObjects().Cast<ObjRecord>().Select(r => r.Checked));
        }

        [Fact]
        public void DisablingTheViewTypeChangeGoesBackToThePlainView()
        {
            // The tree view is active before view type changes are disabled.
            ChooseView(ViewTypes.TreeView);

            m_viewer.EnableChangeViewType = false;

            // Disabling view type changes with the tree active brings the plain view back.
            Assert.True(m_viewer.IsPlainViewerActive);
        }

        [Fact]
        public void TheCKeyLeavesTheClosedPropertiesPanelClosedAndEnterShowsIt()
        {
            // The properties panel starts closed.
            var properties = m_viewer.Properties.PanelHolder;
            properties.Panel.Close();
            // Keys go to the first DataGridView of the plain viewer; OnKeyUp is protected, so
            // reflection raises it.
            var table = TestHost.All((Control)m_viewer.PlainViewer).OfType<DataGridView>().First();
            var keyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic);

            keyUp.Invoke(table, new object[] { new KeyEventArgs(Keys.C) });
            // The C key must not reopen the closed properties panel.
            Assert.True(properties.IsPanelClosed);

            keyUp.Invoke(table, new object[] { new KeyEventArgs(Keys.Enter) });
            // Enter reopens it.
            Assert.False(properties.IsPanelClosed);
        }

        [Fact]
        public void AClosedPanelStaysClosedInTheNextViewer()
        {
            // The script panel is closed in the viewer built by the constructor.
            m_viewer.GetPanel(CommonPanels.Infos.SingleModel.Script).Panel.Close();

            using (var form = new Form())
            {
                var next = new ModelViewer { ModelViewerType = ModelViewerType.Single, Dock = DockStyle.Fill };
                form.Controls.Add(next);
                form.Show();
                // The second viewer is activated on the same platform, so it uses the same
                // registered services and folder.
                SchemaBaseControl.Activate(Platform, next);

                // Only the panel closed in the first viewer starts closed in the second; the
                // dependencies panel stays open.
                Assert.True(next.GetPanel(CommonPanels.Infos.SingleModel.Script).IsPanelClosed);
                Assert.False(next.GetPanel(CommonPanels.Infos.SingleModel.Dependencies).IsPanelClosed);
                next.GetPanel(CommonPanels.Infos.SingleModel.Script).ShowPanel();
            }
        }

        [Fact]
        public void TheBarsFilterProfileFollowsTheProfileSavedAsInTheFiltersPanel()
        {
            // The handler removes itself on its first run, so it handles exactly one dialog.
            EventHandler name = null;
            name = (sender, e) =>
            {
                Application.Idle -= name;
                // Exactly one dialog of this type is expected open; its only TextBox takes the
                // profile name, and its accept button saves.
                var dialog = Application.OpenForms.OfType<Quest.Common.Forms.Dialogs.BaseDialogForm>().Single();
                TestHost.All(dialog).OfType<TextBox>().Single().Text = "TablesOnly";
                dialog.AcceptButton.PerformClick();
            };
            // Attached before the click so that it runs once the dialog is open and the message
            // loop goes idle.
            Application.Idle += name;
            // Finds the filters panel's Save As button by its EditorButton tag, whose own Tag is
            // SaveAs.
            TestHost.All(m_viewer.Filters).OfType<Button>().Single(b => b.Tag is EditorButton && Equals(((EditorButton)b.Tag).Tag, SettingsControllerButtons.SaveAs)).PerformClick();

            // The filter profile combo box on the bar is private, so it is read by reflection.
            var bar = (BarEditItem)typeof(ModelViewer).GetField("barComboBoxFilters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_viewer);
            // The bar's combo box must show the profile saved from the filters panel.
            Assert.Equal("TablesOnly", bar.Editor.EditValue.ToString());
        }
    }
}
