/*
 * Demonstrates two selection controls. A SelectGridViewManager fills a select grid with six object
 * names, and every selection change re-reads the manager's Values into the list box beside it. A
 * SourceInfoCollection of two connections and a snapshot drives the source viewer. Its source and
 * target change events refresh a label that shows both slots. ObjectRecord and ObjectsController
 * give the grid its record type and its single name column.
 */
using System.Collections.Generic;
using System.Linq;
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
using SourceEntry = Quest.Schema.Common.Interfaces.Sources.SourceInfo;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Selection": a checkable list of object names with the checked ones listed beside it, and below
    /// a source picker over three sources with the current source and target
    /// </summary>
    class SelectionPage : UserControl
    {
        readonly SelectGridView m_grid = new SelectGridView { Dock = DockStyle.Fill, Text = "Objects" };
        readonly ListBox m_checked = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        readonly SourceInfoViewer m_sources = new SourceInfoViewer { Dock = DockStyle.Fill };
        readonly Label m_slots = new Label { Dock = DockStyle.Bottom, Height = 24 };
        readonly SourceInfoCollection m_collection = new SourceInfoCollection();
        readonly SelectGridViewManager<string, ObjectRecord, ObjectsController> m_manager;

        public SelectionPage()
        {
            var find = new Button { Text = "Find...", Dock = DockStyle.Top };
            find.Click += (sender, e) => m_grid.OpenSearchPanel();
            var right = new Panel { Dock = DockStyle.Fill };
            right.Controls.Add(m_checked);
            right.Controls.Add(new Label { Text = "Checked:", Dock = DockStyle.Top, Height = 20 });
            // Windows Forms docks controls from the last added to the first. So the button takes
            // the top edge, the label sits under it, and the list box, added first, fills the
            // rest.
            right.Controls.Add(find);
            var top = new SplitContainerControl { Dock = DockStyle.Fill, SplitterDistance = 600 };
            top.Panel1.Controls.Add(m_grid);
            top.Panel2.Controls.Add(right);
            var bottom = new Panel { Dock = DockStyle.Fill };
            bottom.Controls.Add(m_sources);
            // The same rule applies here: the slots label is docked to the bottom first, and the
            // source viewer fills what remains.
            bottom.Controls.Add(m_slots);
            var split = new SplitContainerControl { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 380 };
            split.Panel1.Controls.Add(top);
            split.Panel2.Controls.Add(bottom);
            Controls.Add(split);

            m_manager = new SelectGridViewManager<string, ObjectRecord, ObjectsController>(m_grid, new ObjectsController());
            // The factory given here turns each name into an ObjectRecord.
            m_manager.SetValues(new List<string> { "dbo.Orders", "dbo.Customers", "dbo.OpenOrders", "dbo.AddOrder", "dbo.Log", "dbo.Totals" }, name => new ObjectRecord(name));
            m_grid.SelectionChanged += (sender, e) => ShowChecked();

            m_collection.Add(new SourceEntry(SourceInfoTypes.Connection, new FriendlyName("Production")));
            m_collection.Add(new SourceEntry(SourceInfoTypes.Connection, new FriendlyName("Staging")));
            m_collection.Add(new SourceEntry(SourceInfoTypes.Snapshot, new FriendlyName("Nightly.cds")));
            // The first entry, Production, starts as the source slot.
            m_collection.SourceSlotNumber = 0;
            m_collection.SourceIndexChanged += (sender, e) => ShowSlots();
            m_collection.TargetIndexChanged += (sender, e) => ShowSlots();
            m_sources.Initialize(m_collection);
            // Both displays are filled once by hand, because no change event has fired yet.
            ShowChecked();
            ShowSlots();
        }

        void ShowChecked()
        {
            // Rebinding DataSource to the manager's current Values refreshes the list after each
            // selection change.
            m_checked.DataSource = m_manager.Values;
        }

        void ShowSlots()
        {
            m_slots.Text = "Source: " + Slot(m_collection.SourceSlotNumber) + "    Target: " + Slot(m_collection.TargetSlotNumber);
        }

        string Slot(int? slot)
        {
            // A slot prints as its number and the source's friendly name, such as '0 Production',
            // or as '(none)' when no slot is set.
            return slot == null ? "(none)" : slot + " " + m_collection[slot.Value].FriendlyName.Name;
        }
    }

    /// <summary>
    /// An object name that can be checked
    /// </summary>
    class ObjectRecord : SelectGridViewRecord<string>
    {
        public ObjectRecord(string name)
            : base(name, true)
        {
        }
    }

    /// <summary>
    /// The host's controller of the object list: one column of the names
    /// </summary>
    class ObjectsController : GridViewController<ObjectRecord>
    {
        protected override void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems)
        {
            // The column is bound to the records' Value member.
            view.Columns.Add(new GridColumn { Caption = "Name", FieldName = "Value", Visible = true, VisibleIndex = 1, Width = 300 });
        }
    }
}
