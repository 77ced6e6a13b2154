// Stand-in for Quest.Schema.Common.Interfaces.Tree.Search (the product's interface library): an object of the
// model as a model manager hands it to the plain grid: its tree node and the node's content.
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    public class SelectedRowObject<T> : ISearchLevelsDecorator<string>
    {
        public SelectedRowObject(TreeViewNode<string> node, T content)
        {
            Node = node;
            Content = content;
        }

        public TreeViewNode<string> Node { get; private set; }

        public T Content { get; private set; }

        public SearchLevels<string> Levels
        {
            get { return Node.Levels; }
        }
    }
}
