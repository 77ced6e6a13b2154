/*
 * Shows one modal find-and-replace dialog for a SyntaxEditor and runs find, replace and
 * replace-all through the editor's selected view. ViewFindReplaceForm builds a fresh form whenever
 * none is visible, binds it to an editor and view type through Init, then shows it modally. All
 * settings live in one static FindReplaceOptions object. The constructor copies that object into
 * the controls, and DoWork copies the controls back into it before every operation, so the user's
 * choices carry over to the next opening. ChangeView shows or hides the replace controls and
 * resizes the form for the two view types.
 */
namespace Quest.Schema.Common.UI.TextViewer
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using ActiproSoftware.SyntaxEditor;
    using ActiproSoftware.WinUICore;

    /// <summary>
    /// Form for search and replace SyntaxEditor objects.
    /// </summary>
    public sealed class FindReplaceForm : XtraForm
    {
    #region Fields

        /// <summary>
        /// A list of the buttons that may be pressed.
        /// </summary>
        private enum ButtonPressed
        {
            /// <summary>
            /// Selects which FindReplace call DoWork makes; DoWork also uses it to skip the
            /// wrap-around notice for ReplaceAll.
            /// </summary>
            Find,
            Replace,
            ReplaceAll
        }

        /// <summary>
        /// Instance of FindReplaceOptions.
        /// </summary>
        private static readonly FindReplaceOptions m_s_Options = new FindReplaceOptions();
    #endregion

    #region Set of customized controls.

        private DevExpress.XtraEditors.TextEdit findTextBox;
        private DevExpress.XtraEditors.SimpleButton findNextButton;
        private DevExpress.XtraEditors.LabelControl findLabel;
        /// <summary>
        /// When checked, the mode chosen in searchTypeDropDownList applies and the insert menu is
        /// enabled; when unchecked, the search runs as plain text.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit searchTypeCheckBox;
        private DevExpress.XtraEditors.CheckEdit matchCaseCheckBox;
        private DevExpress.XtraEditors.CheckEdit matchWholeWordCheckBox;
        private DevExpress.XtraEditors.CheckEdit searchUpCheckBox;
        private DevExpress.XtraEditors.SimpleButton replaceButton;
        private DevExpress.XtraEditors.SimpleButton replaceAllButton;
        private DevExpress.XtraEditors.SimpleButton closeButton;
        private DevExpress.XtraEditors.LabelControl replaceLabel;
        private DevExpress.XtraEditors.TextEdit replaceTextBox;

        private DevExpress.XtraEditors.CheckEdit searchInSelectionCheckBox;
        private DevExpress.XtraEditors.CheckEdit searchHiddenTextCheckBox;
        private DevExpress.XtraEditors.SimpleButton findInsertButton;
        /// <summary>
        /// Index 0 means regular expressions and index 1 means DOS-style wildcards, both when
        /// reading and writing the shared options and when building the insert menu.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit searchTypeDropDownList;
    
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

    #endregion
    #region Properties

        /// <summary>
        /// Static, so ViewFindReplaceForm can tell across calls whether the last dialog it created
        /// is still on screen.
        /// </summary>
        private static FindReplaceForm ms_instance;
        /// <summary>
        /// Editor whose selected view is searched; only Init sets it and DoWork reads it.
        /// </summary>
        private ActiproSoftware.SyntaxEditor.SyntaxEditor m_syntaxEditor;
    #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindReplaceForm));
            this.findTextBox = new DevExpress.XtraEditors.TextEdit();
            this.findNextButton = new DevExpress.XtraEditors.SimpleButton();
            this.findLabel = new DevExpress.XtraEditors.LabelControl();
            this.searchTypeCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.matchCaseCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.matchWholeWordCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.searchUpCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.replaceButton = new DevExpress.XtraEditors.SimpleButton();
            this.replaceAllButton = new DevExpress.XtraEditors.SimpleButton();
            this.closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.replaceLabel = new DevExpress.XtraEditors.LabelControl();
            this.replaceTextBox = new DevExpress.XtraEditors.TextEdit();
            this.searchInSelectionCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.searchHiddenTextCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.findInsertButton = new DevExpress.XtraEditors.SimpleButton();
            this.searchTypeDropDownList = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.findTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTypeCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchCaseCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchWholeWordCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchUpCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.replaceTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchInSelectionCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchHiddenTextCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTypeDropDownList.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // findTextBox
            // 
            resources.ApplyResources(this.findTextBox, "findTextBox");
            this.findTextBox.Name = "findTextBox";
            this.findTextBox.TextChanged += new System.EventHandler(this.findTextBox_TextChanged);
            // 
            // findNextButton
            // 
            resources.ApplyResources(this.findNextButton, "findNextButton");
            this.findNextButton.Name = "findNextButton";
            this.findNextButton.Click += new System.EventHandler(this.findButton_Click);
            // 
            // findLabel
            // 
            resources.ApplyResources(this.findLabel, "findLabel");
            this.findLabel.Name = "findLabel";
            // 
            // searchTypeCheckBox
            // 
            resources.ApplyResources(this.searchTypeCheckBox, "searchTypeCheckBox");
            this.searchTypeCheckBox.Name = "searchTypeCheckBox";
            this.searchTypeCheckBox.Properties.Caption = resources.GetString("searchTypeCheckBox.Properties.Caption");
            this.searchTypeCheckBox.CheckedChanged += new System.EventHandler(this.searchTypeCheckBox_CheckedChanged);
            // 
            // matchCaseCheckBox
            // 
            resources.ApplyResources(this.matchCaseCheckBox, "matchCaseCheckBox");
            this.matchCaseCheckBox.Name = "matchCaseCheckBox";
            this.matchCaseCheckBox.Properties.Caption = resources.GetString("matchCaseCheckBox.Properties.Caption");
            // 
            // matchWholeWordCheckBox
            // 
            resources.ApplyResources(this.matchWholeWordCheckBox, "matchWholeWordCheckBox");
            this.matchWholeWordCheckBox.Name = "matchWholeWordCheckBox";
            this.matchWholeWordCheckBox.Properties.Caption = resources.GetString("matchWholeWordCheckBox.Properties.Caption");
            // 
            // searchUpCheckBox
            // 
            resources.ApplyResources(this.searchUpCheckBox, "searchUpCheckBox");
            this.searchUpCheckBox.Name = "searchUpCheckBox";
            this.searchUpCheckBox.Properties.Caption = resources.GetString("searchUpCheckBox.Properties.Caption");
            // 
            // replaceButton
            // 
            resources.ApplyResources(this.replaceButton, "replaceButton");
            this.replaceButton.Name = "replaceButton";
            this.replaceButton.Click += new System.EventHandler(this.replaceButton_Click);
            // 
            // replaceAllButton
            // 
            resources.ApplyResources(this.replaceAllButton, "replaceAllButton");
            this.replaceAllButton.Name = "replaceAllButton";
            this.replaceAllButton.Click += new System.EventHandler(this.replaceAllButton_Click);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // replaceLabel
            // 
            resources.ApplyResources(this.replaceLabel, "replaceLabel");
            this.replaceLabel.Name = "replaceLabel";
            // 
            // replaceTextBox
            // 
            resources.ApplyResources(this.replaceTextBox, "replaceTextBox");
            this.replaceTextBox.Name = "replaceTextBox";
            // 
            // searchInSelectionCheckBox
            // 
            resources.ApplyResources(this.searchInSelectionCheckBox, "searchInSelectionCheckBox");
            this.searchInSelectionCheckBox.Name = "searchInSelectionCheckBox";
            this.searchInSelectionCheckBox.Properties.Caption = resources.GetString("searchInSelectionCheckBox.Properties.Caption");
            // 
            // searchHiddenTextCheckBox
            // 
            resources.ApplyResources(this.searchHiddenTextCheckBox, "searchHiddenTextCheckBox");
            this.searchHiddenTextCheckBox.Name = "searchHiddenTextCheckBox";
            this.searchHiddenTextCheckBox.Properties.Caption = resources.GetString("searchHiddenTextCheckBox.Properties.Caption");
            // 
            // findInsertButton
            // 
            resources.ApplyResources(this.findInsertButton, "findInsertButton");
            this.findInsertButton.Name = "findInsertButton";
            this.findInsertButton.Click += new System.EventHandler(this.findInsertButton_Click);
            // 
            // searchTypeDropDownList
            // 
            resources.ApplyResources(this.searchTypeDropDownList, "searchTypeDropDownList");
            this.searchTypeDropDownList.Name = "searchTypeDropDownList";
            this.searchTypeDropDownList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("searchTypeDropDownList.Properties.Buttons"))))});
            this.searchTypeDropDownList.Properties.Items.AddRange(new object[] {
            resources.GetString("searchTypeDropDownList.Properties.Items"),
            resources.GetString("searchTypeDropDownList.Properties.Items1")});
            // 
            // FindReplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.searchTypeDropDownList);
            this.Controls.Add(this.findInsertButton);
            this.Controls.Add(this.searchHiddenTextCheckBox);
            this.Controls.Add(this.searchInSelectionCheckBox);
            this.Controls.Add(this.replaceLabel);
            this.Controls.Add(this.findLabel);
            this.Controls.Add(this.replaceTextBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.replaceAllButton);
            this.Controls.Add(this.replaceButton);
            this.Controls.Add(this.searchUpCheckBox);
            this.Controls.Add(this.matchWholeWordCheckBox);
            this.Controls.Add(this.matchCaseCheckBox);
            this.Controls.Add(this.searchTypeCheckBox);
            this.Controls.Add(this.findNextButton);
            this.Controls.Add(this.findTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindReplaceForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.findTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTypeCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchCaseCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchWholeWordCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchUpCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.replaceTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchInSelectionCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchHiddenTextCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTypeDropDownList.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Gets or sets Instance of form.
        /// </summary>
        private static FindReplaceForm Instance
        {
            get
            {
                return ms_instance;
            }
            set
            {
                ms_instance = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FindReplaceForm"/> class.
        /// </summary>
        public FindReplaceForm()
        {
            // The controls must exist before ManualInitialize writes the stored settings into
            // them.
            InitializeComponent();
            
            this.ManualInitialize();
        }

        /// <summary>
        /// Manually Initializes form.
        /// </summary>
        private void ManualInitialize()
        {
            // Set default search type
            this.searchTypeDropDownList.SelectedIndex = 0;

            // Set current user values
            this.findTextBox.Text = m_s_Options.FindText;
            this.replaceTextBox.Text = m_s_Options.ReplaceText;
            this.matchCaseCheckBox.Checked = m_s_Options.MatchCase;
            this.matchWholeWordCheckBox.Checked = m_s_Options.MatchWholeWord;
            this.searchUpCheckBox.Checked = m_s_Options.SearchUp;
            this.searchHiddenTextCheckBox.Checked = m_s_Options.SearchHiddenText;
            this.searchInSelectionCheckBox.Checked = m_s_Options.SearchInSelection;
            // Any type other than Normal checks the option box; when the value changes,
            // CheckedChanged enables or disables the insert button and drop-down to match.
            this.searchTypeCheckBox.Checked = (m_s_Options.SearchType != FindReplaceSearchType.Normal);
            // Maps the stored type back to the list, so DosStyleWildcard gives 1 and both
            // RegularExpression and Normal give 0; regex therefore stays the preselected mode even
            // when the box is unchecked.
            this.searchTypeDropDownList.SelectedIndex = (m_s_Options.SearchType == FindReplaceSearchType.DosStyleWildcard ? 1 : 0);

            // m_typeView still holds its field default, OnlyFind, here, so a new form starts in
            // the find-only layout until Init asks for another.
            this.ChangeView(m_typeView);
        }

        /// <summary>
        /// If form is not visible, new instance of form will be created.
        /// </summary>
        private static void GenerateInstance()
        {
            // A dialog still on screen is closed before Instance is overwritten.
            if (!(Instance == null))
            {
                if (Instance.Visible)
                {
                    Instance.Close();
                }
                else
                {
                    Instance.Dispose();
                }
            }

            // A new form is built on every call, so its control state comes from the shared
            // options rather than from an earlier form.
            Instance = new FindReplaceForm();
        }

        /// <summary>
        /// View form for find and replace text.
        /// </summary>
        /// <param name="owner">Owner window.</param>
        /// <param name="editor">Text editor, which is searched.</param>
        /// <param name="typeView">Type of form view.</param>
        public static void ViewFindReplaceForm(System.Windows.Forms.IWin32Window owner, ActiproSoftware.SyntaxEditor.SyntaxEditor editor, FindReplaceFormViewType typeView)
        {
            // A hidden or closed dialog is never reused. A visible one means an earlier modal
            // ShowDialog is still running, so the call does nothing.
            if (Instance == null || !Instance.Visible)
            {
                GenerateInstance();
            }

            // Right after GenerateInstance the new form is not yet visible, so this check passes
            // exactly when a fresh dialog was made.
            if (!Instance.Visible)
            {
                Instance.Init(editor, typeView);
                // ShowDialog blocks until the user closes the form, and all find and replace work
                // runs from its button handlers in the meantime.
                Instance.ShowDialog(owner);
            }
        }

        #region Get/Set

        // Type of form view.
        private FindReplaceFormViewType m_typeView = FindReplaceFormViewType.OnlyFind;

        #endregion

#region Event

        /// <summary>
        /// Initializes form's fields.
        /// </summary>
        /// <param name="editor">Text editor, which is searched.</param>
        /// <param name="typeView">Type of form view.</param>
        private void Init(ActiproSoftware.SyntaxEditor.SyntaxEditor editor, FindReplaceFormViewType typeView)
        {
            // With a null editor, m_syntaxEditor and the view type are left as they are.
            if (editor == null)
                return;

            this.m_syntaxEditor = editor;

            // The constructor already applied OnlyFind, so ChangeView runs again only when a
            // different layout such as FindAndReplace is requested.
            if (TypeView != typeView)
            {
                ChangeView(typeView);
            }
        }

        /// <summary>
        /// Get or set type form view.
        /// </summary>
        public FindReplaceFormViewType TypeView
        {
            get { return m_typeView; }
            // The setter is private so that only ChangeView sets the view type, which keeps the
            // visible controls in step with it.
            private set 
            {
                this.m_typeView = value;
            }
        }

        /// <summary>
        /// Finds the next occurrence of the text.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void findButton_Click(object sender, System.EventArgs e)
        {
            DoWork(ButtonPressed.Find);
        }

        /// <summary>
        /// Replaces the next occurrence of the text.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void replaceButton_Click(object sender, System.EventArgs e)
        {
            DoWork(ButtonPressed.Replace);
        }

        /// <summary>
        /// Replaces all occurrences of the text and reports their number.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void replaceAllButton_Click(object sender, System.EventArgs e)
        {
            FindReplaceResultSet resultSet = this.DoWork(ButtonPressed.ReplaceAll);
            // Null comes back when DoWork caught an exception, which it has already reported, or
            // when no result was returned; in both cases no count is shown.
            if (resultSet == null)
            {
                return;
            }
            // For example, three replacements show "3 occurrence(s) replaced." under the
            // application's product name. A count of zero follows DoWork's own not-found message.
            MessageBox.Show(this, resultSet.Count + " occurrence(s) replaced.", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            // Closing ends the modal ShowDialog in ViewFindReplaceForm. Esc reaches the same
            // button because closeButton is the form's CancelButton.
            this.Close();
        }

        /// <summary>
        /// Occurs when the Text property value changes.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void findTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // An empty find text disables Find Next, Replace and Replace All; any non-empty text
            // enables all three.
            this.findNextButton.Enabled = (this.findTextBox.Text.Length > 0);
            this.replaceButton.Enabled = this.findNextButton.Enabled;
            this.replaceAllButton.Enabled = (this.findTextBox.Text.Length > 0);
        }   

        /// <summary>
        /// Shows the menu of pattern elements for the selected search type.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void findInsertButton_Click(object sender, System.EventArgs e)
        {
            OwnerDrawContextMenu menu = new OwnerDrawContextMenu();
            // Index 0 is regular-expression mode, so regex tokens are offered; any other index
            // gets the wildcard set.
            if (this.searchTypeDropDownList.SelectedIndex == 0)
            {
                // The last argument is the token that menuItem_Click reads back from Tag; the
                // caption shows that token followed by a description.
                menu.MenuItems.Add(new OwnerDrawMenuItem(". Any single character", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "."));
                menu.MenuItems.Add(new OwnerDrawMenuItem("* Zero or more", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "*"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("+ One or more", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "+"));
                // The "-" entries carry no click handler or token and only split the list into
                // groups.
                menu.MenuItems.Add(new OwnerDrawMenuItem("-"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("^ Beginning of line", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "^"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("$ End of line", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "$"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("\\b Word boundary", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "\\b"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("\\s Whitespace", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "\\s"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("\\n Line break", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "\\n"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("-"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("[ ] Any one character in the set", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "[ ]"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("[^ ] Any one character not in the set", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "[^ ]"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("| Or", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "|"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("\\ Escape special character", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "\\"));
            }
            else
            {
                menu.MenuItems.Add(new OwnerDrawMenuItem("* Zero or more of any character", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "*"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("? Any single character", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "?"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("# Any single digit", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "#"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("[ ] Any one character in the set", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "[ ]"));
                menu.MenuItems.Add(new OwnerDrawMenuItem("[! ] Any one character not in the set", -1, new System.EventHandler(this.menuItem_Click), Shortcut.None, "[! ]"));
            }
            // The point is in the button's client coordinates, so the menu opens at its top-right
            // corner, beside the button.
            menu.Show(this.findInsertButton, new System.Drawing.Point(this.findInsertButton.ClientRectangle.Right, this.findInsertButton.ClientRectangle.Top));
        }

        /// <summary>
        /// Inserts the pattern element of the clicked menu item into the find text.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void menuItem_Click(object sender, System.EventArgs e)
        {
            // Setting SelectedText replaces the current selection, or inserts at the caret if
            // nothing is selected; choosing "\b Word boundary", for example, inserts \b.
            this.findTextBox.SelectedText = ((OwnerDrawMenuItem)sender).Tag.ToString();
        }

        /// <summary>
        /// Enables the search type controls when the search type option is checked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void searchTypeCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Pattern tokens and the mode list matter only in pattern mode, so both follow the
            // check box.
            this.findInsertButton.Enabled = this.searchTypeCheckBox.Checked;
            this.searchTypeDropDownList.Enabled = this.searchTypeCheckBox.Checked;
        }

#endregion
#region Support

        /// <summary>
        /// Performs work with find/replace options.
        /// </summary>
        /// <param name="pButton">The pressed button.</param>
        /// <returns>FindReplaceResultSet.</returns>
        private FindReplaceResultSet DoWork(ButtonPressed pButton)
        {
            // The controls are copied into the shared options first, so the search uses what is on
            // screen and the same settings reappear the next time the dialog opens.
            this.UpdateFindReplaceOptions(m_s_Options);
            FindReplaceResultSet resultSet = null;

            try
            {
                // Every branch calls through m_syntaxEditor.SelectedView, so an exception from any
                // of them lands in the catch below.
                switch (pButton)
                {
                    case ButtonPressed.Find:
                        resultSet = this.m_syntaxEditor.SelectedView.FindReplace.Find(m_s_Options);
                        break;
                    case ButtonPressed.Replace:
                        resultSet = this.m_syntaxEditor.SelectedView.FindReplace.Replace(m_s_Options);
                        break;
                    case ButtonPressed.ReplaceAll:
                        resultSet = this.m_syntaxEditor.SelectedView.FindReplace.ReplaceAll(m_s_Options);
                        break;
                }
            }
            catch (Exception ex)
            {
                // resultSet is still null here because the failing call never assigned it, so
                // callers receive null after the error message.
                MessageBox.Show(this, "An error occurred:\r\n" + ex.Message, "Find/Replace Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return resultSet;
            }

            if (resultSet != null)
            {
                // For Find and Replace, passing the search start takes precedence over a zero
                // count. ReplaceAll skips the wrap-around notice and reports only zero matches.
                if (resultSet.PastSearchStartOffset && pButton != ButtonPressed.ReplaceAll)
                {
                    MessageBox.Show(this, "Find reached the starting point of the search.", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (resultSet.Count == 0)
                {
                    // This message also appears for a ReplaceAll with no matches, before
                    // replaceAllButton_Click shows its count of zero.
                    MessageBox.Show(this, "The specified text was not found.", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return resultSet;
        }

        /// <summary>
        /// Updates the find/replace options with current user values.
        /// </summary>
        /// <param name="pOptions">FindReplaceOptions.</param>
        private void UpdateFindReplaceOptions(FindReplaceOptions pOptions)
        {
            // Every field is overwritten on each call, so the shared options always reflect the
            // last operation the user ran.
            pOptions.FindText = this.findTextBox.Text;
            pOptions.ReplaceText = this.replaceTextBox.Text;
            pOptions.MatchCase = this.matchCaseCheckBox.Checked;
            pOptions.MatchWholeWord = this.matchWholeWordCheckBox.Checked;
            pOptions.SearchHiddenText = this.searchHiddenTextCheckBox.Checked;
            pOptions.SearchInSelection = this.searchInSelectionCheckBox.Checked;
            pOptions.SearchUp = this.searchUpCheckBox.Checked;
            // An unchecked box gives Normal whatever the list shows. A checked box gives
            // RegularExpression for index 0 and DosStyleWildcard otherwise, the inverse of the
            // mapping in ManualInitialize.
            pOptions.SearchType = (!this.searchTypeCheckBox.Checked ? 
                                                FindReplaceSearchType.Normal :
                                                this.searchTypeDropDownList.SelectedIndex == 0 ? FindReplaceSearchType.RegularExpression : FindReplaceSearchType.DosStyleWildcard);
        }

        /// <summary>
        /// Change view of form for find or find and replace.
        /// </summary>
        /// <param name="typeView">Type of form view</param>
        private void ChangeView(FindReplaceFormViewType typeView)
        {
            // The view type is stored before the layout changes, so Init's comparison on the next
            // opening sees the layout currently shown.
            this.TypeView = typeView;
            bool isFindAndReplace = (this.TypeView == FindReplaceFormViewType.FindAndReplace);

            this.replaceLabel.Visible = isFindAndReplace;
            this.replaceButton.Visible = isFindAndReplace;
            this.replaceAllButton.Visible = isFindAndReplace;
            this.replaceTextBox.Visible = isFindAndReplace;

            // The find-only layout hides the replace row and buttons, moves Close up from 89 to 34
            // and shrinks the form height from 188 to 160.
            this.closeButton.Top = (isFindAndReplace) ? 89 : 34;
            this.Height = (isFindAndReplace) ? 188 : 160;
        }

#endregion
    }
}
