/*
 * Checks that an objects grid and a selected-objects panel, both given one shared
 * SelectedObjectController, stay in step when rows are checked, unchecked, checked in bulk,
 * focused or synced. Each test gets a fresh form from the constructor. The constructor shows the
 * form, wires the grid and panel controllers, hands both the shared selection, and only then loads
 * three rows. Dispose closes the form. The grid's controller rebuilds its record list on every
 * data source, so records are read back through its Values in row order, and clicks and key
 * presses are raised by calling protected WinForms handlers through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class ObjectsPlainViewerTests : IDisposable
    {
        /// <summary>
        /// The host's objects grid: a name column over records made of the model's row objects
        /// </summary>
        class ObjectsController : ModelPlainGridViewController
        {
            /// <summary>
            /// GetDataSource replaces this list as a whole, so Values shows the records of the last
            /// data source and is empty before the first one.
            /// </summary>
            List<ObjRecord> m_records = new List<ObjRecord>();

            public ObjectsController() : base(TestHost.Platform) { }

            public override Color BackColor { get; set; }

            public override IEnumerable Values
            {
                get { return m_records; }
            }

            /// <summary>
            /// Filters are ignored, so every row stays in Values.
            /// </summary>
            public override void ApplyFilters(FiltersCollection filters) { }

            /// <summary>
            /// Any grouping request ends in NotSupportedException.
            /// </summary>
            protected override GridColumn GetGroupingColumn(DataGroupInfo info)
            {
                throw new NotSupportedException();
            }

            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                view.Columns.Add(new GridColumn { FieldName = "Name", Caption = "Name", Visible = true, VisibleIndex = 1 });
            }

            protected override object GetDataSource(IEnumerable<ISearchLevelsDecorator<string>> dataSource)
            {
                // Every item must be a SelectedRowObject<ViewNodeContent> or Cast throws. Each
                // record takes the last level's name, so the path dbo over Orders becomes a record
                // named "Orders", unchecked, sharing the item's node and content.
                m_records = dataSource.Cast<SelectedRowObject<ViewNodeContent>>()
                    .Select(o => (ObjRecord)new PlainViewRecord<ViewNodeContent>(o.Levels.LastLevel.Name, o.Node, false, o.Content)).ToList();
                return m_records;
            }
        }

        /// <summary>
        /// The host's panel grid: the type of each selected object
        /// </summary>
        class SelectedController : GridViewController<SelectedObject>
        {
            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                view.Columns.Add(new GridColumn { FieldName = "Type", Caption = "Type", Visible = true, VisibleIndex = 0 });
            }
        }

        readonly Form m_form = new Form();
        /// <summary>
        /// The one selection that both the grid and the panel are handed; the tests read it to see
        /// what is checked.
        /// </summary>
        readonly SelectedObjectController m_selected = new SelectedObjectController();
        readonly ObjectsPlainViewer m_viewer = new ObjectsPlainViewer { Dock = DockStyle.Fill };
        readonly SelectedObjectsViewer m_panel = new SelectedObjectsViewer { Dock = DockStyle.Right };

        public ObjectsPlainViewerTests()
        {
            m_form.Controls.Add(m_viewer);
            m_form.Controls.Add(m_panel);
            m_form.Show();
            m_viewer.InitializeGridController(new ObjectsController());
            m_viewer.SetSelectedController(m_selected);
            m_panel.InitializeGridController(new SelectedController());
            m_panel.SetSelectedController(m_selected);
            // The second ViewNodeContent argument is false only for names that start with "sys",
            // so of Orders, Customers and sys_log only sys_log gets false;
            // CheckAllLeavesOutTheRowThatCannotBeChecked relies on that row staying unchecked.
            m_viewer.SetDataSource(new[] { "Orders", "Customers", "sys_log" }.Select(name =>
                new SelectedRowObject<ViewNodeContent>(new TreeViewNode<string>(Levels(name)), new ViewNodeContent(2, !name.StartsWith("sys")))));
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        /// <summary>
        /// Builds a two-level path, "dbo" at type 1 over the name at type 2. Each call makes a new
        /// instance, so FocusedObjectFindsTheRowByEqualLevels tests equality rather than identity.
        /// </summary>
        static SearchLevels<string> Levels(string name)
        {
            return new SearchLevels<string>(new SearchLevel<string>(1, "dbo"), new SearchLevel<string>(2, name));
        }

        static DataGridView Table(Control control)
        {
            // Single throws unless exactly one DataGridView sits anywhere under the control.
            return TestHost.All(control).OfType<DataGridView>().Single();
        }

        static void ClickCheck(DataGridView table, int row)
        {
            // Raises a left click on column 0 of the given row through the protected
            // OnCellMouseClick, the way a user ticks a row; the tests show that a second click on
            // the same row unticks it.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(table, new object[] { new DataGridViewCellMouseEventArgs(0, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
        }

        static List<string> Names(IEnumerable<SearchLevels<string>> levels)
        {
            return levels.Select(l => l.LastLevel.Name).ToList();
        }

        List<ObjRecord> Records()
        {
            return m_viewer.GridViewController.Values.Cast<ObjRecord>().ToList();
        }

        [Fact]
        public void CheckingRowsPutsTheirLevelsInTheControllerAndThePanel()
        {
            var table = Table(m_viewer);
            ClickCheck(table, 0);
            ClickCheck(table, 1);

            // The selection keeps click order, here rows 0 then 1.
            Assert.Equal(new[] { "Orders", "Customers" }, Names(m_selected.Select(o => o.Levels)));
            Assert.Equal(new[] { "Orders", "Customers" }, Names(m_panel.GridViewController.Values.Cast<SelectedObject>().Select(o => o.Levels)));
            Assert.Equal(2, Table(m_panel).RowCount);

            // Clicking row 0 again removes Orders and leaves only Customers.
            ClickCheck(table, 0);
            Assert.Equal(new[] { "Customers" }, Names(m_selected.Select(o => o.Levels)));
        }

        [Fact]
        public void UncheckingInThePanelUnchecksTheRowInTheGrid()
        {
            var table = Table(m_viewer);
            ClickCheck(table, 0);
            ClickCheck(table, 1);
            var panelTable = Table(m_panel);
            // Row 0 of the panel holds Orders, the first object checked.
            panelTable.CurrentCell = panelTable[0, 0];

            // A Delete key-up on the panel's current row removes that object. The grid must then
            // uncheck its row, giving false, true, false for Orders, Customers and sys_log.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panelTable, new object[] { new KeyEventArgs(Keys.Delete) });

            Assert.Equal(new[] { "Customers" }, Names(m_selected.Select(o => o.Levels)));
            Assert.Equal(new[] { false, true, false }, Records().Select(r => r.Checked));
            Assert.Equal(1, panelTable.RowCount);
        }

        [Fact]
        public void CheckAllLeavesOutTheRowThatCannotBeChecked()
        {
            // The & in the caption marks the mnemonic letter, so the button text must include it
            // to match.
            TestHost.All(m_viewer).OfType<SimpleButton>().Single(b => b.Text == "C&heck All").PerformClick();

            Assert.Equal(new[] { "Orders", "Customers" }, Names(m_selected.Select(o => o.Levels)));
            Assert.Equal(new[] { true, true, false }, Records().Select(r => r.Checked));
        }

        [Fact]
        public void FocusedObjectFindsTheRowByEqualLevels()
        {
            // A fresh but equal SearchLevels, not the instance held by the row.
            m_viewer.FocusedObject = Levels("Customers");

            Assert.Equal("Customers", m_viewer.FocusedRecord.Levels.LastLevel.Name);
            Assert.Equal(Levels("Customers"), m_viewer.FocusedObjectHolder.Value);
        }

        [Fact]
        public void SyncSelectedObjectsDropsThoseNotInTheGrid()
        {
            var collection = new SelectedObjectCollection();
            collection.Add(new SelectedObject(Levels("Orders"), SelectTypes.Selected, 2));
            collection.Add(new SelectedObject(Levels("Invoices"), SelectTypes.Selected, 2));
            // Invoices has no row in the grid. After Initialize only the Orders row shows as
            // checked, while the controller still holds both objects.
            m_selected.Initialize(collection);
            Assert.Equal(new[] { true, false, false }, Records().Select(r => r.Checked));

            // Removes from the selection each object that has no row in the grid.
            m_viewer.SyncSelectedObjects();

            Assert.Equal(new[] { "Orders" }, Names(m_selected.Select(o => o.Levels)));
        }
    }
}
