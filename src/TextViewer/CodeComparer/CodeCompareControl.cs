using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;
using Quest.Schema.Common.UI.Common;
using Quest.Schema.Common.UI.ModelViewers.Pair.Single;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// Two scripts side by side: the left one is the source, the right one the target. Compare finds the
    /// lines the two have in common (StrCompareByWagner over the lines) and marks the others: lines that
    /// stand against other lines as modifications on both sides, lines with nothing against them as
    /// plain highlights on their own side. The two halves scroll together.
    /// </summary>
    public class CodeCompareControl : XtraUserControl, ICompareControl
    {
        #region Definition of Enums

        /// <summary>
        /// Settings of the compare
        /// </summary>
        [Flags]
        public enum Settings : uint
        {
            None = 0x0000,
            /// <summary>
            /// Differences are marked as whole lines (line back colours) instead of text spans
            /// </summary>
            HighlightByLines = 0x0001
        }

        /// <summary>
        /// Parameters of the compare
        /// </summary>
        [Flags]
        public enum Parameters : uint
        {
            None = 0x0000,
            /// <summary>
            /// The halves scroll to the same line number instead of to the lines that correspond
            /// </summary>
            LineNumberScrolling = 0x0001
        }

        #endregion

        #region Fields

        private readonly SplitContainerControl m_container;
        private readonly SyntaxEditorAdv m_leftEditor;
        private readonly SyntaxEditorAdv m_rightEditor;
        private readonly HeaderHolder m_leftHeader;
        private readonly HeaderHolder m_rightHeader;
        private Settings m_settings = Settings.None;
        private Parameters m_parameters = Parameters.None;
        private int[] m_matchedLeft = new int[0];
        private int[] m_matchedRight = new int[0];
        private bool m_scrolling;

        #endregion

        #region Constructors

        public CodeCompareControl()
        {
            m_container = new SplitContainerControl();
            m_leftEditor = new SyntaxEditorAdv();
            m_rightEditor = new SyntaxEditorAdv();
            this.SuspendLayout();

            m_leftEditor.Dock = DockStyle.Fill;
            m_leftEditor.Name = "m_leftEditor";
            m_leftEditor.ViewVerticalScroll += new EditorViewEventHandler(editor_ViewVerticalScroll);
            m_rightEditor.Dock = DockStyle.Fill;
            m_rightEditor.Name = "m_rightEditor";
            m_rightEditor.ViewVerticalScroll += new EditorViewEventHandler(editor_ViewVerticalScroll);

            m_container.Dock = DockStyle.Fill;
            m_container.Horizontal = true;
            m_container.Name = "m_container";
            m_container.Size = new Size(400, 300);
            m_container.SplitterPosition = 198;
            m_container.Panel1.Controls.Add(m_leftEditor);
            m_container.Panel2.Controls.Add(m_rightEditor);
            m_leftHeader = new HeaderHolder(SinglePairModelViewerContext.CreateHeaderControl(true));
            m_rightHeader = new HeaderHolder(SinglePairModelViewerContext.CreateHeaderControl(false));
            m_leftHeader.Header.Dock = DockStyle.Top;
            m_rightHeader.Header.Dock = DockStyle.Top;
            m_container.Panel1.Controls.Add(m_leftHeader.Header);
            m_container.Panel2.Controls.Add(m_rightHeader.Header);

            this.Controls.Add(m_container);
            this.Name = "CodeCompareControl";
            this.Size = new Size(400, 300);
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The header above the source script, coloured as the source
        /// </summary>
        public IControlWithHeader LeftControl
        {
            get { return m_leftHeader; }
        }

        /// <summary>
        /// The header above the target script, coloured as the target
        /// </summary>
        public IControlWithHeader RightControl
        {
            get { return m_rightHeader; }
        }

        /// <summary>
        /// The editor of the source script
        /// </summary>
        public SyntaxEditorAdv LeftEditor
        {
            get { return m_leftEditor; }
        }

        /// <summary>
        /// The editor of the target script
        /// </summary>
        public SyntaxEditorAdv RightEditor
        {
            get { return m_rightEditor; }
        }

        /// <summary>
        /// Gets/sets the back colour of the modified lines in both editors
        /// </summary>
        public Color HighlightModificationBackColor
        {
            get { return m_leftEditor.HighlightModificationBackColor; }
            set
            {
                m_leftEditor.HighlightModificationBackColor = value;
                m_rightEditor.HighlightModificationBackColor = value;
            }
        }

        /// <summary>
        /// Gets/sets the fore colour of the modified text in both editors
        /// </summary>
        public Color HighlightModificationForeColor
        {
            get { return m_leftEditor.HighlightModificationForeColor; }
            set
            {
                m_leftEditor.HighlightModificationForeColor = value;
                m_rightEditor.HighlightModificationForeColor = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the settings of both editors
        /// </summary>
        public void SetSettingsSE(SyntaxEditorAdv.Settings settings)
        {
            m_leftEditor.SetSettings(settings);
            m_rightEditor.SetSettings(settings);
        }

        /// <summary>
        /// Adds compare settings; the settings set before remain
        /// </summary>
        public void AddSettings(Settings settings)
        {
            m_settings |= settings;
        }

        /// <summary>
        /// Adds compare parameters; the parameters set before remain. With bAssign the halves are
        /// brought in line at once.
        /// </summary>
        public void AddParameter(Parameters parameter, bool bAssign)
        {
            m_parameters |= parameter;
            if (bAssign)
                editor_ViewVerticalScroll(m_leftEditor, null);
        }

        /// <summary>
        /// Sets the syntax language of both editors
        /// </summary>
        public void SetSyntaxLanguage(SyntaxLanguage language)
        {
            m_leftEditor.SetSyntaxLanguage(language);
            m_rightEditor.SetSyntaxLanguage(language);
        }

        /// <summary>
        /// Shows the source script on the left and the target one on the right, without marks
        /// </summary>
        public void SetTexts(string sourceText, string targetText)
        {
            ClearAllHighlights();
            m_leftEditor.Text = sourceText;
            m_rightEditor.Text = targetText;
            m_leftEditor.SelectedView.FirstVisibleDisplayLineIndex = 0;
            m_rightEditor.SelectedView.FirstVisibleDisplayLineIndex = 0;
        }

        /// <summary>
        /// Empties both editors
        /// </summary>
        public void ClearEditors()
        {
            SetTexts(string.Empty, string.Empty);
        }

        /// <summary>
        /// Removes the marks of the last compare from both editors
        /// </summary>
        public void ClearAllHighlights()
        {
            m_matchedLeft = new int[0];
            m_matchedRight = new int[0];
            m_leftEditor.ClearAllHighlights();
            m_leftEditor.ClearAllHighlightLines();
            m_rightEditor.ClearAllHighlights();
            m_rightEditor.ClearAllHighlightLines();
        }

        /// <summary>
        /// Compares the two scripts line by line and marks the lines that differ on their sides
        /// </summary>
        public void Compare()
        {
            ClearAllHighlights();

            DocumentLineCollection leftLines = m_leftEditor.Document.Lines;
            DocumentLineCollection rightLines = m_rightEditor.Document.Lines;
            Dictionary<string, int> lineIds = new Dictionary<string, int>();
            byte[] abyteLeft = GetLineItems(m_leftEditor.Document, lineIds);
            byte[] abyteRight = GetLineItems(m_rightEditor.Document, lineIds);

            int[] anMatchedLeft;
            int[] anMatchedRight;
            StrCompareByWagner.Compare(ref abyteLeft, ref abyteRight, TypeHelper.TypeSizeof.Int32Size, out anMatchedLeft, out anMatchedRight);
            if (anMatchedLeft != null)
            {
                m_matchedLeft = anMatchedLeft;
                m_matchedRight = anMatchedRight;
            }

            // The lines between two common lines differ: against each other where both sides have some
            int nLeft = 0;
            int nRight = 0;
            for (int i = 0; i <= m_matchedLeft.Length; i++)
            {
                int nLeftNext = i < m_matchedLeft.Length ? m_matchedLeft[i] : leftLines.Count;
                int nRightNext = i < m_matchedRight.Length ? m_matchedRight[i] : rightLines.Count;
                SyntaxEditorAdv.HighlightStyle style = nLeft < nLeftNext && nRight < nRightNext ?
                    SyntaxEditorAdv.HighlightStyle.Modification : SyntaxEditorAdv.HighlightStyle.Default;
                HighlightLines(m_leftEditor, nLeft, nLeftNext, style);
                HighlightLines(m_rightEditor, nRight, nRightNext, style);
                nLeft = nLeftNext + 1;
                nRight = nRightNext + 1;
            }
        }

        /// <summary>
        /// Each line as a 4-byte item: the number of its text, the same for the same text on both sides
        /// </summary>
        private static byte[] GetLineItems(Document doc, Dictionary<string, int> lineIds)
        {
            DocumentLineCollection lines = doc.Lines;
            byte[] abyte = new byte[lines.Count * TypeHelper.TypeSizeof.Int32Size];
            for (int i = 0; i < lines.Count; i++)
            {
                string sLine = doc.GetSubstring(lines[i].StartOffset, lines[i].EndOffset - lines[i].StartOffset);
                int nId;
                if (!lineIds.TryGetValue(sLine, out nId))
                {
                    nId = lineIds.Count;
                    lineIds.Add(sLine, nId);
                }
                ConvertHelper.Int32ToByteArray(nId, ref abyte, i * TypeHelper.TypeSizeof.Int32Size);
            }
            return abyte;
        }

        private void HighlightLines(SyntaxEditorAdv editor, int nLineStart, int nLineStop, SyntaxEditorAdv.HighlightStyle style)
        {
            if (nLineStart >= nLineStop)
                return;
            DocumentLineCollection lines = editor.Document.Lines;
            int nOffsetStart = lines[nLineStart].StartOffset;
            int nOffsetStop = lines[nLineStop - 1].EndOffset;
            if ((m_settings & Settings.HighlightByLines) != 0)
                editor.HighlightLines(nOffsetStart, nOffsetStop, true, style);
            else
                editor.HighlightPositions(nOffsetStart, nOffsetStop, style);
        }

        /// <summary>
        /// The line of the other side that stands against the line: the same number with
        /// LineNumberScrolling, else the line as far after the last common line before it
        /// </summary>
        private int GetCorrespondingLine(int nLine, bool bFromLeft)
        {
            if ((m_parameters & Parameters.LineNumberScrolling) != 0)
                return nLine;
            int[] anFrom = bFromLeft ? m_matchedLeft : m_matchedRight;
            int[] anTo = bFromLeft ? m_matchedRight : m_matchedLeft;
            int i = Array.BinarySearch(anFrom, nLine);
            if (i < 0)
                i = ~i - 1;
            return i < 0 ? nLine : anTo[i] + nLine - anFrom[i];
        }

        private void editor_ViewVerticalScroll(object sender, EditorViewEventArgs e)
        {
            if (m_scrolling)
                return;
            m_scrolling = true;
            try
            {
                SyntaxEditorAdv source = (SyntaxEditorAdv)sender;
                SyntaxEditorAdv target = source == m_leftEditor ? m_rightEditor : m_leftEditor;
                target.SelectedView.FirstVisibleDisplayLineIndex =
                    GetCorrespondingLine(source.SelectedView.FirstVisibleDisplayLineIndex, source == m_leftEditor);
            }
            finally
            {
                m_scrolling = false;
            }
        }

        #endregion

        private sealed class HeaderHolder : IControlWithHeader
        {
            public HeaderHolder(Control header)
            {
                Header = header;
            }

            public Control Header { get; private set; }
        }
    }
}
