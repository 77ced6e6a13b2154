// Stand-in for ActiproSoftware.SyntaxEditor (Actipro SyntaxEditor): a view of an editor, its selection
// and its find and replace.
namespace ActiproSoftware.SyntaxEditor
{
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
