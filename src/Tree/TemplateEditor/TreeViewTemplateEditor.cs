/*
 * A DevExpress user control for editing a tree view template, built around a TemplateEditor model.
 * InitializeView must run first: it builds the model from the settings' set and clears every child
 * view. LoadTemplate or the New/Load toolbar buttons then fill the tree, the default settings and
 * the filters through InitializeTemplate. Edits reported by the tree or the default settings pass
 * through OnChanged, which marks the control dirty and enables saving. CheckChanged asks the user
 * before that work is discarded, and GetTemplate joins the model's state with the filters
 * currently in the filter editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
   public class TreeViewTemplateEditor: DevExpress.XtraEditors.XtraUserControl
   {
      /// <summary>
      /// Null when InitializeView got no set; LoadTemplate, GetTemplate and the toolbar actions all
      /// call into it.
      /// </summary>
      private Quest.Schema.Common.Interfaces.Viewer.Template.Editor.TemplateEditor m_editor;
      /// <summary>
      /// Dirty flag, set by OnChanged, cleared by Save, Save As, InitializeEditor and
      /// InitializeTemplate, and read by CheckChanged.
      /// </summary>
      private bool m_isChanged;
      /// <summary>
      /// The setter skips equal values, so assigning the field's starting value leaves the
      /// designer's button visibility as it is.
      /// </summary>
      private TreeViewTemplateEditorModes m_mode;

      /// <summary>
      /// Raised after each edit reported by the edit tree or the default settings control.
      /// </summary>
      public event EventHandler Changed;

      /// <summary>
      /// Save As is enabled after any change, but Save only when the model's template is not new.
      /// </summary>
      private void OnChanged()
      {
         m_isChanged = true;
         toolStripButtonSaveAs.Enabled = true;
         if (!m_editor.IsNew)
            toolStripButtonSave.Enabled = true;
         if (!ReferenceEquals(Changed, null))
            Changed(this, EventArgs.Empty);
      }

      public TreeViewTemplateEditor()
      {
         InitializeComponent();
      }

      public TreeViewTemplateEditorModes Mode
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return m_mode; }
         set
         {
            if (m_mode == value)
               return;
            m_mode = value;
            // Only WorkWithFiles shows the New, Load, Save and Save As buttons and their two
            // separators; in other modes templates move only through LoadTemplate and GetTemplate.
            bool haveFileSupport = m_mode==TreeViewTemplateEditorModes.WorkWithFiles;
            toolStripButtonNewTemplate.Visible = haveFileSupport;
            toolStripButtonLoadTemplate.Visible = haveFileSupport;
            toolStripButtonSave.Visible = haveFileSupport;
            toolStripButtonSaveAs.Visible = haveFileSupport;
            toolStripSeparator1.Visible = haveFileSupport;
            toolStripSeparator3.Visible = haveFileSupport;
         }
      }

      /// <summary>
      /// The tree and properties views get their localizers before InitializeEditor clears them;
      /// the name resolvers and filters are set up after the model exists.
      /// </summary>
      public void InitializeView(TreeViewTemplateEditorLocalizeSettings settings)
      {
         if (ReferenceEquals(settings, null))
            throw new ArgumentNullException("settings");

         editTree.InitializeView(settings.TreeTypeCachedLocalizer);

         templateItemProperties.InitializeView(settings.GroupLocalizer, settings.FiltersTypeCachedLocalizer);
         InitializeEditor(settings.Set, settings.Context);

         templateDefaultSettings.InitializeNameResolvers(settings.Context.NameResolverInfos, settings.NameResolverLocalizer);

         treeViewFiltersEditor.Initialize(settings.Context.FilterInfos, settings.Set, settings.FiltersLocalizers);
      }

      /// <summary>
      /// Affects only the open dialog, not the save dialog.
      /// </summary>
      public void SetBeginDirectory(string directory)
      {
         openFileDialog.InitialDirectory = directory;
      }

      /// <summary>
      /// Replaces the current template without calling CheckChanged, and resets the dirty flag.
      /// </summary>
      public void LoadTemplate(TreeViewTemplate template)
      {
         m_editor.OpenTemplate(template);
         InitializeTemplate();
      }

      /// <summary>
      /// Filters are read from the filter editor at call time, so the result includes filter edits
      /// that were never saved.
      /// </summary>
      public TreeViewTemplate GetTemplate()
      {
         return m_editor.GenerateTemplate(treeViewFiltersEditor.GetFilters());
      }

      #region control events

      private void toolStripButtonNewTemplate_Click(object sender, EventArgs e)
      {
         if(!CheckChanged())
            return;
         m_editor.CreateNew();
         InitializeTemplate();
      }

      private void toolStripButtonLoadTemplate_Click(object sender, EventArgs e)
      {
         if(!CheckChanged())
            return;
         // FindForm makes the containing form the owner of the dialog.
         if(openFileDialog.ShowDialog(this.FindForm())!=DialogResult.OK)
            return;
         m_editor.OpenTemplate(openFileDialog.FileName);
         InitializeTemplate();
      }

      private void toolStripButtonSave_Click(object sender, EventArgs e)
      {
         m_editor.Save(treeViewFiltersEditor.GetFilters());
         m_isChanged = false;
         // Save As stays enabled after a plain save.
         toolStripButtonSave.Enabled = false;
      }

      private void toolStripButtonSaveAs_Click(object sender, EventArgs e)
      {
         if(saveFileDialog.ShowDialog(this.FindForm())!=DialogResult.OK)
            return;
         m_editor.SaveAs(saveFileDialog.FileName, treeViewFiltersEditor.GetFilters());
         // The Save button's enabled state is left unchanged here.
         m_isChanged = false;
      }

      private void toolStripButtonAddFolder_Click(object sender, EventArgs e)
      {
         editTree.AddFolder();
      }

      private void toolStripButtonDeleteFolder_Click(object sender, EventArgs e)
      {
         editTree.RemoveFolder();
      }

      /// <summary>
      /// Returns true at once when nothing has changed; otherwise it returns true only if the user
      /// answers Yes.
      /// </summary>
      private bool CheckChanged()
      {
         DialogResult result = DialogResult.Yes;
         if (m_isChanged)
            result = MessageBox.Show("You lost your changes. Continue?", "Warning", MessageBoxButtons.YesNo);
         return result == DialogResult.Yes;
      }

      private void editTree_SelectionChanged(object sender, EventArgs e)
      {
         templateItemProperties.Initialize(editTree.SelectedNode);
         // Adding needs any selected node, but deleting needs a selected folder node.
         toolStripButtonAddFolder.Enabled = !ReferenceEquals(editTree.SelectedNode, null);
         toolStripButtonDeleteFolder.Enabled = !ReferenceEquals(editTree.SelectedNode, null) && editTree.SelectedNode.IsFolder;
      }

      private void editTree_Changed(object sender, EventArgs e)
      {
         OnChanged();
      }

      private void templateDefaultSettings_Changed(object sender, EventArgs e)
      {
         OnChanged();
      }

      #endregion

      /// <summary>
      /// A null set leaves the model null and disables New and Load; in every case the folder and
      /// save buttons are disabled, both views are cleared and the dirty flag is reset.
      /// </summary>
      private void InitializeEditor(IViewEditTreeSet set, TreeViewTemplateContext context)
      {
         bool result = !ReferenceEquals(set, null);
         if (result == false)
         {
            m_editor = null;
            // The cast picks which Initialize overload receives the null.
            editTree.Initialize((IList<TemplateEditNode>)null);
            templateItemProperties.Initialize(null);
         }
         else
            m_editor = new Quest.Schema.Common.Interfaces.Viewer.Template.Editor.TemplateEditor(set, context);
         toolStripButtonNewTemplate.Enabled = result;
         toolStripButtonLoadTemplate.Enabled = result;
         toolStripButtonAddFolder.Enabled = false;
         toolStripButtonDeleteFolder.Enabled = false;
         toolStripButtonSave.Enabled = false;
         toolStripButtonSaveAs.Enabled = false;

         editTree.Initialize((IList<TemplateEditNode>)null);
         templateItemProperties.Initialize(null);
         m_isChanged = false;
      }

      private void InitializeTemplate()
      {
         // Node names are compared with the invariant culture.
         editTree.Initialize(m_editor.Nodes, StringComparer.InvariantCulture);
         templateDefaultSettings.Initialize(m_editor.DefaultSettings);
         treeViewFiltersEditor.SetFilters(m_editor.Filters);
         // Only Save is disabled here; Save As keeps its earlier state.
         toolStripButtonSave.Enabled = false;
         m_isChanged = false;
         editTree.Focus();
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Places the toolbar above a three-tab control: Tree splits the edit tree from the item
      /// properties, Default settings starts disabled, and Filter holds the filter editor. Both
      /// file dialogs filter on *.stvt.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewTemplateEditor));
         this.splitContainer = new Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv();
         this.editTree = new Quest.Schema.Common.UI.Tree.TemplateEditor.EditTree();
         this.templateItemProperties = new Quest.Schema.Common.UI.Tree.TemplateEditor.EditTemplateItemProperties();
         this.toolStripTree = new System.Windows.Forms.ToolStrip();
         this.toolStripButtonNewTemplate = new System.Windows.Forms.ToolStripButton();
         this.toolStripButtonLoadTemplate = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
         this.toolStripButtonSaveAs = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripButtonAddFolder = new System.Windows.Forms.ToolStripButton();
         this.toolStripButtonDeleteFolder = new System.Windows.Forms.ToolStripButton();
         this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
         this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
         this.tabControl = new DevExpress.XtraTab.XtraTabControl();
         this.tabPageTree = new DevExpress.XtraTab.XtraTabPage();
         this.tabPageDefaultSettings = new DevExpress.XtraTab.XtraTabPage();
         this.templateDefaultSettings = new Quest.Schema.Common.UI.Tree.TemplateEditor.TemplateDefaultSettingsControl();
         this.tabPageFilter = new DevExpress.XtraTab.XtraTabPage();
         this.treeViewFiltersEditor = new Quest.Schema.Common.UI.Tree.TemplateEditor.TreeViewFiltersEditor();
         this.treeViewFiltersEditor1 = new Quest.Schema.Common.UI.Tree.TemplateEditor.TreeViewFiltersEditor();
         this.treeViewFiltersEditor2 = new Quest.Schema.Common.UI.Tree.TemplateEditor.TreeViewFiltersEditor();
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
         this.splitContainer.SuspendLayout();
         this.toolStripTree.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
         this.tabControl.SuspendLayout();
         this.tabPageTree.SuspendLayout();
         this.tabPageDefaultSettings.SuspendLayout();
         this.tabPageFilter.SuspendLayout();
         this.SuspendLayout();
         // 
         // splitContainer
         // 
         this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
         this.splitContainer.Location = new System.Drawing.Point(0, 0);
         this.splitContainer.Name = "splitContainer";
         this.splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
         // 
         // splitContainer.Panel1
         // 
         this.splitContainer.Panel1.Controls.Add(this.editTree);
         this.splitContainer.Panel1Hidden = false;
         // 
         // splitContainer.Panel2
         // 
         this.splitContainer.Panel2.Controls.Add(this.templateItemProperties);
         this.splitContainer.Panel2Hidden = false;
         this.splitContainer.Ratio = 0.3453537F;
         this.splitContainer.SaveLayoutMode = Quest.Common.Forms.Layouts.SaveModes.SaveLayout;
         this.splitContainer.SaveLayoutVersion = 0;
         this.splitContainer.Size = new System.Drawing.Size(721, 449);
         this.splitContainer.SplitterPosition = 249;
         this.splitContainer.TabIndex = 0;
         // 
         // editTree
         // 
         this.editTree.Dock = System.Windows.Forms.DockStyle.Fill;
         this.editTree.Location = new System.Drawing.Point(0, 0);
         this.editTree.Name = "editTree";
         this.editTree.Size = new System.Drawing.Size(249, 449);
         this.editTree.TabIndex = 1;
         this.editTree.SelectionChanged += new System.EventHandler(this.editTree_SelectionChanged);
         this.editTree.Changed += new System.EventHandler(this.editTree_Changed);
         // 
         // templateItemProperties
         // 
         this.templateItemProperties.Dock = System.Windows.Forms.DockStyle.Fill;
         this.templateItemProperties.Location = new System.Drawing.Point(0, 0);
         this.templateItemProperties.Name = "templateItemProperties";
         this.templateItemProperties.Size = new System.Drawing.Size(467, 449);
         this.templateItemProperties.TabIndex = 0;
         // 
         // toolStripTree
         // 
         this.toolStripTree.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
         this.toolStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNewTemplate,
            this.toolStripButtonLoadTemplate,
            this.toolStripSeparator3,
            this.toolStripButtonSave,
            this.toolStripButtonSaveAs,
            this.toolStripSeparator1,
            this.toolStripButtonAddFolder,
            this.toolStripButtonDeleteFolder});
         this.toolStripTree.Location = new System.Drawing.Point(0, 0);
         this.toolStripTree.Name = "toolStripTree";
         this.toolStripTree.Size = new System.Drawing.Size(727, 25);
         this.toolStripTree.TabIndex = 0;
         this.toolStripTree.Text = "toolStrip1";
         // 
         // toolStripButtonNewTemplate
         // 
         this.toolStripButtonNewTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonNewTemplate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewTemplate.Image")));
         this.toolStripButtonNewTemplate.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonNewTemplate.Name = "toolStripButtonNewTemplate";
         this.toolStripButtonNewTemplate.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonNewTemplate.Text = "Create new template";
         this.toolStripButtonNewTemplate.Click += new System.EventHandler(this.toolStripButtonNewTemplate_Click);
         // 
         // toolStripButtonLoadTemplate
         // 
         this.toolStripButtonLoadTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonLoadTemplate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLoadTemplate.Image")));
         this.toolStripButtonLoadTemplate.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonLoadTemplate.Name = "toolStripButtonLoadTemplate";
         this.toolStripButtonLoadTemplate.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonLoadTemplate.Text = "Load existing template";
         this.toolStripButtonLoadTemplate.Click += new System.EventHandler(this.toolStripButtonLoadTemplate_Click);
         // 
         // toolStripSeparator3
         // 
         this.toolStripSeparator3.Name = "toolStripSeparator3";
         this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
         // 
         // toolStripButtonSave
         // 
         this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
         this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonSave.Name = "toolStripButtonSave";
         this.toolStripButtonSave.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonSave.Text = "Save template";
         this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
         // 
         // toolStripButtonSaveAs
         // 
         this.toolStripButtonSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSaveAs.Image")));
         this.toolStripButtonSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonSaveAs.Name = "toolStripButtonSaveAs";
         this.toolStripButtonSaveAs.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonSaveAs.Text = "Save template as";
         this.toolStripButtonSaveAs.Click += new System.EventHandler(this.toolStripButtonSaveAs_Click);
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
         // 
         // toolStripButtonAddFolder
         // 
         this.toolStripButtonAddFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonAddFolder.Enabled = false;
         this.toolStripButtonAddFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddFolder.Image")));
         this.toolStripButtonAddFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonAddFolder.Name = "toolStripButtonAddFolder";
         this.toolStripButtonAddFolder.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonAddFolder.Text = "Add folder";
         this.toolStripButtonAddFolder.Click += new System.EventHandler(this.toolStripButtonAddFolder_Click);
         // 
         // toolStripButtonDeleteFolder
         // 
         this.toolStripButtonDeleteFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonDeleteFolder.Enabled = false;
         this.toolStripButtonDeleteFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteFolder.Image")));
         this.toolStripButtonDeleteFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonDeleteFolder.Name = "toolStripButtonDeleteFolder";
         this.toolStripButtonDeleteFolder.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonDeleteFolder.Text = "Delete folder";
         this.toolStripButtonDeleteFolder.Click += new System.EventHandler(this.toolStripButtonDeleteFolder_Click);
         // 
         // openFileDialog
         // 
         this.openFileDialog.DefaultExt = "stvt";
         this.openFileDialog.FileName = "template";
         this.openFileDialog.Filter = "Tree view templates|*.stvt";
         this.openFileDialog.Title = "Load template";
         // 
         // saveFileDialog
         // 
         this.saveFileDialog.DefaultExt = "stvt";
         this.saveFileDialog.Filter = "Tree view templates|*.stvt";
         this.saveFileDialog.Title = "Save template";
         // 
         // tabControl
         // 
         this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tabControl.Location = new System.Drawing.Point(0, 25);
         this.tabControl.Name = "tabControl";
         this.tabControl.SelectedTabPage = this.tabPageTree;
         this.tabControl.Size = new System.Drawing.Size(727, 476);
         this.tabControl.TabIndex = 1;
         this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageTree,
            this.tabPageDefaultSettings,
            this.tabPageFilter});
         // 
         // tabPageTree
         // 
         this.tabPageTree.Controls.Add(this.splitContainer);
         this.tabPageTree.Name = "tabPageTree";
         this.tabPageTree.Size = new System.Drawing.Size(721, 449);
         this.tabPageTree.Text = "Tree";
         // 
         // tabPageDefaultSettings
         // 
         this.tabPageDefaultSettings.Controls.Add(this.templateDefaultSettings);
         this.tabPageDefaultSettings.Name = "tabPageDefaultSettings";
         this.tabPageDefaultSettings.Size = new System.Drawing.Size(721, 449);
         this.tabPageDefaultSettings.Text = "Default settings";
         // 
         // templateDefaultSettings
         // 
         this.templateDefaultSettings.Dock = System.Windows.Forms.DockStyle.Fill;
         this.templateDefaultSettings.Enabled = false;
         this.templateDefaultSettings.Location = new System.Drawing.Point(0, 0);
         this.templateDefaultSettings.Name = "templateDefaultSettings";
         this.templateDefaultSettings.Size = new System.Drawing.Size(721, 449);
         this.templateDefaultSettings.TabIndex = 0;
         this.templateDefaultSettings.Changed += new System.EventHandler(this.templateDefaultSettings_Changed);
         // 
         // tabPageFilter
         // 
         this.tabPageFilter.Controls.Add(this.treeViewFiltersEditor);
         this.tabPageFilter.Name = "tabPageFilter";
         this.tabPageFilter.Size = new System.Drawing.Size(721, 449);
         this.tabPageFilter.Text = "Filter";
         // 
         // treeViewFiltersEditor
         // 
         this.treeViewFiltersEditor.Dock = System.Windows.Forms.DockStyle.Fill;
         this.treeViewFiltersEditor.Location = new System.Drawing.Point(0, 0);
         this.treeViewFiltersEditor.Name = "treeViewFiltersEditor";
         this.treeViewFiltersEditor.Size = new System.Drawing.Size(721, 449);
         this.treeViewFiltersEditor.TabIndex = 0;
         // 
         // treeViewFiltersEditor1
         // 
         this.treeViewFiltersEditor1.Location = new System.Drawing.Point(0, 0);
         this.treeViewFiltersEditor1.Name = "treeViewFiltersEditor1";
         this.treeViewFiltersEditor1.Size = new System.Drawing.Size(526, 411);
         this.treeViewFiltersEditor1.TabIndex = 0;
         // 
         // treeViewFiltersEditor2
         // 
         this.treeViewFiltersEditor2.Location = new System.Drawing.Point(0, 0);
         this.treeViewFiltersEditor2.Name = "treeViewFiltersEditor2";
         this.treeViewFiltersEditor2.Size = new System.Drawing.Size(526, 411);
         this.treeViewFiltersEditor2.TabIndex = 0;
         // 
         // TreeViewTemplateEditor
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.tabControl);
         this.Controls.Add(this.toolStripTree);
         this.MinimumSize = new System.Drawing.Size(300, 300);
         this.Name = "TreeViewTemplateEditor";
         this.Size = new System.Drawing.Size(727, 501);
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
         this.splitContainer.ResumeLayout(false);
         this.toolStripTree.ResumeLayout(false);
         this.toolStripTree.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
         this.tabControl.ResumeLayout(false);
         this.tabPageTree.ResumeLayout(false);
         this.tabPageDefaultSettings.ResumeLayout(false);
         this.tabPageFilter.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv splitContainer;
      private System.Windows.Forms.ToolStrip toolStripTree;
      private System.Windows.Forms.ToolStripButton toolStripButtonAddFolder;
      private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFolder;
      private EditTree editTree;
      private EditTemplateItemProperties templateItemProperties;
      private System.Windows.Forms.ToolStripButton toolStripButtonNewTemplate;
      private System.Windows.Forms.ToolStripButton toolStripButtonLoadTemplate;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripButton toolStripButtonSave;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
      private System.Windows.Forms.ToolStripButton toolStripButtonSaveAs;
      private System.Windows.Forms.OpenFileDialog openFileDialog;
      private System.Windows.Forms.SaveFileDialog saveFileDialog;
      private DevExpress.XtraTab.XtraTabControl tabControl;
      private DevExpress.XtraTab.XtraTabPage tabPageTree;
      private DevExpress.XtraTab.XtraTabPage tabPageDefaultSettings;
      private TemplateDefaultSettingsControl templateDefaultSettings;
      private DevExpress.XtraTab.XtraTabPage tabPageFilter;
      private TreeViewFiltersEditor treeViewFiltersEditor1;
      private TreeViewFiltersEditor treeViewFiltersEditor2;
      /// <summary>
      /// The filter editor on the Filter tab; every save and GetTemplate reads its filters.
      /// </summary>
      private TreeViewFiltersEditor treeViewFiltersEditor;

   }
}
