/*
 * Shows the mapping editor over a fixed table of seven rows and prints that table's rows as text
 * beneath it. When the page's container is activated, the table gets the same value lists as
 * source and target values of two properties, is filled with rows and handed to the viewer, and
 * the text is printed once. The button prints it again from the viewer's table.
 * ExampleMappingUIService supplies the properties, their ExampleValue values and one icon per
 * property, and its fillers pick each value's icon by its index among the images FillValueImages
 * appends.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Mapping;
using Quest.Schema.Common.UI.Mapping.Property;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Mapping": the mapping editor on a table of required and optional rows over two properties, and
    /// below it the table's rows as they stand
    /// </summary>
    class MappingPage : SchemaBaseControl
    {
        readonly MappingViewer m_viewer = new MappingViewer { Dock = DockStyle.Fill };
        readonly TextBox m_rows = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Font = new Font(FontFamily.GenericMonospace, 9) };

        public MappingPage()
        {
            var show = new Button { Text = "Show table", Dock = DockStyle.Top };
            show.Click += (sender, e) => ShowTable();
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 400 };
            split.Panel1.Controls.Add(m_viewer);
            // The Fill text box is added before the Top button because WinForms docks the last
            // added control first: the button takes the top edge and the text box gets the rest.
            split.Panel2.Controls.Add(m_rows);
            split.Panel2.Controls.Add(show);
            Controls.Add(split);
        }

        /// <summary>
        /// The viewer is activated now: hand it the table
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            var table = new MappingTable<string>();
            foreach (var values in new[] { ExampleMappingUIService.Collations, ExampleMappingUIService.Filegroups })
            {
                table.SourcePropertyValues.Add(values.Key, values.Value);
                table.TargetPropertyValues.Add(values.Key, values.Value);
            }
            // Each row pairs a table with a property, a required flag and an index into that
            // property's values. Orders and Customers are required for one property and optional
            // for the other. Log and Totals are optional for every row they have. Orders'
            // Collation row takes index 1, SQL_Latin1_General_CP1_CI_AS.
            table.Rows.Add(Row("Orders", ExampleMappingUIService.Collations, true, 1));
            table.Rows.Add(Row("Customers", ExampleMappingUIService.Filegroups, true, 0));
            table.Rows.Add(Row("Orders", ExampleMappingUIService.Filegroups, false, 1));
            table.Rows.Add(Row("Customers", ExampleMappingUIService.Collations, false, 0));
            table.Rows.Add(Row("Log", ExampleMappingUIService.Collations, false, 2));
            table.Rows.Add(Row("Log", ExampleMappingUIService.Filegroups, false, 2));
            table.Rows.Add(Row("Totals", ExampleMappingUIService.Filegroups, false, 0));
            // ShowTable reads the viewer's MappingTable, so it runs only after Initialize has
            // handed the table over.
            m_viewer.Initialize(table);
            ShowTable();
        }

        /// <summary>
        /// Builds a row for a table in schema dbo, passing the flag to both boolean arguments and
        /// the picked value to both value arguments. A source of 2 on Filegroups picks INDEXES. An
        /// index past the list's end makes ElementAt throw ArgumentOutOfRangeException.
        /// </summary>
        static MappingRow<string> Row(string name, KeyValuePair<MappingPropertyInfo, MappingValuesList> property, bool required, int source)
        {
            var levels = new SearchLevels<string>(new SearchLevel<string>(ExampleSchemaService.Schema, "dbo"), new SearchLevel<string>(ExampleSchemaService.Table, name));
            var value = property.Value.ElementAt(source);
            return new MappingRow<string>(levels, property.Key, required, required, value, value);
        }

        /// <summary>
        /// One line per row, in fixed-width columns: the table name padded to 10, the property to
        /// 10, required or optional to 9, active or inactive to 8, then the source value and the
        /// mapping value joined by an arrow.
        /// </summary>
        void ShowTable()
        {
            m_rows.Lines = m_viewer.MappingTable.Rows.Select(r => string.Format("{0,-10} {1,-10} {2,-9} {3,-8} {4} -> {5}", r.Levels.LastLevel.Name, r.PropertyInfo.Name,
                r.Required ? "required" : "optional", r.Active ? "active" : "inactive", r.SourceValue, r.MappingValue)).ToArray();
        }
    }

    /// <summary>
    /// A value of a mapped property
    /// </summary>
    class ExampleValue : IPropertyValue
    {
        readonly string m_text;

        public ExampleValue(string text)
        {
            m_text = text;
        }

        public object Value
        {
            get { return m_text; }
        }

        public override string ToString()
        {
            return m_text;
        }
    }

    /// <summary>
    /// The host's mapping service: the two properties, their values and an icon for each property's values
    /// </summary>
    class ExampleMappingUIService : MappingUIService
    {
        internal static readonly KeyValuePair<MappingPropertyInfo, MappingValuesList> Collations = Property("Collation",
            "Latin1_General_CI_AS", "SQL_Latin1_General_CP1_CI_AS", "Latin1_General_BIN2");
        internal static readonly KeyValuePair<MappingPropertyInfo, MappingValuesList> Filegroups = Property("Filegroup",
            "PRIMARY", "DATA", "INDEXES");

        /// <summary>
        /// Wraps each string in an ExampleValue and passes the first one separately as the list's
        /// first argument. At least one value is needed, else list[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        static KeyValuePair<MappingPropertyInfo, MappingValuesList> Property(string name, params string[] values)
        {
            var list = values.Select(v => (IPropertyValue)new ExampleValue(v)).ToArray();
            return new KeyValuePair<MappingPropertyInfo, MappingValuesList>(new MappingPropertyInfo(name), new MappingValuesList(list[0], list));
        }

        /// <summary>
        /// Appends an icon for the values of each property, once
        /// </summary>
        public override void FillValueImages(ImageHost list)
        {
            // Returns early when the list already holds any image, so repeated calls add no
            // duplicates. Indexes 0 and 1 match these icons only when the list started empty.
            if (list.Images.Images.Count > 0)
            {
                return;
            }
            foreach (var color in new[] { Color.SteelBlue, Color.DarkOrange })
            {
                // A 10-pixel circle with a 3-pixel margin on each side of the 16-pixel icon (3 +
                // 10 + 3 = 16). The graphics and the brush are disposed, and the bitmap stays with
                // the list.
                var icon = new Bitmap(16, 16);
                using (var graphics = Graphics.FromImage(icon))
                using (var brush = new SolidBrush(color))
                {
                    graphics.FillEllipse(brush, 3, 3, 10, 10);
                }
                list.Images.Images.Add(icon);
            }
        }

        public override ValueFiller GetValueFiller()
        {
            return new Values();
        }

        public override RepositoryItemsFiller MappingPropertyFiller
        {
            get { return new Properties(); }
        }

        /// <summary>
        /// The values of the property the filler is initialized with, with the property's icon
        /// </summary>
        class Values : ValueFiller
        {
            /// <summary>
            /// Left empty because the icons come from FillValueImages, and FillItems points into
            /// them by index.
            /// </summary>
            public override void FillImages(ImageList list)
            {
            }

            public override void FillItems(ImageComboBoxItemCollection items)
            {
                foreach (var value in Values)
                {
                    // Image index 0 (the blue icon) is used for Collation values, and 1 (the
                    // orange one) for any other property.
                    items.Add(new ImageComboBoxItem(value.ToString(), value, Info == Collations.Key ? 0 : 1));
                }
            }
        }

        class Properties : RepositoryItemsFiller
        {
            public override void FillImages(ImageList list)
            {
            }

            public override void FillItems(ImageComboBoxItemCollection items)
            {
                foreach (var property in new[] { Collations.Key, Filegroups.Key })
                {
                    // Image index -1 shows the property's name without an icon.
                    items.Add(new ImageComboBoxItem(property.Name, property, -1));
                }
            }
        }
    }
}
