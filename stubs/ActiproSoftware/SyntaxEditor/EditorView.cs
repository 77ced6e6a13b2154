// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): a view of an editor, its selection
// and its find and replace. Lines are not wrapped, so a display line is a document line.
namespace ActiproSoftware.SyntaxEditor
{
    public class DisplayLine
    {
        internal DisplayLine(DocumentLine line)
        {
            StartOffset = line.StartOffset;
            EndOffset = line.EndOffset;
        }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }
    }

    public class DisplayLineCollection
    {
        readonly SyntaxEditor m_editor;

        internal DisplayLineCollection(SyntaxEditor editor)
        {
            m_editor = editor;
        }

        public int Count
        {
            get { return m_editor.Document.Lines.Count; }
        }

        public DisplayLine this[int index]
        {
            get { return new DisplayLine(m_editor.Document.Lines[index]); }
        }

        public int IndexOf(int offset)
        {
            return m_editor.Document.Lines.IndexOf(offset);
        }
    }

    public class Selection
    {
        readonly SyntaxEditor m_editor;

        internal Selection(SyntaxEditor editor)
        {
            m_editor = editor;
        }

        public int StartOffset
        {
            get { return m_editor.SelectionStartOffset; }
        }

        public int EndOffset
        {
            get { return m_editor.SelectionEndOffset; }
        }

        public void SelectRange(int offset, int length)
        {
            m_editor.Select(offset, length);
        }
    }

    public class EditorView
    {
        readonly SyntaxEditor m_editor;
        readonly Selection m_selection;
        readonly FindReplace m_findReplace;

        internal EditorView(SyntaxEditor editor)
        {
            m_editor = editor;
            m_selection = new Selection(editor);
            m_findReplace = new FindReplace(this);
        }

        public SyntaxEditor SyntaxEditor
        {
            get { return m_editor; }
        }

        public Document Document
        {
            get { return m_editor.Document; }
        }

        public Selection Selection
        {
            get { return m_selection; }
        }

        public FindReplace FindReplace
        {
            get { return m_findReplace; }
        }

        public DisplayLineCollection DisplayLines
        {
            get { return new DisplayLineCollection(m_editor); }
        }

        public DocumentLine CurrentDocumentLine
        {
            get { return m_editor.Document.Lines[m_editor.Document.OffsetToPosition(m_editor.Caret.Offset).Line]; }
        }

        /// <summary>
        /// The zero-based index of the line at the top of the view; setting it scrolls the view.
        /// </summary>
        public int FirstVisibleDisplayLineIndex
        {
            get { return m_editor.FirstVisibleLine; }
            set { m_editor.FirstVisibleLine = value; }
        }

        /// <summary>
        /// Moves the caret to the start of the zero-based line and scrolls to it.
        /// </summary>
        public void GoToLine(int line)
        {
            var lines = m_editor.Document.Lines;
            m_selection.SelectRange(lines[System.Math.Max(0, System.Math.Min(line, lines.Count - 1))].StartOffset, 0);
        }
    }
}
