/*
 * Picks a tree node's image from its dependence type: DependTypes.Convert maps the node content to
 * a uint key, and the localizer's icon index for that key is returned.
 */
namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Image
{
    public sealed class DependenceNodeImageController : Quest.Schema.Common.UI.Tree.TreeView.Controller.Image.NodeImageControllerBase<uint, Quest.Schema.Common.Interfaces.Model.ModelTreeViewNodeContent>
    {
        public DependenceNodeImageController(Quest.Common.Forms.Localization.ILocalizerWithNameAndIcon<uint> localizer)
            : base(localizer)
        {
        }

        public override int GetNodeImageIndex(Quest.Schema.Common.Interfaces.Viewer.TreeViewNode<string> node, Quest.Schema.Common.Interfaces.Model.ModelTreeViewNodeContent content)
        {
            return this.Localizer.Localize(Quest.Schema.Common.Interfaces.Model.Viewers.DependTypes.Convert(content)).IcoIndex;
        }
    }
}
