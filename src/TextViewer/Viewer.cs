/*
 * Wraps a SyntaxEditor in a WinForms control that shows script text, with a toolbar (open, save,
 * print, find, copy, execute), a context menu, a caret-position status bar and highlighting on two
 * span-indicator layers. Text passed to the Text setter is normalized and, when needed, marshalled
 * onto the editor's thread before it reaches the editor. Every highlight call first clears both
 * layers, adds one indicator per location and can scroll the view to it. Whenever a button's
 * visibility changes, separator visibility is recomputed. Static helpers run the save and open
 * dialogs and the clipboard, and write the last used folder and file back into a shared
 * FileDialogContext.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.UI.TextViewer.Languages;
using Quest.Shared.Misc;
using Quest.Shared.Options;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.UI.TextViewer
{
    /// <summary>
    /// Control that shows SQL text
    /// </summary>
    public partial class Viewer :SchemaBaseControl
    {
        /// <summary>
        /// Key of the layer for the inner (child) location. It is registered with priority 1 in
        /// CustomInitializeComponent and cleared together with MainLayer.
        /// </summary>
        private const string ChildLayer = "childActionLayer";

        /// <summary>
        /// Key of the layer for the main or whole-line highlight, registered with priority 0.
        /// Layers are looked up by key, so both constants must match the ones registered in
        /// CustomInitializeComponent.
        /// </summary>
        private const string MainLayer = "mainActionLayer";

        /// <summary>
        /// Parameter for viewver text invoker
        /// </summary>
        /// <param name="text"> text</param>
        private delegate void ViewerTextInvoker(string text);

        /// <summary>
        /// Per-instance colors for Warning, Error, Main and Child highlights. When the shared
        /// options are loaded they are cloned, so later changes to the shared instance do not reach
        /// this control.
        /// </summary>
        private readonly ScriptHighlightOptions m_highlightOptions;

        /// <summary>
        /// Backing delegate of PrintPressed; the event accessors show or hide the Print button
        /// depending on whether it is null.
        /// </summary>
        private EventHandler<PrintEventArgs> m_printPressedEvent;
        private EventHandler m_executePressedEvent;
        /// <summary>
        /// Passed by reference to SaveText and LoadText, which may overwrite its FolderName and
        /// FileName after a successful dialog.
        /// </summary>
        private FileDialogContext m_fileDialogContext;
        /// <summary>
        /// Until the Language setter runs, CustomInitializeComponent uses the enum's default value
        /// to choose the document language.
        /// </summary>
        private LanguageCollection.Languages m_language;

        /// <summary>
        /// Viewer constructor
        /// </summary>
        public Viewer()
        {
            // set highlighting options
            if (OptionsWorker<ScriptHighlightOptions>.Instance.Status != OptionsWorkerStatus.NotLoaded)
                m_highlightOptions = (ScriptHighlightOptions)OptionsWorker<ScriptHighlightOptions>.OptionsInst.Clone();
            else
            {
                // Used when the options were never loaded, so the highlight methods always have
                // colors to read.
                m_highlightOptions = new ScriptHighlightOptions();
            }
            InitializeComponent();
            // Must run after InitializeComponent, because it configures the Document created there
            // and registers the layers that every highlight and clear call indexes by key.
            CustomInitializeComponent();

            // Document edits are re-raised as the control's TextChanged; the editor's own
            // TextChanged separately raises Changed.
            syntaxEditor.Document.TextChanged += Document_TextChanged;

            m_fileDialogContext = FileDialogContexts.SqlFilesOnly;

            validateToolDelimiters();
        }

        #region Properties

        /// <summary>
        /// Besides visibility, this also gates the Ctrl+F/G/S shortcuts in syntaxEditor_KeyDown.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowToolStrip
        {
            get { return toolStrip.Visible; }
            set { toolStrip.Visible = value; }
        }

        /// <summary>
        /// Gets or sets toolbar button open visibility
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowOpenFile
        {
            get { return toolStripButtonOpen.Visible; }
            set
            {
                toolStripButtonOpen.Visible = value;
                // Separators are recomputed after each visibility change so no separator is left
                // dangling next to hidden buttons.
                validateToolDelimiters();
            }
        }

        /// <summary>
        /// Gets or sets toolbar button save visibility
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowSaveFile
        {
            get { return toolStripButtonSave.Visible; }
            set
            {
                toolStripButtonSave.Visible = value;
                validateToolDelimiters();
            }
        }

        /// <summary>
        /// Gets or sets toolbar button execute visibility
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowExecute
        {
            get { return toolStripButtonRun.Visible; }
            set
            {
                toolStripButtonRun.Visible = value;

                validateToolDelimiters();
            }
        }

        /// <summary>
        /// Gets or set readonly properties
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ReadOnly
        {
            // The flag is stored on the document, not on the editor; the setter does nothing when
            // no document is attached.
            get { return syntaxEditor.Document.ReadOnly; }
            set
            {
                if (object.ReferenceEquals(syntaxEditor.Document, null))
                    return;
                syntaxEditor.Document.ReadOnly = value;
            }
        }

        /// <summary>
        /// Get or set WordWrap property for SyntaxEditor
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool WordWrap
        {
            // Any wrap mode other than Word reads as false.
            get { return syntaxEditor.WordWrap == WordWrapType.Word; }
            set
            {
                // true maps to Word wrapping and false to None; no other mode can be set through
                // this property.
                if (value) syntaxEditor.WordWrap = WordWrapType.Word;
                else syntaxEditor.WordWrap = WordWrapType.None;
            }
        }

        /// <summary>
        /// The status strip starts hidden, but syntaxEditor_SelectionChanged updates its labels
        /// whether or not it is shown.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowPositionPanel
        {
            get { return positionPanel.Visible; }
            set { positionPanel.Visible = value; }
        }

        /// <summary>
        /// Gets or sets text of SQL
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // May differ from the assigned value, because the setter normalizes line endings.
            get { return syntaxEditor.Text; }
            set
            {
                // преобразуем возможное значение null
                if (string.IsNullOrEmpty(value))
                {
                    // null and empty are both turned into string.Empty, so the editor never
                    // receives null.
                    SetViewerText(string.Empty);
                }
                else
                {
                    // Line endings are rewritten by the NormalizeEndLinesToCFFormat extension
                    // before the text is displayed.
                    SetViewerText(value.NormalizeEndLinesToCFFormat());
                }
                // Raised on every assignment, even one that leaves the text unchanged;
                // Document_TextChanged may raise it again for the document edit itself.
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets file dialog extenion
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FileDialogContext FileDialogContext
        {
            get { return m_fileDialogContext; }
            // The context object is held by reference, so updates made by SaveText and LoadText
            // persist across dialogs.
            set { m_fileDialogContext = value; }
        }

        /// <summary>
        /// Gets or sets language syntax highlightening
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual LanguageCollection.Languages Language
        {
            get { return m_language; }
            set
            {
                m_language = value;
                // The document language is swapped at once by looking up the enum value in
                // LanguageCollection.
                syntaxEditor.Document.Language = LanguageCollection.GetLanguage(m_language);
            }
        }

       /// <summary>
       /// Gets syntax editor
       /// </summary>
        [Browsable(false)]
        public ActiproSoftware.SyntaxEditor.SyntaxEditor Editor
        {
            // Lets callers use editor features that this control does not wrap.
            get { return syntaxEditor; }
        }

        #endregion Properties

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs again once the control is loaded, so separators reflect visibilities set
            // through properties after construction.
            validateToolDelimiters();
        }

        #endregion Overrides

        #region Set Text
        /// <summary>
        /// Always runs on the editor's thread; it is a no-op when no document is attached.
        /// </summary>
        private void InvokedSetViewerText(string text)
        {
            if (object.ReferenceEquals(syntaxEditor.Document, null))
                return;
            syntaxEditor.Text = text;
        }

        /// <summary>
        /// Raised from the editor's TextChanged event, apart from the control's own TextChanged.
        /// </summary>
        public event EventHandler Changed;

        private void SetViewerText(string text)
        {
            if (syntaxEditor.InvokeRequired)
            {
                // Invoke is synchronous, so the text is already set when the Text setter goes on
                // to raise TextChanged.
                syntaxEditor.Invoke(new ViewerTextInvoker(InvokedSetViewerText), new object[] { text });
                return;
            }
            InvokedSetViewerText(text);
        }

        #endregion Set Text

        #region HighLight

        /// <summary>
        /// Highlights every line touched by the location in the warning color, replacing any
        /// earlier highlight.
        /// </summary>
        public void HighLightWarning(ScriptLocation location)
        {
            HighLightLinesMessage(location, m_highlightOptions.Warning);            
        }


        /// <summary>
        /// startLine and endLine are one-based and inclusive.
        /// </summary>
        public void HighLightWarning(int startLine, int endLine)
        {
            HighLightLinesMessage(startLine, endLine, m_highlightOptions.Warning);
        }

        public void HighLightError(ScriptLocation location)
        {
            HighLightLinesMessage(location, m_highlightOptions.Error);
        }

        public void HighLightError(int startLine, int endLine)
        {
            HighLightLinesMessage(startLine, endLine, m_highlightOptions.Error);
        }

        public void HighLightLinesMessage(ScriptLocation location, HighlightColor color)
        {   
            int lineStart;
            int lineEnd;
            var startPosition = syntaxEditor.Document.OffsetToPosition(location.Offset);
            lineStart = startPosition.Line + 1;
            // Offset + Length is the position just after the range, so a range that ends exactly
            // at the start of a line also highlights that line.
            lineEnd = syntaxEditor.Document.OffsetToPosition(location.Offset + location.Length).Line + 1;
            HighLightLinesMessage(lineStart, lineEnd, color);
        }

        /// <summary>
        /// Shows one whole-line highlight at a time: both layers are cleared first, then lines
        /// startLine..endLine (one-based, inclusive) are marked in MainLayer and scrolled into
        /// view.
        /// </summary>
        public void HighLightLinesMessage(int startLine, int endLine, HighlightColor color)
        {
            // очищаем старую подсветку
            ClearAllHighlights();

            // Line numbers out of range make the Lines indexer throw. The empty catch leaves no
            // highlight and no scroll, and the earlier highlights are already cleared.
            try
            {
                // изменяем начальное и конечное положение линии
                int lineStart = startLine - 1;
                int lineEnd = endLine - 1;

                // определяем позиции начальной и конечной линий
                int beginIndex = syntaxEditor.Document.Lines[lineStart].StartOffset;
                int endIndex = syntaxEditor.Document.Lines[lineEnd].EndOffset;
                int length = endIndex - beginIndex;

                // если позиции корректны подсвечиваем
                if (length > 0)
                {
                    HighlightPositions(MainLayer, new ScriptLocation(beginIndex, length),
                    color, false);
                }

                MoveToLine(lineStart, lineEnd);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Highlights a location, optionally inside an enclosing parent location, after clearing
        /// both layers.
        /// </summary>
        public void HighLightText(ScriptLocation parentLocation, ScriptLocation location)
        {
            // очищаем старую подсветку
            ClearAllHighlights();

            // если используется хотя бы одна из коллекций собираем список и подсвечиваем
            try
            {
                // Painting is suspended so both indicators appear in a single repaint.
                syntaxEditor.SuspendPainting();

                var empty = ScriptLocation.Empty;
                // With a parent, the child is drawn on ChildLayer and scrolled to, while the
                // parent is drawn on MainLayer without scrolling, so the view settles on the
                // child.
                if (!empty.Equals(parentLocation))
                {
                    HighlightPositions(ChildLayer, location,
                    m_highlightOptions.Child, true);

                    HighlightPositions(MainLayer, parentLocation,
                    m_highlightOptions.Main, false);
                }
                else
                {
                    // With no parent, only the location itself is drawn, in the Main color on
                    // MainLayer, and scrolled to.
                    var locationEmpty = ScriptLocation.Empty;
                    if (!locationEmpty.Equals(location))
                    {
                        HighlightPositions(MainLayer, location,
                        m_highlightOptions.Main, true);
                    }
                }

                syntaxEditor.ResumePainting();
            }
            catch
            {

            }
        } 
        #endregion       

        #region Other Public Methods

        /// <summary>
        /// Clears all highlights
        /// </summary>
        public void ClearAllHighlights()
        {
            // Indexing the layers by key requires that both were registered in
            // CustomInitializeComponent.
            if (object.ReferenceEquals(syntaxEditor.Document, null))
                return;

            syntaxEditor.Document.SpanIndicatorLayers[MainLayer].Clear();
            syntaxEditor.Document.SpanIndicatorLayers[ChildLayer].Clear();
        }

        /// <summary>
        /// Enables toolstrip buttons
        /// </summary>
        /// <param name="enable"> flag</param>
        public void EnableToolStripButtons(bool enable)
        {
            // Only these four buttons are affected; Open and Run keep their enabled state.
            toolStripButtonPrint.Enabled = enable;
            toolStripButtonSave.Enabled = enable;
            toolStripButtonCopy.Enabled = enable;
            toolStripButtonFind.Enabled = enable;
        }

        /// <summary>
        /// Move to selected position
        /// </summary>
        /// <param name="location"> selected position</param>
        public void MoveToOffset(ScriptLocation location)
        {
            int lineStart;
            int lineEnd;
            var startPosition = syntaxEditor.Document.OffsetToPosition(location.Offset);
            // Keeps the zero-based line indexes that MoveToLine expects, unlike the highlight
            // overloads that take a ScriptLocation.
            lineStart = startPosition.Line;
            lineEnd = syntaxEditor.Document.OffsetToPosition(location.Offset + location.Length).Line;
            MoveToLine(lineStart, lineEnd);
        }

        /// <summary>
        /// Clears SQL viewer
        /// </summary>
        public void Clear()
        {
            ClearAllHighlights();
            // Going through the Text setter raises TextChanged, so listeners see the cleared
            // state.
            Text = string.Empty;
        }

        /// <summary>
        /// Add toolstrip items
        /// </summary>
        /// <param name="items"> toolstrip items</param>
        public void AddToopStripItems(params ToolStripItem[] items)
        {
            toolStrip.SuspendLayout();
            toolStrip.Items.AddRange(items);
            toolStrip.ResumeLayout(false);
            // Items are added as a batch with layout suspended; separator visibility is not
            // recomputed for the new items.
            toolStrip.PerformLayout();
        }

        #endregion Other Public Methods

        #region Custom InitializeComponent

        /// <summary>
        /// Sets up outlining, the language and the two highlight layers on the document created by
        /// InitializeComponent.
        /// </summary>
        private void CustomInitializeComponent()
        {
            syntaxEditor.Document.Outlining.Mode = OutliningMode.Manual;
            syntaxEditor.Document.Language = LanguageCollection.GetLanguage(m_language);

            // create indicator for highlight
            syntaxEditor.Document.SpanIndicatorLayers.Add(
                new SpanIndicatorLayer(MainLayer, 0));
            syntaxEditor.Document.SpanIndicatorLayers.Add(
                new SpanIndicatorLayer(ChildLayer, 1));
        } 

        #endregion        

        #region HighLight Child Positions in SQL text

        /// <summary>
        /// Adds one indicator for location to the named layer and, if needMove is set, scrolls to
        /// the lines it covers; it returns without doing anything when there is no document, the
        /// location is empty or the document is empty.
        /// </summary>
        private void HighlightPositions(string layerKey, ScriptLocation location ,
            HighlightColor color, bool needMove)
        {
            // не подсвечиваем в случае отсутсвия документа
            if (object.ReferenceEquals(syntaxEditor.Document, null))
                return;

            SpanIndicator highLightIndicator;
            int lineStart;
            int lineEnd;

            // не подсвечиваем в случае некорректности позиции
            ScriptLocation empty = ScriptLocation.Empty;
            if (empty.Equals(location))
                return;

            try
            {   
                if (syntaxEditor.Document.Length != 0)
                {
                    highLightIndicator = new HighLightIndicator(color.Background, color.Foreground);                   
                    // Ranges the layer rejects, for example one reaching past the document end,
                    // throw and are dropped by the catch below.
                    syntaxEditor.Document.SpanIndicatorLayers[layerKey].Add(highLightIndicator,
                        location.Offset, location.Length);
                    if (needMove)
                    {
                        var startPosition = syntaxEditor.Document.OffsetToPosition(
                            location.Offset);
                        lineStart = startPosition.Line;
                        lineEnd = syntaxEditor.Document.OffsetToPosition(
                            location.Offset + location.Length).Line;

                        MoveToLine(lineStart, lineEnd);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Does nothing when called off the editor's thread; lineStart and lineEnd are zero-based.
        /// </summary>
        private void MoveToLine(int lineStart, int lineEnd)
        {
            //move to highlighted region
            if (!syntaxEditor.InvokeRequired)
            {
                syntaxEditor.SelectedView.GoToLine(lineEnd);
                // Goes to the end line first and then to the start line, so the caret finishes on
                // the start line after the view has passed the end of the range.
                syntaxEditor.SelectedView.GoToLine(lineStart);
            }
        } 

        #endregion

        #region Iternals

        /// <summary>
        /// Shows a separator only when a visible button lies between it and the previous shown
        /// separator, then hides a trailing one. With the designer defaults (Open, Print and Run
        /// hidden), Save sets the flag and separator1 is shown; separator2 has no visible button
        /// before it and is hidden; Find and Copy show separator3; Run is hidden, so separator3 is
        /// hidden at the end, leaving Save | Find Copy.
        /// </summary>
        private void validateToolDelimiters()
        {
            ToolStripItem lastSeparator = null;
            bool isPrevVisible = false;

            for (int i = 0; i < toolStrip.Items.Count; i++)
            {
                ToolStripItem item = toolStrip.Items[i];
                if (item is ToolStripSeparator)
                {
                    if (isPrevVisible == true)
                    {
                        item.Visible = true;
                        lastSeparator = item;
                        isPrevVisible = false;
                    }
                    else
                        item.Visible = false;
                }
                else
                {
                    if (item.Visible == true)
                        isPrevVisible = true;
                }
            }

            // The last shown separator is hidden when no visible button follows it.
            if (!object.ReferenceEquals(lastSeparator, null))
            {
                if (isPrevVisible == false)
                    lastSeparator.Visible = false;
            }
        }

        #endregion

        #region Event handlers

        #region Context Menu

        private void Find_Click(object sender, EventArgs e)
        {
            // Opens the dialog in find-only mode, owned by the parent form and working on this
            // editor.
            FindReplaceForm.ViewFindReplaceForm(ParentForm, syntaxEditor, 
                FindReplaceFormViewType.OnlyFind);
        }

        private void GoLine_Click(object sender, EventArgs e)
        {
            using (GoToLineForm form = new GoToLineForm())
            {
                // Passes the one-based line holding the selection end and the line count; the
                // chosen one-based number is turned back into a zero-based index below.
                form.Init(syntaxEditor.Document.Lines.IndexOf(syntaxEditor.SelectedView.Selection.EndOffset) + 1,
                    syntaxEditor.Document.Lines.Count);
                if (form.ShowDialog() == DialogResult.OK)
                    syntaxEditor.SelectedView.GoToLine(form.LineNumber - 1);
            }
        }

        private void cmiLineNumber_CheckedChanged(object sender, EventArgs e)
        {
            syntaxEditor.LineNumberMarginVisible = cmiLineNumber.Checked;
        }

        #endregion

        private void syntaxEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Shortcuts work only while the tool strip is shown; Ctrl+S also needs the Save button
            // to be visible. Setting Handled stops the editor from handling the key itself.
            if (e.Control && ShowToolStrip)
            {
                switch (e.KeyCode)
                {
                    case Keys.F:
                        Find_Click(sender, e);
                        e.Handled = true;
                        break;
                    case Keys.G:
                        GoLine_Click(sender, e);
                        e.Handled = true;
                        break;
                    case Keys.S:
                        if (ShowSaveFile)
                        {
                            toolStripButtonSave_Click(sender, e);
                            e.Handled = true;
                        }
                        break;
                }
            }
        }

        private void syntaxEditor_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // Shows the display line, column and character positions taken from the event
            // arguments.
            positionPanelLine.Text = e.DisplayCaretDocumentPosition.Line.ToString();
            positionPanelColumn.Text = e.DisplayCaretCharacterColumn.ToString();
            positionPanelCharacter.Text = e.DisplayCaretDocumentPosition.Character.ToString();
        }

        private void Document_TextChanged(object sender, DocumentModificationEventArgs e)
        {
            OnTextChanged(EventArgs.Empty);
        }

        private void syntaxEditor_TextChanged(object sender, EventArgs e)
        {
            if (!object.ReferenceEquals(Changed, null))
                Changed(this, new EventArgs());
        }

        #region ToolStripButtons
        private void toolStripButtonFind_Click(object sender, EventArgs e)
        {
            Find_Click(sender, e);
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // Copies the whole text, not the current selection.
            CopyTextToClipboard(Text);
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            SaveText(ParentForm, Text, FileDialogContext);
        }

        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            // The event args carry the whole text; the subscribers do the printing.
            OnPrintPressed(new PrintEventArgs(Text));
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            string loadedText = LoadText(this, FileDialogContext);
            // null means the dialog was cancelled or the read failed, so the current text is kept.
            if (!object.ReferenceEquals(loadedText, null))
                Text = loadedText;
        }

        private void toolStripButtonRun_Click(object sender, EventArgs e)
        {
            // Raises ExecutePressed; with no subscribers nothing happens.
            OnEcecutePressed(EventArgs.Empty);
        } 

        #endregion          

        #region Events Extra external Work

        /// <summary>
        /// Save text of control to OutStream
        /// </summary>
        /// <param name="owner"> windows</param>
        /// <param name="text"> text for saving</param>
        /// <param name="context"> save file dialog context</param>
        public static void SaveText(IWin32Window owner, string text, FileDialogContext context)
        {
            // create file dialog
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = context.DefaultExtension;
            saveDialog.Filter = context.Filter;
            saveDialog.OverwritePrompt = true;

            // check name and directory default parameters
            if (context.SaveFileName)
            {
                // The file name and folder are pre-filled only when the context asks for it and
                // they are non-empty.
                if (context.FileName != string.Empty)
                {
                    saveDialog.FileName = context.FileName;
                }
                if (context.FolderName != string.Empty)
                {
                    saveDialog.InitialDirectory = context.FolderName;
                }
            }

            // save text if user pressed ok
            if (saveDialog.ShowDialog(owner) == DialogResult.OK)
            {
                try
                {
                    // With null or empty text, no file is written and the context is not updated,
                    // even after OK.
                    if (!string.IsNullOrEmpty(text))
                    {
                        File.WriteAllText(saveDialog.FileName, text);
                        if (context.SaveFileName)
                        {
                            // Remembers where the file went, so the next dialog opens there.
                            context.FolderName = Path.GetDirectoryName(saveDialog.FileName);
                            context.FileName = Path.GetFileName(saveDialog.FileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Write errors are shown in a message box and are not rethrown.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Load text to InStream
        /// </summary>
        /// <param name="owner">owner window</param>
        /// <param name="context"> Open file dialog context</param>
        /// <returns> Text from InStream</returns>
        public static string LoadText(IWin32Window owner, FileDialogContext context)
        {
            // create file dialog
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = context.DefaultExtension;
            openDialog.Filter = context.Filter;

            // check name and directory default parameters
            if (context.SaveFileName)
            {
                if (context.FileName != string.Empty)
                {
                    openDialog.FileName = context.FileName;
                }
                if (context.FolderName != string.Empty)
                {
                    openDialog.InitialDirectory = context.FolderName;
                }
            }

            // set loaded text to Text property if user pressed ok
            if (openDialog.ShowDialog(owner) == DialogResult.OK)
            {
                try
                {
                    string resultText;
                    // StreamReader defaults to UTF-8 and detects a byte order mark.
                    using (TextReader reader = new StreamReader(File.OpenRead(openDialog.FileName)))
                    {
                        resultText = reader.ReadToEnd();
                    }

                    if (context.SaveFileName)
                    {
                        // The context is updated only after the read succeeds.
                        context.FolderName = Path.GetDirectoryName(openDialog.FileName);
                        context.FileName = Path.GetFileName(openDialog.FileName);
                    }

                    return resultText;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // null marks both a cancelled dialog and a failed read.
            return null;
        }

        /// <summary>
        /// Put text to clipboard
        /// </summary>
        /// <param name="text"> Text for clipboard</param>
        public static void CopyTextToClipboard(string text)
        {
            // Clipboard.SetText rejects null or empty text, so such text is skipped.
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        /// <summary>
        /// Events PrintPressed
        /// </summary>
        public event EventHandler<PrintEventArgs> PrintPressed
        {
            add
            {
                m_printPressedEvent += value;
                // Any subscription makes the Print button visible.
                toolStripButtonPrint.Visible = true;
            }
            remove
            {
                m_printPressedEvent -= value;
                // The button is hidden again only after the last handler is removed.
                if (object.ReferenceEquals(m_printPressedEvent, null))
                    toolStripButtonPrint.Visible = false;
            }
        }

        /// <summary>
        /// Execute pressed event
        /// </summary>
        public event EventHandler ExecutePressed
        {
            // Unlike PrintPressed, subscribing does not change visibility; the Run button is
            // controlled by ShowExecute.
            add { m_executePressedEvent += value; }
            remove { m_executePressedEvent -= value; }
        }

        /// <summary>
        /// PrintPressed invoker
        /// </summary>
        /// <param name="e"> PrintEventParam</param>
        private void OnPrintPressed(PrintEventArgs e)
        {
            // if event handler not assigned
            if (object.ReferenceEquals(m_printPressedEvent, null))
                return;
            m_printPressedEvent(this, e);
        }

        /// <summary>
        /// Execute Pressed Invoker
        /// </summary>
        /// <param name="e">Event</param>
        protected virtual void OnEcecutePressed(EventArgs e)
        {
            // if event handler not assigned
            if (object.ReferenceEquals(m_executePressedEvent, null))
                return;
            m_executePressedEvent(this, e);
        }

        /// <summary>
        /// PrinPressed event args
        /// </summary>
        [Serializable]
        public sealed class PrintEventArgs : EventArgs
        {
            /// <summary>
            /// A snapshot of the text when Print was pressed; it cannot be changed after
            /// construction.
            /// </summary>
            private readonly string m_text;

            /// <summary>
            /// Constructor for PrintPressedEventArgs
            /// </summary>
            /// <param name="text"> text of sql file</param>
            public PrintEventArgs(string text)
                : base()
            {
                m_text = text;
            }

            /// <summary>
            /// Gets Text field
            /// </summary>
            public string Text { get { return m_text; } }
        }

        #endregion Events

        #endregion Event handlers
    }
}
