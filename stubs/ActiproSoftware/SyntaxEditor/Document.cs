// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): the document, its lines and positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace ActiproSoftware.SyntaxEditor
{
    public struct Position
    {
        public Position(int line, int character) : this()
        {
            Line = line;
            Character = character;
        }

        /// <summary>Zero-based line index.</summary>
        public int Line { get; private set; }

        /// <summary>Zero-based character index in the line.</summary>
        public int Character { get; private set; }
    }

    public struct TextRange
    {
        public TextRange(int startOffset, int endOffset) : this()
        {
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }

        public int AbsoluteLength
        {
            get { return Math.Abs(EndOffset - StartOffset); }
        }
    }

    /// <summary>
    /// A line of a document: its offsets exclude the line terminator; its back colour is shown by the editor.
    /// </summary>
    public class DocumentLine
    {
        readonly Document m_document;
        Color m_backColor;

        internal DocumentLine(Document document, int startOffset, int endOffset)
        {
            m_document = document;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }

        public Color BackColor
        {
            get { return m_backColor; }
            set
            {
                m_backColor = value;
                m_document.OnViewChanged();
            }
        }
    }

    public class DocumentLineCollection : IEnumerable
    {
        readonly List<DocumentLine> m_lines = new List<DocumentLine>();

        internal DocumentLineCollection(Document document)
        {
            string text = document.Text;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\r' || text[i] == '\n')
                {
                    m_lines.Add(new DocumentLine(document, start, i));
                    if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    start = i + 1;
                }
            }
            m_lines.Add(new DocumentLine(document, start, text.Length));
        }

        public DocumentLine this[int index]
        {
            get { return m_lines[index]; }
        }

        public int Count
        {
            get { return m_lines.Count; }
        }

        /// <summary>
        /// The index of the line that holds the offset.
        /// </summary>
        public int IndexOf(int offset)
        {
            int low = 0;
            int high = m_lines.Count - 1;
            while (low < high)
            {
                int middle = (low + high + 1) / 2;
                if (m_lines[middle].StartOffset <= offset)
                {
                    low = middle;
                }
                else
                {
                    high = middle - 1;
                }
            }
            return low;
        }

        public IEnumerator GetEnumerator()
        {
            return m_lines.GetEnumerator();
        }
    }

    public enum DocumentModificationType
    {
        Replace,
        InsertUsingAutoMerge
    }

    public class DocumentModificationEventArgs : EventArgs
    {
        public DocumentModificationEventArgs(bool isProgrammaticTextReplacement)
        {
            IsProgrammaticTextReplacement = isProgrammaticTextReplacement;
        }

        public bool IsProgrammaticTextReplacement { get; private set; }
    }

    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

    public enum OutliningMode
    {
        None,
        Manual,
        Automatic
    }

    public class DocumentOutlining
    {
        readonly Document m_document;
        OutliningMode m_mode;

        internal DocumentOutlining(Document document)
        {
            m_document = document;
            RootNode = new OutliningNode(document, string.Empty, 0);
        }

        public OutliningMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                m_document.PerformAutomaticOutlining();
            }
        }

        public OutliningNode RootNode { get; private set; }
    }

    public class SyntaxLanguage
    {
        static readonly SyntaxLanguage s_plainText = new SyntaxLanguage("Plain Text");

        public SyntaxLanguage(string key)
        {
            Key = key;
        }

        /// <summary>
        /// The language of plain text: white space, words and single characters.
        /// </summary>
        public static SyntaxLanguage PlainText
        {
            get { return s_plainText; }
        }

        public string Key { get; internal set; }

        /// <summary>
        /// Splits a text into tokens: runs of white space, words and single characters.
        /// </summary>
        internal virtual IList<IToken> Tokenize(string text)
        {
            var tokens = new List<IToken>();
            foreach (Match match in Regex.Matches(text, @"\s+|\w+|."))
            {
                bool whitespace = char.IsWhiteSpace(match.Value[0]);
                tokens.Add(new Token(whitespace ? "WhitespaceToken" : "DefaultToken", match.Index, match.Index + match.Length, whitespace, false));
            }
            return tokens;
        }
    }

    /// <summary>
    /// The text of an editor, with its language, its span indicators and its read-only state.
    /// </summary>
    public class Document
    {
        readonly SpanIndicatorLayerCollection m_spanIndicatorLayers;
        readonly DocumentOutlining m_outlining;
        string m_text = string.Empty;
        bool m_readOnly;
        DocumentLineCollection m_lines;
        SyntaxLanguage m_language;
        IList<IToken> m_tokens;

        public Document()
        {
            m_spanIndicatorLayers = new SpanIndicatorLayerCollection(this);
            m_outlining = new DocumentOutlining(this);
        }

        public string Text
        {
            get { return m_text; }
            set { SetText(value, true); }
        }

        public int Length
        {
            get { return m_text.Length; }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                m_readOnly = value;
                OnViewChanged();
            }
        }

        public SyntaxLanguage Language
        {
            get { return m_language; }
            set
            {
                m_language = value;
                m_tokens = null;
                PerformAutomaticOutlining();
            }
        }

        public DocumentLineCollection Lines
        {
            get { return m_lines ?? (m_lines = new DocumentLineCollection(this)); }
        }

        public SpanIndicatorLayerCollection SpanIndicatorLayers
        {
            get { return m_spanIndicatorLayers; }
        }

        public DocumentOutlining Outlining
        {
            get { return m_outlining; }
        }

        public Position OffsetToPosition(int offset)
        {
            int line = Lines.IndexOf(offset);
            return new Position(line, offset - Lines[line].StartOffset);
        }

        public int PositionToOffset(Position position)
        {
            var line = Lines[Math.Min(position.Line, Lines.Count - 1)];
            return Math.Min(line.StartOffset + position.Character, line.EndOffset);
        }

        public string GetSubstring(int offset, int length)
        {
            return m_text.Substring(offset, length);
        }

        /// <summary>
        /// The range of the word (letters, digits and underscores) at the offset; an empty range where there is none.
        /// </summary>
        public TextRange GetWordTextRange(int offset)
        {
            int start = Math.Max(0, Math.Min(offset, m_text.Length));
            int end = start;
            while (start > 0 && IsWordChar(m_text[start - 1]))
            {
                start--;
            }
            while (end < m_text.Length && IsWordChar(m_text[end]))
            {
                end++;
            }
            return new TextRange(start, end);
        }

        static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        public void InsertText(DocumentModificationType type, int offset, string text)
        {
            ReplaceText(offset, 0, text);
        }

        /// <summary>
        /// Reads the tokens of the document's language, from the token at the offset.
        /// </summary>
        public TokenStream GetTokenStream(int offset)
        {
            var tokens = Tokens.List;
            int index = 0;
            while (index < tokens.Count && tokens[index].EndOffset <= offset)
            {
                index++;
            }
            return new TokenStream(tokens, m_text.Length, index);
        }

        public TokenCollection Tokens
        {
            get { return new TokenCollection(this, m_tokens ?? (m_tokens = (m_language ?? new SyntaxLanguage(string.Empty)).Tokenize(m_text))); }
        }

        public string GetTokenText(IToken token)
        {
            return m_text.Substring(token.StartOffset, token.EndOffset - token.StartOffset);
        }

        internal void PerformAutomaticOutlining()
        {
            PerformAutomaticOutlining(new DocumentModificationEventArgs(true));
        }

        /// <summary>
        /// Builds the outlining nodes again; an outlining language is told when it is done.
        /// </summary>
        internal void PerformAutomaticOutlining(DocumentModificationEventArgs e)
        {
            var language = m_language as Addons.Dynamic.DynamicOutliningSyntaxLanguage;
            m_outlining.RootNode.Clear();
            m_outlining.RootNode.EndOffset = m_text.Length;
            if (m_outlining.Mode == OutliningMode.Automatic && language != null)
            {
                language.PerformAutomaticOutlining(this, new TextRange(0, m_text.Length));
                language.AutomaticOutliningComplete(this, e);
            }
        }

        /// <summary>
        /// Replaces a range of the text.
        /// </summary>
        public void ReplaceText(int offset, int length, string text)
        {
            SetText(m_text.Substring(0, offset) + text + m_text.Substring(offset + length), true);
        }

        public event DocumentModificationEventHandler TextChanged;

        /// <summary>
        /// Raised when the span indicators or the read-only state change, so that the editor shows them again.
        /// </summary>
        internal event EventHandler ViewChanged;

        internal void SetText(string text, bool programmatic)
        {
            text = text ?? string.Empty;
            if (text == m_text)
            {
                return;
            }
            m_text = text;
            m_lines = null;
            m_tokens = null;
            var args = new DocumentModificationEventArgs(programmatic);
            PerformAutomaticOutlining(args);
            var handler = TextChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        internal void OnViewChanged()
        {
            var handler = ViewChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
