/*
 * Grouping choice for a pair model plain grid: none, by status or by type.
 */
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.UI.ModelViewers.Pair
{
    public enum PairModelPlainGridViewGroup
    {
        None,
        ByStatus,
        ByType
    }
}
