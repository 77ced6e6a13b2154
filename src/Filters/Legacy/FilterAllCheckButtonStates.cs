/*
 * State of a check-all filter button: checked, indeterminate or unchecked, with None as the zero
 * default.
 */
namespace Quest.Schema.Common.UI.Filters.Legacy
{
    public enum FilterAllCheckButtonStates
    {
        None = 0,
        Check,
        Indeterminate,
        NoCheck
    }
}
