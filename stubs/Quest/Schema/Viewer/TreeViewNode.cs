// Stand-in for Quest.Schema.Common.Interfaces.Viewer (the product's interface library): a node of a model's
// tree, known by its levels (an object or a template's folder), and what a view tells of a node.
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    public class TreeViewNode<T>
    {
        public TreeViewNode(SearchLevels<T> levels)
            : this(levels, false, false)
        {
        }

        /// <summary>
        /// A node of a tree view: an object, or a folder of the template under an object.
        /// </summary>
        public TreeViewNode(SearchLevels<T> levels, bool isFolder, bool hasChildren)
        {
            Levels = levels;
            IsFolder = isFolder;
            HasChildren = hasChildren;
        }

        /// <summary>
        /// The object's levels; a folder has those of the object it belongs to.
        /// </summary>
        public SearchLevels<T> Levels { get; private set; }

        public bool IsFolder { get; private set; }

        public bool HasChildren { get; private set; }
    }

    public class ViewNodeContent
    {
        public ViewNodeContent(int typeIndex, bool canCheck)
            : this(null, typeIndex, canCheck)
        {
        }

        public ViewNodeContent(string nodeName, int typeIndex, bool canCheck)
        {
            NodeName = nodeName;
            TypeIndex = typeIndex;
            CanCheck = canCheck;
        }

        /// <summary>
        /// The name a tree shows for the node.
        /// </summary>
        public string NodeName { get; private set; }

        /// <summary>
        /// The type of the node's object.
        /// </summary>
        public int TypeIndex { get; private set; }

        /// <summary>
        /// Whether the user may check the node's object.
        /// </summary>
        public bool CanCheck { get; private set; }
    }
}
