namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    partial class MultiPairModelTargetsPanel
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
            this.targetsViewer = new TargetsViewer();
            this.SuspendLayout();
            // 
            // targetsViewer
            // 
            this.targetsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.targetsViewer.EnableSelection = true;
            this.targetsViewer.Location = new System.Drawing.Point(0, 0);
            this.targetsViewer.Name = "targetsViewer";
            this.targetsViewer.Size = new System.Drawing.Size(364, 440);
            this.targetsViewer.TabIndex = 0;
            this.targetsViewer.TargetIndexChanged += new System.EventHandler(this.targetsViewer_TargetIndexChanged);
            // 
            // MultiPairModelTargetsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.targetsViewer);
            this.Name = "MultiPairModelTargetsPanel";
            this.Size = new System.Drawing.Size(364, 440);
            this.ResumeLayout(false);

        }

        #endregion

        private TargetsViewer targetsViewer;





    }
}
