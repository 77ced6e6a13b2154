/*
 * Gives each model tree node a state image chosen by its content's type. The TypeIndex is passed
 * to the localizer given at construction, and the icon index of the localized entry is returned.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.State
{
    /// <summary>
    /// Shows the icon of the node's type as its state image.
    /// </summary>
    public sealed class ModelNodeTypeStateImageController : NodeStateImageLocalizeController<string, int, ModelTreeViewNodeContent>
    {
        public ModelNodeTypeStateImageController(ILocalizerWithNameAndIcon<int> localizer)
            : base(localizer)
        {
        }

        public override int GetNodeStateImageIndex(TreeViewNode<string> node, ModelTreeViewNodeContent content)
        {
            return Localizer.Localize(content.TypeIndex).IcoIndex;
        }
    }
}
