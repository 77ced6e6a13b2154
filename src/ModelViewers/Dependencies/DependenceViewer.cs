/*
 * Shows a model dependence tree in a single DependenceTreeViewControl that fills the control.
 * Initialize must run first: it builds node image and state controllers from the DI services,
 * wraps them in a TreeViewController and hands that controller the view. SetTemplate, SetRootNode
 * and TrySetRootNode then work through that controller, while ShowRoot and ShowDependenceDetails
 * pass straight through to the inner control. A null root clears the tree instead of reaching the
 * controller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Tree.TreeView;
using Quest.Schema.Common.UI.Tree.TreeView.Controller;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;

namespace Quest.Schema.Common.UI.ModelViewers.Dependencies
{
    /// <summary>
    /// Represents a generic model dependence viewer control.
    /// </summary>
    public class DependenceViewer : SchemaBaseControl
    {
        #region Components

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only child control. Its Controller is created in Initialize and is used by SetTemplate
        /// and by non-null root changes.
        /// </summary>
        private DependenceTreeViewControl treeViewControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the tree control to fill the viewer and sets OpenRootSubNodes to true on it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeViewControl = new DependenceTreeViewControl();
            this.SuspendLayout();
            // 
            // treeViewControl
            // 
            this.treeViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewControl.Location = new System.Drawing.Point(0, 0);
            this.treeViewControl.Name = "treeViewControl";
            this.treeViewControl.OpenRootSubNodes = true;
            this.treeViewControl.Size = new System.Drawing.Size(150, 150);
            this.treeViewControl.TabIndex = 0;
            // 
            // DependenceViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewControl);
            this.Name = "DependenceViewer";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DependenceViewer"/> class.
        /// </summary>
        public DependenceViewer()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the root visible.
        /// </summary>
        /// <value><b>true</b> if root is visible; <b>false</b> otherwise.</value>
        public bool ShowRoot
        {
            [DebuggerStepThrough]
            get { return this.treeViewControl.ShowRoot; }
            [DebuggerStepThrough]
            set { this.treeViewControl.ShowRoot = value; }
        }

        /// <summary>
        /// Gets or sets the dependence details visible.
        /// </summary>
        /// <value><b>true</b> if dependence details is visible; <b>false</b> otherwise.</value>
        public bool ShowDependenceDetails
        {
            [DebuggerStepThrough]
            get { return this.treeViewControl.ShowDependenceDetails; }
            [DebuggerStepThrough]
            set { this.treeViewControl.ShowDependenceDetails = value; }
        }

        /// <summary>
        /// Initializes the viewer with specified view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <exception cref="ArgumentNullException"><paramref name="view"/> is null.</exception>
        public void Initialize(ITreeView<string> view)
        {
            // The cast lets any ITreeView<string> be passed. A null view stays null
            // and fails the check in the other overload with ArgumentNullException. A view that
            // lacks the three-argument interface throws InvalidCastException here.
            this.Initialize((ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent>)view);
        }

        /// <summary>
        /// Initializes the viewer with specified view.
        /// </summary>
        /// <param name="treeView">The model tree view.</param>
        /// <exception cref="ArgumentNullException"><paramref name="treeView"/> is null.</exception>
        public void Initialize(ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> treeView)
        {
            if (object.ReferenceEquals(treeView, null))
                throw new ArgumentNullException("treeView");

            // Both services are fetched from the DI container on every call.
            var viewerService = DIContainer.Get<SchemaUIService>();
            var schemaUI = DIContainer.Get<SchemaViewerUIService>();

            // do not make handling of these controllers shared
            // because can change KeyFormatter if overrides
            NodeController<string, ModelTreeViewNodeContent> controller = 
                new NodeController<string, ModelTreeViewNodeContent>(
                    schemaUI.GetDependenceViewerNodeImageController(
                        viewerService.GetDependTypeLocalizer()), 
                    schemaUI.GetDependenceViewerNodeStateController(
                        viewerService.GetTypeLocalizer()));
            // Unlike the model tree viewer, the image controller here takes the dependence type
            // localizer while the state controller takes the plain type localizer. The
            // TreeViewController is also built with a second argument of true.
            this.treeViewControl.Controller = 
                new TreeViewController<ModelTreeViewNodeContent>(controller, true);

            // The view goes to the controller rather than to the control itself. A second
            // Initialize call builds and assigns another controller.
            this.treeViewControl.Controller.Initialize(treeView);
        }

        /// <summary>
        /// Sets the data template.
        /// </summary>
        /// <param name="template">The data template.</param>
        public void SetTemplate(TreeViewTemplate template)
        {
            // Relies on Initialize having set Controller first.
            this.treeViewControl.Controller.ChangeTreeTemplate(template);
        }

        #region Set root

        /// <summary>
        /// Sets the root node.
        /// </summary>
        /// <param name="root">root object.</param>
        public void SetRootNode(SearchLevels<string> root)
        {
            // A null root clears the inner control and skips the controller. Any other root is
            // passed to ChangeRoot.
            if (object.ReferenceEquals(root, null))
            {
                this.treeViewControl.Clear();
                return;
            }

            this.treeViewControl.Controller.ChangeRoot(root);
        }

        /// <summary>
        /// Trys to set the root node.
        /// </summary>
        /// <param name="root">root object.</param>
        public void TrySetRootNode(SearchLevels<string> root)
        {
            // Same null handling as SetRootNode, but non-null roots go to TryChangeRoot instead of
            // ChangeRoot.
            if (object.ReferenceEquals(root, null))
            {
                this.treeViewControl.Clear();
                return;
            }

            this.treeViewControl.Controller.TryChangeRoot(root);
        }
        #endregion
    }
}
