// Stand-in for Quest.Schema.Common.Interfaces.DataGrouping (the product's interface library): a way of
// grouping a viewer's rows, which the plain grid's controller turns into a grouping column.
namespace Quest.Schema.Common.Interfaces.DataGrouping
{
    public class DataGroupInfo
    {
    }
}
