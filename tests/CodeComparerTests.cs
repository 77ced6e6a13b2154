/*
 * Exercises the text comparison stack from the bottom up. It covers the Wagner edit-distance
 * alignment on chars and on multi-byte items, the offset block index and sorted list search it
 * builds on, and then a full CodeCompareControl comparing two CREATE TABLE scripts. It ends with
 * the SyntaxEditorAdv basics that the compare control configures on its two editors.
 */
using System.Drawing;
using System.Linq;
using Quest.Schema.Common.UI.TextViewer.CodeComparer;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class CodeComparerTests
    {
        [Fact]
        public void WagnerAlignsTwoSequences()
        {
            string first = "ABCDEF";
            string second = "ABXDEFG";
            int[] matchedFirst;
            int[] matchedSecond;

            // Item size 1, so every char is one item. C becomes X (1 edit) and G is appended (1
            // edit), giving distance 2. The matched arrays hold the item indexes that align on
            // each side: A, B, D, E and F sit at 0, 1, 3, 4 and 5 in both strings.
            int distance = StrCompareByWagner.Compare(ref first, ref second, 1, out matchedFirst, out matchedSecond);

            Assert.Equal(2, distance);
            Assert.Equal(new[] { 0, 1, 3, 4, 5 }, matchedFirst);
            Assert.Equal(new[] { 0, 1, 3, 4, 5 }, matchedSecond);
        }

        [Fact]
        public void WagnerComparesItemsOfSeveralBytes()
        {
            byte[] first = { 1, 0, 2, 0, 3, 0 };
            byte[] second = { 2, 0, 3, 0 };
            int[] matchedFirst;
            int[] matchedSecond;

            // With item size 2, the first array holds the three items {1,0}, {2,0} and {3,0}, and
            // the second holds {2,0} and {3,0}. Dropping the first item costs 1. The matched
            // arrays hold item indexes (1, 2 and 0, 1), not byte offsets.
            int distance = StrCompareByWagner.Compare(ref first, ref second, 2, out matchedFirst, out matchedSecond);

            Assert.Equal(1, distance);
            Assert.Equal(new[] { 1, 2 }, matchedFirst);
            Assert.Equal(new[] { 0, 1 }, matchedSecond);
        }

        [Fact]
        public void OffsetBlocksAreOrderedAndFoundByTheirEndOffset()
        {
            // Blocks are added out of order and keyed by their end offset. A block's start is one
            // past the end of the block before it: first covers 0–4, middle covers 5–10 and last
            // covers 11–20. A second block ending at 10 is refused with null.
            var blocks = new CNSOffsetBlocks();
            var middle = blocks.AddBlock(10, "middle");
            var first = blocks.AddBlock(4, "first");
            var last = blocks.AddBlock(20, "last");

            Assert.Null(blocks.AddBlock(10, "again"));
            Assert.Same(middle, blocks.GetBlockOfOffset(10));
            Assert.Equal(0, first.GetStartOffset());
            Assert.Equal(5, middle.GetStartOffset());
            Assert.Equal(10, middle.GetEndOffset());
            Assert.Same(middle, blocks.GetPreviousBlock(20));
            // first has no block before it, so the result is null.
            Assert.Null(blocks.GetPreviousBlock(4));
            Assert.Equal(20, last.GetEndOffset());
        }

        [Fact]
        public void SearchGivesTheIndexOrTheComplementOfTheInsertionPoint()
        {
            var list = new SortedListAdv();
            list.Add(4, "a");
            list.Add(10, "b");
            list.Add(20, "c");

            // 10 is found at index 1. 15 is absent and belongs between 10 and 20, at index 2, so
            // the result is ~2 = -3.
            Assert.Equal(1, list.Search(0, -1, 10));
            Assert.Equal(-3, list.Search(0, -1, 15));
            Assert.Equal(-2, list.Search(2, 1, 10));
            // Reverse lookup: finds the key whose value is "b".
            Assert.Equal(10, list.KeyOfValue("b", 0));
        }

        [Fact]
        public void CompareMarksTheAddedAndTheChangedLinesOnTheirSides()
        {
            // The target widens Customer from nvarchar(50) to nvarchar(100) and inserts an Amount
            // line before Created.
            const string source = "CREATE TABLE dbo.Orders (\r\n  Id int NOT NULL,\r\n  Customer nvarchar(50) NULL,\r\n  Status int NOT NULL,\r\n  Created datetime NOT NULL\r\n)";
            const string target = "CREATE TABLE dbo.Orders (\r\n  Id int NOT NULL,\r\n  Customer nvarchar(100) NULL,\r\n  Status int NOT NULL,\r\n  Amount money NULL,\r\n  Created datetime NOT NULL\r\n)";
            // The same colour is used for the editors' own highlight and for modifications, so
            // MarkedLines can find added and changed lines with a single colour check.
            var mark = Color.FromArgb(230, 218, 241);
            var language = SyntaxEditorAdv.GetSyntaxLanguages().GetLanguage(SyntaxLanguages.Language.SQL_MS, false);
            var compare = new CodeCompareControl();
            foreach (var editor in new[] { compare.LeftEditor, compare.RightEditor })
            {
                editor.HighlightBackColor = mark;
                editor.HighlightForeColor = Color.Black;
            }
            compare.HighlightModificationBackColor = mark;
            compare.HighlightModificationForeColor = Color.Black;
            compare.SetSettingsSE(SyntaxEditorAdv.Settings.AutoOutlining | SyntaxEditorAdv.Settings.ReadOnly | SyntaxEditorAdv.Settings.IndicatorMarginOff);
            compare.AddSettings(CodeCompareControl.Settings.HighlightByLines);
            compare.AddParameter(CodeCompareControl.Parameters.LineNumberScrolling, false);
            compare.SetSyntaxLanguage(language);

            compare.SetTexts(source, target);
            compare.Compare();

            Assert.Equal("SQL (SqlServer)", compare.LeftEditor.Document.Language.Key);
            Assert.Equal(new[] { 2 }, MarkedLines(compare.LeftEditor, mark));
            Assert.Equal(new[] { 2, 4 }, MarkedLines(compare.RightEditor, mark));
        }

        [Fact]
        public void EditorKeepsItsTextAndTellsItsSettingsAndLineNumbers()
        {
            var editor = new SyntaxEditorAdv();
            editor.Document = new ActiproSoftware.SyntaxEditor.Document { Text = "SELECT 1" };
            Assert.Equal("SELECT 1", editor.Document.Text);

            editor.LineNumberMarginVisible = true;
            Assert.True(editor.LineNumberMarginVisible);
            editor.LineNumberMarginVisible = false;
            Assert.False(editor.LineNumberMarginVisible);

            // SetSettings returns the settings it was given, including None.
            Assert.Equal(SyntaxEditorAdv.Settings.ReadOnly, editor.SetSettings(SyntaxEditorAdv.Settings.ReadOnly));
            Assert.Equal(SyntaxEditorAdv.Settings.None, editor.SetSettings(SyntaxEditorAdv.Settings.None));
        }

        /// <summary>
        /// Zero-based indexes of the document lines whose background colour equals mark.
        /// </summary>
        static int[] MarkedLines(SyntaxEditorAdv editor, Color mark)
        {
            var lines = editor.Document.Lines;
            return Enumerable.Range(0, lines.Count).Where(i => lines[i].BackColor == mark).ToArray();
        }
    }
}
