/*
 * Contract for a pair view that applies source and target styles from friendly names.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;

namespace Quest.Schema.Common.UI.ModelViewers.Pair
{
    public interface IPairPanelsView
    {
        void ApplySourceStyle(FriendlyName friendlyName);

        void ApplyTargetStyle(FriendlyName friendlyName);
    }
}
