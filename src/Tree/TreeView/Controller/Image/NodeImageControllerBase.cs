using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.Properties;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Image
{
    /// <summary>
    /// Adds folder images and returns them for collapsed and expanded folder nodes
    /// </summary>
    public abstract class NodeImageControllerBase<TLocalizeIndex, TViewContent> : NodeImageLocalizeController<string, TLocalizeIndex, TViewContent> where TViewContent : ViewNodeContent
    {
        private int m_folderCollapsedIcoIndex;

        private int m_folderExpandedIcoIndex;

        protected NodeImageControllerBase( ILocalizerWithNameAndIcon<TLocalizeIndex> localizer) : base(localizer) {
        }

        public override int GetCollapseFolderImageIndex(TreeViewNode<string> node, TViewContent content) {
            return m_folderCollapsedIcoIndex;            
        }

        public override int GetExpandedFolderImageIndex(TreeViewNode<string> node, TViewContent content) {
            return m_folderExpandedIcoIndex;
        }

        /// <summary>
        /// Folder images added
        /// </summary>
        /// <param name="host"></param>
        protected override void CustomFillImageList( ImageHost host ) {
            // create folder icons after the base image consturction has been performed.
            base.CustomFillImageList(host);
            m_folderCollapsedIcoIndex = host.Count;           
            host.Add (Resources.FolderCollapsed);
            m_folderExpandedIcoIndex = host.Count;
            host.Add(Resources.FolderExpanded);
        }
    }

    /// <summary>
    /// Specializes according to the localizer used for the images represented as int.
    /// Subclass calling use overrides of the localizer methods 
    /// </summary>
    public abstract class TreeNodeImageControllerBase<TViewContent> : NodeImageControllerBase<int, TViewContent>
        where TViewContent : ViewNodeContent
    {
        protected TreeNodeImageControllerBase( ILocalizerWithNameAndIcon<int> localizer ) : base(localizer) {
        }

        /// <summary>
        /// Selects image based upon the TypeIndex of the content
        /// </summary>
        public override int GetNodeImageIndex( TreeViewNode<string> node, TViewContent content ) {
            return Localizer.Localize(content.TypeIndex).IcoIndex;
        }
    }
}
