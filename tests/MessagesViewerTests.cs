using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Messages;
using Quest.Schema.Common.UI.Messages.Viewer;
using Quest.Shared.Localization;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class MessagesViewerTests
    {
        class Texts : Localizer<MessageInfo, string>
        {
            public override string Localize(MessageInfo info)
            {
                return "Message " + info.Code + " on {0}";
            }
        }

        class HostSchemaService : SchemaService
        {
            public override ILocalizer<MessageInfo, string> GetMessageLocalizer()
            {
                return new Texts();
            }
        }

        class HostUIService : SchemaUIService, ILocalizerWithNameAndIcon<int>
        {
            public override ILocalizerWithNameAndIcon<int> GetTypeLocalizer()
            {
                return this;
            }

            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<int> Clone()
            {
                return this;
            }

            public NameAndIconPair Localize(int type)
            {
                return new NameAndIconPair("Type " + type, -1);
            }

            public void FillAppend(ImageList list)
            {
            }
        }

        static readonly MessageTypes[] s_severities = { MessageTypes.Error, MessageTypes.Warning, MessageTypes.Error, MessageTypes.Information };

        public MessagesViewerTests()
        {
            GlobalServices.Register(ProviderPlatforms.SqlServer, new HostSchemaService());
            GlobalServices.Register(ProviderPlatforms.SqlServer, new HostUIService());
        }

        static T Start<T>(T panel) where T : Control
        {
            SchemaBaseControl.Activate(ProviderPlatforms.SqlServer, panel);
            return panel;
        }

        static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        static string[] Captions(Control panel)
        {
            return All(panel).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Select(i => i.Text).ToArray();
        }

        static List<T> Rows<T>(Control panel)
        {
            GridView view = All(panel).OfType<DEGridControl>().Single().GridView;
            return Enumerable.Range(0, view.RowCount).Select(h => (T)view.GetRow(h)).ToList();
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
            var panel = Start(new ObjectMessagesViewerControl());

            panel.Initialize(messages);

            Assert.Equal(new[] { "2 Errors", "1 Warnings", "1 Messages" }, Captions(panel));
            var rows = Rows<ObjectMessageRecordDecorator>(panel);
            Assert.Equal(s_severities, rows.Select(r => r.Message.Type).ToArray());
            Assert.Equal("dbo.Orders", rows[0].Obj);
            Assert.Equal("Message 7 on Orders", rows[0].Text);
        }

        [Fact]
        public void TogglingASeverityHidesAndShowsExactlyItsRows()
        {
            var messages = new MessageRecordCollection<int>();
            for (int i = 0; i < s_severities.Length; i++)
            {
                messages.Add(new MessageRecord<int>(i, new MessageInfo(s_severities[i], i), i));
            }
            var panel = Start(new ActionMessagesViewerControl());
            panel.Initialize(messages);
            var errors = All(panel).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "2 Errors");

            errors.PerformClick();
            Assert.Equal(new long[] { 2, 4 }, Rows<ActionMessageRecordDecorator>(panel).Select(r => r.Number));

            errors.PerformClick();
            Assert.Equal(new long[] { 1, 2, 3, 4 }, Rows<ActionMessageRecordDecorator>(panel).Select(r => r.Number));
        }

        [Fact]
        public void AnEmptyCollectionGivesTheNoErrorsRow()
        {
            var panel = Start(new ObjectMessagesViewerControl());

            panel.Initialize(new MessageRecordCollection<SearchLevels<string>>());

            Assert.Equal(new[] { "0 Errors", "0 Warnings", "0 Messages" }, Captions(panel));
            Assert.Equal(new[] { "No errors found" }, Rows<ObjectMessageRecordDecorator>(panel).Select(r => r.Text));
        }
    }
}
