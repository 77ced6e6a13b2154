using System;
using System.Diagnostics;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
	public abstract class NodeImageController<TIndex, TViewContent> 
        where TIndex : IEquatable<TIndex>
        where TViewContent : ViewNodeContent
    {
		protected const int NoImageIndex = -1;
		
		/// <summary>
		/// Gets the index of the node image.
		/// </summary>
		/// <param name="node">The node.</param>
		public abstract int GetNodeImageIndex(TreeViewNode<TIndex> node, TViewContent content);
		/// <summary>
		/// Gets the index of the collapse folder image.
		/// </summary>
		/// <param name="node">The node.</param>
		public abstract int GetCollapseFolderImageIndex(TreeViewNode<TIndex> node, TViewContent content);
		/// <summary>
		/// Gets the index of the expanded folder image.
		/// </summary>
		/// <param name="node">The node.</param>
        public abstract int GetExpandedFolderImageIndex(TreeViewNode<TIndex> node, TViewContent content);

		/// <summary>
		/// Fills the image list.
		/// </summary>
		/// <param name="host">The host.</param>
		public abstract void FillImageList(ImageHost host);
	}

    public abstract class NodeImageLocalizeController<TIndex, TLocalizeIndex, TViewContent> :
        NodeImageController<TIndex, TViewContent> 
        where TIndex : IEquatable<TIndex>
        where TViewContent : ViewNodeContent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ILocalizerWithNameAndIcon<TLocalizeIndex> m_localizer;

        protected NodeImageLocalizeController(ILocalizerWithNameAndIcon<TLocalizeIndex> localizer)
        {
            if (ReferenceEquals(localizer, null)) throw new ArgumentNullException("localizer");

            m_localizer = localizer;
        }

        public ILocalizerWithNameAndIcon<TLocalizeIndex> Localizer
        {
            [DebuggerStepThrough]
            get { return m_localizer; }
        }

        /// <summary>
        /// Fills the image list.
        /// </summary>
        /// <param name="host">The host.</param>
        public sealed override void FillImageList(ImageHost host)
        {
            CustomFillImageList(host);
            Localizer.FillAppend(host);
        }

        protected virtual void CustomFillImageList(ImageHost host)
        {

        }
    }
}
