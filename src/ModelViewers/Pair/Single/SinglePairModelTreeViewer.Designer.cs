namespace Quest.Schema.Common.UI.ModelViewers.Pair.Single
{
    partial class SinglePairModelTreeViewer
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
            this.treeViewer = new Quest.Schema.Common.UI.Tree.TreeView.View.PairModelTreeViewControl();
            this.propertyViewer = new Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair.PairPropertiesViewer();
            this.splitContainer = new Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewer
            // 
            this.treeViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewer.Location = new System.Drawing.Point(0, 0);
            this.treeViewer.Name = "treeViewer";
            this.treeViewer.RootNode = null;
            this.treeViewer.Size = new System.Drawing.Size(336, 136);
            this.treeViewer.TabIndex = 0;
            // 
            // propertyViewer
            // 
            this.propertyViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyViewer.Location = new System.Drawing.Point(0, 0);
            this.propertyViewer.Name = "propertyViewer";
            this.propertyViewer.Size = new System.Drawing.Size(336, 121);
            this.propertyViewer.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel1;
            this.splitContainer.Horizontal = false;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.splitContainer.LookAndFeel.UseWindowsXPTheme = true;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.treeViewer);
            this.splitContainer.Panel1.Text = "Panel1";
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.propertyViewer);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(336, 263);
            this.splitContainer.SplitterPosition = 136;
            this.splitContainer.TabIndex = 2;
            this.splitContainer.Text = "splitContainerControl1";
            // 
            // SinglePairModelTreeViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "SinglePairModelTreeViewer";
            this.Size = new System.Drawing.Size(336, 263);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Schema.Common.UI.Tree.TreeView.View.PairModelTreeViewControl treeViewer;
        private Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair.PairPropertiesViewer propertyViewer;
        private Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv splitContainer;
    }
}
