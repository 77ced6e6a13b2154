// Stand-in for Quest.Schema.Common.Interfaces.Model (the product's interface library): the model of one
// database that the single model viewer shows, which the host implements.
using System.Collections;
using Quest.Schema.Common.Interfaces.Tree.Search;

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
    }
}
