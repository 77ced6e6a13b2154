/*
 * Supplies the settings controller's texts for tree view templates: the caption and prompt of the
 * new-template dialog and the delete question, with every other string falling back to its enum
 * name.
 */
using Quest.Common.Forms.Settings;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.TreeViewTemplate
{
    /// <summary>
    /// The texts the tree view templates controller shows
    /// </summary>
    public sealed class TreeViewTemplateSettingsStringsLocalizer : Localizer<SettingsControllerStrings, string>
    {
        /// <summary>
        /// A shared instance; the class has no declared constructor, so further instances can still
        /// be made.
        /// </summary>
        public static readonly TreeViewTemplateSettingsStringsLocalizer Instance = new TreeViewTemplateSettingsStringsLocalizer();

        public override string Localize(SettingsControllerStrings value)
        {
            switch (value)
            {
                case SettingsControllerStrings.SaveAsCaption:
                    return "New Tree View Template";
                case SettingsControllerStrings.SaveAsName:
                    return "Template name:";
                case SettingsControllerStrings.DeleteQuestion:
                    // The text holds a {0} format item, so it has to be formatted with one
                    // argument, such as the template's name, before it is shown.
                    return "Delete the tree view template \"{0}\"?";
                default:
                    return value.ToString();
            }
        }
    }
}
