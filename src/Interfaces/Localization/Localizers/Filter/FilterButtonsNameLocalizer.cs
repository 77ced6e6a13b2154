/*
 * Captions the filter profile buttons: SaveAs gets "Save As...", and every other button gets its
 * enum name.
 */
using Quest.Common.Forms.Settings;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.Filter
{
    /// <summary>
    /// The captions of the filter profiles buttons
    /// </summary>
    public sealed class FilterButtonsNameLocalizer : Localizer<SettingsControllerButtons, string>
    {
        public static readonly FilterButtonsNameLocalizer Instance = new FilterButtonsNameLocalizer();

        /// <summary>
        /// Private, so the shared Instance is the only object of this class.
        /// </summary>
        private FilterButtonsNameLocalizer()
        {
        }

        public override string Localize(SettingsControllerButtons value)
        {
            return value == SettingsControllerButtons.SaveAs ? "Save As..." : value.ToString();
        }
    }
}
