// Stand-in for Quest.Schema.Common.Interfaces.Model (the product's interface library): the model a viewer
// shows, which the host implements.
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Model
{
    public interface IModelViewManager
    {
        /// <summary>
        /// The template the model's tree views are built by; null sets the model's default one.
        /// </summary>
        TreeViewTemplate Template { get; set; }

        bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node);

        bool CanCheckNode(TreeViewNode<string> node);
    }
}
