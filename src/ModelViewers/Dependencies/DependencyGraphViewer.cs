/*
 * WinForms control that hosts a WPF dependency graph in an ElementHost and drives it through a
 * SchemaDependencyControlController. The constructor installs the controller and host and enables
 * focus and multi-selection. The platform reaches the controller on DI activation. Callers then
 * pass a dependency manager to Initialize and use SetRootNode to show a root object's
 * dependencies.
 */
using System.ComponentModel;
using System.Windows;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.ModelViewers.Dependencies.DependencyTree;
using Quest.Schema.Common.UI.WPF.Dependencies;
using Quest.Shared.WPF.Dependencies;

namespace Quest.Schema.Common.UI.ModelViewers.Dependencies
{
	public class DependencyGraphViewer : SchemaBaseControl
	{
		#region Construction

		public DependencyGraphViewer()
		{
			InitializeComponent();

			dependencyControl.Controller = new SchemaDependencyControlController();
			dependencyControl.WinFormsHost = new WinFormsHost(elementHost);
			dependencyControl.ItemFocusEnabled = true;
			dependencyControl.MultiSelectionEnabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !ReferenceEquals(components, null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion





		protected override void OnDIContainerActivated()
		{
			base.OnDIContainerActivated();
			// Each DI activation copies the Platform value to the controller, after the base class
			// has handled the activation.
			Controller.Platform = Platform;
		}

		public SchemaDependencyControlController Controller
		{
			// The cast holds because the constructor installs a SchemaDependencyControlController;
			// assigning a controller of another type would make this throw InvalidCastException.
			get { return (SchemaDependencyControlController) dependencyControl.Controller; }
		}

		public void Initialize(DependencyManager manager)
		{
			Controller.Initialize(manager);
		}

        public void SetRootNode(SearchLevels<string> root)
        {
            // Clearing first makes SetRootNode replace the graph rather than add to what was shown
            // before.
            dependencyControl.Controller.Clear();
		    Controller.AddDependencies(root);
        }





		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private System.Windows.Forms.Integration.ElementHost elementHost;
		private Quest.Shared.WPF.Dependencies.DependencyControl dependencyControl;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.elementHost = new System.Windows.Forms.Integration.ElementHost();
			this.dependencyControl = new Quest.Shared.WPF.Dependencies.DependencyControl();
			this.SuspendLayout();
			// 
			// elementHost
			// 
			this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementHost.Location = new System.Drawing.Point(0, 0);
			this.elementHost.Name = "elementHost";
			this.elementHost.TabIndex = 0;
			this.elementHost.Text = "dependencyGraphHost";
			this.elementHost.Child = this.dependencyControl;
			// 
			// DependencyGraphViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.elementHost);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "DependencyGraphViewer";
			this.Size = new System.Drawing.Size(394, 365);
			this.ResumeLayout(false);

		}

		#endregion Component Designer generated code
	}
}
