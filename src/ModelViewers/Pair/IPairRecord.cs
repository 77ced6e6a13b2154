using Quest.Schema.Common.Interfaces.Compare;

namespace Quest.Schema.Common.UI.ModelViewers.Pair
{
    /// <summary>
    /// A row of a pair viewer's grid: an object of the pair with its compare status.
    /// </summary>
    public interface IPairRecord : IPairItem, IPairOverviewItem
    {
    }
}
