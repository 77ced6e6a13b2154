using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Schema.Common.UI.TextViewer;
using Quest.Schema.Common.UI.TextViewer.Languages;

namespace Quest.Schema.Common.UI.ModelViewers.Single.Panels
{
	partial class ScriptPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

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
			this.scriptViewer = new Viewer();
			this.SuspendLayout();
			// 
			// scriptViewer
			// 
			this.scriptViewer.Appearance.Options.UseBackColor = true;
			this.scriptViewer.Dock = DockStyle.Fill;
			this.scriptViewer.Language = LanguageCollection.Languages.SQL_SqlServer;
			this.scriptViewer.Location = new Point(0, 0);
			this.scriptViewer.Name = "scriptViewer";
			this.scriptViewer.ReadOnly = false;
			this.scriptViewer.ShowExecute = false;
			this.scriptViewer.ShowOpenFile = false;
            this.scriptViewer.ShowPositionPanel = false;
			this.scriptViewer.ShowSaveFile = false;
            this.scriptViewer.ShowToolStrip = false;
			this.scriptViewer.Size = new Size(150, 150);
			this.scriptViewer.TabIndex = 1;
			this.scriptViewer.WordWrap = true;
			// 
			// ScriptPanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.scriptViewer);
			this.Name = "ScriptPanel";
			this.ResumeLayout(false);

		}

		#endregion Component Designer generated code

		#region Private fields
		private Viewer scriptViewer;
		#endregion Private fields
	}
}
