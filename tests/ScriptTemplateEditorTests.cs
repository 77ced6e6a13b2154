/*
 * Drives the script template editor's member-list prompts and outlining, using a fake scripter
 * registered for SQL Server and a fake template source. Each call of CreateEditor registers the
 * scripter again, activates a new editor so it can reach that service, and loads the "Table"
 * template before any text is typed. Keystrokes go to the editor's inner RichTextBox as window
 * messages, so the prompt triggers fire as they would from the keyboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Scripter;
using Quest.Schema.Common.Scripter.Engine.TemplateExtractors;
using Quest.Schema.Common.UI.TextViewer.Scripter;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class ScriptTemplateEditorTests
    {
        /// <summary>
        /// Two headers, "##Table" and "##Name", each followed by one body line.
        /// </summary>
        const string Template = "##Table\r\nCREATE TABLE <Name>\r\n##Name\r\nvalue\r\n";

        class Scripter : ScripterService
        {
            public override IEnumerable<string> GetAllObjTypeNames() { return new[] { "Table" }; }
            /// <summary>
            /// Appends "Kind" to whatever type name is asked for, known or not.
            /// </summary>
            public override IEnumerable<string> GetAllObjTypeSybtypesNames(string objectType) { return new[] { objectType + "Kind" }; }
            public override IEnumerable<string> GetAllObjPropertyNames() { return new[] { "Name", "Schema" }; }
            public override IEnumerable<string> GetAllConstantsNames() { return new[] { "NewLine" }; }
            public override IEnumerable<string> GetAllTreeLevelNames() { return new[] { "Tables" }; }
        }

        class Templates : ITemplateTextExtractor
        {
            public IEnumerable<string> GetAllTemplates() { return new[] { "Table", "Other" }; }
            /// <summary>
            /// Gives the same text for every template name.
            /// </summary>
            public string LoadTemplateText(string templateName) { return Template; }
        }

        static ScriptTemplateEditor CreateEditor()
        {
            GlobalServices.Register(ProviderPlatforms.SqlServer, new Scripter());
            var editor = new ScriptTemplateEditor();
            SchemaBaseControl.Activate(ProviderPlatforms.SqlServer, editor);
            editor.SetTemplate(new Templates(), "Table");
            return editor;
        }

        /// <summary>
        /// Types the text at the end of the template as the keyboard does, a character message each.
        /// </summary>
        static List<string> TypeAtEnd(ScriptTemplateEditor editor, string text)
        {
            var box = editor.Editor.Controls.OfType<RichTextBox>().Single();
            // With the caret at the end, the typed text lands after the template.
            editor.Editor.Caret.Offset = editor.Editor.Document.Length;
            var wndProc = typeof(RichTextBox).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (char c in text)
            {
                // 0x0102 is the Win32 WM_CHAR message, which carries the character in wParam.
                // Reading box.Handle creates the window if it does not exist yet.
                wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero) });
            }
            return editor.Editor.IntelliPrompt.MemberList.Select(item => item.Text).ToList();
        }

        [Fact]
        public void TriggersFillTheMemberListFromTheScripterAndTheTemplates()
        {
            Assert.Equal(new[] { "Name", "Schema" }, TypeAtEnd(CreateEditor(), "Properties::"));
            Assert.Equal(new[] { "Table", "Other", "Name" }, TypeAtEnd(CreateEditor(), "<"));
            // "View" is not among the scripter's type names, yet its subtypes are still asked for,
            // which gives "ViewKind".
            Assert.Equal(new[] { "ViewKind" }, TypeAtEnd(CreateEditor(), "Type::View."));
        }

        [Fact]
        public void TemplateHeadersAreOutlined()
        {
            var root = CreateEditor().Editor.Document.Outlining.RootNode;

            Assert.Equal(2, root.Count);
            Assert.Equal("##Table", root[0].CollapsedText);
            // A node spans from its header up to the next header, so the first node holds its
            // header line and "CREATE TABLE <Name>".
            Assert.Equal("##Table\r\nCREATE TABLE <Name>\r\n", root[0].Text);
            Assert.Equal("##Name", root[1].CollapsedText);
        }
    }
}
