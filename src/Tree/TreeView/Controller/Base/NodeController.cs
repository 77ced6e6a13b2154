/*
 * Supplies tree nodes with their content, name and image indexes by combining a view that produces
 * node content with image controllers. Initialize must be called before GetNodeContent, because
 * the view is stored only there and GetNodeContent reads it. The node image controller is
 * required. The state image controller is optional, and its presence turns state images on through
 * HasStateImage. FillImages loads the node images first and then the state images into the same
 * host.
 */
namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Quest.Common.Forms.Localization;
    using Quest.Common.Forms.Localization.Localizers;
    using Quest.Schema.Common.Interfaces.Viewer;

    using Image = System.Drawing.Image;
    using TreeNode = System.Windows.Forms.TreeNode;

    public sealed class NodeController<TIndex, TNodeContent> : NodeController<TIndex>
        where TIndex : IEquatable<TIndex>
        where TNodeContent : ViewNodeContent
    {
        private readonly NodeStateImageController<TIndex, TNodeContent> m_imageStateController;
        private readonly NodeImageController<TIndex, TNodeContent> m_imageController;

        private IViewWithNodeContent<TIndex, TNodeContent> m_view;

        /// <summary>
        /// With no state image controller, HasStateImage is false and every state image index stays
        /// -1.
        /// </summary>
        public NodeController(NodeImageController<TIndex, TNodeContent> imageController) : this(imageController, null) { }

        public NodeController(NodeImageController<TIndex, TNodeContent> imageController, NodeStateImageController<TIndex, TNodeContent> imageStateController)
        {
            if (imageController == null)
            {
                throw new ArgumentNullException("imageController");
            }

            m_imageController = imageController;
            m_imageStateController = imageStateController;
        }

        public override bool HasStateImage
        {
            [DebuggerStepThrough]
            get { return m_imageStateController != null; }
        }

        public override void Initialize(IView<TIndex> view)
        {
            // Accepts only a view that also produces TNodeContent. Any other view, including null,
            // fails the is test and throws ArgumentException.
            if (!(view is IViewWithNodeContent<TIndex, TNodeContent>))
            {
                throw new ArgumentException("Must be convertible to " + typeof(IViewWithNodeContent<TIndex, TNodeContent>), "view");
            }

            m_view = (IViewWithNodeContent<TIndex, TNodeContent>)view;
        }

        public TNodeContent GetNodeContent(TreeViewNode<TIndex> node, TreeViewNode<TIndex> parent, out string name, out int collapseImageIndex, out int expandedImageIndex, out int stateImageIndex)
        {
            TNodeContent content = m_view.GetContent(node, parent);

            name = content.NodeName;

            // Folders get separate collapsed and expanded images, while a leaf uses one index for
            // both.
            if (node.IsFolder)
            {
                collapseImageIndex = m_imageController.GetCollapseFolderImageIndex(node, content);
                expandedImageIndex = m_imageController.GetExpandedFolderImageIndex(node, content);
            }
            else
            {
                collapseImageIndex = m_imageController.GetNodeImageIndex(node, content);
                expandedImageIndex = collapseImageIndex;
            }

            // -1 marks "no state image" and is overwritten only when a state controller exists.
            stateImageIndex = - 1;
            
            if (HasStateImage)
            {
                stateImageIndex = m_imageStateController.GetNodeStateImageIndex(node, content);
            }

            return content;
        }

        #region INodeImageController Members

        /// <summary>
        /// Node images are added to the host before state images, and state images only when a
        /// state controller was given.
        /// </summary>
        public override void FillImages(ImageHost host)
        {
            m_imageController.FillImageList(host);

            if (HasStateImage)
            {
                m_imageStateController.FillImages(host);
            }
        }

        #endregion
    }
}
