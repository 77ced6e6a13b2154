/*
 * Shows a tree of compared objects in one split panel and the selected node's properties in the
 * other, and View chooses which panels are visible. Initialize must receive a tree view before a
 * selection can show properties, because showProperties asks the stored m_treeView for overview
 * content. When the tree selection changes, the properties panel is refilled unless only the tree
 * is shown, and the selected node's levels are published through FocusedObjectHolder. The property
 * viewer gets its context when the DI container activates, or later through the context overload
 * of Initialize.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.ObjectProperties;
using Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair;
using Quest.Schema.Common.UI.Tree.TreeView;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Single
{
    public partial class SinglePairModelTreeViewer : SchemaBaseControl, IPropertyViewer, IViewerControl
    {
        private IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent> m_treeView;
        private bool m_viewTypeImages;
        /// <summary>
        /// Starts at null and returns to null on Clear. Each selection change sets it to the
        /// selected node's levels.
        /// </summary>
        private readonly ChangeHolder<SearchLevels<string>> m_focusedObjectHolder;

        public event EventHandler<DetailsStateChangedEventArgs> DetailsStateChanged;

        private void OnShowDetailsClick(bool show)
        {
            if (DetailsStateChanged != null)
            {
                DetailsStateChanged(this, show ? DetailsStateChangedEventArgs.Show : DetailsStateChangedEventArgs.Hide);
            }
        }

        public bool IsFake
        {
            get { return false; }
        }

        public SinglePairModelTreeViewer()
        {
            InitializeComponent();

            treeViewer.SelectedNodeChange += treeViewer_SelectionChanged;

            m_focusedObjectHolder = new ChangeHolder<SearchLevels<string>>(null);
        }

        /// <summary>
        /// Runs on container activation because the property viewer context is built from the
        /// schema service and the schema UI service fetched out of DIContainer.
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            base.OnDIContainerActivated();

            propertyViewer.Initialize(PropertyDisplayHelper.GetSystemPairPropertyViewerContext(
                DIContainer.Get<global::Quest.Schema.Common.Interfaces.SchemaService>(),
                DIContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>()));
        }

        public IChangeHolder<SearchLevels<string>> FocusedObjectHolder
        {
            get { return m_focusedObjectHolder; }
        }

        public bool SupportFilters
        {
            get { return false; }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SearchLevels<string> RootNode
        {
            get { return treeViewer.RootNode; }
            set { treeViewer.RootNode = value; }
        }


        [Description("Enable view type images mode")]
        [DefaultValue(false)]
        public bool ViewTypeImages
        {
            get { return m_viewTypeImages; }
            set
            {
                if (m_viewTypeImages != value)
                {
                    m_viewTypeImages = value;

                    // When a controller already exists, the setter saves the current root and
                    // calls Initialize with the existing tree view to build a controller for the
                    // new mode. ChangeRoot then restores the saved root levels. If no controller
                    // exists yet, the flag only affects the first Initialize.
                    if (!ReferenceEquals(treeViewer.Controller, null))
                    {
                        TreeViewNode<string> node = treeViewer.Controller.Root;
                        Initialize((IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent>)treeViewer.Controller.TreeView);
                        treeViewer.Controller.ChangeRoot(node.Levels);
                    }
                }
            }
        }

        public TreeViewerViews View
        {
            get
            {
                // Panel1 holds the tree and Panel2 holds the property viewer, as the designer lays
                // them out.
                switch (splitContainer.PanelVisibility)
                {
                    case DevExpress.XtraEditors.SplitPanelVisibility.Both:
                        return TreeViewerViews.Both;
                    case DevExpress.XtraEditors.SplitPanelVisibility.Panel1:
                        return TreeViewerViews.Tree;
                    case DevExpress.XtraEditors.SplitPanelVisibility.Panel2:
                        return TreeViewerViews.Properties;
                    default:
                        throw new ApplicationException("Wrong logical branch.");
                }
            }
            set
            {
                // A view that includes properties refills them from the current selection at once.
                // The tree-only view clears them, and showProperties skips refilling while that
                // view stays.
                switch (value)
                {
                    case TreeViewerViews.Both:
                        // PanelVisibility is set before showProperties because that method reads
                        // View back from it and would return early while the tree-only view is
                        // still in effect.
                        splitContainer.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
                        showProperties();
                        break;
                    case TreeViewerViews.Tree:
                        splitContainer.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
                        propertyViewer.Clear();
                        break;
                    case TreeViewerViews.Properties:
                        splitContainer.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                        showProperties();
                        break;
                    default:
                        throw new ApplicationException("Wrong logical branch.");
                }
            }
        }

        public Orientation Orientation
        {
            get { return splitContainer.Orientation; }
            set { splitContainer.Orientation = value; }
        }

        private SearchLevels<string> FocusedObject
        {
            get
            {
                return ReferenceEquals(treeViewer.SelectedNode, null) ? null : treeViewer.SelectedNode.Node.Levels;
            }
            set { }
        }

        public void ApplyFilters(Filters.FiltersCollection filterItems)
        {
            throw new NotSupportedException("Filters not supported by this view");
        }
        
        public bool SupportGrouping
        {
            get { return false; }
        }

#pragma warning disable 168
        public void ApplyGrouping(System.Collections.Generic.List<global::Quest.Schema.Common.Interfaces.DataGrouping.DataGroupInfo> grouping)
        {
            throw new NotImplementedException("DataGrouping not supported by this view");
        }
#pragma warning restore 168

        /// <summary>
        /// Uses the smallest requested level as the tree's root level, so {3, 1, 2} gives 1. A null
        /// or empty list resets the root level to 0.
        /// </summary>
        public void SetRootLevels(System.Collections.Generic.List<byte> rootLevels)
        {
            if (ReferenceEquals(rootLevels, null) || rootLevels.Count == 0)
            {
                treeViewer.RootLevel = 0;
                return;
            }
            treeViewer.RootLevel = rootLevels.Min();
        }
        
        /// <summary>
        /// Expects manager to be an IPairModelViewManager, otherwise the cast throws
        /// InvalidCastException. Any extra args are ignored.
        /// </summary>
        public void Initialize(global::Quest.Schema.Common.Interfaces.Model.IModelViewManager manager, params object[] args)
        {
            Initialize(((IPairModelViewManager)manager).GetTreeView());
        }

        /// <summary>
        /// Throws on a null tree view and replaces the tree controller on every call, so the node
        /// images follow the current ViewTypeImages value. That is type images plus a compare-state
        /// controller, or status images only.
        /// </summary>
        public void Initialize(IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent> treeView)
        {
            if (ReferenceEquals(treeView, null))
            {
                throw new ArgumentNullException("treeView");
            }

            m_treeView = treeView;

            NodeController<string, PairModelTreeViewNodeContent> nodeController;
            if (ViewTypeImages)
            {
                nodeController = new NodeController<string, PairModelTreeViewNodeContent>(
                    DIContainer.Get<SchemaViewerUIService>().GetPairModelViewerTypeNodeImageController(
                        DIContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>().GetTypeLocalizer()),
                    DIContainer.Get<SchemaViewerUIService>().GetPairModelViewerNodeStateController(
                        DIContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>().GetCompareStatusLocalizer()));
            }
            else
            {
                nodeController = new NodeController<string, PairModelTreeViewNodeContent>(
                    DIContainer.Get<SchemaViewerUIService>().GetPairModelViewerStatusNodeImageController(
                        DIContainer.Get<global::Quest.Schema.Common.UI.Interfaces.DependencyInjection.SchemaUIService>().GetCompareStatusLocalizer()));
            }

            treeViewer.Controller = new TreeViewController<PairModelTreeViewNodeContent>(nodeController);
            treeViewer.Initialize(treeView);
        }

        /// <summary>
        /// The context must be a PairPropertyViewerContext, otherwise the cast throws.
        /// </summary>
        public void Initialize(global::Quest.Schema.Common.UI.Interfaces.ObjectProperties.PropertyViewerContext context)
        {
            propertyViewer.Initialize((PairPropertyViewerContext)context);
        }

        public void SetTemplate(TreeViewTemplate template)
        {
            treeViewer.SetTemplate(template);
        }

        /// <summary>
        /// Empties both panels and resets the focused object to null, so holder listeners see that
        /// nothing is focused.
        /// </summary>
        public void Clear()
        {
            treeViewer.Clear();
            propertyViewer.Clear();

            m_focusedObjectHolder.SetValue(null);
        }

#pragma warning disable 168
        public System.Collections.IEnumerable GetSelectedRows()
        {
            throw new NotImplementedException();
        }

        public void OpenSearchPanel()
        {
            throw new NotImplementedException();
        }
#pragma warning restore 168
        #region Event Handler

        /// <summary>
        /// Refreshes the property panel first, then publishes the new node's levels through the
        /// holder, or null when nothing is selected.
        /// </summary>
        private void treeViewer_SelectionChanged(object sender, NodeSelectionChangeArgs<PairModelTreeViewNodeContent> e)
        {
            showProperties();

            m_focusedObjectHolder.SetValue(FocusedObject);
        }

        #endregion

        #region Auxiliary members

        /// <summary>
        /// Does nothing in the tree-only view and clears the panel when nothing is selected.
        /// Otherwise it asks the stored tree view for the node's overview content and shows its
        /// properties with its type info. This needs m_treeView, which Initialize sets.
        /// </summary>
        private void showProperties()
        {
            if (View == TreeViewerViews.Tree)
            {
                return;
            }
            if (ReferenceEquals(treeViewer.SelectedNode, null))
            {
                propertyViewer.Clear();
                return;
            }
            PairModelTreeViewNodeOverviewContent overviewContent = m_treeView.GetOverviewContent(treeViewer.SelectedNode.Node);
            propertyViewer.SetContent(overviewContent.Properties, overviewContent.TypeInfo);
        }

        #endregion
    }
}
