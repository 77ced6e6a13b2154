/*
 * Checks that ActionViewerWithOverview lays action records out as a tree and switches the overview
 * viewer to match the focused action. The test class is itself the IActionContainerViewer handed
 * to the overview controller, so its GetOverviewContent decides what each action's overview shows.
 * Every test starts from the same four records built by Start.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Actions;
using Quest.Schema.Common.UI.Interfaces.Actions;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Single;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class ActionViewerTests : IActionContainerViewer
    {
        /// <summary>
        /// Passed as the third argument of the ActionRecords in Start; the assertions depend only
        /// on which record gets which constant.
        /// </summary>
        const int Comment = -6, Create = -3, Alter = -2;

        public ActionOverviewContent GetOverviewContent(int actionId)
        {
            // Id 1 gets a warning comment and any other id an empty property list. So
            // FocusAction(1) expects a CommentContentViewer and FocusAction(3) a
            // PropertyContentViewer.
            return actionId == 1 ? (ActionOverviewContent)new CommentActionOverviewContent(CommentTypes.Warning) : new PropActionOverviewContent(new List<PropertyViewRecord>());
        }

        ActionViewerWithOverview Start()
        {
            var viewer = TestHost.Start(new ActionViewerWithOverview());
            // Record 3 names 2 in its second argument and closes the group that record 2 opens, so
            // it nests under node 2. Records 1, 2 and 4 stay at the root.
            viewer.Initialize(new List<ActionRecord>
            {
                new ActionRecord(1, 0, Comment, null, "note"),
                new ActionRecord(2, 0, Create, 1, "dbo.Archive") { BeginGroup = true },
                new ActionRecord(3, 2, Alter, 1, "dbo.Orders") { EndGroup = true },
                new ActionRecord(4, 0, Create, 1, "dbo.View")
            }, new ActionOverviewController(new PropertyOverviewControlLocalizer(), this));
            return viewer;
        }

        [Fact]
        public void InitializeBuildsTheTreeWithTheGroupsChildrenUnderIt()
        {
            var tree = TestHost.All(Start()).OfType<DETreeList>().Single();

            // Three roots rather than four, because record 3 is a child of record 2.
            Assert.Equal(3, tree.Nodes.Count);
            Assert.Same(tree.FindNodeByKeyID(2), tree.FindNodeByKeyID(3).ParentNode);
            // Roots keep record order, so record 2 is the second root.
            Assert.Same(tree.Nodes[1], tree.FindNodeByKeyID(2));
            // Record 4 comes after record 3's EndGroup, so nothing is placed under it.
            Assert.Empty(tree.FindNodeByKeyID(4).Nodes);
        }

        [Fact]
        public void FocusActionFocusesItAndShowsTheOverviewOfItsContent()
        {
            var viewer = Start();

            viewer.FocusAction(3);
            Assert.Equal(3, viewer.FocusedRecord.Id);
            Assert.Single(TestHost.All(viewer).OfType<PropertyContentViewer>());
            Assert.Single(TestHost.All(viewer).OfType<PropertiesViewer>());

            viewer.FocusAction(1);
            Assert.Equal(1, viewer.FocusedRecord.Id);
            Assert.Single(TestHost.All(viewer).OfType<CommentContentViewer>());
            // Focusing the comment action replaces the property viewer instead of adding a second
            // viewer beside it.
            Assert.Empty(TestHost.All(viewer).OfType<PropertyContentViewer>());
        }
    }
}
