using System.Windows.Forms;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.Tree.TreeView
{
    public partial class TreeViewControl<TNodeContent>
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
            if (disposing && !ReferenceEquals(components, null))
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
            this.treeUI = new DETreeList(this.components);
            this.columnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageList = new ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeUI)).BeginInit();
            this.SuspendLayout();
            // 
            // treeUI
            // 
            this.treeUI.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnName});
            this.treeUI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeUI.ImageIndexFieldName = "";
            this.treeUI.Location = new System.Drawing.Point(0, 0);
            this.treeUI.Name = "treeUI";
            this.treeUI.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeUI.OptionsView.ShowColumns = false;
            this.treeUI.OptionsView.ShowHorzLines = false;
            this.treeUI.OptionsView.ShowIndicator = false;
            this.treeUI.OptionsView.ShowRoot = false;
            this.treeUI.OptionsView.ShowVertLines = false;
            this.treeUI.ParentFieldName = "";
            this.treeUI.Size = new System.Drawing.Size(214, 150);
            this.treeUI.TabIndex = 5;
            this.treeUI.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeUI_KeyDown);
            this.treeUI.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeUI_AfterFocusNode);
            this.treeUI.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeUI_BeforeCollapse);
            this.treeUI.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeUI_BeforeExpand);
            // 
            // columnName
            // 
            this.columnName.Caption = "Name";
            this.columnName.FieldName = "Name";
            this.columnName.MinWidth = 27;
            this.columnName.Name = "columnName";
            this.columnName.OptionsColumn.AllowEdit = false;
            this.columnName.OptionsColumn.AllowFocus = false;
            this.columnName.OptionsColumn.AllowMove = false;
            this.columnName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.columnName.OptionsColumn.ReadOnly = true;
            this.columnName.OptionsColumn.ShowInCustomizationForm = false;
            this.columnName.Visible = true;
            this.columnName.VisibleIndex = 0;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TreeViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeUI);
            this.Name = "TreeViewControl";
            this.Size = new System.Drawing.Size(214, 150);
            ((System.ComponentModel.ISupportInitialize)(this.treeUI)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected DETreeList treeUI;
        private ImageList imageList;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn columnName;
    }
}
