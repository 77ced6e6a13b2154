using System.Drawing;
using Quest.Common.Forms.Settings;
using Quest.Schema.Common.UI.Properties;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.Filter
{
    /// <summary>
    /// The icons of the kinds of filter profiles, read from the library's resources
    /// </summary>
    public sealed class FilterIconsLocalizer : Localizer<LayoutSettingsTypes, Image>
    {
        public override Image Localize(LayoutSettingsTypes value)
        {
            return (Image)Resources.ResourceManager.GetObject("FilterProfile_" + value, Resources.Culture);
        }
    }
}
