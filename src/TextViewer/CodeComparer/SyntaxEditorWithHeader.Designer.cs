namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    partial class SyntaxEditorWithHeader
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
            this.m_viewer = new SyntaxEditorWithMemoryLimitLink();
            this.labelCaption = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // m_viewer
            // 
            this.m_viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_viewer.Location = new System.Drawing.Point(0, 21);
            this.m_viewer.Name = "m_viewer";
            this.m_viewer.Size = new System.Drawing.Size(176, 211);
            this.m_viewer.TabIndex = 0;
            // 
            // labelCaption
            // 
            this.labelCaption.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCaption.AutoEllipsis = true;
            this.labelCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCaption.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Padding = new System.Windows.Forms.Padding(4);
            this.labelCaption.Size = new System.Drawing.Size(176, 21);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "Header";
            // 
            // SyntaxEditorWithHeader
            // 
            this.Controls.Add(this.m_viewer);
            this.Controls.Add(this.labelCaption);
            this.Name = "SyntaxEditorWithHeader";
            this.Size = new System.Drawing.Size(176, 232);
            this.ResumeLayout(false);

        }

        #endregion

        private SyntaxEditorWithMemoryLimitLink m_viewer;
        private DevExpress.XtraEditors.LabelControl labelCaption;

    }
}
