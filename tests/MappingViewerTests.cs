/*
 * Exercises MappingViewer's context menu against a MappingTable with five rows, T1 to T5, each
 * mapped to property A or B. Rows are selected in the grid, a menu item is clicked, and the rows'
 * Active flags or mapping values are read back. The popup menu is reached through reflection, and
 * the Modify Selected dialog is answered from an Application.Idle handler. Every test gets a fresh
 * table, form and viewer because xUnit makes a new instance per test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Mapping;
using Quest.Schema.Common.UI.Mapping.Property;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class MappingViewerTests : IDisposable
    {
        /// <summary>
        /// Every instance shows the text "value". Assertions compare rows' values by reference, so
        /// the five instances in s_values stay distinct.
        /// </summary>
        class Value : IPropertyValue
        {
            object IPropertyValue.Value
            {
                get { return ToString(); }
            }

            public override string ToString()
            {
                return "value";
            }
        }

        /// <summary>
        /// Items of the properties, or of the values of the property the filler is initialized with
        /// </summary>
        class Filler : ValueFiller
        {
            readonly MappingPropertyInfo[] m_properties;

            public Filler(params MappingPropertyInfo[] properties) { m_properties = properties; }
            public override void FillImages(ImageList list) { }

            public override void FillItems(ImageComboBoxItemCollection items)
            {
                // Before any Values are set, the properties given to the constructor are listed
                // instead.
                foreach (var value in Values == null ? m_properties.Cast<object>() : Values)
                    items.Add(new ImageComboBoxItem(value.ToString(), value, -1));
            }
        }

        class HostMappingUIService : MappingUIService
        {
            public override void FillValueImages(ImageHost list) { }
            public override ValueFiller GetValueFiller() { return new Filler(); }
            /// <summary>
            /// Lists properties A and B for the property column.
            /// </summary>
            public override RepositoryItemsFiller MappingPropertyFiller { get { return new Filler(s_a, s_b); } }
        }

        static readonly MappingPropertyInfo s_a = new MappingPropertyInfo("A"), s_b = new MappingPropertyInfo("B");
        /// <summary>
        /// A draws on values 0, 1 and 2 and B on values 3 and 4, as the lists in the constructor
        /// show.
        /// </summary>
        static readonly Value[] s_values = { new Value(), new Value(), new Value(), new Value(), new Value() };
        readonly MappingTable<string> m_table = new MappingTable<string>();
        readonly Form m_form = new Form();
        readonly MappingViewer m_viewer = new MappingViewer { Dock = DockStyle.Fill };

        public MappingViewerTests()
        {
            GlobalServices.Register(TestHost.Platform, new HostMappingUIService());
            m_table.SourcePropertyValues.Add(s_a, new MappingValuesList(s_values[0], s_values[0], s_values[1], s_values[2]));
            m_table.SourcePropertyValues.Add(s_b, new MappingValuesList(s_values[3], s_values[3], s_values[4]));
            m_table.TargetPropertyValues.Add(s_a, new MappingValuesList(s_values[0], s_values[0], s_values[1], s_values[2]));
            m_table.TargetPropertyValues.Add(s_b, new MappingValuesList(s_values[3], s_values[3], s_values[4]));
            foreach (var row in new[] { "T1 A R", "T2 A", "T3 B", "T4 A", "T5 B R" })
            {
                // "T1 A R" gives object T1 and property A. A third part makes both boolean
                // arguments true, which is the case only for T1 and T5.
                var parts = row.Split(' ');
                var info = parts[1] == "A" ? s_a : s_b;
                // Each row starts mapped to the first value of its property: value 0 for A and
                // value 3 for B.
                var value = info == s_a ? s_values[0] : s_values[3];
                // Gives each row the name "dbo." plus the object, which Select matches on.
                var levels = new SearchLevels<string>(new SearchLevel<string>(1, "dbo"), new SearchLevel<string>(2, parts[0]));
                m_table.Rows.Add(new MappingRow<string>(levels, info, parts.Length > 2, parts.Length > 2, value, value));
            }
            m_form.Controls.Add(m_viewer);
            m_form.Show();
            TestHost.Start(m_viewer);
            m_viewer.Initialize(m_table);
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        /// <summary>
        /// Selects the grid's rows of the objects, as ctrl-clicks do
        /// </summary>
        void Select(params string[] names)
        {
            var table = TestHost.All(m_viewer).OfType<DataGridView>().Single();
            table.ClearSelection();
            foreach (DataGridViewRow row in table.Rows)
                row.Selected = names.Any(n => Equals(row.Cells["colObjectName"].Value, "dbo." + n));
        }

        void Click(string caption)
        {
            // popupMenuMapping is a private field, so it is read through reflection. Items are
            // then found by caption.
            var menu = (PopupMenu)typeof(MappingViewer).GetField("popupMenuMapping", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_viewer);
            menu.LinksPersistInfo.Select(l => l.Item).Single(i => i.Caption == caption).PerformClick();
        }

        [Fact]
        public void CheckAndClearSelectedChangeActiveOfTheSelectedOptionalRowsOnly()
        {
            Select("T1", "T2", "T4");
            Click("Check Selected");
            // Starting from Active [T, F, F, F, T], Check Selected turns on T2 and T4. T1 was
            // already active.
            Assert.Equal(new[] { true, true, false, true, true }, m_table.Rows.Select(r => r.Active));

            Select("T1", "T2", "T3", "T5");
            Click("Clear Selected");
            // Only T2 is cleared. T1 and T5, the rows built with a third part, stay active
            // although they were selected, and T3 was already off.
            Assert.Equal(new[] { true, false, false, true, true }, m_table.Rows.Select(r => r.Active));
        }

        [Fact]
        public void ModifySelectedWritesTheChosenTargetValueIntoEverySelectedRowOfItsProperty()
        {
            Select("T1", "T3", "T4");
            EventHandler choose = null;
            choose = (sender, e) =>
            {
                Application.Idle -= choose;
                // The Modify Selected dialog is the only modal form open.
                var dialog = Application.OpenForms.Cast<Form>().Single(f => f.Modal);
                var view = (GridView)dialog.Controls.OfType<GridControl>().Single().MainView;
                foreach (var item in Enumerable.Range(0, view.RowCount).Select(view.GetRow))
                {
                    var properties = TypeDescriptor.GetProperties(item);
                    // Each dialog row is set through TypeDescriptor, by property name. A rows get
                    // value 2 and B rows get value 4.
                    properties["Value"].SetValue(item, properties["Info"].GetValue(item) == s_a ? s_values[2] : s_values[4]);
                }
                TestHost.All(dialog).OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
            Application.Idle += choose;

            Click("Modify Selected...");

            // T1 and T4 (property A) get value 2 and T3 (property B) gets value 4. T2 and T5 were
            // not selected and keep their first values.
            Assert.Equal(new[] { s_values[2], s_values[0], s_values[4], s_values[2], s_values[3] }, m_table.Rows.Select(r => r.MappingValue));
        }
    }
}
