// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): the editor control, built on a
// RichTextBox that shows and edits the text of its Document. Mono's RichTextBox paints no text back
// colours, so a highlighted span is shown in bold in its style's back colour, and the back colours of
// lines as bands in a margin left of the text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public enum WordWrapType
    {
        None,
        Word,
        WordToken,
        Character
    }

    public enum SyntaxEditorSplitType
    {
        None,
        DualHorizontal,
        DualVertical,
        FourWay
    }

    public class SelectionEventArgs : EventArgs
    {
        internal SelectionEventArgs(Position displayCaretDocumentPosition, int displayCaretCharacterColumn)
        {
            DisplayCaretDocumentPosition = displayCaretDocumentPosition;
            DisplayCaretCharacterColumn = displayCaretCharacterColumn;
        }

        /// <summary>One-based line and character of the caret.</summary>
        public Position DisplayCaretDocumentPosition { get; private set; }

        /// <summary>One-based column of the caret, tabs expanded.</summary>
        public int DisplayCaretCharacterColumn { get; private set; }
    }

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public class EditorViewEventArgs : EventArgs
    {
        internal EditorViewEventArgs(EditorView view)
        {
            View = view;
        }

        public EditorView View { get; private set; }
    }

    public delegate void EditorViewEventHandler(object sender, EditorViewEventArgs e);

    public class SyntaxEditor : UserControl
    {
        const int TabSize = 4;

        readonly RichTextBox m_textBox;
        readonly Panel m_lineNumberMargin;
        readonly Panel m_lineColorMargin;
        readonly EditorView m_view;
        readonly Caret m_caret;
        readonly IntelliPrompt m_intelliPrompt;
        char m_typedChar;
        Document m_document;
        WordWrapType m_wordWrap = WordWrapType.None;
        int m_paintingSuspended;
        bool m_updating;
        bool m_scrolling;

        public SyntaxEditor()
        {
            m_textBox = new RichTextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                HideSelection = false,
                DetectUrls = false,
                AcceptsTab = true,
                WordWrap = false
            };
            m_lineNumberMargin = new Panel { Dock = DockStyle.Left, Width = 40, Visible = false };
            m_lineNumberMargin.Paint += lineNumberMargin_Paint;
            m_lineColorMargin = new Panel { Dock = DockStyle.Left, Width = 10, Visible = false, BackColor = SystemColors.Window };
            m_lineColorMargin.Paint += lineColorMargin_Paint;
            Controls.Add(m_textBox);
            Controls.Add(m_lineColorMargin);
            Controls.Add(m_lineNumberMargin);
            m_textBox.TextChanged += textBox_TextChanged;
            m_textBox.SelectionChanged += textBox_SelectionChanged;
            m_textBox.KeyDown += textBox_KeyDown;
            m_textBox.KeyPress += textBox_KeyPress;
            m_textBox.VScroll += textBox_VScroll;
            m_textBox.HandleCreated += (sender, e) => m_textBox.BeginInvoke(new MethodInvoker(ShowIndicators));
            m_view = new EditorView(this);
            m_caret = new Caret(this);
            m_intelliPrompt = new IntelliPrompt(this);
            Document = new Document();
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Document Document
        {
            get { return m_document; }
            set
            {
                if (m_document != null)
                {
                    m_document.TextChanged -= document_TextChanged;
                    m_document.ViewChanged -= document_ViewChanged;
                }
                m_document = value ?? new Document();
                m_document.TextChanged += document_TextChanged;
                m_document.ViewChanged += document_ViewChanged;
                ShowText();
            }
        }

        public override string Text
        {
            get { return m_document.Text; }
            set { m_document.Text = value; }
        }

        public WordWrapType WordWrap
        {
            get { return m_wordWrap; }
            set
            {
                m_wordWrap = value;
                m_textBox.WordWrap = value != WordWrapType.None;
            }
        }

        public bool LineNumberMarginVisible
        {
            get { return m_lineNumberMargin.Visible; }
            set { m_lineNumberMargin.Visible = value; }
        }

        /// <summary>
        /// The width of the line number margin; 0 leaves the default width.
        /// </summary>
        public int LineNumberMarginWidth
        {
            get { return m_lineNumberMargin.Width; }
            set
            {
                if (value > 0)
                {
                    m_lineNumberMargin.Width = value;
                }
            }
        }

        public bool IndicatorMarginVisible { get; set; }

        /// <summary>
        /// The renderer; the text area is painted in the colour of its TextAreaBackgroundFill.
        /// </summary>
        public ISyntaxEditorRenderer Renderer { get; set; }

        public SyntaxEditorSplitType SplitType { get; set; }

        public bool DefaultContextMenuEnabled { get; set; }

        public bool VerticalScrollBarHintEnabled { get; set; }

        public EditorView SelectedView
        {
            get { return m_view; }
        }

        public Caret Caret
        {
            get { return m_caret; }
        }

        public IntelliPrompt IntelliPrompt
        {
            get { return m_intelliPrompt; }
        }

        public bool BracketHighlightingVisible { get; set; }

        public bool BracketHighlightingInclusive { get; set; }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return m_textBox.ContextMenuStrip; }
            set { m_textBox.ContextMenuStrip = value; }
        }

        #endregion

        public void SuspendPainting()
        {
            m_paintingSuspended++;
        }

        public void ResumePainting()
        {
            if (m_paintingSuspended > 0 && --m_paintingSuspended == 0)
            {
                ShowIndicators();
            }
        }

        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Raised when the view scrolls up or down, by the user or by FirstVisibleDisplayLineIndex.
        /// </summary>
        public event EditorViewEventHandler ViewVerticalScroll;

        /// <summary>
        /// Raised before a key is handled; cancelling it drops the key.
        /// </summary>
        public event KeyTypingEventHandler KeyTyping;

        /// <summary>
        /// Raised when the typed text ends with one of the language's key-press triggers.
        /// </summary>
        public event TriggerEventHandler TriggerActivated;

        public event EventHandler IntelliPromptSmartTagClicked;

        internal Point GetCaretLocation()
        {
            var location = m_textBox.GetPositionFromCharIndex(m_textBox.SelectionStart);
            return new Point(location.X + m_textBox.Left, location.Y + m_textBox.Top);
        }

        internal void FocusText()
        {
            m_textBox.Focus();
        }

        #region Offsets

        /// <summary>
        /// The zero-based index of the line at the top of the text box.
        /// </summary>
        internal int FirstVisibleLine
        {
            get { return m_textBox.GetLineFromCharIndex(m_textBox.GetCharIndexFromPosition(new Point(1, 1))); }
            set
            {
                int line = Math.Max(0, Math.Min(value, m_document.Lines.Count - 1));
                if (line == FirstVisibleLine)
                {
                    return;
                }
                // The caret is moved to the end and then to the line, so that the box scrolls the line to its top.
                // It stays there: Mono's text box scrolls back to the selection when it is restored.
                m_updating = true;
                m_scrolling = true;
                m_textBox.Select(m_textBox.TextLength, 0);
                m_textBox.ScrollToCaret();
                m_textBox.Select(m_textBox.GetFirstCharIndexFromLine(line), 0);
                m_textBox.ScrollToCaret();
                m_scrolling = false;
                m_updating = false;
                textBox_VScroll(m_textBox, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The text box's character index of a document offset (the box may keep line ends in another form).
        /// </summary>
        internal int OffsetToBoxIndex(int offset)
        {
            var position = m_document.OffsetToPosition(Math.Max(0, Math.Min(offset, m_document.Length)));
            return m_textBox.GetFirstCharIndexFromLine(position.Line) + position.Character;
        }

        internal int BoxIndexToOffset(int index)
        {
            int line = m_textBox.GetLineFromCharIndex(index);
            return m_document.PositionToOffset(new Position(line, index - m_textBox.GetFirstCharIndexFromLine(line)));
        }

        internal int SelectionStartOffset
        {
            get { return BoxIndexToOffset(m_textBox.SelectionStart); }
        }

        internal int SelectionEndOffset
        {
            get { return BoxIndexToOffset(m_textBox.SelectionStart + m_textBox.SelectionLength); }
        }

        internal void Select(int offset, int length)
        {
            int start = OffsetToBoxIndex(offset);
            m_textBox.Select(start, OffsetToBoxIndex(offset + length) - start);
            m_textBox.ScrollToCaret();
        }

        #endregion

        #region Showing the document

        void ShowText()
        {
            if (m_textBox.Text != m_document.Text)
            {
                m_updating = true;
                m_textBox.Text = m_document.Text;
                m_updating = false;
            }
            m_textBox.ReadOnly = m_document.ReadOnly;
            ShowIndicators();
            m_lineNumberMargin.Invalidate();
        }

        /// <summary>
        /// Paints the spans of the highlighting indicators, layer over layer.
        /// </summary>
        void ShowIndicators()
        {
            if (m_paintingSuspended > 0 || !m_textBox.IsHandleCreated)
            {
                return;
            }
            var renderer = Renderer as VisualStudio2005SyntaxEditorRenderer;
            var fill = renderer == null ? null : renderer.TextAreaBackgroundFill as SolidColorBackgroundFill;
            if (fill != null && m_textBox.BackColor != fill.Color)
            {
                m_textBox.BackColor = fill.Color;
            }
            bool lineColors = false;
            foreach (DocumentLine line in m_document.Lines)
            {
                lineColors |= !line.BackColor.IsEmpty;
            }
            m_lineColorMargin.Visible = lineColors;
            m_lineColorMargin.Invalidate();
            m_updating = true;
            int start = m_textBox.SelectionStart;
            int length = m_textBox.SelectionLength;
            m_textBox.SelectAll();
            m_textBox.SelectionColor = m_textBox.ForeColor;
            m_textBox.SelectionBackColor = m_textBox.BackColor;
            m_textBox.SelectionFont = m_textBox.Font;
            foreach (var layer in m_document.SpanIndicatorLayers)
            {
                foreach (var indicator in layer)
                {
                    var highlighting = indicator as HighlightingStyleSpanIndicator;
                    if (indicator is CompilerErrorSpanIndicator)
                    {
                        int errorStart = OffsetToBoxIndex(indicator.TextRange.StartOffset);
                        m_textBox.Select(errorStart, OffsetToBoxIndex(indicator.TextRange.EndOffset) - errorStart);
                        m_textBox.SelectionColor = Color.Red;
                        m_textBox.SelectionFont = new Font(m_textBox.Font, FontStyle.Underline);
                    }
                    if (highlighting == null)
                    {
                        continue;
                    }
                    var style = highlighting.HighlightingStyle;
                    int boxStart = OffsetToBoxIndex(indicator.TextRange.StartOffset);
                    m_textBox.Select(boxStart, OffsetToBoxIndex(indicator.TextRange.EndOffset) - boxStart);
                    m_textBox.SelectionBackColor = style.BackColor;
                    m_textBox.SelectionColor = style.BackColor.IsEmpty ? style.ForeColor : style.BackColor;
                    m_textBox.SelectionFont = new Font(m_textBox.Font, FontStyle.Bold);
                }
            }
            m_textBox.Select(start, length);
            m_updating = false;
        }

        /// <summary>
        /// Paints a band in the back colour of each coloured line, level with the line.
        /// </summary>
        void lineColorMargin_Paint(object sender, PaintEventArgs e)
        {
            int first = FirstVisibleLine;
            for (int line = first; line < m_document.Lines.Count; line++)
            {
                int y = m_textBox.GetPositionFromCharIndex(m_textBox.GetFirstCharIndexFromLine(line)).Y;
                if (y > m_textBox.Height)
                {
                    break;
                }
                var color = m_document.Lines[line].BackColor;
                if (!color.IsEmpty)
                {
                    using (var brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, 0, y, m_lineColorMargin.Width, m_textBox.Font.Height);
                    }
                }
            }
        }

        void lineNumberMargin_Paint(object sender, PaintEventArgs e)
        {
            int first = m_textBox.GetLineFromCharIndex(m_textBox.GetCharIndexFromPosition(new Point(1, 1)));
            for (int line = first; line < m_document.Lines.Count; line++)
            {
                int y = m_textBox.GetPositionFromCharIndex(m_textBox.GetFirstCharIndexFromLine(line)).Y;
                if (y > m_textBox.Height)
                {
                    break;
                }
                TextRenderer.DrawText(e.Graphics, (line + 1).ToString(), Font, new Rectangle(0, y, m_lineNumberMargin.Width - 4, Font.Height), Color.Teal, TextFormatFlags.Right);
            }
        }

        #endregion

        #region Event handlers

        void document_TextChanged(object sender, DocumentModificationEventArgs e)
        {
            if (!m_updating)
            {
                ShowText();
            }
            OnDocumentTextChanged(e);
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Called when the text of the document changes.
        /// </summary>
        protected virtual void OnDocumentTextChanged(DocumentModificationEventArgs e)
        {
        }

        void textBox_VScroll(object sender, EventArgs e)
        {
            m_lineNumberMargin.Invalidate();
            m_lineColorMargin.Invalidate();
            var handler = ViewVerticalScroll;
            if (!m_scrolling && handler != null)
            {
                handler(this, new EditorViewEventArgs(m_view));
            }
        }

        void document_ViewChanged(object sender, EventArgs e)
        {
            m_textBox.ReadOnly = m_document.ReadOnly;
            ShowIndicators();
        }

        void textBox_TextChanged(object sender, EventArgs e)
        {
            if (m_updating)
            {
                return;
            }
            m_updating = true;
            m_document.SetText(m_textBox.Text, false);
            m_updating = false;
            m_lineNumberMargin.Invalidate();

            var language = m_document.Language as Addons.Dynamic.DynamicSyntaxLanguage;
            var handler = TriggerActivated;
            char typed = m_typedChar;
            m_typedChar = '\0';
            if (typed == '\0' || language == null || handler == null)
            {
                return;
            }
            var before = m_document.Text.Substring(0, m_caret.Offset);
            foreach (var trigger in language.Triggers)
            {
                if (trigger.Character.Length > 0 && trigger.Character[trigger.Character.Length - 1] == typed && before.EndsWith(trigger.Character, StringComparison.Ordinal))
                {
                    handler(this, new TriggerEventArgs(trigger));
                    break;
                }
            }
        }

        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            var handler = KeyTyping;
            if (handler != null)
            {
                var args = new KeyTypingEventArgs(e.KeyData);
                handler(this, args);
                if (args.Cancel)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }
            }
            OnKeyDown(e);
        }

        void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            m_typedChar = e.KeyChar;
            OnKeyPress(e);
        }

        void textBox_SelectionChanged(object sender, EventArgs e)
        {
            var handler = SelectionChanged;
            if (m_updating || handler == null)
            {
                return;
            }
            var position = m_document.OffsetToPosition(SelectionEndOffset);
            int line = m_document.Lines[position.Line].StartOffset;
            int column = 0;
            for (int i = 0; i < position.Character; i++)
            {
                column = m_document.Text[line + i] == '\t' ? (column / TabSize + 1) * TabSize : column + 1;
            }
            handler(this, new SelectionEventArgs(new Position(position.Line + 1, position.Character + 1), column + 1));
        }

        #endregion
    }
}
