/*
 * Shows how the library's property viewers are fed. Once the DI container is activated, the page
 * builds each viewer's context from the registered schema and UI services. It then hands each
 * viewer a list of records for the table type, where each record pairs a property key with wrapped
 * values. Both viewers use the same four PropertyInfo keys. The host's property descriptions
 * supply display names and report that no editor exists. A localizer draws one colored circle per
 * compare status into an image list and maps each status to its image index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;
using Quest.Schema.Common.UI.ObjectProperties;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Single;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Properties": a table's properties above, and the properties of a source and a target table below
    /// </summary>
    class PropertiesPage : SchemaBaseControl
    {
        /// <summary>
        /// These are shared property keys: each PropertyInfo is created once, so the records of
        /// both viewers refer to the same instances.
        /// </summary>
        internal static readonly PropertyInfo<string> ObjectName = new PropertyInfo<string>("Name");
        internal static readonly PropertyInfo<string> FileGroup = new PropertyInfo<string>("FileGroup");
        internal static readonly PropertyInfo<DateTime> Created = new PropertyInfo<DateTime>("Created");
        internal static readonly PropertyInfo<string> Description = new PropertyInfo<string>("Description");

        readonly PropertiesViewer m_properties = new PropertiesViewer { Dock = DockStyle.Fill };
        readonly PairPropertiesViewer m_pairProperties = new PairPropertiesViewer { Dock = DockStyle.Fill };

        public PropertiesPage()
        {
            // The split puts the single viewer above the pair viewer, and each viewer fills its
            // panel.
            var split = new SplitContainerControl { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 300 };
            split.Panel1.Controls.Add(m_properties);
            split.Panel2.Controls.Add(m_pairProperties);
            Controls.Add(split);
        }

        /// <summary>
        /// The viewers are activated now: hand them their contexts and the properties
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            var schemaService = DIContainer.Get<SchemaService>();
            var uiService = DIContainer.Get<SchemaUIService>();
            // The record lists are shown for this type, which is looked up by the example's table
            // index.
            var table = schemaService.Types[ExampleSchemaService.Table];

            m_properties.Initialize(PropertyDisplayHelper.GetSystemPropertyViewerContext(schemaService, uiService));
            // Value<string>(null) wraps a null string, so the Description row has a value object
            // whose Value is null.
            m_properties.SetContent(new List<PropertyViewRecord>
            {
                new PropertyViewRecord(ObjectName, Value("dbo.Orders"), PropertyContextStates.None),
                new PropertyViewRecord(FileGroup, Value("PRIMARY"), PropertyContextStates.None),
                new PropertyViewRecord(Created, Value(new DateTime(2026, 3, 14, 9, 30, 0)), PropertyContextStates.None),
                new PropertyViewRecord(Description, Value<string>(null), PropertyContextStates.None)
            }, table);

            m_pairProperties.Initialize(PropertyDisplayHelper.GetSystemPairPropertyViewerContext(schemaService, uiService));
            // Each pair record carries three values. The Description row passes null for two of
            // them, so those slots have no value object at all, unlike the wrapped null above.
            m_pairProperties.SetContent(new List<SinglePairPropertyViewRecord>
            {
                new SinglePairPropertyViewRecord(ObjectName, Value("dbo.Orders"), Value("dbo.Orders"), Value("dbo.Orders")),
                new SinglePairPropertyViewRecord(FileGroup, Value("PRIMARY"), Value("Archive"), Value("PRIMARY")),
                new SinglePairPropertyViewRecord(Description, Value("Orders of customers"), null, null)
            }, table);
        }

        /// <summary>
        /// Wraps a plain value. The type argument is inferred, except for a bare null, which needs
        /// it spelled out.
        /// </summary>
        static IPropertyValue<T> Value<T>(T value)
        {
            return new PropertyValue<T>(value);
        }

        internal class PropertyValue<T> : IPropertyValue<T>
        {
            public PropertyValue(T value)
            {
                Value = value;
            }

            public T Value { get; private set; }

            /// <summary>
            /// This is the untyped view of the value; a value type such as DateTime is boxed here.
            /// </summary>
            object IPropertyValue.Value
            {
                get { return Value; }
            }
        }
    }

    /// <summary>
    /// The host's descriptions of the example's properties: their display names
    /// </summary>
    class ExamplePropertyDescriptions : PropertyDescControllerSet
    {
        public override PropertyDesc GetDescription(PropertyInfo info, TypeInfo typeInfo)
        {
            // Only FileGroup gets a spaced display name, and the type is not consulted. Every
            // other property shows its raw name, so 'Created' stays 'Created'.
            return new Description(info.Name == "FileGroup" ? "File group" : info.Name);
        }

        class Description : PropertyDesc
        {
            readonly string m_displayName;

            public Description(string displayName)
            {
                m_displayName = displayName;
            }

            public override string DisplayName
            {
                get { return m_displayName; }
            }

            public override VisibleTypes Visible
            {
                get { return VisibleTypes.Name | VisibleTypes.Visible; }
            }

            public override bool HasEditor
            {
                get { return false; }
            }

            public override RepositoryItem GenerateEditor(EditorDisplayContext context)
            {
                return new RepositoryItemTextEdit();
            }
        }
    }

    /// <summary>
    /// Names and icons of the compare statuses
    /// </summary>
    class CompareStatusLocalizer : ILocalizerWithNameAndIcon<CompareStatuses>
    {
        /// <summary>
        /// There is one color per status, in the order of the statuses' integer values: the status
        /// with value 0 gets gray and the one with value 5 gets indian red.
        /// </summary>
        static readonly Color[] s_colors = { Color.Gray, Color.SeaGreen, Color.YellowGreen, Color.Orange, Color.SteelBlue, Color.IndianRed };
        /// <summary>
        /// This is the index of the first appended circle in the image list. It stays zero until
        /// FillAppend runs, and a clone starts at zero again.
        /// </summary>
        int m_offset;

        public bool CloneSupported
        {
            get { return true; }
        }

        public ILocalizerWithNameAndIcon<CompareStatuses> Clone()
        {
            return new CompareStatusLocalizer();
        }

        public NameAndIconPair Localize(CompareStatuses status)
        {
            // The image index is the offset plus the status's integer value. With four images
            // already in the list, a status of value 2 maps to index 6, the yellow-green circle.
            return new NameAndIconPair(status.ToString(), m_offset + (int)status);
        }

        public void FillAppend(ImageList list)
        {
            // Records how many images come before the circles, so Localize only points into the
            // appended block after FillAppend has run.
            m_offset = list.Images.Count;
            foreach (var color in s_colors)
            {
                var icon = new Bitmap(16, 16);
                using (var graphics = Graphics.FromImage(icon))
                using (var brush = new SolidBrush(color))
                {
                    // Draws a 10-pixel circle centered in a 16-pixel bitmap, with a 3-pixel margin
                    // on each side.
                    graphics.FillEllipse(brush, 3, 3, 10, 10);
                }
                list.Images.Add(icon);
            }
        }
    }
}
