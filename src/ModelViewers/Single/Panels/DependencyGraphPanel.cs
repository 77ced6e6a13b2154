/*
 * Hosts a dependency graph viewer that fills the panel. Initialize gives the viewer the manager's
 * dependency manager, and each change of focused object re-roots the graph on the new object's
 * search levels.
 */
using System;
using System.ComponentModel;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.UI.ModelViewers.Dependencies;

namespace Quest.Schema.Common.UI.ModelViewers.Single.Panels
{
    public class DependencyGraphPanel : SingleModelPanel
    {
        private IContainer components = null;

        DependencyGraphViewer m_viewer;

        public DependencyGraphPanel()
        {
            InitializeComponent();
        }

        public override void Initialize(IModelViewManager manager, params object[] args)
        {
            base.Initialize(manager, args);

            m_viewer.Initialize(Manager.GetDependencyManager());
        }

        protected override void OnFocusedObjectChanged(SearchLevels<string> obj)
        {
            m_viewer.SetRootNode(obj);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the viewer is created, docked to fill the panel and added,
        /// then resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_viewer = new Quest.Schema.Common.UI.ModelViewers.Dependencies.DependencyGraphViewer();
            this.SuspendLayout();
            //
            // m_viewer
            //
            this.m_viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_viewer.Location = new System.Drawing.Point(0, 0);
            this.m_viewer.Name = "m_viewer";
            this.m_viewer.Size = new System.Drawing.Size(266, 262);
            this.m_viewer.TabIndex = 1;
            //
            // DependenciesPanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_viewer);
            this.Name = "DependenciesPanel";
            this.Size = new System.Drawing.Size(266, 262);
            this.ResumeLayout(false);
        }
    }
}
