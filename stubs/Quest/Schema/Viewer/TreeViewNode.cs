// Stand-in for Quest.Schema.Common.Interfaces.Viewer (the product's interface library): a node of a model's
// tree, known by its levels, and what a view tells of a node.
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    public class TreeViewNode<T>
    {
        public TreeViewNode(SearchLevels<T> levels)
        {
            Levels = levels;
        }

        public SearchLevels<T> Levels { get; private set; }
    }

    public class ViewNodeContent
    {
        public ViewNodeContent(int typeIndex, bool canCheck)
        {
            TypeIndex = typeIndex;
            CanCheck = canCheck;
        }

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
