/*
 * Drives a DevExpress TreeList from an ITreeView of string-keyed nodes and builds tree list nodes
 * lazily. A tree view must be given to Initialize and initialized with a template before a root
 * can be chosen or nodes created; Check enforces both. A root is chosen by level or by search
 * levels, CreateRoot builds its TreeListNode, and FillNode replaces a placeholder child with the
 * real children on first use. The NodeController supplies each node's name, image indices and
 * content, while StatusChanged and RootChanged report state and root changes.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using Quest.Common.Collections;
using Quest.Common.Exceptions;
using Quest.Schema.Common.Interfaces;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer;
using DevExpress.XtraTreeList;
using System.Diagnostics;
using Quest.Shared;
using Quest.Schema.Common.Interfaces.Viewer.Validators;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
	public sealed class TreeViewController<TNodeContent>
						where TNodeContent : ViewNodeContent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly IComparer<string> DefaultComparerName = StringComparer.CurrentCulture;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TreeViewControllerStates m_state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITreeView<String> m_treeView;
        private TreeViewNode<String> m_rootNode;
        private readonly NodeController<String, TNodeContent> m_nodeController;
        private IComparer<String> m_comparer = DefaultComparerName;
        /// <summary>
        /// When false, UI nodes get default content instead of the content the node controller
        /// returns.
        /// </summary>
        private readonly Boolean m_enableNodeContent;

        public event EventHandler StatusChanged;
        public event EventHandler RootChanged;

        /// <summary>
        /// Sets the normal and the selected image index together so the icon stays the same when
        /// the node is selected.
        /// </summary>
        private static void SetImageIndex(TreeListNode node, Int32 imageIndex)
        {
            node.ImageIndex = imageIndex;
            node.SelectImageIndex = imageIndex;
        }

        private static void CreateTreeNode(TreeViewUINode<TNodeContent> node, TreeListNode parent)
        {
            CreateTreeNode(node, parent, parent.TreeList);
        }

        /// <summary>
        /// A node with children gets an empty placeholder child so the tree shows an expand button,
        /// and FillNode later replaces it. The UI node is stored as the Tag, which FillNode and
        /// ChangeNodeImage cast back. A new node starts with the collapse image.
        /// </summary>
        private static TreeListNode CreateTreeNode(TreeViewUINode<TNodeContent> node, TreeListNode parent, TreeList tree)
        {
            var result = tree.AppendNode(new[] { node.Name }, parent, node);
            if (node.Node.HasChildren)
            {
                tree.AppendNode(null, result);
            }
            SetImageIndex(result, node.CollapseImageIndex);
            result.StateImageIndex = node.StateImageIndex;

            return result;
        }

        private void OnStatusChanged()
        {
            if (!ReferenceEquals(StatusChanged, null))
            {
                StatusChanged(this, EventArgs.Empty);
            }
        }

        private void OnRootChanged()
        {
            if (!ReferenceEquals(RootChanged, null))
            {
                RootChanged(this, EventArgs.Empty);
            }
        }

        public TreeViewController(NodeController<String, TNodeContent> nodeController):
            this(nodeController, false)
        {
        }

        public TreeViewController(NodeController<String, TNodeContent> nodeController, Boolean enableNodeContent)
        {
            if (ReferenceEquals(nodeController, null))
            {
                throw new ArgumentNullException("nodeController");
            }

            m_state = TreeViewControllerStates.Empty;
            m_nodeController = nodeController;
            m_enableNodeContent = enableNodeContent;
        }

        public IComparer<String> ItemNameComparer
        {
            [DebuggerStepThrough]
            get { return m_comparer; }
            [DebuggerStepThrough]
            set { m_comparer = value ?? DefaultComparerName; }
        }

		public ITreeView<String> TreeView
		{
            [DebuggerStepThrough]
            get { return m_treeView; }
		}

		public TreeViewControllerStates State
		{
            [DebuggerStepThrough]
            get { return m_state; }
		}

		public TreeViewNode<String> Root
		{
            [DebuggerStepThrough]
            get { return m_rootNode; }
		}

		public Boolean HasStateImages
        {
            [DebuggerStepThrough]
            get { return m_nodeController.HasStateImage; }
		}
        
		/// <summary>
		/// Also passes the view to the node controller. The state becomes Initialized only if the
		/// view already reports IsInitialized; otherwise ChangeTreeTemplate must follow.
		/// </summary>
		public void Initialize(ITreeView<String> treeView)
		{
			m_treeView = treeView;
			m_nodeController.Initialize(treeView);
			SetState();
		}

		public void FillImages(ImageHost host)
		{
			if (ReferenceEquals(host, null))
			{
				throw new ArgumentNullException("host");	
			}

			m_nodeController.FillImages(host);
		}

		/// <summary>
		/// Raises StatusChanged each time an initialized view is found, even if already
		/// Initialized, but on the other branch only when leaving Initialized.
		/// </summary>
		private void SetState()
		{
            if (!ReferenceEquals(m_treeView, null) && (m_treeView.IsInitialized))
            {
			    m_state = TreeViewControllerStates.Initialized;
                OnStatusChanged();
            }
            else
            {
                if (m_state == TreeViewControllerStates.Initialized)
                {
                    m_state = TreeViewControllerStates.Empty;
                    OnStatusChanged();
                }
            }
		}

		public void Clear()
		{
			m_treeView = null;
			m_rootNode = null;
			SetState();
		}

		/// <summary>
		/// Rebuilds the view from the new template. If a root was chosen, it is looked up again by
		/// its levels so that it refers to a node of the rebuilt view.
		/// </summary>
		public void ChangeTreeTemplate(TreeViewTemplate template)
        {
			if (ReferenceEquals(m_treeView, null))
			{
				throw new ApplicationException("You must set tree view before");
			}

			m_treeView.Initialize(template);
			SetState();
			if (m_state == TreeViewControllerStates.Initialized 
                                                        && !ReferenceEquals(m_rootNode, null))
			{
				m_rootNode = m_treeView.GetNode(m_rootNode.Levels);
				OnRootChanged();
			}
        }
		
		/// <summary>
		/// Both ChangeRoot overloads throw through Check unless a template-initialized view is set,
		/// and they raise RootChanged on every call.
		/// </summary>
		public void ChangeRoot(Byte treeLevel)
		{
			Check();
			m_rootNode = m_treeView.GetNode(treeLevel);
			OnRootChanged();
		}

		public void ChangeRoot(SearchLevels<String> root)
		{
			Check();
			if (!ReferenceEquals(root, null))
            {
				m_rootNode = m_treeView.GetNode(root);
            }
            else
            {
                m_rootNode = null;
            }
            OnRootChanged();
		}

		/// <summary>
		/// Like ChangeRoot, but uses TryGetNode so a path missing from the view does not throw; the
		/// root becomes whatever TryGetNode assigns to its out argument.
		/// </summary>
		public void TryChangeRoot(SearchLevels<String> root)
		{
			Check();
            if (ReferenceEquals(root, null))
            {
                m_rootNode = null;
            }
            else
            {
                m_treeView.TryGetNode(root, out m_rootNode);
            }
            OnRootChanged();
		}
		
		/// <summary>
		/// Returns null when no root is chosen. Otherwise it builds a top-level TreeListNode for
		/// the root, with no parent passed to the node controller.
		/// </summary>
		public TreeListNode CreateRoot(TreeList tree)
		{
			Check();
			if (ReferenceEquals(m_rootNode, null))
			{
				return null;
			}

			return CreateTreeNode(CreateUINode(m_rootNode, null), null, tree);
		}
		
		/// <summary>
		/// The Loaded flag makes repeat calls do nothing. All children are built before
		/// Nodes.Clear, so if building fails the placeholder is still there.
		/// </summary>
		public void FillNode(TreeListNode treeNode)
		{
			if (ReferenceEquals(treeNode, null))
			{
				throw new ArgumentNullException("treeNode");
			}

			var uiNode = (TreeViewUINode<TNodeContent>)treeNode.Tag;
			if (uiNode.Loaded)
			{
				return;
			}
			var children = new List<TreeViewUINode<TNodeContent>>();
			foreach (var item in m_treeView.GetItems(uiNode.Node, false))
			{
				children.Add(CreateUINode(item, uiNode.Node));
			}
			treeNode.Nodes.Clear();
			foreach (var child in children)
			{
				CreateTreeNode(child, treeNode);
			}

			uiNode.Loaded = true;
		}

		/// <summary>
		/// Uses the image opposite to the current Expanded flag: an expanded node gets
		/// CollapseImageIndex and a collapsed node gets ExpandImageIndex.
		/// </summary>
		public void ChangeNodeImage(TreeListNode treeNode)
		{
            var uiNode = (TreeViewUINode<TNodeContent>)treeNode.Tag;
            if (treeNode.Expanded)
            {
                SetImageIndex(treeNode, uiNode.CollapseImageIndex);
            }
            else
            {
                SetImageIndex(treeNode, uiNode.ExpandImageIndex);
            }
		}
		
		/// <summary>
		/// The second test reads the view itself, so it also catches a view that no longer reports
		/// IsInitialized while the state is still Initialized.
		/// </summary>
		private void Check()
		{
			if (m_state == TreeViewControllerStates.Empty)
			{
				throw new ApplicationException("You must set tree view before");
			}

            if(!m_treeView.IsInitialized)
            {
                throw new ApplicationException("You must set tree view template before");
            }
		}

		/// <summary>
		/// Asks the node controller for item's name, three image indices and content under parent
		/// and bundles them into a UI node.
		/// </summary>
		private TreeViewUINode<TNodeContent> CreateUINode(TreeViewNode<String> item, TreeViewNode<String> parent)
		{
			String name;
			Int32 stateImageIndex,
				  expandImageIndex,
				  collapseImageIndex;
			var nodeContent = m_nodeController.GetNodeContent(item, parent, out name, 
											out stateImageIndex, out expandImageIndex, out collapseImageIndex);
            return new TreeViewUINode<TNodeContent>(item, name, stateImageIndex,
												          expandImageIndex, collapseImageIndex, 
                                                          m_enableNodeContent ? nodeContent : default(TNodeContent));
		}
	}
}
