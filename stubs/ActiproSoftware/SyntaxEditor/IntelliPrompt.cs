// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): the caret, key typing, IntelliPrompt
// member lists (a list box under the caret; the chosen item replaces the word before the caret) and
// code snippets (inserted in place of their shortcut, the caret at $end$).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class Caret
    {
        readonly SyntaxEditor m_editor;

        internal Caret(SyntaxEditor editor)
        {
            m_editor = editor;
        }

        public int Offset
        {
            get { return m_editor.SelectionEndOffset; }
            set { m_editor.Select(value, 0); }
        }

        public Position DocumentPosition
        {
            get { return m_editor.Document.OffsetToPosition(Offset); }
        }
    }

    public class KeyTypingEventArgs : EventArgs
    {
        internal KeyTypingEventArgs(Keys keyData)
        {
            KeyData = keyData;
        }

        public Keys KeyData { get; private set; }

        public bool Cancel { get; set; }
    }

    public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);

    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex)
        {
            Text = text;
            ImageIndex = imageIndex;
        }

        public string Text { get; private set; }

        public int ImageIndex { get; private set; }
    }

    public class IntelliPromptMemberList : IEnumerable<IntelliPromptMemberListItem>
    {
        readonly SyntaxEditor m_editor;
        readonly List<IntelliPromptMemberListItem> m_items = new List<IntelliPromptMemberListItem>();
        readonly ListBox m_listBox = new ListBox { Visible = false, Size = new Size(220, 120), IntegralHeight = false };

        internal IntelliPromptMemberList(SyntaxEditor editor)
        {
            m_editor = editor;
            m_listBox.KeyDown += listBox_KeyDown;
            m_listBox.DoubleClick += (sender, e) => Commit();
            m_listBox.Leave += (sender, e) => m_listBox.Visible = false;
            editor.Controls.Add(m_listBox);
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public bool Visible
        {
            get { return m_listBox.Visible; }
        }

        public void Clear()
        {
            m_items.Clear();
            m_listBox.Visible = false;
        }

        public void Add(IntelliPromptMemberListItem item)
        {
            m_items.Add(item);
        }

        /// <summary>
        /// Shows the items under the caret.
        /// </summary>
        public void Show()
        {
            m_listBox.Items.Clear();
            foreach (var item in m_items)
            {
                // Only each item's text goes into the list box; ImageIndex is kept but drawn
                // nowhere in this stub, whereas Actipro shows beside each item the image of that
                // index from the member list's image list.
                m_listBox.Items.Add(item.Text);
            }
            if (m_items.Count == 0)
            {
                return;
            }
            m_listBox.SelectedIndex = 0;
            var caret = m_editor.GetCaretLocation();
            m_listBox.Location = new Point(Math.Max(0, Math.Min(caret.X, m_editor.Width - m_listBox.Width)), caret.Y + m_editor.Font.Height + 2);
            m_listBox.Visible = true;
            m_listBox.BringToFront();
            m_listBox.Focus();
        }

        void Commit()
        {
            if (m_listBox.SelectedIndex >= 0)
            {
                int caret = m_editor.Caret.Offset;
                int start = m_editor.Document.GetWordTextRange(caret).StartOffset;
                m_editor.Document.ReplaceText(start, caret - start, m_items[m_listBox.SelectedIndex].Text);
                m_editor.Caret.Offset = start + m_items[m_listBox.SelectedIndex].Text.Length;
            }
            Close();
        }

        void Close()
        {
            m_listBox.Visible = false;
            m_editor.FocusText();
        }

        void listBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                Commit();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                Close();
                e.Handled = true;
            }
        }

        public IEnumerator<IntelliPromptMemberListItem> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class CodeSnippetCollection
    {
        readonly SyntaxEditor m_editor;

        internal CodeSnippetCollection(SyntaxEditor editor)
        {
            m_editor = editor;
        }

        /// <summary>
        /// Replaces the range (the typed shortcut) with the snippet's code.
        /// </summary>
        public void Activate(CodeSnippet snippet, int offset, int length)
        {
            // Only the $end$ marker is read here, and any other $name$ field stays in the inserted
            // text as typed; Actipro's snippets also take declared literal fields that the user
            // can step through and fill in.
            var code = snippet.CodeText;
            int end = code.IndexOf("$end$", StringComparison.Ordinal);
            code = code.Replace("$end$", string.Empty);
            m_editor.Document.ReplaceText(offset, length, code);
            m_editor.Caret.Offset = offset + (end < 0 ? code.Length : end);
        }
    }

    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor)
        {
            MemberList = new IntelliPromptMemberList(editor);
            CodeSnippets = new CodeSnippetCollection(editor);
        }

        public IntelliPromptMemberList MemberList { get; private set; }

        public CodeSnippetCollection CodeSnippets { get; private set; }
    }
}
