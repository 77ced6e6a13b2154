/*
 * Drives the search controls end to end against a host that searches a five-entry model
 * synchronously, so each search's results are in the grid by the time the button click returns.
 * The type filters start with only the first of three types checked. Search sets the type list and
 * the text, then clicks a button by its caption. The history tests use a temp file unique to each
 * test instance, deleted in Dispose. Dialogs and clicks are reached through reflection and
 * Application.Idle where the controls offer no public entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Shared.Processing;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.Searching;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class SearchingTests : IDisposable
    {
        /// <summary>
        /// Type ids 1, 2 and 3 match the type values in the host's model and the order of the type
        /// list.
        /// </summary>
        static readonly SearchObjType s_table = new SearchObjType(1), s_view = new SearchObjType(2), s_procedure = new SearchObjType(3);

        /// <summary>
        /// The host: finds the objects of a small model whose type is checked and whose name holds the text, at once
        /// </summary>
        class Host : SearchControllerBase, IProgressController, ITargetsController
        {
            /// <summary>
            /// Maps each name to its type id: three tables, one view and one procedure.
            /// </summary>
            static readonly Dictionary<string, int> s_model = new Dictionary<string, int>
            {
                { "Orders", 1 }, { "Customers", 1 }, { "OrderLines", 1 }, { "CustomerOrders", 2 }, { "AddOrder", 3 }
            };

            public event EventHandler VisibilityChanged;

            /// <summary>
            /// An object matches when its type is checked and its name holds the text, ignoring
            /// case; a null text matches every name. Each result is the path "dbo" at type 0 over
            /// the name at its own type. The query is lazy and runs when the caller enumerates it.
            /// </summary>
            public override IEnumerable<SearchResult> Search(ITargetsController targets, SearchInstance instance, ICallBack callBack)
            {
                return s_model.Where(o => instance.ObjectsFilter.Contains(new SearchObjType(o.Value))
                        && o.Key.IndexOf(instance.SearchText ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(o => new SearchResult(new SearchLevels<string>(new SearchLevel<string>(0, "dbo"), new SearchLevel<string>(o.Value, o.Key))));
            }

            /// <summary>
            /// Runs the search at once on the calling thread and then closes with OK, so no
            /// progress window or extra thread is involved.
            /// </summary>
            public void ShowProgress(Action<ICallBack> process, Action<DialogResult> closeAction)
            {
                process(new CallBack());
                closeAction(DialogResult.OK);
            }

            public SearchObjTypeVisibility GetTypeVisibility(SearchObjType type)
            {
                return SearchObjTypeVisibility.Visible;
            }
        }

        class ResultsController : SearchedObjectsGridController
        {
            public ResultsController() : base(TestHost.Platform) { }

            public override Color BackColor { get; set; }

            public override void ApplyFilters(FiltersCollection filters) { }

            protected override GridColumn GetGroupingColumn(DataGroupInfo info)
            {
                throw new NotSupportedException();
            }

            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                view.Columns.Add(new GridColumn { FieldName = "Name", Caption = "Name", Visible = true, VisibleIndex = 1 });
            }

            protected override ObjRecord CreateRecord(SearchResult result)
            {
                // Builds a new node per result, unchecked, typed by the last level's type index
                // and always checkable.
                return new PlainViewRecord<ViewNodeContent>(result.Levels.LastLevel.Name, new TreeViewNode<string>(result.Levels), false,
                    new ViewNodeContent(result.Levels.LastLevelTypeIndex, true));
            }
        }

        class BufferController : GridViewController<SelectedObject>
        {
            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                view.Columns.Add(new GridColumn { FieldName = "Type", Caption = "Type", Visible = true, VisibleIndex = 0 });
            }
        }

        readonly Form m_form = new Form();
        /// <summary>
        /// A unique file per test instance, so history saved by one test never reaches another.
        /// </summary>
        readonly string m_historyFile = Path.Combine(Path.GetTempPath(), "SearchingTests." + Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            m_form.Dispose();
            // File.Delete does nothing if no search ever saved the file.
            File.Delete(m_historyFile);
        }

        static ObjTypeSetDialogFormController TypeSet()
        {
            var types = new[] { s_table, s_view, s_procedure };
            var defaultSet = new SearchObjTypeFilterSet(types);
            // Only the first type, table, is checked by default.
            defaultSet.Types[0].Checked = true;
            return new ObjTypeSetDialogFormController(types, defaultSet);
        }

        T Start<T>(T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
            m_form.Show();
            // The control is docked and shown on the shared form before TestHost.Start, so it
            // lives on a visible window.
            return TestHost.Start(control);
        }

        static ListView TypeList(Control control)
        {
            // The type list; Single throws unless exactly one sits under the control.
            return TestHost.All(control).OfType<CheckedListBoxAdvControl>().Single();
        }

        SearchInstanceEditorWithHistory StartEditor()
        {
            var editor = Start(new SearchInstanceEditorWithHistory());
            editor.InitializeSetController(TypeSet());
            // Searches are saved to and loaded from the per-test history file.
            editor.InitializeHistoryPath(m_historyFile, true);
            editor.Mode = SearchInstanceEditorMode.AdvancedSearch;
            return editor;
        }

        SearchingControl StartSearching()
        {
            var host = new Host();
            var control = new SearchingControl { Mode = SearchInstanceEditorMode.AdvancedSearch };
            Start(control);
            // The search, progress and target roles all come from the one host.
            control.InitializeSearchController(host);
            control.InitializeProgressController(host);
            control.InitializeTargetController(host);
            control.InitializeSetController(TypeSet());
            control.InitializeSearchedObjectsGridViewController(new ResultsController());
            control.InitializeSelectedObjectsGridViewController(new BufferController());
            return control;
        }

        static void Search(Control control, string text, string button, params int[] types)
        {
            var list = TypeList(control);
            for (int i = 0; i < list.Items.Count; i++)
            {
                // Checks exactly the listed indices and clears every other one, so earlier checks
                // never carry over.
                list.Items[i].Checked = types.Contains(i);
            }
            TestHost.All(control).OfType<ActiproSoftware.SyntaxEditor.SyntaxEditor>().Single().Document.Text = text;
            // The button is matched by caption, and Single throws unless exactly one button has
            // it.
            TestHost.All(control).OfType<SimpleButton>().Single(b => b.Text == button).PerformClick();
        }

        static List<string> Results(SearchingControl control)
        {
            return control.SearchedObjectsGridViewController.Values.Cast<ObjRecord>().Select(r => r.Levels.LastLevel.Name).ToList();
        }

        [Fact]
        public void ASearchByTypeAndTextGivesExactlyTheMatchingObjects()
        {
            var control = StartSearching();

            // Among tables, "order" matches Orders and OrderLines. CustomerOrders is a view and
            // AddOrder a procedure, and both types are unchecked. The results are sorted because
            // the grid's order is not asserted.
            Search(control, "order", "Search", 0);

            Assert.Equal(new[] { "OrderLines", "Orders" }, Results(control).OrderBy(n => n));
        }

        [Fact]
        public void AppendAddsTheResultsOfASecondSearchToTheFirst()
        {
            var control = StartSearching();
            Search(control, "order", "Search", 0);

            // With only views checked, this adds CustomerOrders and keeps the two tables from the
            // first search.
            Search(control, "order", "Append", 1);

            Assert.Equal(new[] { "CustomerOrders", "OrderLines", "Orders" }, Results(control).OrderBy(n => n));
        }

        [Fact]
        public void CheckedResultsLandInTheSelectedBuffer()
        {
            var control = StartSearching();
            // "o" over tables and views matches four objects; rows 0 and 2 are then checked by
            // raising the grid's cell click.
            Search(control, "o", "Search", 0, 1);
            var table = TestHost.All(TestHost.All(control).OfType<ObjectsPlainViewer>().Single()).OfType<DataGridView>().Single();

            foreach (var row in new[] { 0, 2 })
            {
                typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(table, new object[] { new DataGridViewCellMouseEventArgs(0, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
            }

            var results = control.SearchedObjectsGridViewController.Values.Cast<ObjRecord>().ToList();
            // The buffer keeps click order and holds the very levels of the checked rows.
            Assert.Equal(new[] { results[0].Levels, results[2].Levels }, control.SelectedController.Select(o => o.Levels));
            Assert.Equal(2, control.SelectedObjectsGridViewController.Values.Cast<SelectedObject>().Count());
        }

        [Fact]
        public void TheFirstFillOfTheTypeListChecksTheTypesTheSetChecks()
        {
            var filter = Start(new ObjectTypeFilter());
            filter.InitializeSetController(TypeSet());

            Assert.Equal(new[] { s_table }, filter.GetSelectedItems());
        }

        [Fact]
        public void ASavedSearchRestoredFromTheHistoryFillsTheCriteriaAgain()
        {
            var editor = StartEditor();
            // Adds views to the default tables before searching, so both types are saved.
            TypeList(editor).Items[1].Checked = true;
            TestHost.All(editor).OfType<ActiproSoftware.SyntaxEditor.SyntaxEditor>().Single().Document.Text = "ord";
            TestHost.All(editor).OfType<SimpleButton>().Single(b => b.Text == "Search").PerformClick();
            // Takes the first editor off the form; the second editor reads the same history file.
            m_form.Controls.Clear();

            var restored = StartEditor().GetInstance();

            // The restored instance holds the saved search's checked types, tables and views, and
            // its text.
            Assert.Equal(new[] { s_table, s_view }, restored.ObjectsFilter);
            Assert.Equal("ord", restored.SearchText);
        }

        [Fact]
        public void ATypeHiddenInTheCustomizeDialogLeavesTheTypeList()
        {
            var filter = Start(new ObjectTypeFilter());
            filter.InitializeSetController(TypeSet());
            EventHandler hide = null;
            // Runs on the first idle moment inside the modal dialog's message loop and unhooks
            // itself first, so it runs once. It unticks row 1 (views) in the dialog's grid and
            // confirms with OK.
            hide = (sender, e) =>
            {
                Application.Idle -= hide;
                var dialog = Application.OpenForms.Cast<Form>().Single(f => f.Modal);
                TestHost.All(dialog).OfType<DataGridView>().Single().Rows[1].Cells[0].Value = false;
                TestHost.All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
            // The customize button sits in a private field, so it is clicked through reflection;
            // the click returns only after the modal dialog closes.
            Application.Idle += hide;

            ((BarItem)typeof(ObjectTypeFilter).GetField("barButtonCustomize", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(filter)).PerformClick();

            // With views hidden, only "Type 1" and "Type 3" remain, in type order.
            Assert.Equal(new[] { "Type 1", "Type 3" }, TypeList(filter).Items.Cast<ListViewItem>().Select(i => i.Text));
        }
    }
}
