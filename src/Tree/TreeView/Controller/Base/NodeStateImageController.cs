using System;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
    /// <summary>
    /// Derive to implement the node image determination and image list management
    /// </summary>
    public abstract class NodeStateImageController<TIndex, TViewContent>  where TIndex : IEquatable<TIndex> where TViewContent : ViewNodeContent
    {
        protected const int NoImageIndex = -1;

        /// <summary>
        /// Return the image index to display
        /// </summary>
        /// <param name="node"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public abstract int GetNodeStateImageIndex( TreeViewNode<TIndex> node, TViewContent content );

        /// <summary>
        /// Fill the image host
        /// </summary>
        /// <param name="host"></param>
        public abstract void FillImages( ImageHost host );
    }
}
