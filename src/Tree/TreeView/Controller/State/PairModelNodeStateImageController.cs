/*
 * Chooses a pair node's state icon by localizing its compare status and taking the icon index from
 * the localizer's result.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.State
{
    public sealed class PairModelNodeStateImageController : NodeStateImageLocalizeController<string, CompareStatuses, PairModelTreeViewNodeContent>
    {
        public PairModelNodeStateImageController(ILocalizerWithNameAndIcon<CompareStatuses> cachedLocalizer)
            : base(cachedLocalizer)
        {
        }

        public override int GetNodeStateImageIndex(TreeViewNode<string> node, PairModelTreeViewNodeContent content)
        {

            return Localizer.Localize(content.Status).IcoIndex;
        }

        /// <summary>
        /// Performs the same lookup for a bare status, for callers that have no tree node or node
        /// content.
        /// </summary>
        public int GetStateImageIndex(CompareStatuses state)
        {
            return Localizer.Localize(state).IcoIndex;
        }
    }
}
