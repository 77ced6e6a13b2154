/*
 * Captions each MappingRowStates value with its enum name and takes its icon from the resource
 * named "MappingRowState_" plus that name. A value the enum does not define gets icon index -1.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.MappingRowState
{
    /// <summary>
    /// Localizes the state of a mapping row to its name and icon.
    /// </summary>
    public sealed class MappingRowStateResLocalizer : EnumNameAndIconLocalizer<MappingRowStates>
    {
        public MappingRowStateResLocalizer()
            : base(new StateNameLocalizer(), "MappingRowState_")
        {
        }

        /// <summary>
        /// Returns a fresh instance with its own icon offset, so it can be appended to another
        /// image list.
        /// </summary>
        public override ILocalizerWithNameAndIcon<MappingRowStates> Clone()
        {
            return new MappingRowStateResLocalizer();
        }

        private sealed class StateNameLocalizer : Localizer<MappingRowStates, string>
        {
            public override string Localize(MappingRowStates value)
            {
                return value.ToString();
            }
        }
    }
}
