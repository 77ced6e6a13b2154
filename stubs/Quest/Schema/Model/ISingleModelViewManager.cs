// Stand-in for Quest.Schema.Common.Interfaces.Model (the product's interface library): the model of one
// database that the single model viewer shows, which the host implements.
using System.Collections;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model
{
    public interface ISingleModelViewManager : IModelViewManager
    {
        /// <summary>
        /// The objects of the root levels, as SelectedRowObject&lt;ModelTreeViewNodeContent&gt; rows.
        /// </summary>
        IEnumerable GetObjects(byte[] rootLevels);

        string GetScript(SearchLevels<string> levels);

        DependencyManager GetDependencyManager();

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTreeView();

        /// <summary>
        /// The model's dependencies as a tree: under an object, those it uses and those using it.
        /// </summary>
        ITreeView<string> GetDependenciesTreeView(ProviderPlatforms platform);
    }
}
