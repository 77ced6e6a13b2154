// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): the document, its lines and positions.
using System;
using System.Collections;
using System.Collections.Generic;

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
    /// A line of a document: its offsets exclude the line terminator.
    /// </summary>
    public class DocumentLine
    {
        internal DocumentLine(int startOffset, int endOffset)
        {
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }
    }

    public class DocumentLineCollection : IEnumerable
    {
        readonly List<DocumentLine> m_lines = new List<DocumentLine>();

        internal DocumentLineCollection(string text)
        {
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\r' || text[i] == '\n')
                {
                    m_lines.Add(new DocumentLine(start, i));
                    if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    start = i + 1;
                }
            }
            m_lines.Add(new DocumentLine(start, text.Length));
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
        public OutliningMode Mode { get; set; }
    }

    public class SyntaxLanguage
    {
        public SyntaxLanguage(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>
    /// The text of an editor, with its language, its span indicators and its read-only state.
    /// </summary>
    public class Document
    {
        readonly SpanIndicatorLayerCollection m_spanIndicatorLayers;
        readonly DocumentOutlining m_outlining = new DocumentOutlining();
        string m_text = string.Empty;
        bool m_readOnly;
        DocumentLineCollection m_lines;

        public Document()
        {
            m_spanIndicatorLayers = new SpanIndicatorLayerCollection(this);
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

        public SyntaxLanguage Language { get; set; }

        public DocumentLineCollection Lines
        {
            get { return m_lines ?? (m_lines = new DocumentLineCollection(m_text)); }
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
            var handler = TextChanged;
            if (handler != null)
            {
                handler(this, new DocumentModificationEventArgs(programmatic));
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
