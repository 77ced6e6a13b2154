using Quest.Common.Forms.Settings;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.TreeViewTemplate
{
    /// <summary>
    /// The names of the kinds of tree view templates: shared (public) and own (private)
    /// </summary>
    public sealed class TreeViewTemplateSettingsTypesLocalizer : Localizer<LayoutSettingsTypes, string>
    {
        public override string Localize(LayoutSettingsTypes value)
        {
            return value == LayoutSettingsTypes.Public ? "shared" : "own";
        }
    }
}
