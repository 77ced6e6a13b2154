// Stand-in for Quest.Schema.Common.Interfaces.Model.Pair and .Pair.Multi (the product's interface library):
// the models of a comparison that the pair viewers show, which the host implements.
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
    public interface IPairModelViewManager : IModelViewManager
    {
        /// <summary>
        /// The object's scripts in the source and in the target; null where it is missing.
        /// </summary>
        void GetObjectScripts(SearchLevels<string> levels, out string source, out string target);
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    using Quest.Schema.Common.Interfaces.Model.Pair;

    /// <summary>
    /// One source compared with many targets; the current target's name.
    /// </summary>
    public interface IMultiPairModelViewManager : IPairModelViewManager
    {
        FriendlyName TargetFriendlyName { get; }
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Pair.Single
{
    using Quest.Schema.Common.Interfaces.Model.Pair;

    /// <summary>
    /// One source compared with one target.
    /// </summary>
    public interface ISinglePairModelViewManager : IPairModelViewManager
    {
    }
}
