/*
 * Drives FiltersPanel through its grid, its customize dialog and its settings profile, using two
 * filters: Type, with the ints 1 to 3, and Schema, with dbo and sales. HostFilterUIService is
 * registered once for the class and supplies the names and values. The panel reads and writes its
 * layout through the in-memory Store kept in m_layout, so a second Start within a test sees what
 * the first panel saved. Clicks are delivered by calling the grid's protected mouse handler
 * directly. The final test covers FilterController on its own, against a toolbar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using Quest.Common.Forms.Localization;
using Quest.Common.Forms.Settings;
using Quest.Shared.Settings;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Filters.Legacy;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Shared.Resources;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class FiltersPanelTests : IDisposable
    {
        class TypeFilter : FilterInfo
        {
            /// <summary>
            /// Type values are the ints from GetFilterValues, written and read back as Int32. A
            /// value of any other type fails the cast.
            /// </summary>
            public override void Serialize(object value, BinaryWriter writer) { writer.Write((int)value); }
            public override object Deserialize(BinaryReader reader) { return reader.ReadInt32(); }
        }

        class SchemaFilter : FilterInfo
        {
            /// <summary>
            /// Schema values are strings, written and read back with BinaryWriter's length-prefixed
            /// string format.
            /// </summary>
            public override void Serialize(object value, BinaryWriter writer) { writer.Write((string)value); }
            public override object Deserialize(BinaryReader reader) { return reader.ReadString(); }
        }

        class Context : FilterValuesContext
        {
        }

        /// <summary>
        /// Names filters "Type" and "Schema" and values by their text; types 1 to 3, schemas dbo and sales
        /// </summary>
        class Names<T> : ILocalizerWithNameAndIcon<T>
        {
            public bool CloneSupported { get { return true; } }
            public ILocalizerWithNameAndIcon<T> Clone() { return this; }
            public void FillAppend(ImageList list) { }

            public NameAndIconPair Localize(T value)
            {
                // Filters are named by their class and values by ToString, which gives grid rows
                // such as "Type", "1" and "dbo".
                return new NameAndIconPair(value is TypeFilter ? "Type" : value is SchemaFilter ? "Schema" : value.ToString(), -1);
            }
        }

        class HostFilterUIService : FilterUIService
        {
            public override ILocalizerWithNameAndIcon<FilterInfo> GetFilterInfoLocalizer() { return new Names<FilterInfo>(); }
            public override ILocalizerWithNameAndIcon<object> GetFilterLocalizer(FilterInfo info) { return new Names<object>(); }
            /// <summary>
            /// No value is reported as disabled.
            /// </summary>
            public override IList<object> GetFilterDisabledValues(FilterInfo info, FilterValuesContext context) { return new List<object>(); }

            public override IList<object> GetFilterValues(FilterInfo info, FilterValuesContext context)
            {
                // Any filter that is not a TypeFilter gets the two schema names.
                return info is TypeFilter ? new List<object> { 1, 2, 3 } : new List<object> { "dbo", "sales" };
            }
        }

        /// <summary>
        /// Named streams in memory
        /// </summary>
        class Store : INamedStreamExtractor
        {
            readonly Dictionary<string, byte[]> m_streams = new Dictionary<string, byte[]>();

            public ICollection<string> Names { get { return m_streams.Keys; } }
            /// <summary>
            /// Each call reads from a new MemoryStream over the stored bytes. An unknown name
            /// throws KeyNotFoundException from the dictionary indexer.
            /// </summary>
            public Stream GetStream(string name) { return new MemoryStream(m_streams[name]); }
            /// <summary>
            /// Bytes land in the store only when the returned stream is disposed. An earlier stream
            /// of the same name is then replaced.
            /// </summary>
            public Stream GenerateStream(string name) { return new Written(bytes => m_streams[name] = bytes); }
            public void Delete(string name) { m_streams.Remove(name); }

            class Written : MemoryStream
            {
                readonly Action<byte[]> m_store;

                public Written(Action<byte[]> store) { m_store = store; }

                protected override void Dispose(bool disposing)
                {
                    // Only an explicit Dispose stores the content. Finalization, where disposing
                    // is false, stores nothing.
                    if (disposing)
                        m_store(ToArray());
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Runs once before any test of the class, so every panel finds the host filter service.
        /// </summary>
        static FiltersPanelTests()
        {
            GlobalServices.Register(TestHost.Platform, new HostFilterUIService());
        }

        static readonly FilterInfo[] s_filters = { new TypeFilter(), new SchemaFilter() };
        /// <summary>
        /// Kept for the whole test and handed to each panel Start creates. The other two Stores are
        /// new on every Start.
        /// </summary>
        readonly Store m_layout = new Store();
        readonly Form m_form = new Form();
        readonly FiltersPanel m_panel;

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own form, panel and
        /// layout store.
        /// </summary>
        public FiltersPanelTests()
        {
            m_panel = Start();
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        FiltersPanel Start()
        {
            var panel = new FiltersPanel { Dock = DockStyle.Fill };
            // Removing the earlier panel leaves only the newest one on the form. Without this,
            // TestHost.All would find two grids.
            m_form.Controls.Clear();
            m_form.Controls.Add(panel);
            m_form.Show();
            TestHost.Start(panel);
            panel.Initialize(s_filters, m_layout, new Store(), new Store(), new LayoutSettingsInfo("Default", true));
            panel.FillFilters(new Context());
            return panel;
        }

        /// <summary>
        /// The texts of the rows a tree shows
        /// </summary>
        static List<string> Rows(Control control)
        {
            // The grid shows filters and their values as rows in display order, for example
            // "Type", "1", "2", "3", "Schema", "dbo", "sales".
            var table = TestHost.All(control).OfType<DataGridView>().Single();
            return table.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
        }

        /// <summary>
        /// Clicks the check box of the row of a filter (level 0) or a value (level 1)
        /// </summary>
        static void ClickCheckBox(Control control, string name, int level)
        {
            var table = TestHost.All(control).OfType<DataGridView>().Single();
            var row = Rows(control).IndexOf(name);
            // The x position moves right by 16 per level: 22 for a filter row and 38 for a value
            // row. The y position is the middle of the row.
            var args = new DataGridViewCellMouseEventArgs(0, row, (level + 1) * 16 + 6, table.Rows[row].Height / 2, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // OnCellMouseClick is protected, so it is called through reflection to raise the click
            // the grid would get from the mouse.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { args });
        }

        static Dictionary<string, string> Items(FiltersPanel panel)
        {
            // Any filter that is not a TypeFilter is keyed "Schema". Its checked values are joined
            // by commas, for example "dbo,sales".
            return panel.GetFilterItems().ToDictionary(p => p.Key is TypeFilter ? "Type" : "Schema", p => string.Join(",", p.Value));
        }

        /// <summary>
        /// Opens the customize dialog and clicks the check boxes of the filters and values in it, then OK
        /// </summary>
        static void Customize(FiltersPanel panel, params string[] clicks)
        {
            EventHandler choose = null;
            // The clicks run from Application.Idle after the edit button has opened the dialog.
            // The handler removes itself first so that it acts on one dialog only.
            choose = (sender, e) =>
            {
                Application.Idle -= choose;
                var dialog = Application.OpenForms.OfType<TreeFiltersCustomizeForm>().Single();
                foreach (var click in clicks)
                    ClickCheckBox(dialog, click, click == "Type" || click == "Schema" ? 0 : 1);
                TestHost.All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
            Application.Idle += choose;
            try
            {
                // The edit button is found through the EditorButton held in its Tag, whose own Tag
                // is "Edit".
                TestHost.All(panel).OfType<Button>().Single(b => Equals(((EditorButton)b.Tag).Tag, "Edit")).PerformClick();
            }
            finally
            {
                // Unhooks the handler if it never ran, so it cannot fire in a later test.
                Application.Idle -= choose;
            }
        }

        [Fact]
        public void CheckedValuesAndFiltersComeOutOfGetFilterItems()
        {
            Assert.Empty(m_panel.GetFilterItems());

            ClickCheckBox(m_panel, "2", 1);
            ClickCheckBox(m_panel, "Schema", 0);

            // Checking the value 2 yields just "2" for Type. Checking the Schema row checks both
            // of its values.
            Assert.Equal(new Dictionary<string, string> { { "Type", "2" }, { "Schema", "dbo,sales" } }, Items(m_panel));
        }

        [Fact]
        public void ASavedProfileRestoresItsChecksAfterOthersWereChosen()
        {
            ClickCheckBox(m_panel, "2", 1);
            // Saves the profile while only value 2 is checked.
            Assert.True(m_panel.SettingsController.RaiseSave());

            ClickCheckBox(m_panel, "3", 1);
            ClickCheckBox(m_panel, "Schema", 0);
            // Reloading the saved profile discards the later checks of 3 and Schema.
            m_panel.SettingsController.RaiseSettingsChanged();

            Assert.Equal(new Dictionary<string, string> { { "Type", "2" } }, Items(m_panel));
        }

        [Fact]
        public void TheCustomizeDialogHidesFiltersAndValuesAndShowsThemAgain()
        {
            ClickCheckBox(m_panel, "Schema", 0);
            // Clicking Schema and 3 in the dialog hides them. The grid loses the 3, Schema, dbo
            // and sales rows.
            Customize(m_panel, "Schema", "3");
            Assert.Equal(new[] { "Type", "1", "2" }, Rows(m_panel));
            // The hidden Schema filter's check no longer counts.
            Assert.Empty(m_panel.GetFilterItems());

            var restarted = Start();
            // The new panel reads the shared m_layout, so the hidden rows stay hidden.
            Assert.Equal(new[] { "Type", "1", "2" }, Rows(restarted));

            Customize(restarted, "Schema", "3");
            // The same clicks a second time show the filter and the value again.
            Assert.Equal(new[] { "Type", "1", "2", "3", "Schema", "dbo", "sales" }, Rows(restarted));
        }

        [Fact]
        public void FilterControllerGivesTheCheckedItemsOrNullForAll()
        {
            var bar = new Bar();
            // Names<int> gives the bar items the captions "1", "2" and "3", which is how the item
            // is found below.
            var controller = new FilterController<int>(new List<FilterPlaceDescriptor> { new BarPlaceDescriptor(bar) }, new Names<int>(), new ImageList(), null, 1, 2, 3);
            // With every value checked, GetFilter(true) gives null and GetFilter(false) gives the
            // full list.
            Assert.Null(controller.GetFilter(true));
            Assert.Equal(new[] { 1, 2, 3 }, controller.GetFilter(false));

            // Clicking the item for 2 unchecks it.
            bar.ItemLinks.Single(l => l.Item.Caption == "2").Item.PerformClick();
            Assert.Equal(new[] { 1, 3 }, controller.GetFilter(true));

            controller.Initialize(new List<int>());
            // After Initialize with no values the result is an empty list, not null.
            Assert.Empty(controller.GetFilter(true));
        }
    }
}
