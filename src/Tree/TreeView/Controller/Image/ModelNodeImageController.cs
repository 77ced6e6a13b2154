/*
 * Image controller for model tree nodes that fixes the base controller's node content type to
 * ModelTreeViewNodeContent and passes the localizer straight to the base constructor.
 */
using Quest.Schema.Common.Interfaces.Model;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Image
{
    /// <summary>
    /// ImageController for model tree
    /// </summary>
    public sealed class ModelNodeImageController : TreeNodeImageControllerBase<ModelTreeViewNodeContent>
    {
        public ModelNodeImageController(Quest.Common.Forms.Localization.ILocalizerWithNameAndIcon<int> localizer)
            : base(localizer)
        { }
    }
}
