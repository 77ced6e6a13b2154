/*
 * Hosts a model tree in the left panel of a split container and a properties panel in the right
 * panel, and keeps the properties panel and a focused-object change holder in step with the tree's
 * selection. Initialize(treeView) must run before nodes are shown: it stores the view and installs
 * the node controllers, and the stored view later supplies each selected node's overview content.
 * A selection change goes through treeViewer_SelectionChanged into showProperties and then into
 * m_focusedObjectHolder, which listeners read through FocusedObjectHolder. The View property
 * chooses which split panels are visible and clears or refills the properties panel to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties;
using Quest.Schema.Common.UI.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.ObjectProperties;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Single;
using Quest.Schema.Common.UI.Tree.TreeView;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;
using Quest.Schema.Common.UI.Tree.TreeView.View;
using Quest.Schema.Common.UI.Trees;
using Quest.Common.Forms;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.SplitPanel;
using Quest.Shared.Changing;
using DevExpress.XtraEditors;

namespace Quest.Schema.Common.UI.ModelViewers.Single
{
    /// <summary>
    /// Represents a view of model tree.
    /// </summary>
    public class ModelTreeViewer : SchemaBaseControl
        , IPropertyViewer
        , IViewerControl
    {
        #region Components

        /// <summary>
        /// Container passed to treeUI's constructor and disposed in Dispose. It stays null until
        /// InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SplitContainerAdv splitContainer;
        /// <summary>
        /// Tree control in the left panel. It hosts treeUI and raises the selection events that
        /// drive the properties panel.
        /// </summary>
        private ModelTreeViewControl treeViewer;
        /// <summary>
        /// DevExpress tree list placed inside treeViewer, with columns, grid lines, indicator and
        /// root lines all turned off.
        /// </summary>
        private DETreeList treeUI;
        /// <summary>
        /// Right-hand panel, filled by showProperties from the overview content of the selected
        /// node.
        /// </summary>
        private PropertiesViewer propertyViewer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The child controls are released by
            // base.Dispose along with the rest of the Controls collection.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: treeUI is docked inside treeViewer in Panel1 and propertyViewer in
        /// Panel2, split vertically with the splitter at 125 of the 470-pixel width. The two panels
        /// start at 125 and 339 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer = new Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv();
            this.treeViewer = new Quest.Schema.Common.UI.Tree.TreeView.View.ModelTreeViewControl();
            this.treeUI = new Quest.Common.Forms.DE.DETreeList(this.components);
            this.propertyViewer = new Quest.Schema.Common.UI.ObjectProperties.Viewers.Single.PropertiesViewer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            this.treeViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeUI)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.treeViewer);
            this.splitContainer.Panel1.Text = "Panel1";
            this.splitContainer.Panel1Hidden = false;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.propertyViewer);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Panel2Hidden = false;
            this.splitContainer.SaveLayoutMode = Quest.Common.Forms.Layouts.SaveModes.ApiOnly;
            this.splitContainer.SaveLayoutVersion = 0;
            this.splitContainer.Size = new System.Drawing.Size(470, 163);
            this.splitContainer.SplitterPosition = 125;
            this.splitContainer.TabIndex = 2;
            this.splitContainer.Text = "splitContainerControl1";
            // 
            // treeViewer
            // 
            this.treeViewer.Controls.Add(this.treeUI);
            this.treeViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewer.Location = new System.Drawing.Point(0, 0);
            this.treeViewer.Name = "treeViewer";
            this.treeViewer.RootNode = null;
            this.treeViewer.Size = new System.Drawing.Size(125, 163);
            this.treeViewer.TabIndex = 1;
            // 
            // treeUI
            // 
            this.treeUI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeUI.Location = new System.Drawing.Point(0, 0);
            this.treeUI.Name = "treeUI";
            this.treeUI.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeUI.OptionsView.ShowColumns = false;
            this.treeUI.OptionsView.ShowHorzLines = false;
            this.treeUI.OptionsView.ShowIndicator = false;
            this.treeUI.OptionsView.ShowRoot = false;
            this.treeUI.OptionsView.ShowVertLines = false;
            this.treeUI.Size = new System.Drawing.Size(125, 163);
            this.treeUI.TabIndex = 5;
            // 
            // propertyViewer
            // 
            this.propertyViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyViewer.Location = new System.Drawing.Point(0, 0);
            this.propertyViewer.Name = "propertyViewer";
            this.propertyViewer.Size = new System.Drawing.Size(339, 163);
            this.propertyViewer.TabIndex = 1;
            // 
            // ModelTreeViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "ModelTreeViewer";
            this.Size = new System.Drawing.Size(470, 163);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.treeViewer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeUI)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// The event occurs when view needs more space for details view.
        /// </summary>
        public event EventHandler<DetailsStateChangedEventArgs> DetailsStateChanged;

        private void OnShowDetailsClick(bool show)
        {
            if (!object.ReferenceEquals(this.DetailsStateChanged, null))
            {
                this.DetailsStateChanged(this, 
                    show ? DetailsStateChangedEventArgs.Show : DetailsStateChangedEventArgs.Hide);
            }
        }

        #endregion

        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelTreeViewer"/> class.
        /// </summary>
        public ModelTreeViewer()
        {
            // The designer setup must come first, because the subscription below needs treeViewer
            // to exist.
            this.InitializeComponent();

            this.treeViewer.SelectedNodeChange += new EventHandler<NodeSelectionChangeArgs<ModelTreeViewNodeContent>>(this.treeViewer_SelectionChanged);
            // The holder starts with null, which matches the empty selection before any tree is
            // loaded.
            this.m_focusedObjectHolder = new ChangeHolder<SearchLevels<string>>(null);
        }

        #endregion

        protected override void OnDIContainerActivated()
        {
            base.OnDIContainerActivated();
            // Runs once the DI container is available, because the system context needs
            // SchemaService and SchemaUIService from it. Later calls to Initialize(context) or
            // InitializePropertyViewer pass a new context to the same propertyViewer.Initialize.
            this.propertyViewer.Initialize(
                PropertyDisplayHelper.GetSystemPropertyViewerContext(DIContainer.Get<SchemaService>(), DIContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>()));
        }

        #region IGenericViewer

        /// <summary>
        /// Gets the indicator of fake view.
        /// </summary>
        /// <value></value>
        public bool IsFake
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// Set by Initialize(treeView). showProperties asks it for the overview content of the
        /// selected node, so it must be set before a node is selected while properties are visible.
        /// </summary>
        private ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> m_treeView;

        /// <summary>
        /// Readonly holder created in the constructor. It receives the selected node's levels on
        /// each selection change and null on Clear.
        /// </summary>
        private readonly ChangeHolder<SearchLevels<string>> m_focusedObjectHolder;
        /// <summary>
        /// Gets the changes holder with current focused object.
        /// </summary>
        /// <value></value>
        public Quest.Shared.Changing.IChangeHolder<SearchLevels<string>> FocusedObjectHolder
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_focusedObjectHolder; }
        }

        /// <summary>
        /// Gets the indicator of filters supports.
        /// </summary>
        /// <value></value>
        public bool SupportFilters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the level of the root content.
        /// </summary>
        /// <value>content level</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public byte RootLevel
        {
            // Pass-through to treeViewer. SetRootLevels writes the same value.
            get { return this.treeViewer.RootLevel; }
            set { this.treeViewer.RootLevel = value; }
        }

        /// <summary>
        /// Gets or sets the root of view as levels data.
        /// </summary>
        /// <value></value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchLevels<string> RootNode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.treeViewer.RootNode; }
            [System.Diagnostics.DebuggerStepThrough]
            set { this.treeViewer.RootNode = value; }
        }

        /// <summary>
        /// Shortcut for <see cref="SplitContainerControl.PanelVisibility"/>.
        /// </summary>
        public TreeViewerViews View
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Maps the split panel visibility onto TreeViewerViews: Panel1 alone is the tree
                // view and Panel2 alone is the properties view. Any other visibility value throws.
                switch (this.splitContainer.PanelVisibility)
                {
                    case SplitPanelVisibility.Both:
                        return TreeViewerViews.Both;
                    case SplitPanelVisibility.Panel1:
                        return TreeViewerViews.Tree;
                    case SplitPanelVisibility.Panel2:
                        return TreeViewerViews.Properties;
                    default:
                        throw new ApplicationException("Wrong logical branch.");
                }
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Each branch changes PanelVisibility before calling showProperties, because
                // showProperties reads View and returns early while it is still Tree. For example,
                // going from Tree to Both sets Both first, so showProperties sees Both and loads
                // the selected node. Switching to Tree clears the panel instead, so it holds no
                // stale content while hidden.
                switch (value)
                {
                    case TreeViewerViews.Both:
                        this.splitContainer.PanelVisibility = SplitPanelVisibility.Both;
                        this.showProperties();
                        break;
                    case TreeViewerViews.Tree:
                        this.splitContainer.PanelVisibility = SplitPanelVisibility.Panel1;
                        this.propertyViewer.Clear();
                        break;
                    case TreeViewerViews.Properties:
                        this.splitContainer.PanelVisibility = SplitPanelVisibility.Panel2;
                        this.showProperties();
                        break;
                    default:
                        throw new ApplicationException("Wrong logical branch.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the orientation of split container.
        /// </summary>
        /// <value>The orientation</value>
        public Orientation Orientation
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.splitContainer.Orientation; }
            set { this.splitContainer.Orientation = value; }
        }

        /// <summary>
        /// Gets or sets the focused object.
        /// </summary>
        /// <value>The focused object.</value>
        private SearchLevels<string> FocusedObject
        {
            get
            {
                // Null when nothing is selected; otherwise the search levels of the selected node.
                // treeViewer_SelectionChanged pushes this value into m_focusedObjectHolder.
                if (object.ReferenceEquals(this.treeViewer.SelectedNode, null))
                    return null;

                return this.treeViewer.SelectedNode.Node.Levels;
            }
            set 
            { }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes the properties viewer.
        /// Support <see cref="SearchLevels{T}"/> properties.
        /// </summary>
        /// <param name="context">Property viewer context.</param>
        public void Initialize(global::Quest.Schema.Common.UI.Interfaces.ObjectProperties.PropertyViewerContext context)
        {
            // The context is cast to SinglePropertyViewerContext, so any other context type raises
            // InvalidCastException here.
            this.propertyViewer.Initialize((SinglePropertyViewerContext)context);
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="filterItems"></param>
        /// <exception cref="NotSupportedException"><paramref name="filterItems"/> not supported.</exception>
        public void ApplyFilters(Filters.FiltersCollection filterItems)
        {
            // filter is only applied on list like structure
            // or infinity tree
            throw new NotSupportedException("Filters not supported by this view");
        }

        /// <summary>
        /// Gets an indicator whether the viewer supports grouping or not.
        /// </summary>
        /// <value><b>true</b> if supported; <b>false</b> otherwise.</value>
        public bool SupportGrouping
        {
            get { return false; }
        }

        /// <summary>
        /// Applies the provided data grouping.
        /// </summary>
        /// <param name="grouping">
        /// List of data grouping in order they should be applied. Can be null
        /// to remove all grouping.</param>
        /// <exception cref="NotImplementedException">Always.</exception>
        public void ApplyGrouping(List<Schema.Common.Interfaces.DataGrouping.DataGroupInfo> grouping)
        {
            throw new NotImplementedException("DataGrouping not supported by this view");
        }

        /// <summary>
        /// Sets the view root levels.
        /// </summary>
        /// <param name="rootLevels">The root levels.</param>
        public void SetRootLevels(List<byte> rootLevels)
        {
            // if there is no root levels-use the 0 level
            if (object.ReferenceEquals(rootLevels, null) || rootLevels.Count == 0)
            {
                this.treeViewer.RootLevel = 0;
                // Returning here keeps Min from running on an empty list, where it would throw
                // InvalidOperationException. A list of 3, 1 and 2 instead reaches Min and sets
                // root level 1.
                return;
            }

            // use the leverl with smaller level
            this.treeViewer.RootLevel = rootLevels.Min();
        }

        #region Initialization

        /// <summary>
        /// Initializes the viewer using specified manager.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="args">The arguments.</param>
        public void Initialize(IModelViewManager manager, params object[] args)
        {
            // The manager is cast to ISingleModelViewManager, so other manager types throw
            // InvalidCastException. The args are ignored, and the tree view that the manager
            // returns goes through Initialize(treeView).
            this.Initialize(((ISingleModelViewManager)manager).GetTreeView());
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

            // Kept so that showProperties can later fetch overview content for nodes of this view.
            this.m_treeView = treeView;

            // The image controller and the state controller both come from SchemaViewerUIService,
            // and both are given the type localizer from SchemaUIService.
            var controller = new NodeController<string, ModelTreeViewNodeContent>(
                DIContainer.Get<SchemaViewerUIService>().GetModelViewerNodeImageController(
                    DIContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>().GetTypeLocalizer())
                , DIContainer.Get<SchemaViewerUIService>().GetModelViewerNodeStateController(
                    DIContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>().GetTypeLocalizer()));
            // The controller is assigned first, so it is in place when treeViewer.Initialize
            // receives the view.
            this.treeViewer.Controller = new TreeViewController<ModelTreeViewNodeContent>(controller);

            this.treeViewer.Initialize(treeView);
        }

        /// <summary>
        /// Initializes the property viewer.
        /// </summary>
        /// <param name="propertyViewerContext">property viewer context.</param>
        public void InitializePropertyViewer(SinglePropertyViewerContext propertyViewerContext)
        {
            this.propertyViewer.Initialize(propertyViewerContext);
        }

        /// <summary>
        /// Clears all data from view.
        /// </summary>
        public void Clear()
        {
            // Clears the tree, then the properties panel, then resets the holder so listeners see
            // no focused object.
            this.treeViewer.Clear();
            this.propertyViewer.Clear();
            
            // inform listeners about no node
            this.m_focusedObjectHolder.SetValue(null);
        }
        #endregion

        #region Grid-like

        /// <summary>
        /// Gets the rows selected.
        /// </summary>
        /// <returns>The selected rows.</returns>
        public System.Collections.IEnumerable GetSelectedRows()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opens the search panel
        /// </summary>
        public void OpenSearchPanel()
        {
            throw new NotImplementedException();
        }
        #endregion

        #endregion

        #region Private methods
        /// <summary>
        /// Handler wired in the constructor. It refreshes the properties panel first, then
        /// publishes FocusedObject, which is null if the selection was removed.
        /// </summary>
        void treeViewer_SelectionChanged(object sender, NodeSelectionChangeArgs<ModelTreeViewNodeContent> e)
        {
            this.showProperties();

            // also inform the listeners about changes if any
            this.m_focusedObjectHolder.SetValue(this.FocusedObject);
        }

        private void showProperties()
        {
            // With only the tree visible, the panel is left alone, because the View setter already
            // cleared it when switching to Tree.
            if (this.View == TreeViewerViews.Tree)
                return;

            if (object.ReferenceEquals(this.treeViewer.SelectedNode, null))
            {
                this.propertyViewer.Clear();
                return;
            }

            // The overview content is fetched from the stored view for the selected node and split
            // into property values and type information for the panel.
            var overviewContent = this.m_treeView.GetOverviewContent(this.treeViewer.SelectedNode.Node);
            this.propertyViewer.SetContent(
                overviewContent.Properties, overviewContent.TypeInfo);
        }
        #endregion
    }
}
