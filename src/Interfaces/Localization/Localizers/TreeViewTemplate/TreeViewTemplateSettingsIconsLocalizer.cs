using System.Drawing;
using Quest.Common.Forms.Settings;
using Quest.Schema.Common.UI.Properties;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.TreeViewTemplate
{
    /// <summary>
    /// The icons of the kinds of tree view templates, read from the library's resources
    /// </summary>
    public sealed class TreeViewTemplateSettingsIconsLocalizer : Localizer<LayoutSettingsTypes, Image>
    {
        public override Image Localize(LayoutSettingsTypes value)
        {
            return (Image)Resources.ResourceManager.GetObject("TreeViewTemplate_" + value, Resources.Culture);
        }
    }
}
