using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace Quest.Schema.Common.UI.Searching
{
    partial class SearchInstanceEditor
    {
        private const int PanelSimpleSearchWithCaptionsMinHeight = 110;
        private const int PanelAdvancedSearchWithCaptionsMinHeight = 53;

        private System.ComponentModel.IContainer components;

        private ObjectTypeFilter objectTypeFilter;
        private SearchDateTimeEditor creationDateEditor;
        private SearchDateTimeEditor lastModifiedDateEditor;
        private PanelControl panelIncludeOptions;
        private PanelControl panelDates;
        private CheckEdit includeSystemCheck;
        private CheckEdit includeParentCheck;
        private PanelControl panelOptions;
        private ImageList imageList;
        private PanelControl panelAdvancedSearch;
        private PanelControl panelSimpleSearch;
        private PanelControl panelShowHideButton;
        private LabelControl labelLine;
        private SimpleButton buttonShowHideAdvSearch;
        private PanelControl panelText;
        private PopupContainerControl historyContainer;
        private PopupContainerEdit buttonHistory;
        private LabelControl labelSearchText;
        private PanelControl panelButtons;
        private ImageComboBoxEdit textOptionEdit;
        private SimpleButton buttonSearch;
        private CheckEdit matchCaseCheck;
        private ImageComboBoxEdit textModifierEdit;
        private SimpleButton buttonAppend;
        private LabelControl labelSearchOptions;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor searchStringEditor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelOptions = new DevExpress.XtraEditors.PanelControl();
            this.panelIncludeOptions = new DevExpress.XtraEditors.PanelControl();
            this.includeSystemCheck = new DevExpress.XtraEditors.CheckEdit();
            this.includeParentCheck = new DevExpress.XtraEditors.CheckEdit();
            this.panelDates = new DevExpress.XtraEditors.PanelControl();
            this.lastModifiedDateEditor = new Quest.Schema.Common.UI.Searching.SearchDateTimeEditor();
            this.creationDateEditor = new Quest.Schema.Common.UI.Searching.SearchDateTimeEditor();
            this.panelAdvancedSearch = new DevExpress.XtraEditors.PanelControl();
            this.panelText = new DevExpress.XtraEditors.PanelControl();
            this.searchStringEditor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.historyContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this.labelSearchText = new DevExpress.XtraEditors.LabelControl();
            this.panelButtons = new DevExpress.XtraEditors.PanelControl();
            this.labelSearchOptions = new DevExpress.XtraEditors.LabelControl();
            this.buttonHistory = new DevExpress.XtraEditors.PopupContainerEdit();
            this.textOptionEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.buttonSearch = new DevExpress.XtraEditors.SimpleButton();
            this.matchCaseCheck = new DevExpress.XtraEditors.CheckEdit();
            this.textModifierEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.buttonAppend = new DevExpress.XtraEditors.SimpleButton();
            this.panelSimpleSearch = new DevExpress.XtraEditors.PanelControl();
            this.objectTypeFilter = new Quest.Schema.Common.UI.Searching.ObjectTypeFilter();
            this.panelShowHideButton = new DevExpress.XtraEditors.PanelControl();
            this.labelLine = new DevExpress.XtraEditors.LabelControl();
            this.buttonShowHideAdvSearch = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelOptions)).BeginInit();
            this.panelOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelIncludeOptions)).BeginInit();
            this.panelIncludeOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeSystemCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeParentCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelDates)).BeginInit();
            this.panelDates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelAdvancedSearch)).BeginInit();
            this.panelAdvancedSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelText)).BeginInit();
            this.panelText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHistory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textOptionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchCaseCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textModifierEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelSimpleSearch)).BeginInit();
            this.panelSimpleSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelShowHideButton)).BeginInit();
            this.panelShowHideButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelOptions
            // 
            this.panelOptions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelOptions.Controls.Add(this.panelIncludeOptions);
            this.panelOptions.Controls.Add(this.panelDates);
            this.panelOptions.Dock = DockStyle.Top;
            this.panelOptions.Location = new System.Drawing.Point(0, 0);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.Padding = new Padding(0, 0, 0, 5);
            this.panelOptions.Size = new System.Drawing.Size(970, 60);
            this.panelOptions.TabIndex = 4;
            // 
            // panelIncludeOptions
            // 
            this.panelIncludeOptions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelIncludeOptions.Controls.Add(this.includeSystemCheck);
            this.panelIncludeOptions.Controls.Add(this.includeParentCheck);
            this.panelIncludeOptions.Dock = DockStyle.Left;
            this.panelIncludeOptions.Location = new System.Drawing.Point(378, 0);
            this.panelIncludeOptions.Name = "panelIncludeOptions";
            this.panelIncludeOptions.Size = new System.Drawing.Size(108, 55);
            this.panelIncludeOptions.TabIndex = 2;
            // 
            // includeSystemCheck
            // 
            this.includeSystemCheck.Location = new System.Drawing.Point(5, 34);
            this.includeSystemCheck.Name = "includeSystemCheck";
            this.includeSystemCheck.Properties.Caption = "Include system";
            this.includeSystemCheck.Size = new System.Drawing.Size(101, 19);
            this.includeSystemCheck.TabIndex = 7;
            this.includeSystemCheck.ToolTip = "Add system objects to search result.";
            // 
            // includeParentCheck
            // 
            this.includeParentCheck.Location = new System.Drawing.Point(5, 7);
            this.includeParentCheck.Name = "includeParentCheck";
            this.includeParentCheck.Properties.Caption = "Include parent";
            this.includeParentCheck.Size = new System.Drawing.Size(101, 19);
            this.includeParentCheck.TabIndex = 6;
            this.includeParentCheck.ToolTip = "Add parent object to search result. Works with object's parts(columns and etc.)";
            // 
            // panelDates
            // 
            this.panelDates.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelDates.Controls.Add(this.lastModifiedDateEditor);
            this.panelDates.Controls.Add(this.creationDateEditor);
            this.panelDates.Dock = DockStyle.Left;
            this.panelDates.Location = new System.Drawing.Point(0, 0);
            this.panelDates.Name = "panelDates";
            this.panelDates.Padding = new Padding(0, 5, 10, 0);
            this.panelDates.Size = new System.Drawing.Size(378, 55);
            this.panelDates.TabIndex = 3;
            // 
            // lastModifiedDateEditor
            // 
            this.lastModifiedDateEditor.Caption = "Modified Date:";
            this.lastModifiedDateEditor.CaptionWidth = 90;
            this.lastModifiedDateEditor.DelimiterCaption = "to";
            this.lastModifiedDateEditor.Dock = DockStyle.Top;
            this.lastModifiedDateEditor.EndValue = null;
            this.lastModifiedDateEditor.Location = new System.Drawing.Point(0, 33);
            this.lastModifiedDateEditor.Name = "lastModifiedDateEditor";
            this.lastModifiedDateEditor.Size = new System.Drawing.Size(368, 22);
            this.lastModifiedDateEditor.StartValue = null;
            this.lastModifiedDateEditor.TabIndex = 3;
            // 
            // creationDateEditor
            // 
            this.creationDateEditor.Caption = "Creation Date:";
            this.creationDateEditor.CaptionWidth = 90;
            this.creationDateEditor.DelimiterCaption = "to";
            this.creationDateEditor.Dock = DockStyle.Top;
            this.creationDateEditor.EndValue = null;
            this.creationDateEditor.Location = new System.Drawing.Point(0, 5);
            this.creationDateEditor.Name = "creationDateEditor";
            this.creationDateEditor.Size = new System.Drawing.Size(368, 28);
            this.creationDateEditor.StartValue = null;
            this.creationDateEditor.TabIndex = 2;
            // 
            // panelAdvancedSearch
            // 
            this.panelAdvancedSearch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelAdvancedSearch.Controls.Add(this.panelText);
            this.panelAdvancedSearch.Controls.Add(this.panelButtons);
            this.panelAdvancedSearch.Controls.Add(this.panelOptions);
            this.panelAdvancedSearch.Dock = DockStyle.Bottom;
            this.panelAdvancedSearch.Location = new System.Drawing.Point(0, 343);
            this.panelAdvancedSearch.Name = "panelAdvancedSearch";
            this.panelAdvancedSearch.Size = new System.Drawing.Size(970, 115);
            this.panelAdvancedSearch.TabIndex = 1;
            this.panelAdvancedSearch.Visible = false;
            // 
            // panelText
            // 
            this.panelText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelText.Controls.Add(this.searchStringEditor);
            this.panelText.Controls.Add(this.historyContainer);
            this.panelText.Controls.Add(this.labelSearchText);
            this.panelText.Dock = DockStyle.Fill;
            this.panelText.Location = new System.Drawing.Point(0, 60);
            this.panelText.Name = "panelText";
            this.panelText.Size = new System.Drawing.Size(970, 22);
            this.panelText.TabIndex = 7;
            // 
            // searchStringEditor
            // 
            this.searchStringEditor.DefaultContextMenuEnabled = false;
            this.searchStringEditor.Dock = DockStyle.Fill;
            document1.Multiline = false;
            this.searchStringEditor.Document = document1;
            this.searchStringEditor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.searchStringEditor.IndicatorMarginVisible = false;
            this.searchStringEditor.LineNumberMarginWidth = 0;
            this.searchStringEditor.Location = new System.Drawing.Point(89, 0);
            this.searchStringEditor.Name = "searchStringEditor";
            this.searchStringEditor.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.Both;
            this.searchStringEditor.SelectionMarginWidth = 3;
            this.searchStringEditor.SelectionMovesOnRightClick = false;
            this.searchStringEditor.Size = new System.Drawing.Size(881, 20);
            this.searchStringEditor.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.searchStringEditor.TabIndex = 2;
            this.searchStringEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchStringEditor_KeyDown);
            // 
            // historyContainer
            // 
            this.historyContainer.Location = new System.Drawing.Point(1022, 48);
            this.historyContainer.Name = "historyContainer";
            this.historyContainer.Size = new System.Drawing.Size(20, 20);
            this.historyContainer.TabIndex = 4;
            // 
            // labelSearchText
            // 
            this.labelSearchText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelSearchText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelSearchText.Dock = DockStyle.Left;
            this.labelSearchText.Location = new System.Drawing.Point(0, 0);
            this.labelSearchText.Name = "labelSearchText";
            this.labelSearchText.Padding = new Padding(0, 3, 0, 0);
            this.labelSearchText.Size = new System.Drawing.Size(89, 22);
            this.labelSearchText.TabIndex = 1;
            this.labelSearchText.Text = "Search Text:";
            // 
            // panelButtons
            // 
            this.panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelButtons.Controls.Add(this.labelSearchOptions);
            this.panelButtons.Controls.Add(this.buttonHistory);
            this.panelButtons.Controls.Add(this.textOptionEdit);
            this.panelButtons.Controls.Add(this.buttonSearch);
            this.panelButtons.Controls.Add(this.matchCaseCheck);
            this.panelButtons.Controls.Add(this.textModifierEdit);
            this.panelButtons.Controls.Add(this.buttonAppend);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 82);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(970, 33);
            this.panelButtons.TabIndex = 5;
            // 
            // labelSearchOptions
            // 
            this.labelSearchOptions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelSearchOptions.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelSearchOptions.Dock = DockStyle.Left;
            this.labelSearchOptions.Location = new System.Drawing.Point(0, 0);
            this.labelSearchOptions.Name = "labelSearchOptions";
            this.labelSearchOptions.Size = new System.Drawing.Size(89, 33);
            this.labelSearchOptions.TabIndex = 7;
            this.labelSearchOptions.Text = "Text Options:";
            // 
            // buttonHistory
            // 
            this.buttonHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHistory.EditValue = "";
            this.buttonHistory.Location = new System.Drawing.Point(785, 6);
            this.buttonHistory.Name = "buttonHistory";
            this.buttonHistory.Properties.AutoHeight = false;
            this.buttonHistory.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.buttonHistory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Combo, "&History",
            -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null,
            new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.buttonHistory.Properties.PopupControl = this.historyContainer;
            this.buttonHistory.Properties.ShowPopupCloseButton = false;
            this.buttonHistory.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonHistory.Size = new System.Drawing.Size(23, 23);
            this.buttonHistory.TabIndex = 5;
            this.buttonHistory.ToolTip = "Search history and group search execute";
            this.buttonHistory.Visible = false;
            // 
            // textOptionEdit
            // 
            this.textOptionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textOptionEdit.Location = new System.Drawing.Point(89, 7);
            this.textOptionEdit.Name = "textOptionEdit";
            this.textOptionEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Combo)});
            this.textOptionEdit.Properties.SmallImages = this.imageList;
            this.textOptionEdit.Size = new System.Drawing.Size(180, 20);
            this.textOptionEdit.TabIndex = 6;
            this.textOptionEdit.EditValueChanged += new System.EventHandler(this.textOptionEdit_EditValueChanged);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearch.Location = new System.Drawing.Point(815, 6);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 3;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.ToolTip = "Start new search";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // matchCaseCheck
            // 
            this.matchCaseCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.matchCaseCheck.Location = new System.Drawing.Point(384, 7);
            this.matchCaseCheck.Name = "matchCaseCheck";
            this.matchCaseCheck.Properties.Caption = "Match case";
            this.matchCaseCheck.Size = new System.Drawing.Size(78, 19);
            this.matchCaseCheck.TabIndex = 2;
            this.matchCaseCheck.Visible = false;
            // 
            // textModifierEdit
            // 
            this.textModifierEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textModifierEdit.Location = new System.Drawing.Point(275, 7);
            this.textModifierEdit.Name = "textModifierEdit";
            this.textModifierEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Combo)});
            this.textModifierEdit.Size = new System.Drawing.Size(92, 20);
            this.textModifierEdit.TabIndex = 1;
            // 
            // buttonAppend
            // 
            this.buttonAppend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAppend.Location = new System.Drawing.Point(895, 6);
            this.buttonAppend.Name = "buttonAppend";
            this.buttonAppend.Size = new System.Drawing.Size(75, 23);
            this.buttonAppend.TabIndex = 4;
            this.buttonAppend.Text = "Append";
            this.buttonAppend.ToolTip = "Start new search which will append results when it finishes";
            this.buttonAppend.Click += new System.EventHandler(this.buttonAppend_Click);
            // 
            // panelSimpleSearch
            // 
            this.panelSimpleSearch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSimpleSearch.Controls.Add(this.objectTypeFilter);
            this.panelSimpleSearch.Controls.Add(this.panelShowHideButton);
            this.panelSimpleSearch.Dock = DockStyle.Fill;
            this.panelSimpleSearch.Location = new System.Drawing.Point(0, 0);
            this.panelSimpleSearch.Name = "panelSimpleSearch";
            this.panelSimpleSearch.Size = new System.Drawing.Size(970, 343);
            this.panelSimpleSearch.TabIndex = 2;
            // 
            // objectTypeFilter
            // 
            this.objectTypeFilter.CaptionVisible = true;
            this.objectTypeFilter.Dock = DockStyle.Fill;
            this.objectTypeFilter.Location = new System.Drawing.Point(0, 0);
            this.objectTypeFilter.Name = "objectTypeFilter";
            this.objectTypeFilter.Size = new System.Drawing.Size(970, 316);
            this.objectTypeFilter.TabIndex = 1;
            // 
            // panelShowHideButton
            // 
            this.panelShowHideButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelShowHideButton.Controls.Add(this.labelLine);
            this.panelShowHideButton.Controls.Add(this.buttonShowHideAdvSearch);
            this.panelShowHideButton.Dock = DockStyle.Bottom;
            this.panelShowHideButton.Location = new System.Drawing.Point(0, 316);
            this.panelShowHideButton.Name = "panelShowHideButton";
            this.panelShowHideButton.Size = new System.Drawing.Size(970, 27);
            this.panelShowHideButton.TabIndex = 3;
            this.panelShowHideButton.Visible = false;
            // 
            // labelLine
            // 
            this.labelLine.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.labelLine.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelLine.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.labelLine.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelLine.LineVisible = true;
            this.labelLine.Location = new System.Drawing.Point(130, 6);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(834, 13);
            this.labelLine.TabIndex = 1;
            // 
            // buttonShowHideAdvSearch
            // 
            this.buttonShowHideAdvSearch.Image = global::Quest.Schema.Common.UI.Properties.Resources.ShowCircleArrow;
            this.buttonShowHideAdvSearch.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.buttonShowHideAdvSearch.Location = new System.Drawing.Point(0, 4);
            this.buttonShowHideAdvSearch.Name = "buttonShowHideAdvSearch";
            this.buttonShowHideAdvSearch.Size = new System.Drawing.Size(116, 19);
            this.buttonShowHideAdvSearch.TabIndex = 0;
            this.buttonShowHideAdvSearch.Text = "Advanced Search";
            this.buttonShowHideAdvSearch.Click += new System.EventHandler(this.buttonShowHideAdvSearch_Click);
            // 
            // SearchInstanceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelSimpleSearch);
            this.Controls.Add(this.panelAdvancedSearch);
            this.Name = "SearchInstanceEditor";
            this.Size = new System.Drawing.Size(970, 458);
            ((System.ComponentModel.ISupportInitialize)(this.panelOptions)).EndInit();
            this.panelOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelIncludeOptions)).EndInit();
            this.panelIncludeOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.includeSystemCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeParentCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelDates)).EndInit();
            this.panelDates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelAdvancedSearch)).EndInit();
            this.panelAdvancedSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelText)).EndInit();
            this.panelText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.historyContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonHistory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textOptionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchCaseCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textModifierEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelSimpleSearch)).EndInit();
            this.panelSimpleSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelShowHideButton)).EndInit();
            this.panelShowHideButton.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
