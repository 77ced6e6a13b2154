/*
 * Provides a script template editor control on top of a syntax editor viewer, with snippet
 * expansion and context-sensitive completion lists. The constructor fixes the language to script
 * templates, wires the key typing, trigger and smart tag events, and loads the macro snippets
 * once. Tab expands a snippet whose shortcut matches the text before the caret. Ctrl+Space and
 * language triggers fill and show a member list through showIntellipromt, chosen by the character
 * before the caret. Completion data comes from ScripterService, resolved in
 * OnDIContainerActivated, from the extractor given to SetTemplate, from static parser lists, and
 * from template headings in the editor's own text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Quest.Schema.Common.Scripter;
using Quest.Schema.Common.Scripter.Engine;
using Quest.Schema.Common.Scripter.Engine.Parsers;
using Quest.Schema.Common.Scripter.Engine.TemplateExtractors;
using Quest.Schema.Common.Scripter.Engine.ValueExtractors;

namespace Quest.Schema.Common.UI.TextViewer.Scripter
{
    public class ScriptTemplateEditor : Viewer
    {
        public ScriptTemplateEditor()
        {
            Editor.BracketHighlightingVisible = true;
            Editor.BracketHighlightingInclusive = true;
            Editor.Document.Outlining.Mode = OutliningMode.Automatic;
            Editor.WordWrap = WordWrapType.None;
            InitializeComponent();
            base.Language = TextViewer.Languages.LanguageCollection.Languages.ScriptTemplate;
            Editor.TriggerActivated += editor_TriggerActivated;
            Editor.IntelliPromptSmartTagClicked += editor_IntelliPromptSmartTagClicked;
            Editor.KeyTyping += editor_KeyTyping;
            // Snippets are read once here and searched on every Tab press by exact shortcut match.
            m_snippets = TextViewer.Languages.LanguageCollection.GetCodeSnippets("macro.snippet");
            this.FileDialogContext = new Quest.Shared.Misc.FileDialogContext("Script Template Files (*.tpl)|*.tpl|All Files (*.*)|*.*", ".tpl", true);
        }

        /// <summary>
        /// m_service stays null until this runs, so completions that need the service only work
        /// once the container is active.
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            base.OnDIContainerActivated();
            m_service = GetContext();
        }

        public override Quest.Schema.Common.UI.TextViewer.Languages.LanguageCollection.Languages Language
        {
            get
            {
                return base.Language;
            }

            // The setter discards the value, so the language chosen in the constructor stays in
            // force.
            set
            {
                // can not reset language
            }
        }

        void editor_KeyTyping(object sender, ActiproSoftware.SyntaxEditor.KeyTypingEventArgs e)
        {
            if (e.KeyData == Keys.Tab)
            {
                // Steps one character back from the start of the word at the caret, so the
                // candidate shortcut includes the character in front of the word. For example, a
                // word starting at offset 4 with the caret at 7 gives wordStart 3 and len 4. At
                // the very start of the document this becomes -1 and no expansion happens.
                int wordStart = Editor.Document.GetWordTextRange(Editor.Caret.Offset - 1).StartOffset - 1;
                if (wordStart < 0)
                {
                    return;
                }
                int len = Editor.Caret.Offset - wordStart;
                string shortCut = Editor.Document.GetSubstring(wordStart, len);
                foreach (CodeSnippet _snippet in m_snippets)
                {
                    if (_snippet.Shortcut == shortCut)
                    {
                        // Cancelling keeps the Tab character out of the text once a snippet is
                        // activated over the shortcut range.
                        e.Cancel = true;
                        Editor.IntelliPrompt.CodeSnippets.Activate(_snippet, wordStart, len);
                        break;
                    }
                }
            }
            else if (e.KeyData == (Keys.Control | Keys.Space))
            {
                // With the caret at offset 0, '\0' falls to the default branch, which lists
                // namespaces and macros.
                char lastChar = '\0';
                if (Editor.Caret.Offset > 0)
                {
                    lastChar = Editor.Document.GetSubstring(Editor.Caret.Offset - 1, 1)[0];
                }
                // The keystroke is swallowed only when a non-empty list was shown.
                e.Cancel = showIntellipromt(lastChar);
            }
        }

        public void SetTemplate(ITemplateTextExtractor extractor, string templateName)
        {
            // The extractor is kept for template completion even when no template name is given
            // and the text is just cleared.
            m_templateExtractor = extractor;
            if (!string.IsNullOrEmpty(templateName))
            {
                Text = extractor.LoadTemplateText(templateName);
            }
            else
            {
                Text = string.Empty;
            }
        }

        void editor_IntelliPromptSmartTagClicked(object sender, EventArgs e)
        {
            int offset = Editor.Caret.Offset;
            // Inserts an ACTION skeleton at the caret, letting the syntax editor merge the
            // insertion with the surrounding undo step.
            Editor.Document.InsertText(DocumentModificationType.InsertUsingAutoMerge, offset, " ACTION where delimiter=\"\" {}#");
        }
        void editor_TriggerActivated(object sender, TriggerEventArgs e)
        {
            // Each trigger key is mapped to the character that selects the matching branch of
            // showIntellipromt. Unknown keys do nothing.
            switch (e.Trigger.Key)
            {
                case "NamespaceItemsTrigger":
                    showIntellipromt(':');
                    break;
                case "TemplatesItemsTrigger":
                    showIntellipromt('<');
                    break;
                case "MembersItemsTrigger":
                    showIntellipromt('.');
                    break;
            }
        }

        protected virtual ScripterService GetContext()
        {
            return (ScripterService)DIContainer.Get<ScripterService>();
        }
        
        bool showIntellipromt(char lastChar)
        {
            // The list is cleared first, so entries from an earlier popup never mix with the new
            // ones.
            Editor.IntelliPrompt.MemberList.Clear();
            IEnumerable<string> items = new List<string>();
            try
            {
                switch (lastChar)
                {
                    case ':'://namespaces
                        {
                            // Looks at most 20 characters back. For "Paths::" the pattern captures
                            // Name "Paths", and for "X[Y::Z]::" it captures "X".
                            string code = getLastText(20);
                            if (ms_mNamespacePattern.IsMatch(code))
                            {
                                string namespaceName = ms_mNamespacePattern.Match(code).Groups["Name"].Value;
                                // If GetNamespaceItems returns null, the List constructor throws,
                                // and the catch below turns that into no popup.
                                items = new List<string>(GetNamespaceItems(namespaceName));
                            }
                        }
                        break;
                    case '<'://templates
                        {
                            // With no extractor set, items stays an empty list and nothing is
                            // shown.
                            if (!object.ReferenceEquals(m_templateExtractor, null))
                            {
                                items = new List<string>();
                                ((List<string>)items).AddRange(m_templateExtractor.GetAllTemplates());
                                // Adds templates defined in the current text that the extractor
                                // does not already report.
                                AddLocalTemplates(((List<string>)items));
                            }
                        }
                        break;
                    case '.':
                        {
                            string code = getLastText(50);
                            // Matches text such as "type::Table." in any letter case and captures
                            // "Table" as the object type.
                            if (ms_subtypePattern.IsMatch(code))
                            {
                                string objectType = ms_subtypePattern.Match(code).Groups["Name"].Value;
                                var l = new List<string>();
                                l.AddRange(m_service.GetAllObjTypeSybtypesNames(objectType));
                                items = l;
                            }
                        }
                        break;
                    // Only Ctrl+Space after a '#' reaches this branch. The leading '#' is stripped
                    // from each macro because it is already typed.
                    case '#'://macroses
                        {
                            items = new List<string>(TemplateParser.GetAllMacro());
                            for (int i = 0; i < ((List<string>)items).Count; i++)
                            {
                                if (((List<string>)items)[i].StartsWith("#"))
                                {
                                    ((List<string>)items)[i] = ((List<string>)items)[i].Substring(1);
                                }
                            }
                        }
                        break;
                    // ';' shares the default list of all namespaces followed by all macros.
                    case ';':
                    default:
                        {
                            items = new List<string>();
                            ((List<string>)items).AddRange(ValueParser.GetAllNamespaces());
                            ((List<string>)items).AddRange(TemplateParser.GetAllMacro());
                        }
                        break;
                }
            }
            catch
            {
                // Any failure while gathering items, including a null service, suppresses the
                // popup instead of raising an error.
                items = null;
            }
            // The cast holds because every branch assigns a List<string>.
            if (!object.ReferenceEquals(items, null) && ((List<string>)items).Count > 0)
            {
                foreach (var item in items)
                {
                    Editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem(item, -1));
                }
                Editor.IntelliPrompt.MemberList.Show();
                return true;
            }
            return false;
        }
        string getLastText(int length)
        {
            // Clamps to the document start, so fewer than length characters come back near the
            // top.
            int idx = Editor.Caret.Offset - length;
            if (idx < 0)
            {
                idx = 0;
            }
            return Editor.Document.GetSubstring(idx, Editor.Caret.Offset - idx);
        }

        IEnumerable<string> GetNamespaceItems(string namespaceName)
        {
            // Maps the parsed namespace to its item source. Unlisted namespaces return null.
            switch (ValueParser.ParseNamespace(namespaceName))
            {
                case ValueNamespaces.Constants:
                    return m_service.GetAllObjTypeNames();
                case ValueNamespaces.CustomAttrs:
                    return m_service.GetAllConstantsNames();
                case ValueNamespaces.Macroses:
                    return ExtractorHelper.GetAllMacros();
                case ValueNamespaces.Options:
                    return ExtractorHelper.GetAllOptions();
                case ValueNamespaces.Paths:
                    return ExtractorHelper.GetAllPathNames();
                case ValueNamespaces.Properties:
                    return m_service.GetAllObjPropertyNames();
                case ValueNamespaces.TreeLevels:
                    return m_service.GetAllTreeLevelNames();
                case ValueNamespaces.Types:
                    return ExtractorHelper.GetAllObjectNames();
                default:
                    return null;
            }
        }
        void AddLocalTemplates(List<string> items)
        {
            // Template headings are lines consisting only of "##Name" with optional trailing
            // whitespace. Names already present, compared ignoring case, are skipped.
            foreach (Match match in ms_templatePattern.Matches(this.Text))
            {
                string templateName = match.Groups["Name"].Value;
                if (!string.IsNullOrEmpty(templateName))
                {
                    if (!items.Exists(delegate (string item)
                    { return string.Equals(templateName, item, StringComparison.InvariantCultureIgnoreCase); }))
                    {
                        items.Add(templateName);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the component container, if one exists, before the base viewer disposes the
            // editor.
            if (disposing && (!object.ReferenceEquals(this.components, null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "ScriptTemplateEditor";
            Size = new System.Drawing.Size(559, 274);
            ResumeLayout(false);

        }

        #region private members
        /// <summary>
        /// Anchored at the end of the text, so it only matches when "::" is directly before the
        /// caret.
        /// </summary>
        static readonly Regex ms_mNamespacePattern = new Regex("(?<Name>\\w+)(\\[(\\w+::)?\\w+\\])?::$", RegexOptions.Singleline);
        /// <summary>
        /// Multiline makes ^ and $ match at each line, so every heading line in the document is
        /// found.
        /// </summary>
        static readonly Regex ms_templatePattern = new Regex("^\\#\\#(?<Name>\\w+)\\s*$", RegexOptions.Multiline);
        static readonly Regex ms_subtypePattern = new Regex("[Tt][Yy][Pp][Ee]::(?<Name>\\w+)\\.$", RegexOptions.Singleline);
        /// <summary>
        /// Set by SetTemplate, and null before that, which disables template completion.
        /// </summary>
        ITemplateTextExtractor m_templateExtractor;
        ScripterService m_service;
        IContainer components;
        /// <summary>
        /// Assigned once in the constructor from the "macro.snippet" collection.
        /// </summary>
        readonly CodeSnippet[] m_snippets;
        #endregion
    }
}
