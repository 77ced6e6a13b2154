/*
 * Exercises the pair viewers, which compare source with target. One test uses a plain grid
 * controller that lists compared objects and writes an overview of their statuses into a caption
 * hint. The other uses a script panel that shows an object's source and target scripts side by
 * side, with the differing lines coloured. The static constructor registers the script viewer
 * service for the test platform once, before any test runs. Manager hands the panel the same two
 * fixed scripts whatever object is focused, so the marked lines can be traced by hand.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.Common;
using Quest.Schema.Common.UI.ModelViewers.Pair;
using Quest.Schema.Common.UI.ModelViewers.Pair.Panels;
using Quest.Schema.Common.UI.ModelViewers.Pair.Single;
using Quest.Schema.Common.UI.TextViewer.CodeComparer;
using Quest.Shared.Changing;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class PairViewerTests
    {
        /// <summary>
        /// Object type indices. The overview prints them in decimal, so 0x8000 shows as "Type
        /// 32768" and 0xC000 as "Type 49152".
        /// </summary>
        const int Table = 0x8000, View = 0xC000;

        static PairViewerTests()
        {
            GlobalServices.Register(TestHost.Platform, new ScriptViewerService());
        }

        class Grid : PairModelPlainGridViewController<SinglePairRecord, PairModelTreeViewNodeContent>
        {
            public Grid()
                : base(TestHost.Platform)
            {
            }

            protected override SinglePairRecord CreateRecord(string levels, SelectedRowObject<PairModelTreeViewNodeContent> decorator)
            {
                // Each record takes the levels string as its name, starts unchecked, and shares
                // the decorator's node and content.
                return new SinglePairRecord(levels, decorator.Node, false, decorator.Content);
            }
        }

        /// <summary>
        /// The scripts of an object in the source and the target
        /// </summary>
        class Manager : IPairModelViewManager
        {
            public TreeViewTemplate Template { get; set; }

            /// <summary>
            /// Never finds a node, so any lookup by levels fails.
            /// </summary>
            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                node = null;
                return false;
            }

            public bool CanCheckNode(TreeViewNode<string> node)
            {
                return true;
            }

            /// <summary>
            /// Gives the same pair for every levels value: against the source, the target changes b
            /// from int to bigint and adds column c.
            /// </summary>
            public void GetObjectScripts(SearchLevels<string> levels, out string source, out string target)
            {
                source = "CREATE TABLE t (\r\n  a int,\r\n  b int\r\n)";
                target = "CREATE TABLE t (\r\n  a int,\r\n  b bigint,\r\n  c int\r\n)";
            }

            public IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent> GetTreeView()
            {
                return null;
            }
        }

        static SelectedRowObject<PairModelTreeViewNodeContent> Row(int type, string name, CompareStatuses status)
        {
            // One level per object, so the type index and the name both sit on the last level.
            var levels = new SearchLevels<string>(new SearchLevel<string>(type, name));
            return new SelectedRowObject<PairModelTreeViewNodeContent>(new TreeViewNode<string>(levels, false, false),
                new PairModelTreeViewNodeContent(name, type, true, status));
        }

        [Fact]
        public void ThePairGridGivesEachObjectItsStatusAndTheOverviewCountsThem()
        {
            var control = new GridControl();
            var view = new GridView();
            // The grid control and its view point at each other before Initialize receives the
            // view.
            control.MainView = view;
            view.GridControl = control;
            var caption = new CaptionWithCheckButtons();
            var grid = new Grid();
            grid.Initialize(view, new ImageList(), caption);
            grid.SetNameResolver(new NameResolverInfo("Name"));

            grid.SetDataSource(new[]
            {
                Row(Table, "Orders", CompareStatuses.Modified), Row(Table, "Customers", CompareStatuses.Common),
                Row(View, "Sales", CompareStatuses.Common), Row(View, "Old", CompareStatuses.LeftLonely)
            });

            // Records come out ordered by type and then by name, not in the order given: the two
            // tables, Customers before Orders, then the two views, Old before Sales.
            Assert.Equal(new[] { "Customers:Common", "Orders:Modified", "Old:LeftLonely", "Sales:Common" },
                grid.RawValues.Select(r => r.Name + ":" + r.Status));
            // By default the hint groups by status in alphabetical order, with an indented count
            // per type under each status. Common counts Customers (a table) and Sales (a view).
            Assert.Equal(new[] { "Common: 2", "     Type 32768: 1", "     Type 49152: 1", "LeftLonely: 1", "     Type 49152: 1", "Modified: 1", "     Type 32768: 1" },
                caption.Hint.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));

            // Setting the group rewrites the hint at once; with None the hint counts by type only,
            // two tables and two views.
            grid.OverviewGroup = PairModelPlainGridViewGroup.None;

            Assert.Equal(new[] { "Type 32768: 2", "Type 49152: 2" }, caption.Hint.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void FocusingAChangedObjectShowsItsTwoScriptsWithTheDifferenceMarked()
        {
            var panel = TestHost.Start(new PairScriptPanel());
            panel.Initialize(new Manager());
            var focused = new ChangeHolder<SearchLevels<string>>(null);
            panel.FocusedObjectChangeController.Add(focused);

            // Setting the holder's value is what makes the panel load the scripts of the new
            // focus.
            focused.SetValue(new SearchLevels<string>(new SearchLevel<string>(Table, "t")));

            var compare = TestHost.All(panel).OfType<CodeCompareControl>().Single();
            Assert.Equal("CREATE TABLE t (\r\n  a int,\r\n  b int\r\n)", compare.LeftEditor.Document.Text);
            Assert.Equal("CREATE TABLE t (\r\n  a int,\r\n  b bigint,\r\n  c int\r\n)", compare.RightEditor.Document.Text);
            Assert.Equal(new[] { 2 }, Marked(compare.LeftEditor));
            Assert.Equal(new[] { 2, 3 }, Marked(compare.RightEditor));
        }

        static int[] Marked(SyntaxEditorAdv editor)
        {
            var lines = editor.Document.Lines;
            // This background colour is the difference mark the assertions look for; lines with
            // any other colour are left out.
            return Enumerable.Range(0, lines.Count).Where(i => lines[i].BackColor == Color.FromArgb(230, 218, 241)).ToArray();
        }
    }
}
