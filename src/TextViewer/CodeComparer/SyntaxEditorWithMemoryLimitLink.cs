/*
 * Shows script text in a syntax editor. If the editor throws while the text is being loaded, the
 * control switches to a panel with a link, and clicking it writes the stored text to a temporary
 * .sql file and opens that file. The two views are the two panels of one split container, and
 * ChangeView shows one of them and raises ViewTypeChanged only when the mode actually changes. In
 * link mode, Text returns the stored string rather than the editor's contents.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ActiproSoftware.Drawing;
using ActiproSoftware.SyntaxEditor;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Base;
using Quest.Common.Forms.DE.SplitPanel;
using Quest.Shared.IO;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
  public class SyntaxEditorWithMemoryLimitLink : XtraUserControl
  {
    public const Decimal DefaultMaxScriptSize = 0M;

    private IContainer components;
    private LinkLabel linkShowScript;
    private LabelControl lblShowScript;
    private SplitContainerAdv containerView;
    private SyntaxEditorAdv viewer;
    private SyntaxEditorWithMemoryLimitLink.ScriptViewTypes m_currentViewType;
    /// <summary>
    /// Keeps the last assigned text so it can still be read and written out when the editor failed
    /// to load it.
    /// </summary>
    private string m_scriptText = string.Empty;
    private Decimal m_maxScriptSize;
    private EventHandler m_triggerViewTypeChanged;

    public enum ScriptViewTypes
    {
      Text,
      OpenScriptLink,
    }

    public SyntaxEditorWithMemoryLimitLink()
    {
      this.InitializeComponent();
      // Since m_currentViewType already defaults to Text, this only shows the editor panel and
      // raises no event.
      this.ChangeView(SyntaxEditorWithMemoryLimitLink.ScriptViewTypes.Text);
    }

    public event EventHandler ViewTypeChanged
    {
      add
      {
        this.m_triggerViewTypeChanged += value;
      }
      remove
      {
        this.m_triggerViewTypeChanged -= value;
      }
    }

    private void OnViewTypeChanged()
    {
      if (this.m_triggerViewTypeChanged == null)
        return;
      this.m_triggerViewTypeChanged(this, EventArgs.Empty);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Places the editor in Panel1, and the link and message label in Panel2.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (SyntaxEditorWithMemoryLimitLink));
      SEDocumentAdv sedocumentAdv = new SEDocumentAdv();
      VisualStudio2005SyntaxEditorRenderer editorRenderer = new VisualStudio2005SyntaxEditorRenderer();
      this.linkShowScript = new LinkLabel();
      this.lblShowScript = new LabelControl();
      this.containerView = new SplitContainerAdv();
      this.viewer = new SyntaxEditorAdv();
      this.containerView.BeginInit();
      this.containerView.SuspendLayout();
      this.viewer.BeginInit();
      this.SuspendLayout();
      componentResourceManager.ApplyResources(this.linkShowScript, "linkShowScript");
      this.linkShowScript.Name = "linkShowScript";
      this.linkShowScript.TabStop = true;
      this.linkShowScript.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLblShowScript_LinkClicked);
      this.lblShowScript.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
      this.lblShowScript.Appearance.TextOptions.VAlignment = VertAlignment.Bottom;
      componentResourceManager.ApplyResources(this.lblShowScript, "lblShowScript");
      this.lblShowScript.Name = "lblShowScript";
      this.containerView.Appearance.BackColor = (Color) componentResourceManager.GetObject("containerView.Appearance.BackColor");
      this.containerView.Appearance.Options.UseBackColor = true;
      componentResourceManager.ApplyResources(this.containerView, "containerView");
      this.containerView.Name = "containerView";
      this.containerView.Orientation = System.Windows.Forms.Orientation.Vertical;
      this.containerView.Panel1.Controls.Add(this.viewer);
      this.containerView.Panel1Hidden = false;
      this.containerView.Panel2.Controls.Add(this.linkShowScript);
      this.containerView.Panel2.Controls.Add(this.lblShowScript);
      this.containerView.Panel2Hidden = false;
      this.containerView.Ratio = 0.4253112f;
      this.containerView.SaveLayoutMode = Quest.Common.Forms.Layouts.SaveModes.Context;
      this.containerView.SaveLayoutVersion = 0;
      this.containerView.SplitterPosition = 205;
      componentResourceManager.ApplyResources(this.viewer, "viewer");
      sedocumentAdv.ComparedDocs = null;
      this.viewer.Document = sedocumentAdv;
      this.viewer.HighlightBackColor = SystemColors.WindowText;
      this.viewer.HighlightForeColor = SystemColors.Window;
      this.viewer.HighlightModificationBackColor = SystemColors.WindowText;
      this.viewer.HighlightModificationForeColor = SystemColors.Window;
      this.viewer.Name = "viewer";
      editorRenderer.IndicatorMarginBackgroundFill = new SolidColorBackgroundFill(Color.WhiteSmoke);
      editorRenderer.LineNumberMarginBackgroundFill = new SolidColorBackgroundFill(Color.WhiteSmoke);
      editorRenderer.ResetAllPropertiesOnSystemColorChange = false;
      editorRenderer.ScrollBarBlockBackgroundFill = new SolidColorBackgroundFill(Color.WhiteSmoke);
      editorRenderer.SelectionMarginBackgroundFill = new SolidColorBackgroundFill(Color.WhiteSmoke);
      editorRenderer.SplitterBackgroundFill = new SolidColorBackgroundFill(Color.WhiteSmoke);
      editorRenderer.TextAreaBackgroundFill = new SolidColorBackgroundFill(Color.WhiteSmoke);
      this.viewer.Renderer = editorRenderer;
      this.viewer.TextBackgroundColor = Color.WhiteSmoke;
      componentResourceManager.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.containerView);
      this.Name = nameof (SyntaxEditorWithMemoryLimitLink);
      this.containerView.EndInit();
      this.containerView.ResumeLayout(false);
      this.viewer.EndInit();
      this.ResumeLayout(false);
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Decimal MaxScriptSize
    {
      get
      {
        return this.m_maxScriptSize;
      }
      set
      {
        this.m_maxScriptSize = value;
      }
    }

    public override string Text
    {
      get
      {
        // In link mode the editor holds no usable text, so the stored string is returned.
        if (this.m_currentViewType == SyntaxEditorWithMemoryLimitLink.ScriptViewTypes.OpenScriptLink)
          return this.m_scriptText;
        return this.viewer.Text;
      }
      set
      {
        // Stored before the attempt, so the text survives even if the editor rejects it.
        this.m_scriptText = value;
        try
        {
          // The editor panel is shown before the assignment, and any exception from either step
          // falls back to the link view.
          this.ChangeView(SyntaxEditorWithMemoryLimitLink.ScriptViewTypes.Text);
          this.viewer.Text = this.m_scriptText;
        }
        catch
        {
          this.ChangeView(SyntaxEditorWithMemoryLimitLink.ScriptViewTypes.OpenScriptLink);
        }
      }
    }

    public SyntaxEditorWithMemoryLimitLink.ScriptViewTypes CurrentViewType
    {
      get
      {
        return this.m_currentViewType;
      }
    }

    public SyntaxEditorAdv Viewer
    {
      get
      {
        return this.viewer;
      }
    }

    protected override void OnResize(EventArgs e)
    {
      // Recomputed on every resize so the label always takes half of the control's height.
      this.lblShowScript.Height = this.Height / 2;
      base.OnResize(e);
    }

    private void linkLblShowScript_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Each click writes a new temporary file. The file is not deleted here.
      PathHelper.OpenFile(this.CreateScriptFile());
    }

    private void ChangeView(SyntaxEditorWithMemoryLimitLink.ScriptViewTypes viewType)
    {
      switch (viewType)
      {
        case SyntaxEditorWithMemoryLimitLink.ScriptViewTypes.Text:
          this.containerView.PanelVisibility = SplitPanelVisibility.Panel1;
          break;
        case SyntaxEditorWithMemoryLimitLink.ScriptViewTypes.OpenScriptLink:
          this.containerView.PanelVisibility = SplitPanelVisibility.Panel2;
          break;
      }
      // Panel visibility is reapplied even for the current mode, but listeners are notified only
      // on a real change.
      if (this.m_currentViewType == viewType)
        return;
      this.m_currentViewType = viewType;
      this.OnViewTypeChanged();
    }

    private string CreateScriptFile()
    {
      string fileName;
      // Repeats until the name is unused. The name is a GUID of 32 hex digits with no hyphens,
      // plus ".sql", in the temp folder.
      do
      {
        fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString().Replace("-", "") + ".sql");
      }
      while (File.Exists(fileName));
      // FileMode.Create would overwrite an existing file, but the loop above has already chosen a
      // name that does not exist.
      using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
      {
        using (StreamWriter streamWriter = new StreamWriter(fileStream))
          streamWriter.Write(this.m_scriptText);
      }
      return fileName;
    }
  }
}
