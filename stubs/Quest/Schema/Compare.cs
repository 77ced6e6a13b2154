// Stand-in for Quest.Schema.Common.Interfaces.Compare (the product's interfaces): an object of a compared
// pair, its content and what an overview counts it by.
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Compare
{
    public interface IPairItem
    {
        ViewNodeContent Content { get; }
    }

    public interface IPairOverviewItem
    {
        CompareStatuses Status { get; }

        int Type { get; }
    }
}
