namespace Quest.Schema.Common.UI.ModelViewers.Single.Panels
{
	partial class DependenciesPanel
	{
		private System.ComponentModel.IContainer components;
		private Quest.Schema.Common.UI.ModelViewers.Dependencies.DependenceViewer m_dependanceViewer;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			m_dependanceViewer = new Quest.Schema.Common.UI.ModelViewers.Dependencies.DependenceViewer();
			SuspendLayout();
			// 
			// m_dependanceViewer
			// 
			m_dependanceViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			m_dependanceViewer.Location = new System.Drawing.Point(0, 0);
			m_dependanceViewer.Name = "m_dependanceViewer";
			m_dependanceViewer.ShowDependenceDetails = true;
			m_dependanceViewer.ShowRoot = true;
			m_dependanceViewer.Size = new System.Drawing.Size(266, 262);
			m_dependanceViewer.TabIndex = 1;
			// 
			// DependenciesPanel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(m_dependanceViewer);
			Name = "DependenciesPanel";
			Size = new System.Drawing.Size(266, 262);
			ResumeLayout(false);
		}

		#endregion
	}
}
