/*
 * Shows five fixed synchronization actions in an ActionViewerWithOverview and gives each one its
 * overview content by action id. When the DI container is activated, the page sets up the
 * localizers for action kinds and object types. It then builds the action records and fills an
 * id-to-content map before calling Initialize. Initialize gets a controller that holds this page
 * and can call GetOverviewContent back. NameLocalizer draws one letter icon per action kind and
 * finds a kind's icon by its position after the images the list already held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Actions;
using Quest.Schema.Common.UI.Interfaces.Actions;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Actions": the actions of a synchronization, a group among them, with the overview of the focused one
    /// </summary>
    class ActionsPage : SchemaBaseControl, IActionContainerViewer
    {
        /// <summary>
        /// Action kind codes passed as the third ActionRecord argument and used as the keys of
        /// s_actionNames.
        /// </summary>
        const int Comment = -6, Create = -3, Alter = -2, Drop = -4;

        /// <summary>
        /// NameLocalizer copies these keys in their enumeration order, and that order fixes the
        /// position of each kind's icon.
        /// </summary>
        static readonly Dictionary<int, string> s_actionNames = new Dictionary<int, string>
        {
            { Comment, "Comment" }, { Create, "Create" }, { Alter, "Alter" }, { Drop, "Drop" }
        };

        readonly ActionViewerWithOverview m_viewer = new ActionViewerWithOverview { Dock = DockStyle.Fill };
        /// <summary>
        /// Overview content keyed by the same ids as the first ActionRecord argument;
        /// GetOverviewContent reads it.
        /// </summary>
        readonly Dictionary<int, ActionOverviewContent> m_contents = new Dictionary<int, ActionOverviewContent>();

        public ActionsPage()
        {
            Controls.Add(m_viewer);
        }

        protected override void OnDIContainerActivated()
        {
            var types = DIContainer.Get<SchemaService>().Types;
            // The first filler covers only the four action kind codes; the second covers every
            // type index the schema service registered.
            m_viewer.InitializeLocalizers(
                new RepositoryItemsLocalizeFiller<int>(new NameLocalizer(s_actionNames), s_actionNames.Keys),
                new RepositoryItemsLocalizeFiller<int>(DIContainer.Get<SchemaUIService>().GetTypeLocalizer(), types.GetAllIndexes()));

            // Records 2 to 4 sit between BeginGroup and EndGroup, and records 3 and 4 carry 2 as
            // their second argument where the others carry 0. The comment record has no object
            // type.
            var actions = new List<ActionRecord>
            {
                new ActionRecord(1, 0, Comment, null, "Orders are moved to the new file group"),
                new ActionRecord(2, 0, Create, ExampleSchemaService.Table, "dbo.OrdersArchive") { BeginGroup = true },
                new ActionRecord(3, 2, Alter, ExampleSchemaService.Table, "dbo.Orders"),
                new ActionRecord(4, 2, Drop, ExampleSchemaService.View, "dbo.OpenOrders") { EndGroup = true },
                new ActionRecord(5, 0, Create, ExampleSchemaService.View, "dbo.OpenOrders")
            };
            // The comment action shows a warning comment rather than property rows.
            m_contents.Add(1, new CommentActionOverviewContent(CommentTypes.Warning));
            m_contents.Add(2, Properties("dbo.OrdersArchive", "ARCHIVE"));
            m_contents.Add(3, Properties("dbo.Orders", "PRIMARY"));
            // A null file group still produces a FileGroup row, with a null value.
            m_contents.Add(4, Properties("dbo.OpenOrders", null));
            m_contents.Add(5, Properties("dbo.OpenOrders", null));
            m_viewer.Initialize(actions, new ActionOverviewController(new PropertyOverviewControlLocalizer(), this));
        }

        /// <summary>
        /// Any id without an entry, such as 6, gives null, not an exception.
        /// </summary>
        public ActionOverviewContent GetOverviewContent(int actionId)
        {
            ActionOverviewContent content;
            return m_contents.TryGetValue(actionId, out content) ? content : null;
        }

        /// <summary>
        /// Builds two property rows, object name and file group, both in the AllAdded state.
        /// </summary>
        static ActionOverviewContent Properties(string name, string fileGroup)
        {
            return new PropActionOverviewContent(new List<PropertyViewRecord>
            {
                new PropertyViewRecord(PropertiesPage.ObjectName, new PropertiesPage.PropertyValue<string>(name), PropertyContextStates.AllAdded),
                new PropertyViewRecord(PropertiesPage.FileGroup, fileGroup == null ? null : new PropertiesPage.PropertyValue<string>(fileGroup), PropertyContextStates.AllAdded)
            });
        }

        /// <summary>
        /// Names of the action types, with a letter for an icon
        /// </summary>
        class NameLocalizer : ILocalizerWithNameAndIcon<int>
        {
            /// <summary>
            /// Shares the caller's dictionary, which is not copied, so every clone reads the same
            /// names.
            /// </summary>
            readonly Dictionary<int, string> m_names;
            readonly List<int> m_order = new List<int>();
            /// <summary>
            /// Count of images that were in the list before FillAppend appended this localizer's
            /// icons. It stays 0 until FillAppend runs.
            /// </summary>
            int m_offset;

            public NameLocalizer(Dictionary<int, string> names)
            {
                m_names = names;
                m_order.AddRange(names.Keys);
            }

            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<int> Clone()
            {
                // The clone does not carry over m_offset, so its icon indexes start from 0 until
                // its own FillAppend runs.
                return new NameLocalizer(m_names);
            }

            public NameAndIconPair Localize(int type)
            {
                // Adds the kind's position to the offset. With 10 images already in the list,
                // Alter is at position 2 of Comment, Create, Alter, Drop and gets index 12. An
                // unknown code throws from the dictionary lookup.
                return new NameAndIconPair(m_names[type], m_offset + m_order.IndexOf(type));
            }

            public void FillAppend(ImageList list)
            {
                // The offset has to be taken before any icon is added, because later images land
                // after the existing ones.
                m_offset = list.Images.Count;
                foreach (var type in m_order)
                {
                    var icon = new Bitmap(16, 16);
                    using (var graphics = Graphics.FromImage(icon))
                    {
                        graphics.FillRectangle(Brushes.DimGray, 2, 2, 12, 12);
                        // Only the first letter is drawn, so Comment and Create both show "C".
                        TextRenderer.DrawText(graphics, m_names[type].Substring(0, 1), SystemFonts.DefaultFont, new Rectangle(0, 0, 16, 16), Color.White,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                    list.Images.Add(icon);
                }
            }
        }
    }
}
