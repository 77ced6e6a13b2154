/*
 * Fills the two message viewers with fixed messages once the page's container is activated.
 * Records keyed by the search levels of objects in schema dbo go to the object viewer above.
 * Records keyed by plain integers go to the action viewer below.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Messages;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Messages": object messages above and action messages below, a few of every severity
    /// </summary>
    class MessagesPage : SchemaBaseControl
    {
        readonly ObjectMessagesViewerControl m_objectMessages = new ObjectMessagesViewerControl { Dock = DockStyle.Fill };
        readonly ActionMessagesViewerControl m_actionMessages = new ActionMessagesViewerControl { Dock = DockStyle.Fill };

        public MessagesPage()
        {
            // Horizontal orientation stacks the object messages above the action messages.
            var split = new SplitContainerControl { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 330 };
            split.Panel1.Controls.Add(m_objectMessages);
            split.Panel2.Controls.Add(m_actionMessages);
            Controls.Add(split);
        }

        /// <summary>
        /// The panels are activated now: hand them the messages
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            // Six object records, two each of errors, warnings and information, each keyed by
            // schema dbo and then a table, view or procedure. The last string becomes the record's
            // argument.
            var objectMessages = new MessageRecordCollection<SearchLevels<string>>
            {
                Object(MessageTypes.Error, 1, ExampleSchemaService.Table, "Orders", "Amount"),
                Object(MessageTypes.Warning, 3, ExampleSchemaService.Table, "Customers", "Name"),
                Object(MessageTypes.Error, 2, ExampleSchemaService.View, "OpenOrders", "dbo.OpenOrders"),
                Object(MessageTypes.Information, 4, ExampleSchemaService.Procedure, "AddOrder", "dbo.AddOrder"),
                Object(MessageTypes.Warning, 5, ExampleSchemaService.Table, "Log", "dbo.Log"),
                Object(MessageTypes.Information, 4, ExampleSchemaService.View, "Totals", "dbo.Totals")
            };
            m_objectMessages.Initialize(objectMessages);

            // Five action records keyed by the distinct integers 1 to 5: two errors, one warning
            // and two information messages.
            var actionMessages = new MessageRecordCollection<int>
            {
                new MessageRecord<int>(1, new MessageInfo(MessageTypes.Information, 4), "dbo.Orders"),
                new MessageRecord<int>(2, new MessageInfo(MessageTypes.Error, 2), "dbo.OpenOrders"),
                new MessageRecord<int>(3, new MessageInfo(MessageTypes.Warning, 3), "Customers.Name"),
                new MessageRecord<int>(4, new MessageInfo(MessageTypes.Error, 1), "Orders.Amount"),
                new MessageRecord<int>(5, new MessageInfo(MessageTypes.Information, 4), "dbo.Totals")
            };
            m_actionMessages.Initialize(actionMessages);
        }

        /// <summary>
        /// Keys an object record by two levels: the schema dbo, then the object's type and name.
        /// For example, View and OpenOrders give dbo, then the view OpenOrders.
        /// </summary>
        static MessageRecord<SearchLevels<string>> Object(MessageTypes severity, int code, int type, string name, string argument)
        {
            var levels = new SearchLevels<string>(new SearchLevel<string>(ExampleSchemaService.Schema, "dbo"), new SearchLevel<string>(type, name));
            return new MessageRecord<SearchLevels<string>>(levels, new MessageInfo(severity, code), argument);
        }
    }
}
