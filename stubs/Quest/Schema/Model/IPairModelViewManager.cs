// Stand-in for Quest.Schema.Common.Interfaces.Model.Pair and .Pair.Multi (the product's interface library):
// the models of a comparison that the pair viewers show, which the host implements.
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
    public interface IPairModelViewManager : IModelViewManager
    {
        /// <summary>
        /// The object's scripts in the source and in the target; null where it is missing.
        /// </summary>
        void GetObjectScripts(SearchLevels<string> levels, out string source, out string target);

        /// <summary>
        /// The pair's tree view, which is also an ITreeView&lt;string&gt; and gives PairModelTreeViewNodeContent.
        /// </summary>
        IViewWithNodeOverviewContent<string, PairModelTreeViewNodeOverviewContent> GetTreeView();
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    using Quest.Schema.Common.Interfaces.Model.Pair;

    /// <summary>
    /// One source compared with many targets: the targets, the current one (its index among them) and the names.
    /// The scripts and the properties are those of the source and the current target.
    /// </summary>
    public interface IMultiPairModelViewManager : IPairModelViewManager
    {
        FriendlyName SourceFriendlyName { get; }

        FriendlyName TargetFriendlyName { get; }

        int TargetIndex { get; set; }

        StorageDescriptor[] GetTargetDescriptors();

        /// <summary>
        /// The objects of the root levels, as SelectedRowObject&lt;MultiPairModelTreeViewNodeContent&gt; rows.
        /// </summary>
        System.Collections.Generic.IEnumerable<ISearchLevelsDecorator<string>> GetObjects(byte[] rootLevels);
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Pair.Single
{
    using Quest.Schema.Common.Interfaces.Model.Pair;
    using Quest.Schema.Common.Interfaces.Viewer;

    /// <summary>
    /// One source compared with one target.
    /// </summary>
    public interface ISinglePairModelViewManager : IPairModelViewManager
    {
        FriendlyName SourceFriendlyName { get; }

        FriendlyName TargetFriendlyName { get; }

        /// <summary>
        /// The pairs of the root levels, as SelectedRowObject&lt;PairModelTreeViewNodeContent&gt; rows.
        /// </summary>
        System.Collections.IEnumerable GetObjects(byte[] rootLevels);

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetSourceDependenciesView(ProviderPlatforms platform);

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTargetDependenciesView(ProviderPlatforms platform);
    }
}
