/*
 * Provides the host's schema and UI services. They hold the table of object types, the message
 * texts, the two dependence kinds, and localizers that name values and draw small icons. Each
 * localizer that draws icons stores the image count at the start of FillAppend and adds it to an
 * item's position. Because of this, Localize gives correct indexes only for the list it filled
 * last. ExampleNames names values through a function, returns icon index -1, and appends no
 * images.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The host's schema service: a few object types and the texts of the example's messages
    /// </summary>
    class ExampleSchemaService : SchemaService
    {
        /// <summary>
        /// Type numbers that ExampleObject.Type and the object type filter hold. TypeLocalizer
        /// orders types by when they were added, not by these values.
        /// </summary>
        internal const int Schema = 0x4000, Table = 0x8000, View = 0xC000, Procedure = 0x10000, Column = 0x14000, Database = 0x18000;

        /// <summary>
        /// The order of these adds fixes TypeLocalizer's icon positions and colors: Schema is 0,
        /// Table 1, View 2, Procedure 3, Column 4 and Database 5.
        /// </summary>
        public ExampleSchemaService()
        {
            Types.Add(new TypeInfo(Schema, "Schema"));
            Types.Add(new TypeInfo(Table, "Table"));
            Types.Add(new TypeInfo(View, "View"));
            Types.Add(new TypeInfo(Procedure, "Procedure"));
            Types.Add(new TypeInfo(Column, "Column"));
            Types.Add(new TypeInfo(Database, "Database"));
        }

        public override ILocalizer<MessageInfo, string> GetMessageLocalizer()
        {
            return new MessageTexts();
        }

        /// <summary>
        /// A dependence is a use of another object (1) or a use by another object (2)
        /// </summary>
        public override uint DependTypeAllValues
        {
            // 3 is the two kind bits 1 and 2 combined.
            get { return 3u; }
        }

        public override ILocalizer<byte, string> TreeLevelsDescriptionLocalizer
        {
            // Level 1 reads "The whole database"; any other level, for example 3, reads "Level 3".
            get { return new ExampleNames<byte>(level => level == 1 ? "The whole database" : "Level " + level); }
        }

        class MessageTexts : Localizer<MessageInfo, string>
        {
            static readonly Dictionary<int, string> s_texts = new Dictionary<int, string>
            {
                { 1, "Column {0} has a type the target does not support" },
                { 2, "{0} refers to a missing object" },
                { 3, "Data of column {0} may be truncated" },
                { 4, "{0} will be rebuilt" },
                { 5, "{0} has no primary key" }
            };

            public override string Localize(MessageInfo info)
            {
                // Looks the text up by message code. A code outside 1 to 5 throws
                // KeyNotFoundException.
                return s_texts[info.Code];
            }
        }
    }

    /// <summary>
    /// The host's user-interface service: names and icons of the object types
    /// </summary>
    class ExampleSchemaUIService : SchemaUIService
    {
        /// <summary>
        /// A single instance backs both property controller set properties below.
        /// </summary>
        readonly ExamplePropertyDescriptions m_propertyDescriptions = new ExamplePropertyDescriptions();

        public override ILocalizerWithNameAndIcon<int> GetTypeLocalizer()
        {
            // Each call makes a new localizer over the same type collection, and it needs its own
            // FillAppend before its icon indexes point into a list.
            return new TypeLocalizer(Get<SchemaService>().Types);
        }

        public override ILocalizerWithNameAndIcon<int> GetPluralTypeLocalizer()
        {
            return new TypeLocalizer(Get<SchemaService>().Types);
        }

        public override ILocalizerWithNameAndIcon<CompareStatuses> GetCompareStatusLocalizer()
        {
            return new CompareStatusLocalizer();
        }

        public override ILocalizerWithNameAndIcon<CompareStatuses> GetOverviewCompareStatusLocalizer()
        {
            return new CompareStatusLocalizer();
        }

        public override ILocalizerWithNameAndIcon<Quest.Schema.Common.Interfaces.SyncObjects.SyncStatuses> GetSyncStatusLocalizer()
        {
            // Statuses are named by their enum member names and have no icons.
            return new ExampleNames<Quest.Schema.Common.Interfaces.SyncObjects.SyncStatuses>(status => status.ToString());
        }

        public override ILocalizerWithNameAndIcon<int> GetRawTypeLocalizer()
        {
            return new TypeLocalizer(Get<SchemaService>().Types);
        }

        public override ILocalizerWithNameAndIcon<short> GetGroupInfoLocalizer()
        {
            return new ExampleNames<short>(group => "Group " + group);
        }

        public override ILocalizerWithNameAndIcon<byte> GetTreeLevelsLocalizer()
        {
            // This names level 1 "Database", unlike the longer tree level description in the
            // schema service.
            return new ExampleNames<byte>(level => level == 1 ? "Database" : "Level " + level);
        }

        public override ILocalizerWithNameAndIcon<uint> GetDependTypeLocalizer()
        {
            return new DependenceLocalizer();
        }

        public override ILocalizerWithNameAndIcon<uint> GetDependModifierLocalizer()
        {
            return new DependenceLocalizer();
        }

        /// <summary>
        /// The two kinds of dependence, a use (1, a blue icon) and a use by another object (2, a green one)
        /// </summary>
        class DependenceLocalizer : ILocalizerWithNameAndIcon<uint>
        {
            int m_offset;

            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<uint> Clone()
            {
                return new DependenceLocalizer();
            }

            public NameAndIconPair Localize(uint type)
            {
                // Any value other than 1, including 0 or 3, reads "Used by" and gets the second
                // icon.
                return new NameAndIconPair(type == 1 ? "Uses" : "Used by", m_offset + (type == 1 ? 0 : 1));
            }

            public void FillAppend(ImageList list)
            {
                // Taken before appending, so the blue icon lands at m_offset and the green one at
                // m_offset + 1.
                m_offset = list.Images.Count;
                foreach (var color in new[] { Color.SteelBlue, Color.SeaGreen })
                {
                    var icon = new Bitmap(16, 16);
                    using (var graphics = Graphics.FromImage(icon))
                    using (var brush = new SolidBrush(color))
                    {
                        graphics.FillEllipse(brush, 3, 3, 10, 10);
                    }
                    list.Images.Add(icon);
                }
            }
        }

        public override ActiproSoftware.SyntaxEditor.SyntaxLanguage SyntaxEditorLanguage
        {
            get { return Quest.Schema.Common.UI.TextViewer.Languages.LanguageCollection.SQL_SqlServer; }
        }

        public override ILocalizer<PanelInfo, string> GetPanelInfoLocalizer()
        {
            // Three known panel names get readable titles; any other name is shown unchanged.
            return new ExampleNames<PanelInfo>(panel => panel.Name == "ObjectProperties" ? "Properties" : panel.Name == "SelectedViewer" ? "Selected objects"
                : panel.Name == "DependencyGraph" ? "Dependency graph" : panel.Name);
        }

        public override PropertyDescControllerSet PropertiesControllerSet
        {
            get { return m_propertyDescriptions; }
        }

        public override PropertyDescControllerSet PropertiesContextDefaultControllerSet
        {
            get { return m_propertyDescriptions; }
        }

        class TypeLocalizer : ILocalizerWithNameAndIcon<int>
        {
            /// <summary>
            /// Four colors are cycled by icon position. With six types, Column at position 4 gets
            /// SteelBlue again and Database gets SeaGreen.
            /// </summary>
            static readonly Color[] s_colors = { Color.SteelBlue, Color.SeaGreen, Color.DarkOrange, Color.MediumPurple };
            readonly TypeInfoCollection m_types;
            int m_offset;

            public TypeLocalizer(TypeInfoCollection types)
            {
                m_types = types;
            }

            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<int> Clone()
            {
                return new TypeLocalizer(m_types);
            }

            public NameAndIconPair Localize(int type)
            {
                // Finds the TypeInfo with m_types[type] and adds its position in the collection to
                // the offset. With an offset of 0, View at position 2 gets icon 2.
                return new NameAndIconPair(m_types[type].Name, m_offset + m_types.IndexOf(m_types[type]));
            }

            public void FillAppend(ImageList list)
            {
                m_offset = list.Images.Count;
                foreach (var type in m_types)
                {
                    var icon = new Bitmap(16, 16);
                    using (var graphics = Graphics.FromImage(icon))
                    using (var brush = new SolidBrush(s_colors[(list.Images.Count - m_offset) % s_colors.Length]))
                    {
                        graphics.FillRectangle(brush, 2, 2, 12, 12);
                        // Draws the first letter of the type name, for example "S" for Schema, on
                        // the colored square.
                        TextRenderer.DrawText(graphics, type.Name.Substring(0, 1), SystemFonts.DefaultFont, new Rectangle(0, 0, 16, 16), Color.White,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                    list.Images.Add(icon);
                }
            }
        }
    }

    /// <summary>
    /// Names values by a function, without icons
    /// </summary>
    class ExampleNames<T> : Localizer<T, string>, ILocalizerWithNameAndIcon<T>
    {
        readonly System.Func<T, string> m_name;

        public ExampleNames(System.Func<T, string> name)
        {
            m_name = name;
        }

        public bool CloneSupported
        {
            get { return true; }
        }

        public ILocalizerWithNameAndIcon<T> Clone()
        {
            // There is no offset or other per-list state here, so the clone is the same instance.
            return this;
        }

        /// <summary>
        /// String-only localization, used where ExampleNames serves as an ILocalizer&lt;T,
        /// string&gt;.
        /// </summary>
        public override string Localize(T value)
        {
            return m_name(value);
        }

        /// <summary>
        /// Through the name-and-icon interface, the same name comes back with icon index -1,
        /// meaning no icon.
        /// </summary>
        NameAndIconPair ILocalizer<T, NameAndIconPair>.Localize(T value)
        {
            return new NameAndIconPair(m_name(value), -1);
        }

        public void FillAppend(ImageList list)
        {
        }
    }
}
