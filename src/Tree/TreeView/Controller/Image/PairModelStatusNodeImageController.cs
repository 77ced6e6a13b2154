/*
 * Picks tree node images from a pair model node's compare status. It adds one extra folder image
 * to the image host, which is used for collapsed folders whose status is NotCompared.
 */
namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Image
{
    public sealed class PairModelStatusNodeImageController : Quest.Schema.Common.UI.Tree.TreeView.Controller.Image.NodeImageControllerBase<Quest.Schema.Common.Interfaces.Compare.CompareStatuses, Quest.Schema.Common.Interfaces.Model.Pair.PairModelTreeViewNodeContent>
    {
        /// <summary>
        /// Index of the extra folder image in the host; it stays 0 until CustomFillImageList runs.
        /// </summary>
        private int m_folderNonEqualCollapsedIcoIndex;
        public PairModelStatusNodeImageController(Quest.Common.Forms.Localization.ILocalizerWithNameAndIcon<Quest.Schema.Common.Interfaces.Compare.CompareStatuses> localizer)
            : base(localizer)
        {
        }

        public override int GetNodeImageIndex(Quest.Schema.Common.Interfaces.Viewer.TreeViewNode<string> node, Quest.Schema.Common.Interfaces.Model.Pair.PairModelTreeViewNodeContent content)
        {
            return this.Localizer.Localize(content.Status).IcoIndex;
        }

        /// <summary>
        /// NotCompared folders get the extra image, and every other status uses the base class
        /// choice.
        /// </summary>
        public override int GetCollapseFolderImageIndex(Quest.Schema.Common.Interfaces.Viewer.TreeViewNode<string> node, Quest.Schema.Common.Interfaces.Model.Pair.PairModelTreeViewNodeContent content)
        {
            if (content.Status == Quest.Schema.Common.Interfaces.Compare.CompareStatuses.NotCompared)
            {
                return this.m_folderNonEqualCollapsedIcoIndex;
            }

            return base.GetCollapseFolderImageIndex(node, content);
        }

        protected override void CustomFillImageList(Quest.Common.Forms.Localization.ImageHost host)
        {
            base.CustomFillImageList(host);
            // Count is read before Add, so it records the slot the appended image takes; with
            // images 0 to 11 already in the host it is 12.
            this.m_folderNonEqualCollapsedIcoIndex = host.Count;
            host.Add(Quest.Schema.Common.UI.Properties.Resources.FolderNonEqualCollapsed);
        }
    }
}
