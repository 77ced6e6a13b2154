/*
 * Shows a TreeViewController's tree in a DevExpress tree list and reports focus changes as
 * SelectedNodeChange events. The controller builds the root node, loads children when a node is
 * first expanded and switches node images on expand and collapse. Its StatusChanged and
 * RootChanged events drive this control, which clears and rebuilds the whole tree whenever the
 * root changes. The root is picked either by a node path (RootNode) or by a level number
 * (RootLevel). Applying one choice resets the other. Controller must be assigned before Initialize
 * or SetTemplate, which dereference it without a null check.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Quest.Common.Forms.Controls;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;
using Quest.Shared.Changing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Quest.Schema.Common.UI.Tree.TreeView
{
    public partial class TreeViewControl<TNodeContent> : SchemaBaseControl 
        where TNodeContent : ViewNodeContent
    {
        /// <summary>
        /// Returns null for a null node; otherwise node.Tag must hold a TreeViewUINode, or the cast
        /// throws.
        /// </summary>
        static TreeViewUINode<TNodeContent> GetTreeViewNode(TreeListNode node)
        {
            TreeViewUINode<TNodeContent> result = null;
            if (!ReferenceEquals(node, null))
            {
                result = (TreeViewUINode<TNodeContent>) node.Tag;
            }

            return result;
        }

        public event EventHandler<NodeSelectionChangeArgs<TNodeContent>> SelectedNodeChange;

        /// <summary>
        /// Raises the event synchronously; focus changes and root rebuilds go through this overload
        /// because they pass a TreeListNode.
        /// </summary>
        private void OnSelectedNodeChange(TreeListNode node)
        {
            if (!ReferenceEquals(SelectedNodeChange, null))
            {
                SelectedNodeChange(this, new NodeSelectionChangeArgs<TNodeContent>(node, GetTreeViewNode(node)));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private TreeViewController<TNodeContent> m_controller;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte m_rootLevel;
        private SearchLevels<String> m_rootNode;
        private bool m_openRootSubNodes;
        private readonly TimeSuspendedEventInvoker<NodeSelectionChangeArgs<TNodeContent>> m_suspendInvokerSelectedNodeChange;

        public TreeViewControl()
        {
            InitializeComponent();

            m_rootLevel = 0;
            treeUI.SelectImageList = imageList;

            // The invoker is given 150 and the overload below as its callback.
            m_suspendInvokerSelectedNodeChange = new TimeSuspendedEventInvoker<NodeSelectionChangeArgs<TNodeContent>>(150, OnSelectedNodeChange);
        }

        private void OnSelectedNodeChange(object sender, NodeSelectionChangeArgs<TNodeContent> e)
        {
            MethodSafeRun(SelectedNodeChange, sender, e);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeViewController<TNodeContent> Controller
        {
            [DebuggerStepThrough]
            get { return m_controller; }
            // The old controller's handlers are detached first, so a replaced controller no longer
            // rebuilds this tree. A null value only clears the displayed nodes.
            set
            {
                if (!ReferenceEquals(m_controller, null))
                {
                    m_controller.StatusChanged -= Controller_StatusChanged;
                    m_controller.RootChanged -= Controller_OnRootChanged;
                }

                m_controller = value;

                if (!ReferenceEquals(m_controller, null))
                {
                    m_controller.StatusChanged += Controller_StatusChanged;
                    m_controller.RootChanged += Controller_OnRootChanged;

                    // Clearing first leaves the list holding only the new controller's images; the
                    // same list serves as state images only when the controller reports it has
                    // them.
                    imageList.Images.Clear();
                    m_controller.FillImages(imageList.ToHost());

                    if (m_controller.HasStateImages)
                    {
                        treeUI.StateImageList = imageList;
                    }
                    else
                    {
                        treeUI.StateImageList = null;
                    }

                    Initialize();
                }
                else
                {
                    treeUI.ClearNodes();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public byte RootLevel
        {
            [DebuggerStepThrough]
            get { return m_rootLevel; }
            // The level is stored even if the controller is not ready; RootNode is cleared either
            // way, and 0 means no re-rooting.
            set
            {
                m_rootLevel = value;
                InitializeRootByLevel();
            }
        }

        public SearchLevels<String> RootNode
        {
            [DebuggerStepThrough]
            get { return m_rootNode; }
            // Stores the path and resets RootLevel to 0, so the two root choices never stay set
            // together.
            set
            {
                m_rootNode = value;
                InitializeRootByNode();
            }
        }

        /// <summary>
        /// Null when no node has focus.
        /// </summary>
        public TreeViewUINode<TNodeContent> SelectedNode
        {
            [DebuggerStepThrough]
            get { return GetTreeViewNode(treeUI.FocusedNode); }
        }

        [DefaultValue(false)]
        [Description("Open root sub nodes after change root node")]
        public bool OpenRootSubNodes
        {
            [DebuggerStepThrough]
            get { return m_openRootSubNodes; }
            [DebuggerStepThrough]
            set { m_openRootSubNodes = value; }
        }

        #region Public Methods

        /// <summary>
        /// Resets the controller, loads the new tree, then re-applies whichever root choice is
        /// stored.
        /// </summary>
        public void Initialize(ITreeView<String> treeView)
        {
            Controller.Clear();
            Controller.Initialize(treeView);
            InitializeRoot();
        }

        public void SetTemplate(TreeViewTemplate template)
        {
            Controller.ChangeTreeTemplate(template);
            InitializeRoot();
        }

        /// <summary>
        /// Forgets RootNode but keeps RootLevel and the controller.
        /// </summary>
        public void Clear()
        {
            m_rootNode = null;
            treeUI.ClearNodes();
        }

        #endregion

        protected virtual void OnStatusChanged()
        {

        }

        protected virtual void OnRootChanged()
        {

        }


        #region InitializeRoot

        /// <summary>
        /// Empty clears the display and Initialized leaves it as is; any other state throws
        /// NotSupportedException.
        /// </summary>
        private void Initialize()
        {
            switch (m_controller.State)
            {
                case TreeViewControllerStates.Empty:
                    treeUI.ClearNodes();
                    break;
                case TreeViewControllerStates.Initialized:
                    break;
                default:
                    throw new NotSupportedException("Wrong logical branch.");
            }
        }

        /// <summary>
        /// A stored RootNode wins over RootLevel.
        /// </summary>
        private void InitializeRoot()
        {
            if (!ReferenceEquals(m_rootNode, null))
            {
                InitializeRootByNode();
            }
            else
            {
                InitializeRootByLevel();
            }
        }

        private void InitializeRootByNode()
        {
            if (!ReferenceEquals(Controller, null) &&
                Controller.State == TreeViewControllerStates.Initialized)
            {
                Controller.ChangeRoot(m_rootNode);
            }

            m_rootLevel = 0;
        }

        /// <summary>
        /// For example, with RootLevel 2 and an initialized controller this calls ChangeRoot(2);
        /// with level 0 the controller is not asked to re-root.
        /// </summary>
        private void InitializeRootByLevel()
        {
            if (!ReferenceEquals(Controller, null) &&
                Controller.State == TreeViewControllerStates.Initialized
                && m_rootLevel != 0)
            {
                Controller.ChangeRoot(m_rootLevel);
            }

            m_rootNode = null;
        }

        #endregion

        #region Events

        private void Controller_StatusChanged(object sender, EventArgs e)
        {
            Initialize();
            OnStatusChanged();
        }

        /// <summary>
        /// Rebuilds from scratch: the root from CreateRoot is expanded, and its direct children too
        /// when OpenRootSubNodes is set. Listeners then get a selection change even if CreateRoot
        /// returned null.
        /// </summary>
        private void Controller_OnRootChanged(object sender, EventArgs e)
        {
            treeUI.ClearNodes();

            TreeListNode rootNode = Controller.CreateRoot(treeUI);
            if (!ReferenceEquals(rootNode, null))
            {
                rootNode.Expanded = true;
                if (OpenRootSubNodes)
                {
                    foreach (TreeListNode node in rootNode.Nodes)
                    {
                        node.Expanded = true;
                    }
                }
            }

            OnSelectedNodeChange(rootNode);
            OnRootChanged();
        }

        private void treeUI_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            // Children are loaded lazily on first expand; the wait cursor is restored in finally
            // even if FillNode throws. The image changes only when the node ends up with children,
            // so an empty node keeps its current image.
            TreeViewUINode<TNodeContent> treeViewNode = ((TreeViewUINode<TNodeContent>) e.Node.Tag);
            if (!treeViewNode.Loaded)
            {
                Cursor = Cursors.WaitCursor;
                try
                {
                    Controller.FillNode(e.Node);
                }
                finally
                {
                    Cursor = DefaultCursor;
                }
            }

            if (e.Node.Nodes.Count != 0)
            {
                Controller.ChangeNodeImage(e.Node);
            }
        }

        private void treeUI_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            Controller.ChangeNodeImage(e.Node);
        }

        private void treeUI_AfterFocusNode(object sender, NodeEventArgs e)
        {
            OnSelectedNodeChange(e.Node);
        }

        /// <summary>
        /// With no focused node the key is left to the tree list. Left collapses an expanded node,
        /// otherwise moves to the parent. Right expands a collapsed parent, otherwise moves to the
        /// first child. Any other case falls through unhandled.
        /// </summary>
        private void treeUI_KeyDown(object sender, KeyEventArgs e)
        {
            if (ReferenceEquals(treeUI.FocusedNode, null))
            {
                e.Handled = false;
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Left:
                    {
                        if (treeUI.FocusedNode.Expanded)
                        {
                            treeUI.FocusedNode.Expanded = false;
                            e.Handled = true;
                            return;
                        }

                        if (!ReferenceEquals(treeUI.FocusedNode.ParentNode, null))
                        {
                            treeUI.FocusedNode = treeUI.FocusedNode.ParentNode;
                            e.Handled = true;
                            return;
                        }
                    }
                    break;
                case Keys.Right:
                    {
                        if (treeUI.FocusedNode.HasChildren)
                        {
                            if (!treeUI.FocusedNode.Expanded)
                            {
                                treeUI.FocusedNode.Expanded = true;
                            }
                            else
                            {
                                treeUI.FocusedNode = treeUI.FocusedNode.Nodes[0];
                            }
                            e.Handled = true;
                            return;
                        }
                    }

                    break;
            }

            e.Handled = false;
        }

        #endregion
    }
}
