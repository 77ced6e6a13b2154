/*
 * Renames the settings controller's Save and SaveAs buttons to "Edit..." and "New..." for tree
 * view templates and leaves every other button captioned with its enum name.
 */
using Quest.Common.Forms.Settings;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.TreeViewTemplate
{
    /// <summary>
    /// The captions of the tree view templates buttons: the templates are changed in the template editor
    /// </summary>
    public sealed class TreeViewTemplateSettingsButtonsNameLocalizer : Localizer<SettingsControllerButtons, string>
    {
        /// <summary>
        /// The one shared instance; the private constructor keeps any other code from making more.
        /// </summary>
        public static readonly TreeViewTemplateSettingsButtonsNameLocalizer Instance = new TreeViewTemplateSettingsButtonsNameLocalizer();

        private TreeViewTemplateSettingsButtonsNameLocalizer()
        {
        }

        public override string Localize(SettingsControllerButtons value)
        {
            switch (value)
            {
                case SettingsControllerButtons.Save:
                    return "Edit...";
                case SettingsControllerButtons.SaveAs:
                    return "New...";
                default:
                    // Any button without a case shows its enum member's name as its caption.
                    return value.ToString();
            }
        }
    }
}
