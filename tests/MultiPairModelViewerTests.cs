/*
 * Drives a WinForms ModelViewer in multi-pair mode: one source compared against three targets over
 * three objects, using stub services under the MySql constant. The static constructor registers
 * the shared services once for the class. Each instance registers an options service on its own
 * temp folder, shows the form, activates the viewer and initializes it with a stub manager and the
 * default multi-target controller. The manager's TargetIndex is the state everything shares: the
 * tree's content, the rows from GetObjects, the target friendly name and the target script all
 * read it. Tests read DataGridViews inside the plain viewer and panels, and drive clicks and keys
 * through protected handlers reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;
using Quest.Schema.Common.UI.ModelViewers.Pair.Multi;
using Quest.Schema.Common.UI.TextViewer.CodeComparer;
using Quest.Schema.Common.UI.Tree.TemplateEditor;
using Quest.Shared.DependencyInjection;
using Quest.Shared.Localization;
using Quest.Shared.Resources;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    /// <summary>
    /// The model viewer for one source against three targets over three objects; its services on a platform of
    /// their own
    /// </summary>
    public class MultiPairModelViewerTests : IDisposable
    {
        const ProviderPlatforms Platform = ProviderPlatforms.MySql;
        static readonly string[] s_names = { "Orders", "Sales", "Report" };

        /// <summary>
        /// Each object's status against each target
        /// </summary>
        static readonly CompareStatuses[][] s_statuses =
        {
            new[] { CompareStatuses.Common, CompareStatuses.Modified, CompareStatuses.LeftLonely },
            new[] { CompareStatuses.Modified, CompareStatuses.Common, CompareStatuses.Common },
            new[] { CompareStatuses.RightLonely, CompareStatuses.Common, CompareStatuses.Modified }
        };

        /// <summary>
        /// Runs once for the class; unlike the single-model tests, the panels service is the
        /// unmodified base, and a script viewer service is added for the compare panel.
        /// </summary>
        static MultiPairModelViewerTests()
        {
            TestHost.RegisterHostServices(Platform);
            GlobalServices.Register(Platform, new ViewerService());
            GlobalServices.Register(Platform, new ViewerUIService());
            GlobalServices.Register(Platform, new SchemaViewerPanelsService());
            GlobalServices.Register(Platform, new ScriptViewerService());
            // No filter values are offered, matching the empty filter list of Context.
            GlobalServices.Register(Platform, new NoFilters());
        }

        static SearchLevels<string> Levels(int index)
        {
            // Every object has type 2 under the schema "dbo", so grouping by type gives a single
            // type group.
            return new SearchLevels<string>(new SearchLevel<string>(1, "dbo"), new SearchLevel<string>(2, s_names[index]));
        }

        class ViewerService : SchemaViewerService
        {
            /// <summary>
            /// Only the MultiPair viewer type gets an edit tree set, which matches the viewer type
            /// these tests create.
            /// </summary>
            public ViewerService() { TreeViewEditSets.Add(ModelViewerType.MultiPair, new ViewEditTreeSet()); }
            public override TreeViewTemplateContext TemplateContext { get { return new TreeViewTemplateContext(); } }
            public override ILocalizer<NameResolverInfo, string> NameResolverRawNameLocalizer { get { return null; } }
        }

        class ViewerUIService : SchemaViewerUIService
        {
            public override ModelViewerContext GetViewerContext(ModelViewerType viewer) { return new Context(); }
            public override TreeViewFilterLocalizerDictionary GetFilterLocalizerDictionary(DependencyInjectionContainer container) { return new TreeViewFilterLocalizerDictionary(); }
            public override IPlainGridViewerController GetSingleModelPlainGridController() { throw new NotSupportedException(); }
            public override IPlainGridViewerController GetPairModelPlainGridController() { throw new NotSupportedException(); }
            /// <summary>
            /// Only the multi-pair grid controller is returned; the other controller and
            /// selected-viewer members throw NotSupportedException, and the selected viewer comes
            /// from Context.
            /// </summary>
            public override IPlainGridViewerController GetMultiPairModelPlainGridController() { return new GridController(); }
            public override List<byte> SingleModelViewDefaultRootLevels { get { return new List<byte> { 1 }; } }
            public override List<byte> PairModelViewDefaultRootLevels { get { return new List<byte> { 1 }; } }
            public override GridViewController<SelectedObject> GetSingleModelSelectedViewer() { throw new NotSupportedException(); }
            public override GridViewController<SelectedObject> GetPairModelSelectedViewer() { throw new NotSupportedException(); }
        }

        class NoFilters : FilterUIService
        {
            public override ILocalizerWithNameAndIcon<FilterInfo> GetFilterInfoLocalizer() { return new TestHost.Names<FilterInfo>(); }
            public override ILocalizerWithNameAndIcon<object> GetFilterLocalizer(FilterInfo info) { return new TestHost.Names<object>(); }
            public override IList<object> GetFilterDisabledValues(FilterInfo info, FilterValuesContext context) { return new List<object>(); }
            public override IList<object> GetFilterValues(FilterInfo info, FilterValuesContext context) { return new List<object>(); }
        }

        class OptionsService : SchemaViewerOptionsUIServiceDefault
        {
            public OptionsService(string folder) : base(folder) { }
            /// <summary>
            /// Shared filter profiles and panel layouts are read from subfolders of the per-test
            /// folder, which Dispose deletes.
            /// </summary>
            public override INamedStreamExtractor GetFilterProfilePublicExtractor(ModelViewerType viewType) { return GetExtractor(@"Filters\Shared\", ".tvf"); }
            public override INamedStreamExtractor GetPublicPanelsExtractor(ModelViewerType viewType) { return GetExtractor(@"Panels\Shared\", ".tvplx"); }
        }

        class Context : MultiPairModelViewerContext
        {
            /// <summary>
            /// An empty filter list; the root level is 1, the schema level.
            /// </summary>
            public override IEnumerable<FilterInfo> Filters { get { return new FilterInfo[0]; } }
            public override List<byte> DefaultRootLevels { get { return new List<byte> { 1 }; } }
            public override byte[] RootLevels { get { return new byte[] { 1 }; } }
            public override GridViewController<SelectedObject> GetSelectedViewerGridController() { return new SelectedController(); }
        }

        class GridController : MultiPairModelPlainGridViewController<MultiPairRecord>
        {
            public GridController() : base(Platform) { }

            /// <summary>
            /// Builds each unchecked record from the row object's node and content, passing the
            /// levels string through unchanged.
            /// </summary>
            protected override MultiPairRecord CreateRecord(string levels, SelectedRowObject<MultiPairModelTreeViewNodeContent> decorator)
            {
                return new MultiPairRecord(levels, decorator.Node, false, decorator.Content);
            }
        }

        class SelectedController : GridViewController<SelectedObject>
        {
            protected override void InitializeView(DevExpress.XtraGrid.Views.Grid.GridView view, ImageList images, DevExpress.XtraEditors.Repository.RepositoryItemCollection repositoryItems)
            {
            }
        }

        /// <summary>
        /// The objects with no children, their status against the current target and no properties
        /// </summary>
        class Tree : ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent>
        {
            /// <summary>
            /// Holding the manager lets content follow the current target whenever TargetIndex
            /// changes.
            /// </summary>
            readonly Manager m_manager;

            public Tree(Manager manager) { m_manager = manager; }
            public bool IsInitialized { get { return true; } }
            public void Initialize(TreeViewTemplate template) { }
            public TreeViewNode<string> GetNode(SearchLevels<string> levels) { return new TreeViewNode<string>(levels, false, false); }
            public TreeViewNode<string> GetNode(byte level) { throw new NotSupportedException(); }
            /// <summary>
            /// No node has children, so the tree is flat.
            /// </summary>
            public IEnumerable<TreeViewNode<string>> GetItems(TreeViewNode<string> node, bool all) { return new TreeViewNode<string>[0]; }

            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                node = GetNode(levels);
                return true;
            }

            public PairModelTreeViewNodeContent GetContent(TreeViewNode<string> node, TreeViewNode<string> parent)
            {
                // Finds the object by its last level's name; an unknown name gives -1 and the
                // array access throws IndexOutOfRangeException.
                var index = Array.IndexOf(s_names, node.Levels.LastLevel.Name);
                // Status is the object's status against the current target, e.g. Sales with
                // TargetIndex 0 gives Modified.
                return new PairModelTreeViewNodeContent(s_names[index], 2, true, s_statuses[index][m_manager.TargetIndex]);
            }

            public PairModelTreeViewNodeOverviewContent GetOverviewContent(TreeViewNode<string> node)
            {
                // The overview carries no properties.
                return new PairModelTreeViewNodeOverviewContent(new List<SinglePairPropertyViewRecord>(), null);
            }
        }

        /// <summary>
        /// The source's script of an object is "CREATE name", a target's "CREATE name -- target n"
        /// </summary>
        class Manager : IMultiPairModelViewManager
        {
            TreeViewTemplate m_template;

            public TreeViewTemplate Template
            {
                get
                {
                    if (m_template == null)
                    {
                        m_template = new TreeViewTemplate();
                        m_template.DefaultSettings.NameResolver = new NameResolverInfo("Name");
                    }
                    return m_template;
                }
                set { m_template = value; }
            }

            /// <summary>
            /// Zero-based index of the current target, starting at 0; the Right key test expects it
            /// to become 1.
            /// </summary>
            public int TargetIndex { get; set; }
            public FriendlyName SourceFriendlyName { get { return new FriendlyName("Source"); } }
            public FriendlyName TargetFriendlyName { get { return new FriendlyName("Target " + TargetIndex); } }
            public bool CanCheckNode(TreeViewNode<string> node) { return true; }
            public IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent> GetTreeView() { return new Tree(this); }

            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                node = new TreeViewNode<string>(levels, false, false);
                return true;
            }

            public StorageDescriptor[] GetTargetDescriptors()
            {
                // Three targets, indexes 0 to 2, named "Target 0" to "Target 2".
                return Enumerable.Range(0, 3).Select(i => new StorageDescriptor(i, new FriendlyName("Target " + i))).ToArray();
            }

            public IEnumerable<ISearchLevelsDecorator<string>> GetObjects(byte[] rootLevels)
            {
                // Each row carries its status against the current target and the object's whole
                // status row, from which the per-target columns read. E.g. Orders at TargetIndex 0
                // has Common and the row Common, Modified, LeftLonely.
                return Enumerable.Range(0, s_names.Length).Select(i => new SelectedRowObject<MultiPairModelTreeViewNodeContent>(new TreeViewNode<string>(Levels(i), false, false),
                    new MultiPairModelTreeViewNodeContent(s_names[i], 2, true, s_statuses[i][TargetIndex], s_statuses[i]))).ToList();
            }

            public void GetObjectScripts(SearchLevels<string> levels, out string source, out string target)
            {
                // E.g. Orders at TargetIndex 1 gives source "CREATE Orders" and target "CREATE
                // Orders -- target 1".
                source = "CREATE " + levels.LastLevel.Name;
                target = source + " -- target " + TargetIndex;
            }
        }

        readonly string m_folder = Path.Combine(Path.GetTempPath(), "MultiPairModelViewerTests-" + Guid.NewGuid().ToString("N"));
        readonly Form m_form = new Form { Size = new Size(1000, 700) };
        readonly ModelViewer m_viewer = new ModelViewer { ModelViewerType = ModelViewerType.MultiPair, Dock = DockStyle.Fill };
        /// <summary>
        /// Kept as a field so tests can read TargetIndex after the viewer has changed it.
        /// </summary>
        readonly Manager m_manager = new Manager();

        public MultiPairModelViewerTests()
        {
            GlobalServices.Register(Platform, new OptionsService(m_folder));
            m_form.Controls.Add(m_viewer);
            m_form.Show();
            SchemaBaseControl.Activate(Platform, m_viewer);
            // Initialized after activation, with the same manager instance that the tests inspect.
            m_viewer.Initialize(m_manager, MultiTargetController.Default);
        }

        public void Dispose()
        {
            m_form.Dispose();
            if (Directory.Exists(m_folder))
            {
                Directory.Delete(m_folder, true);
            }
        }

        DataGridView Table(Control control)
        {
            // Returns the first DataGridView found under the control.
            return TestHost.All(control).OfType<DataGridView>().First();
        }

        /// <summary>
        /// The texts of the column of the caption in the table's data rows
        /// </summary>
        static List<string> Column(DataGridView table, string caption)
        {
            // Single throws if no column, or more than one, has this header text.
            var column = table.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == caption);
            // Reads every row in order; a null value gives an empty string.
            return table.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column.Index].Value)).ToList();
        }

        [Fact]
        public void EachTargetsColumnGivesTheObjectsStatusAgainstThatTarget()
        {
            ((ObjectsPlainViewer)m_viewer.PlainViewer).ApplyGrouping(new List<DataGroupInfo>());
            var table = Table((Control)m_viewer.PlainViewer);
            var names = Column(table, "Name");
            for (var target = 0; target < 3; target++)
            {
                // Target columns are headed "1" to "3" while targets are indexed from 0; e.g.
                // column "3" for Orders must read LeftLonely.
                Assert.Equal(names.Select(n => s_statuses[Array.IndexOf(s_names, n)][target].ToString()), Column(table, (target + 1).ToString()));
            }
        }

        [Fact]
        public void UncheckingATargetInThePanelHidesItsColumnAndDropsItFromTheSelectedTargets()
        {
            var targets = Table(m_viewer.GetPanel(CommonPanels.Infos.MultiPairModel.Targets).UserControl);
            // Clicks row 1, the target with index 1, at cell 0, point (5, 5).
            var click = new DataGridViewCellMouseEventArgs(0, 1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(targets, new object[] { click });

            var headers = Table((Control)m_viewer.PlainViewer).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
            Assert.Contains("1", headers);
            // Unchecking target index 1 removes the column headed "2" and keeps the column headed
            // "1".
            Assert.DoesNotContain("2", headers);
            // The selected targets keep indexes 0 and 2.
            Assert.Equal(new[] { 0, 2 }, m_viewer.GetSelectedTargets().Select(t => t.Index));
        }

        [Fact]
        public void GroupingByTypeAndStatusNestsOpenGroupsAndOpeningOrClosingAnotherKeepsTheFocusedObject()
        {
            var plain = (ObjectsPlainViewer)m_viewer.PlainViewer;
            // Groups by type first, then by compare status inside it.
            plain.ApplyGrouping(new List<DataGroupInfo> { CommonDataGroups.Infos.Type, CommonDataGroups.Infos.CompareStatus });
            var table = Table((Control)plain);
            var view = (GridView)TestHost.All((Control)plain).OfType<GridControl>().Single().MainView;

            // type 2 (3) holding Common (1) Orders, Modified (1) Sales, RightLonely (1) Report, all open
            Assert.Equal(7, table.RowCount);
            // Group handle -1 is the type group with 3 children; -2 to -4 are the status groups,
            // each with 1 object.
            Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { -1, -2, -3, -4 }.Select(view.GetChildRowCount));
            // All three status groups nest under the type group.
            Assert.Equal(new[] { -1, -1, -1 }, new[] { -2, -3, -4 }.Select(view.GetParentRowHandle));

            // Focuses Sales, index 1.
            plain.FocusedObject = Levels(1);
            var changes = 0;
            view.FocusedRowChanged += (sender, e) => changes++;
            var click = typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
            Action<int> clickRow = row => click.Invoke(table, new object[] { new DataGridViewCellMouseEventArgs(0, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            // Row 1 is the first status group, Common, holding Orders; the first click closes it
            // and leaves 6 rows, and the second click reopens it.
            clickRow(1);
            Assert.Equal(6, table.RowCount);
            clickRow(1);
            Assert.Equal(Levels(1), m_viewer.FocusedObject);
            // Opening or closing the group keeps Sales focused and never raises FocusedRowChanged.
            Assert.Equal(0, changes);

            // With the groups open, row 3 is the Modified group (type group, Common, Orders, then
            // Modified), so the focus moves to handle -3.
            clickRow(3);
            Assert.Equal(-3, view.FocusedRowHandle);
            // A focused group row leaves the viewer with no focused object.
            Assert.Null(m_viewer.FocusedObject);
        }

        [Fact]
        public void MovingTheCurrentTargetChangesTheScriptsShown()
        {
            ((ObjectsPlainViewer)m_viewer.PlainViewer).FocusedObject = Levels(0);
            // The right editor of the compare panel shows the current target's script.
            var target = TestHost.All(m_viewer.GetPanel(CommonPanels.Infos.MultiPairModel.Script).UserControl).OfType<SyntaxEditorAdv>().Single(e => e.Name == "m_rightEditor");
            Assert.Equal("CREATE Orders -- target 0", target.Document.Text);

            var keyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic);
            // The Right key on the plain grid moves to the next target, and the target editor then
            // reloads the script for index 1.
            keyUp.Invoke(Table((Control)m_viewer.PlainViewer), new object[] { new KeyEventArgs(Keys.Right) });

            Assert.Equal(1, m_manager.TargetIndex);
            Assert.Equal("CREATE Orders -- target 1", target.Document.Text);
        }
    }
}
