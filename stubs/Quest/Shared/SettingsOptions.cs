// Stand-in for Quest.Shared.Settings (the maker's shared library): options that remember the chosen named
// settings.
using Quest.Common.Forms.Settings;
using Quest.Shared.Options.Base;

namespace Quest.Shared.Settings
{
    /// <summary>
    /// Options that remember which named settings were chosen last
    /// </summary>
    public abstract class SettingsOptions : BaseOptions
    {
        public LayoutSettingsInfo CurrentSettings { get; set; }
    }
}
