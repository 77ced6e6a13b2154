namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Image
{
    using Quest.Common.Forms.Localization;
    using Quest.Schema.Common.Interfaces.Model.Pair;

    /// <summary>
    /// Provides controller for <see cref="PairType"/>
    /// </summary>
    public class PairModelTypeNodeImageController : TreeNodeImageControllerBase<PairModelTreeViewNodeContent>
    {
        #region Constructors And Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PairModelTypeNodeImageController"/> class.
        /// </summary>
        public PairModelTypeNodeImageController(ILocalizerWithNameAndIcon<int> cachedLocalizer)  : base(cachedLocalizer)
        {
        }

        #endregion
    }
}
