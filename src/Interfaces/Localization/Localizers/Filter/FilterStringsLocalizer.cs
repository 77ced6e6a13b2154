/*
 * Supplies the filter profile controller's texts for the save-as dialog and the delete prompt;
 * every other string falls back to the enum name.
 */
using Quest.Common.Forms.Settings;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.Filter
{
    /// <summary>
    /// The texts the filter profiles controller shows
    /// </summary>
    public sealed class FilterStringsLocalizer : Localizer<SettingsControllerStrings, string>
    {
        public static readonly FilterStringsLocalizer Instance = new FilterStringsLocalizer();

        public override string Localize(SettingsControllerStrings value)
        {
            switch (value)
            {
                case SettingsControllerStrings.SaveAsCaption:
                    return "Save Filter Profile As";
                case SettingsControllerStrings.SaveAsName:
                    return "Profile name:";
                case SettingsControllerStrings.DeleteQuestion:
                    // {0} is a composite-format placeholder, so the braces show as written unless
                    // the text goes through string.Format.
                    return "Delete the filter profile \"{0}\"?";
                default:
                    // Values not listed here, including any added to the enum later, show their
                    // enum name instead of failing.
                    return value.ToString();
            }
        }
    }
}
