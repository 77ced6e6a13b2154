namespace Quest.Schema.Common.UI.Common
{
    partial class CaptionWithCheckButtons
    {
        private System.ComponentModel.IContainer components;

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
            this.buttonClearAll = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCheckAll = new DevExpress.XtraEditors.SimpleButton();
            this.label = new DevExpress.XtraEditors.LabelControl();
            this.labelToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.SuspendLayout();
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonClearAll.Location = new System.Drawing.Point(729, 5);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new System.Drawing.Size(75, 23);
            this.buttonClearAll.TabIndex = 9;
            this.buttonClearAll.Text = "&Uncheck All";
            this.buttonClearAll.Click += new System.EventHandler(this.OnClearAllClicked);
            // 
            // buttonCheckAll
            // 
            this.buttonCheckAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCheckAll.Location = new System.Drawing.Point(648, 5);
            this.buttonCheckAll.Name = "buttonCheckAll";
            this.buttonCheckAll.Size = new System.Drawing.Size(75, 23);
            this.buttonCheckAll.TabIndex = 8;
            this.buttonCheckAll.Text = "C&heck All";
            this.buttonCheckAll.Click += new System.EventHandler(this.OnCheckAllClicked);
            // 
            // label
            // 
            this.label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label.Location = new System.Drawing.Point(3, 3);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(641, 27);
            this.label.TabIndex = 7;
            this.label.Text = "Caption";
            this.label.ToolTipController = this.labelToolTipController;
            // 
            // CaptionWithCheckButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClearAll);
            this.Controls.Add(this.buttonCheckAll);
            this.Controls.Add(this.label);
            this.Name = "CaptionWithCheckButtons";
            this.Size = new System.Drawing.Size(804, 32);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton buttonClearAll;
        private DevExpress.XtraEditors.SimpleButton buttonCheckAll;
        private DevExpress.XtraEditors.LabelControl label;
        private DevExpress.Utils.ToolTipController labelToolTipController;
    }
}
