/*
 * Tests that drive a selection grid and a source picker, both hosted on one form, and assert both
 * the resulting values and the change notifications. CreateGrid loads four names into a
 * SelectGridView and then records every SelectionChanged batch in m_changes. CreateSourcePicker
 * fills a SourceInfoCollection with three entries, puts the source slot on entry 0 and the target
 * on entry 1, and initializes the viewer on it. Clicks and key presses are simulated by invoking
 * the controls' protected handlers through reflection. xUnit creates a new instance for each test
 * and calls Dispose afterwards, so m_form and m_changes start fresh every time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Sources;
using Quest.Schema.Common.UI.Selection;
using Quest.Schema.Common.UI.SourceInfo;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class SelectionTests : IDisposable
    {
        class NameRecord : SelectGridViewRecord<string>
        {
            /// <summary>
            /// The second base argument is false only for "locked". The first test expects Check
            /// All to leave exactly that record unchecked.
            /// </summary>
            public NameRecord(string name) : base(name, name != "locked") { }
        }

        /// <summary>
        /// The host's controller: one column of the names
        /// </summary>
        class NameController : GridViewController<NameRecord>
        {
            protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
            {
                // The column binds to the record's "Value" field, which is the field the tests
                // read back as the name.
                view.Columns.Add(new GridColumn { FieldName = "Value", Caption = "Name", Visible = true, VisibleIndex = 1 });
            }
        }

        /// <summary>
        /// Every control a test creates is added to this form, so disposing the form in Dispose
        /// disposes those controls with it.
        /// </summary>
        readonly Form m_form = new Form();
        /// <summary>
        /// Each SelectionChanged event appends its Records array. Count is therefore the number of
        /// events, and each entry holds the records one event reported.
        /// </summary>
        readonly List<SelectGridViewRecord[]> m_changes = new List<SelectGridViewRecord[]>();

        public void Dispose()
        {
            m_form.Dispose();
        }

        SelectGridViewManager<string, NameRecord, NameController> CreateGrid()
        {
            var view = new SelectGridView { Dock = DockStyle.Fill };
            m_form.Controls.Add(view);
            m_form.Show();
            var manager = new SelectGridViewManager<string, NameRecord, NameController>(view, new NameController());
            // The values come back in this order with "locked" left out. For example, Check All
            // gives Orders, Customers, Log.
            manager.SetValues(new List<string> { "Orders", "locked", "Customers", "Log" }, name => new NameRecord(name));
            // The handler is subscribed after SetValues, so loading the names adds nothing to
            // m_changes. That is why the tests can call Single() after their first action.
            view.SelectionChanged += (sender, e) => m_changes.Add(e.Records);
            return manager;
        }

        static DataGridView Table(Control control)
        {
            // Searches every level beneath the control. Single throws if the viewer holds no
            // DataGridView or more than one.
            return TestHost.All(control).OfType<DataGridView>().Single();
        }

        [Fact]
        public void CaptionButtonsCheckAndUncheckTheRowsThatCanBeChecked()
        {
            var manager = CreateGrid();
            var buttons = TestHost.All(manager.View).OfType<SimpleButton>().ToList();

            buttons.Single(b => b.Text == "C&heck All").PerformClick();
            Assert.Equal(new[] { "Orders", "Customers", "Log" }, manager.Values);
            // One event carrying three records: the checked rows without "locked".
            Assert.Equal(3, m_changes.Single().Length);

            buttons.Single(b => b.Text == "&Uncheck All").PerformClick();
            Assert.Empty(manager.Values);
            // Uncheck All raises a second event, giving two in total.
            Assert.Equal(2, m_changes.Count);
        }

        [Fact]
        public void CheckItemsChecksWhatPassesAndTellsOfTheChange()
        {
            var manager = CreateGrid();

            // The predicate passes only "Orders", the one name starting with "O".
            manager.View.CheckItems(record => ((NameRecord)record).Value.StartsWith("O"), false);
            Assert.Equal(new[] { "Orders" }, manager.Values);
            Assert.Equal(new[] { "Orders" }, m_changes.Single().Cast<NameRecord>().Select(r => r.Value));

            // After this call Values holds only "Log", so "Orders" is no longer checked, and
            // exactly one more event has been raised.
            manager.View.CheckItems(records => records.Cast<NameRecord>().Where(r => r.Value.StartsWith("L")), true);
            Assert.Equal(new[] { "Log" }, manager.Values);
            Assert.Equal(2, m_changes.Count);
        }

        SourceInfoViewer CreateSourcePicker(SourceInfoCollection sources)
        {
            // Entries get indexes 0, 1 and 2 in this order. Nightly is the only Snapshot entry;
            // the other two are Connection entries.
            foreach (var name in new[] { "Production", "Staging", "Nightly" })
                sources.Add(new Quest.Schema.Common.Interfaces.Sources.SourceInfo(name == "Nightly" ? SourceInfoTypes.Snapshot : SourceInfoTypes.Connection, new FriendlyName(name)));
            sources.SourceSlotNumber = 0;
            sources.TargetSlotNumber = 1;
            var viewer = new SourceInfoViewer { Dock = DockStyle.Fill };
            m_form.Controls.Add(viewer);
            m_form.Show();
            viewer.Initialize(sources);
            return viewer;
        }

        [Fact]
        public void TickingTargetOnTheSourceEntryClearsItsSourceAndMovesTheTarget()
        {
            var sources = new SourceInfoCollection();
            var table = Table(CreateSourcePicker(sources));
            // Index of the column headed "T". The click below lands in row 0, the entry that
            // currently holds the source slot.
            var column = table.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "T").Index;

            // Invokes the protected click handler as a left click in row 0. The asserts expect the
            // target to move to entry 0 and the source slot, which was on that entry, to become
            // null.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(table, new object[] { new DataGridViewCellMouseEventArgs(column, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });

            Assert.Equal(0, sources.TargetSlotNumber);
            Assert.Null(sources.SourceSlotNumber);
        }

        [Fact]
        public void DeleteRemovesTheSelectedEntryAndMovesBothSlotsBeforeEitherChangeIsRaised()
        {
            var sources = new SourceInfoCollection();
            var viewer = CreateSourcePicker(sources);
            var table = Table(viewer);
            // Source on Staging (1) and target on Nightly (2). Deleting Production at row 0 must
            // move both down by one.
            sources.SourceSlotNumber = 1;
            sources.TargetSlotNumber = 2;
            // Turns a slot number into the name of the entry it points at, or "(none)" when the
            // slot is null.
            Func<int?, string> slot = i => i == null ? "(none)" : sources[i.Value].FriendlyName.Name;
            var seen = new List<string>();
            // Records both slots at each SourceIndexChanged. Exactly one "Staging/Nightly" shows
            // both numbers were already moved when the event fired. Had it fired after only the
            // source moved, the target would still have pointed at index 2, which no longer
            // exists.
            sources.SourceIndexChanged += (sender, e) => seen.Add(slot(sources.SourceSlotNumber) + "/" + slot(sources.TargetSlotNumber));
            // Makes Production, at row 0, the entry the Delete key acts on.
            table.CurrentCell = table[0, 0];

            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { new KeyEventArgs(Keys.Delete) });

            Assert.Equal(new[] { "Staging", "Nightly" }, sources.Select(s => s.FriendlyName.Name));
            Assert.Equal(2, table.RowCount);
            Assert.Equal(new[] { "Staging/Nightly" }, seen);
            Assert.Equal(new int?[] { 0, 1 }, new[] { sources.SourceSlotNumber, sources.TargetSlotNumber });
        }
    }
}
