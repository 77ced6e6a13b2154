/*
 * Checks the script viewer's search and replace and its error highlight, plus the size-limited
 * viewer that shows a link instead of a large script. The script holds "SELECT" at offset 0 and a
 * lowercase "select" in a comment on the second line, so case decides which one is found.
 * FindControl searches the control tree depth first and returns the first match or null.
 */
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.UI.TextViewer;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class ScriptViewerTests
    {
        const string Script = "SELECT id\r\nFROM t -- select\r\nWHERE x = 1\r\n";

        [Fact]
        public void FindAndReplaceThroughTheViewersEditorHonourMatchCase()
        {
            var viewer = new Viewer { Text = Script };
            var view = viewer.Editor.SelectedView;
            var options = new FindReplaceOptions { FindText = "select" };

            // Matching ignores case by default, so the first Find selects the uppercase SELECT at
            // offset 0 and the next one moves on to the lowercase word.
            view.FindReplace.Find(options);
            Assert.Equal(0, view.Selection.StartOffset);
            view.FindReplace.Find(options);
            Assert.Equal(Script.IndexOf("select"), view.Selection.StartOffset);

            options.MatchCase = true;
            options.ReplaceText = "choose";
            // With case matched, only the lowercase word is replaced, which makes one replacement.
            Assert.Equal(1, view.FindReplace.ReplaceAll(options).Count);
            Assert.Equal(Script.Replace("select", "choose"), viewer.Text);
        }

        [Fact]
        public void HighLightErrorMarksTheLineThatHoldsTheLocation()
        {
            var viewer = new Viewer { Text = Script };

            // The location covers one character inside "x = 1" on the third line.
            viewer.HighLightError(new ScriptLocation(Script.IndexOf("x = 1"), 1));

            var marks = viewer.Editor.Document.SpanIndicatorLayers["mainActionLayer"].ToList();
            // Index 2 is the third line, "WHERE x = 1". The mark must span that whole line from
            // start to end, not just the located character.
            var line = viewer.Editor.Document.Lines[2];
            Assert.Single(marks);
            Assert.Equal(line.StartOffset, marks[0].TextRange.StartOffset);
            Assert.Equal(line.EndOffset, marks[0].TextRange.EndOffset);
        }

        [Fact]
        public void ViewerWithTextSizeLimitHidesALargeScriptUntilTheLinkIsClicked()
        {
            var script = new string('x', 2048);
            // A 2048-character script against a limit of 1 is over the limit.
            var limited = new ViewerWithTextSizeLimit { MaxScriptSize = 1 };

            limited.Initialize(script);

            Assert.Equal(ViewerWithTextSizeLimit.ScriptViewTypes.LimitSizeLink, limited.CurrentViewType);
            var viewer = FindControl<Viewer>(limited);
            // While the link is shown, the viewer holds no text at all.
            Assert.Equal(string.Empty, viewer.Text);

            var link = FindControl<LinkLabel>(limited);
            // Raises the protected link-click handler as a user click would, after which the full
            // script loads.
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });

            Assert.Equal(ViewerWithTextSizeLimit.ScriptViewTypes.Text, limited.CurrentViewType);
            Assert.Equal(script, viewer.Text);
        }

        static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                // Each child is checked and then searched before its next sibling, so the first
                // match in depth-first order wins.
                var found = child as T ?? FindControl<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
