using Quest.Common.Forms.Localization;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Interface
{
    /// <summary>
    /// Fills the image list a tree's node images index into.
    /// </summary>
    public interface INodeImageController
    {
        void FillImages(ImageHost host);
    }
}
