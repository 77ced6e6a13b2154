using Quest.Common.Forms.Settings;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.Filter
{
    /// <summary>
    /// The names of the kinds of filter profiles: shared (public) and own (private)
    /// </summary>
    public sealed class FilterSettingsTypesLocalizer : Localizer<LayoutSettingsTypes, string>
    {
        public override string Localize(LayoutSettingsTypes value)
        {
            return value == LayoutSettingsTypes.Public ? "shared" : "own";
        }
    }
}
