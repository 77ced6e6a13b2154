/*
 * Checks the messages viewers. Initialize counts the records of each severity into the toolbar
 * captions and lists the records in the grid in order. Clicking a severity's caption toggles its
 * rows out and back in, and an empty collection shows a single "No errors found" row. Both the
 * object-keyed and the action-keyed viewer are covered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Messages;
using Quest.Schema.Common.UI.Messages.Viewer;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class MessagesViewerTests
    {
        /// <summary>
        /// Two errors, one warning and one information, in this order.
        /// </summary>
        static readonly MessageTypes[] s_severities = { MessageTypes.Error, MessageTypes.Warning, MessageTypes.Error, MessageTypes.Information };

        static string[] Captions(Control panel)
        {
            // Texts of the items of every ToolStrip in the panel, in toolbar order.
            return TestHost.All(panel).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Select(i => i.Text).ToArray();
        }

        static List<T> Rows<T>(Control panel)
        {
            return TestHost.Rows<T>(TestHost.All(panel).OfType<DEGridControl>().Single().GridView);
        }

        [Fact]
        public void InitializeCountsEachSeverityInTheCaptions()
        {
            var messages = new MessageRecordCollection<SearchLevels<string>>();
            foreach (var severity in s_severities)
            {
                messages.Add(new MessageRecord<SearchLevels<string>>(new SearchLevels<string>(new SearchLevel<string>(1, "dbo"), new SearchLevel<string>(2, "Orders")),
                    new MessageInfo(severity, 7), "Orders"));
            }
            var panel = TestHost.Start(new ObjectMessagesViewerControl());

            panel.Initialize(messages);

            // Information records are counted under "Messages".
            Assert.Equal(new[] { "2 Errors", "1 Warnings", "1 Messages" }, Captions(panel));
            var rows = Rows<ObjectMessageRecordDecorator>(panel);
            // Grid rows keep the order the records were added in.
            Assert.Equal(s_severities, rows.Select(r => r.Message.Type).ToArray());
            // The object column joins the search levels with dots, giving "dbo.Orders".
            Assert.Equal("dbo.Orders", rows[0].Obj);
            Assert.Equal("Message 7 on Orders", rows[0].Text);
        }

        [Fact]
        public void TogglingASeverityHidesAndShowsExactlyItsRows()
        {
            var messages = new MessageRecordCollection<int>();
            for (int i = 0; i < s_severities.Length; i++)
            {
                // Record i carries i as its key and as its message number.
                messages.Add(new MessageRecord<int>(i, new MessageInfo(s_severities[i], i), i));
            }
            var panel = TestHost.Start(new ActionMessagesViewerControl());
            panel.Initialize(messages);
            var errors = TestHost.All(panel).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "2 Errors");

            errors.PerformClick();
            // Numbers start at 1 and stay with their rows. Hiding the errors at positions 0 and 2
            // leaves rows 2 and 4.
            Assert.Equal(new long[] { 2, 4 }, Rows<ActionMessageRecordDecorator>(panel).Select(r => r.Number));

            errors.PerformClick();
            // A second click on the same item shows the error rows again, back in their places.
            Assert.Equal(new long[] { 1, 2, 3, 4 }, Rows<ActionMessageRecordDecorator>(panel).Select(r => r.Number));
        }

        [Fact]
        public void AnEmptyCollectionGivesTheNoErrorsRow()
        {
            var panel = TestHost.Start(new ObjectMessagesViewerControl());

            panel.Initialize(new MessageRecordCollection<SearchLevels<string>>());

            Assert.Equal(new[] { "0 Errors", "0 Warnings", "0 Messages" }, Captions(panel));
            // The collection is empty, yet the grid shows one placeholder row rather than none.
            Assert.Equal(new[] { "No errors found" }, Rows<ObjectMessageRecordDecorator>(panel).Select(r => r.Text));
        }
    }
}
