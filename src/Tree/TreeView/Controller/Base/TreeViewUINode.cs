/*
 * Describes one tree view node for the UI: its TreeViewNode<string>, a name, three image indexes
 * and optional content, all fixed at construction. A Loaded flag is the only state that changes
 * afterwards.
 */
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
    public sealed class TreeViewUINode<TNodeContent> where TNodeContent : ViewNodeContent
    {
        private bool m_loaded;
        private readonly TreeViewNode<string> m_node;
        private readonly string m_name;
        private readonly int m_collapseImageIndex;
        private readonly int m_expandImageIndex;
        private readonly int m_stateImageIndex;
        private readonly TNodeContent m_content;

        public TreeViewUINode(TreeViewNode<string> node, string name,
            int collapseImageIndex, int expandImageIndex,
            int stateImageIndex, TNodeContent content)
        {
            // No argument is validated; the image indexes are stored as given, with no range
            // check.
            m_node = node;
            m_stateImageIndex = stateImageIndex;
            m_name = name;
            m_collapseImageIndex = collapseImageIndex;
            m_expandImageIndex = expandImageIndex;
            m_content = content;
        }

        /// <summary>
        /// The only mutable member: it starts false and changes only through this setter.
        /// </summary>
        public bool Loaded
        {
            get { return m_loaded; }
            set { m_loaded = value; }
        }

        public TreeViewNode<string> Node
        {
            get { return m_node; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public int CollapseImageIndex
        {
            get { return m_collapseImageIndex; }
        }

        public int ExpandImageIndex
        {
            get { return m_expandImageIndex; }
        }

        public int StateImageIndex
        {
            get { return m_stateImageIndex; }
        }

        public TNodeContent Content
        {
            get { return m_content; }
        }

        /// <summary>
        /// Content may be null because the constructor does not check it; this property tells a
        /// node with content from one without.
        /// </summary>
        public bool HasContent
        {
            get { return !ReferenceEquals(m_content, null); }
        }
    }
}
