/*
 * Wraps a script Viewer so that scripts at or above a size limit are not loaded into it right
 * away. A split container shows either the viewer panel or a panel with a message and a link.
 * Setting Text stores the script and picks the panel, and clicking the link copies the stored
 * script into the viewer. Highlight and navigation calls reach the viewer only while it is the
 * visible view.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.Controls;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Scripting;
using Quest.Shared.Processing;
using Quest.Schema.Common.UI.TextViewer.Languages;

namespace Quest.Schema.Common.UI.TextViewer
{
    public class ViewerWithTextSizeLimit : ThreadSafeUserControl
    {
        public enum ScriptViewTypes
        {
            Text,

            LimitSizeLink
        }

        /// <summary>
        /// Zero, which IsScriptMustBeShown treats as no limit.
        /// </summary>
        public static readonly decimal DefaultMaxScriptSize = 0;

        #region Events

        public event EventHandler ViewTypeChanged;

        private void OnViewTypeChanged()
        {
            if (ViewTypeChanged != null)
                ViewTypeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Relays the inner viewer's Changed event, keeping the viewer as the sender.
        /// </summary>
        public event EventHandler Changed;

        #endregion

        #region Members

        private ScriptViewTypes m_CurrentViewType;

        private decimal m_maxScriptSize;

        /// <summary>
        /// The last script given to Text, kept in full even when the viewer still holds older text
        /// because the link view is showing.
        /// </summary>
        private string m_scriptText = string.Empty;

        #endregion

        #region .ctors

        public ViewerWithTextSizeLimit()
        {
            InitializeComponent();
            // The field already defaults to Text, so this sets the panel without raising
            // ViewTypeChanged.
            ChangeView(ScriptViewTypes.Text);
           
        }

        #endregion

        #region Properties

        /// <summary>
        /// Maximum script size in KB. If script size equal or greater than this value it will hide by default
        /// </summary>
        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public decimal MaxScriptSize
        {
            [DebuggerStepThrough]
            set { m_maxScriptSize = value; }
            [DebuggerStepThrough]
            get { return m_maxScriptSize; }
        }

        public override string Text
        {
            get
            {
                // In link view the viewer was not given the latest script, so the stored copy is
                // returned instead.
                if (m_CurrentViewType == ScriptViewTypes.LimitSizeLink)
                    return m_scriptText;
                return viewer.Text;
            }
            set
            {
                m_scriptText = value;

                // Below the limit, the viewer gets the text now and its tool strip buttons are
                // enabled only for non-empty text. Otherwise only the stored copy changes.
                if (IsScriptMustBeShown(m_scriptText))
                {
                    ChangeView(ScriptViewTypes.Text);
                    viewer.Text = value;
                    viewer.EnableToolStripButtons(viewer.Text.Length > 0);
                }
                else
                    ChangeView(ScriptViewTypes.LimitSizeLink);
            }
        }

        public ScriptViewTypes CurrentViewType
        {
            [DebuggerStepThrough]
            get { return m_CurrentViewType; }
        }

        private void viewer_Changed(object sender, EventArgs e)
        {
            if (Changed != null)
                Changed(sender, e);
        }
        #endregion
        #region Event handlers
        protected override void OnResize(EventArgs e)
        {
            // The label is docked on top and takes half the height, and the link fills the rest; a
            // height of 363 gives the label 181.
            lblShowScript.Height = Height/2;
            base.OnResize(e);
        }

        private void linkLblShowScript_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Loads the stored script into the viewer before switching, so the panel appears with
            // the current script.
            viewer.Text = m_scriptText;
            ChangeView(ScriptViewTypes.Text);
        }

        #endregion

        #region Initialize

        public void Initialize(string script)
        {
            SetText(script);
        }

        public void Initialize(ICallBack callback, params object[] args)
        {
            // args[0] must be a ScriptTextStorage; an object of another type throws
            // InvalidCastException on this cast.
            string script = ((ScriptTextStorage) args[0]).Value;
            CallBack.InitCallBack(ref callback);
            // An aborted callback returns before the text is set and without EndProcess being
            // called.
            if (callback.IsAborted) return;
            MethodSafeRun(new ProcessDelegate(SetText), script);
            callback.EndProcess();
        }

        public void Initialize(params object[] args)
        {
            // args[0] must be a string; the text is set through MethodSafeRun, as in the callback
            // overload.
            string script = (string) args[0];
            MethodSafeRun(new ProcessDelegate(SetText), script);
        }

        #endregion

        #region Methods

        [DebuggerStepThrough]
        public void ClearAllHighlights()
        {
            viewer.ClearAllHighlights();
        }

        public void HighLightText(ScriptLocation parentLocation, ScriptLocation location)
        {
            if (CurrentViewType == ScriptViewTypes.Text)
                viewer.HighLightText(parentLocation, location);
        }

        public void HighLightError(int startLine, int endLine)
        {
            if (CurrentViewType == ScriptViewTypes.Text)
                viewer.HighLightError(startLine, endLine);
        }

        public void MoveToOffset(ScriptLocation location)
        {
            if (CurrentViewType == ScriptViewTypes.Text)
                viewer.MoveToOffset(location);
        }

        private void SetText(params object[] args)
        {
            // The as cast turns a non-string argument into null, which IsScriptMustBeShown treats
            // as shown.
            Text = args[0] as string;
        }

        private void ChangeView(ScriptViewTypes pViewType)
        {
            switch (pViewType)
            {
                case ScriptViewTypes.Text:
                    containerView.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                    break;

                case ScriptViewTypes.LimitSizeLink:
                    containerView.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                    break;
            }
            // Panel visibility is set on every call, but the event fires only when the view type
            // actually changes.
            if (m_CurrentViewType != pViewType)
            {
                m_CurrentViewType = pViewType;
                OnViewTypeChanged();
            }
        }

        private bool IsScriptMustBeShown(string script)
        {
            if (string.IsNullOrEmpty(script)) return true;
            // MaxScriptSize is in KB and is compared against the character count. With a value of
            // 2, a 2047-character script is shown and a 2048-character one gets the link.
            return m_maxScriptSize == 0 || script.Length < (1024*m_maxScriptSize);
        }

        #endregion Methods
        #region Add child control
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkShowScript;
        private DevExpress.XtraEditors.LabelControl lblShowScript;
        private Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv containerView;
        /// <summary>
        /// Inner editor docked in Panel1; text, highlight and offset calls end up here.
        /// </summary>
        private Viewer viewer;

        private void InitializeComponent()
        {
            this.linkShowScript = new System.Windows.Forms.LinkLabel();
            this.lblShowScript = new DevExpress.XtraEditors.LabelControl();
            this.containerView = new Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv();
            this.viewer = new Quest.Schema.Common.UI.TextViewer.Viewer();
            ((System.ComponentModel.ISupportInitialize)(this.containerView)).BeginInit();
            this.containerView.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkShowScript
            // 
            this.linkShowScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkShowScript.Location = new System.Drawing.Point(0, 187);
            this.linkShowScript.Name = "linkShowScript";
            this.linkShowScript.Size = new System.Drawing.Size(250, 176);
            this.linkShowScript.TabIndex = 14;
            this.linkShowScript.TabStop = true;
            this.linkShowScript.Text = "Click here to show the script.";
            this.linkShowScript.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkShowScript.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowScript_LinkClicked);
            // 
            // lblShowScript
            // 
            this.lblShowScript.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblShowScript.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblShowScript.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShowScript.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblShowScript.Location = new System.Drawing.Point(0, 0);
            this.lblShowScript.Name = "lblShowScript";
            this.lblShowScript.Size = new System.Drawing.Size(250, 187);
            this.lblShowScript.TabIndex = 13;
            this.lblShowScript.Text = "Script is too large to show it automatically. ";
            // 
            // containerView
            // 
            this.containerView.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.containerView.Appearance.Options.UseBackColor = true;
            this.containerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerView.Location = new System.Drawing.Point(0, 0);
            this.containerView.Name = "containerView";
            this.containerView.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // containerView.Panel1
            // 
            this.containerView.Panel1.Controls.Add(this.viewer);
            this.containerView.Panel1Hidden = false;
            // 
            // containerView.Panel2
            // 
            this.containerView.Panel2.Controls.Add(this.linkShowScript);
            this.containerView.Panel2.Controls.Add(this.lblShowScript);
            this.containerView.Panel2Hidden = false;
            this.containerView.Ratio = 0.4709544F;
            this.containerView.SaveLayoutMode = Quest.Common.Forms.Layouts.SaveModes.ToFile;
            this.containerView.SaveLayoutVersion = 0;
            this.containerView.Size = new System.Drawing.Size(482, 363);
            this.containerView.SplitterPosition = 227;
            this.containerView.TabIndex = 14;
            // 
            // viewer
            // 
            this.viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewer.Language = Languages.LanguageCollection.Languages.SQL_SqlServer;
            this.viewer.Location = new System.Drawing.Point(0, 0);
            this.viewer.Name = "viewer";
            this.viewer.ReadOnly = false;
            this.viewer.ShowExecute = false;
            this.viewer.ShowOpenFile = false;
            this.viewer.ShowPositionPanel = false;
            this.viewer.ShowSaveFile = false;
            this.viewer.ShowToolStrip = false;
            this.viewer.Size = new System.Drawing.Size(227, 363);
            this.viewer.TabIndex = 0;
            this.viewer.WordWrap = true;
            this.viewer.Changed += new System.EventHandler(this.viewer_Changed);
            // 
            // ViewerWithTextSizeLimit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerView);
            this.Name = "ViewerWithTextSizeLimit";
            this.Size = new System.Drawing.Size(482, 363);
            ((System.ComponentModel.ISupportInitialize)(this.containerView)).EndInit();
            this.containerView.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #endregion
    }
}
