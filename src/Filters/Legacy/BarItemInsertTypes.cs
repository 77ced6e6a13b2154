/*
 * Says whether a bar item is inserted after or before another item.
 */
namespace Quest.Schema.Common.UI.Filters.Legacy
{
    public enum BarItemInsertTypes
    {
        After,
        Before
    }
}
