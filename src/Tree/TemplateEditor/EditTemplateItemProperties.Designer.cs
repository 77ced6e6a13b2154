using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.UI.Tree.TemplateEditor;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
    partial class EditTemplateItemProperties
    {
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTemplateItemProperties));
            this.gridItemsIndexes = new Quest.Common.Forms.DE.DETreeList(this.components);
            this.treeClmnGroup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeClmnIndex = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridCustomLoads = new DevExpress.XtraGrid.GridControl();
            this.gridViewCustomLoads = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelCustomLoads = new DevExpress.XtraEditors.LabelControl();
            this.labelItemsIndexes = new DevExpress.XtraEditors.LabelControl();
            this.buttonAddItemsIndex = new DevExpress.XtraEditors.SimpleButton();
            this.buttonRemoveIndex = new DevExpress.XtraEditors.SimpleButton();
            this.imageListTypes = new System.Windows.Forms.ImageList(this.components);
            this.buttonAddSubIndex = new DevExpress.XtraEditors.SimpleButton();
            this.sortingEditor = new Quest.Schema.Common.UI.Tree.TemplateEditor.SortingEditor();
            this.chkOrder = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridItemsIndexes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCustomLoads)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCustomLoads)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridItemsIndexes
            // 
            this.gridItemsIndexes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridItemsIndexes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeClmnGroup,
            this.treeClmnIndex});
            this.gridItemsIndexes.Location = new System.Drawing.Point(19, 27);
            this.gridItemsIndexes.Name = "gridItemsIndexes";
            this.gridItemsIndexes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.gridItemsIndexes.Size = new System.Drawing.Size(501, 145);
            this.gridItemsIndexes.TabIndex = 0;
            this.gridItemsIndexes.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.gridItemsIndexes_CustomNodeCellEdit);
            this.gridItemsIndexes.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.gridItemsIndexes_FocusedNodeChanged);
            this.gridItemsIndexes.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.gridItemsIndexes_CellValueChanging);
            this.gridItemsIndexes.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.gridItemsIndexes_CellValueChanged);
            // 
            // treeClmnGroup
            // 
            this.treeClmnGroup.Caption = "Group";
            this.treeClmnGroup.FieldName = "Group";
            this.treeClmnGroup.Name = "treeClmnGroup";
            this.treeClmnGroup.Visible = true;
            this.treeClmnGroup.VisibleIndex = 0;
            // 
            // treeClmnIndex
            // 
            this.treeClmnIndex.Caption = "Index";
            this.treeClmnIndex.FieldName = "Index";
            this.treeClmnIndex.Name = "treeClmnIndex";
            this.treeClmnIndex.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            this.treeClmnIndex.Visible = true;
            this.treeClmnIndex.VisibleIndex = 1;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Any", 0)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // gridCustomLoads
            // 
            this.gridCustomLoads.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridCustomLoads.Location = new System.Drawing.Point(19, 223);
            this.gridCustomLoads.MainView = this.gridViewCustomLoads;
            this.gridCustomLoads.Name = "gridCustomLoads";
            this.gridCustomLoads.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit});
            this.gridCustomLoads.Size = new System.Drawing.Size(501, 105);
            this.gridCustomLoads.TabIndex = 1;
            this.gridCustomLoads.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCustomLoads});
            // 
            // gridViewCustomLoads
            // 
            this.gridViewCustomLoads.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSelected,
            this.gridColumnName});
            this.gridViewCustomLoads.GridControl = this.gridCustomLoads;
            this.gridViewCustomLoads.Name = "gridViewCustomLoads";
            this.gridViewCustomLoads.OptionsView.ShowColumnHeaders = false;
            this.gridViewCustomLoads.OptionsView.ShowGroupPanel = false;
            this.gridViewCustomLoads.OptionsView.ShowIndicator = false;
            this.gridViewCustomLoads.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gridColumnSelected
            // 
            this.gridColumnSelected.Caption = "Selected";
            this.gridColumnSelected.ColumnEdit = this.repositoryItemCheckEdit;
            this.gridColumnSelected.FieldName = "Selected";
            this.gridColumnSelected.Name = "gridColumnSelected";
            this.gridColumnSelected.OptionsColumn.FixedWidth = true;
            this.gridColumnSelected.Visible = true;
            this.gridColumnSelected.VisibleIndex = 0;
            this.gridColumnSelected.Width = 20;
            // 
            // repositoryItemCheckEdit
            // 
            this.repositoryItemCheckEdit.AutoHeight = false;
            this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "gridColumnName";
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowFocus = false;
            this.gridColumnName.OptionsColumn.ReadOnly = true;
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            // 
            // labelCustomLoads
            // 
            this.labelCustomLoads.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCustomLoads.Location = new System.Drawing.Point(3, 207);
            this.labelCustomLoads.Name = "labelCustomLoads";
            this.labelCustomLoads.Size = new System.Drawing.Size(68, 13);
            this.labelCustomLoads.TabIndex = 2;
            this.labelCustomLoads.Text = "Custom loads:";
            // 
            // labelItemsIndexes
            // 
            this.labelItemsIndexes.Location = new System.Drawing.Point(3, 11);
            this.labelItemsIndexes.Name = "labelItemsIndexes";
            this.labelItemsIndexes.Size = new System.Drawing.Size(73, 13);
            this.labelItemsIndexes.TabIndex = 5;
            this.labelItemsIndexes.Text = "Items\' indexes:";
            // 
            // buttonAddItemsIndex
            // 
            this.buttonAddItemsIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddItemsIndex.Location = new System.Drawing.Point(266, 178);
            this.buttonAddItemsIndex.Name = "buttonAddItemsIndex";
            this.buttonAddItemsIndex.Size = new System.Drawing.Size(103, 23);
            this.buttonAddItemsIndex.TabIndex = 6;
            this.buttonAddItemsIndex.Text = "Add index";
            this.buttonAddItemsIndex.Click += new System.EventHandler(this.buttonAddItemsIndex_Click);
            // 
            // buttonRemoveIndex
            // 
            this.buttonRemoveIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveIndex.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveIndex.Image")));
            this.buttonRemoveIndex.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.buttonRemoveIndex.Location = new System.Drawing.Point(484, 178);
            this.buttonRemoveIndex.Name = "buttonRemoveIndex";
            this.buttonRemoveIndex.Size = new System.Drawing.Size(36, 23);
            this.buttonRemoveIndex.TabIndex = 7;
            this.buttonRemoveIndex.Click += new System.EventHandler(this.buttonRemoveIndex_Click);
            // 
            // imageListTypes
            // 
            this.imageListTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageListTypes.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTypes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonAddSubIndex
            // 
            this.buttonAddSubIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddSubIndex.Location = new System.Drawing.Point(375, 178);
            this.buttonAddSubIndex.Name = "buttonAddSubIndex";
            this.buttonAddSubIndex.Size = new System.Drawing.Size(103, 23);
            this.buttonAddSubIndex.TabIndex = 8;
            this.buttonAddSubIndex.Text = "Add sub index";
            this.buttonAddSubIndex.Click += new System.EventHandler(this.buttonAddSubIndex_Click);
            // 
            // sortingEditor
            // 
            this.sortingEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sortingEditor.Location = new System.Drawing.Point(6, 350);
            this.sortingEditor.MinimumSize = new System.Drawing.Size(280, 90);
            this.sortingEditor.Name = "sortingEditor";
            this.sortingEditor.Size = new System.Drawing.Size(280, 90);
            this.sortingEditor.TabIndex = 10;
            // 
            // chkOrder
            // 
            this.chkOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOrder.EditValue = true;
            this.chkOrder.Location = new System.Drawing.Point(3, 334);
            this.chkOrder.Name = "chkOrder";
            this.chkOrder.Properties.Caption = "Folders and items order";
            this.chkOrder.Size = new System.Drawing.Size(147, 19);
            this.chkOrder.TabIndex = 11;
            this.chkOrder.CheckedChanged += new System.EventHandler(this.chkOrder_CheckedChanged);
            // 
            // EditTemplateItemProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkOrder);
            this.Controls.Add(this.sortingEditor);
            this.Controls.Add(this.buttonAddSubIndex);
            this.Controls.Add(this.buttonRemoveIndex);
            this.Controls.Add(this.buttonAddItemsIndex);
            this.Controls.Add(this.labelItemsIndexes);
            this.Controls.Add(this.labelCustomLoads);
            this.Controls.Add(this.gridCustomLoads);
            this.Controls.Add(this.gridItemsIndexes);
            this.Name = "EditTemplateItemProperties";
            this.Size = new System.Drawing.Size(533, 440);
            ((System.ComponentModel.ISupportInitialize)(this.gridItemsIndexes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCustomLoads)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCustomLoads)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrder.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private Quest.Common.Forms.DE.DETreeList gridItemsIndexes;
        private DevExpress.XtraGrid.GridControl gridCustomLoads;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCustomLoads;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSelected;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.LabelControl labelCustomLoads;
        private DevExpress.XtraEditors.LabelControl labelItemsIndexes;
        private DevExpress.XtraEditors.SimpleButton buttonAddItemsIndex;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.SimpleButton buttonRemoveIndex;
        private System.Windows.Forms.ImageList imageListTypes;
        private TreeListColumn treeClmnGroup;
        private TreeListColumn treeClmnIndex;
        private DevExpress.XtraEditors.SimpleButton buttonAddSubIndex;

        private SortingEditor sortingEditor;
        private DevExpress.XtraEditors.CheckEdit chkOrder;
    }
}
