/*
 * Immutable event data that pairs the DevExpress tree list node with the view's UI node of a
 * selection change. Both are fixed at construction and exposed read-only.
 */
using System;
using DevExpress.XtraTreeList.Nodes;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;

namespace Quest.Schema.Common.UI.Tree.TreeView
{
    /// <summary>
    /// The node a tree view's selection moved to; both null when none is selected.
    /// </summary>
    public class NodeSelectionChangeArgs<TNodeContent> : EventArgs
        where TNodeContent : ViewNodeContent
    {
        private readonly TreeListNode m_treeNode;
        private readonly TreeViewUINode<TNodeContent> m_node;

        /// <summary>
        /// Neither argument is checked, so either may be null, as the class summary allows.
        /// </summary>
        public NodeSelectionChangeArgs(TreeListNode treeNode, TreeViewUINode<TNodeContent> node)
        {
            m_treeNode = treeNode;
            m_node = node;
        }

        public TreeListNode TreeNode
        {
            get { return m_treeNode; }
        }

        public TreeViewUINode<TNodeContent> Node
        {
            get { return m_node; }
        }
    }
}
