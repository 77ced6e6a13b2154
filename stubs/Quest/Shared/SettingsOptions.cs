// Stand-in for Quest.Shared.Settings and Quest.Shared.Options (the maker's shared library): options that
// remember the chosen named settings, and the controller of a loaded options set.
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

namespace Quest.Shared.Options
{
    /// <summary>
    /// The loaded options of one type, and their saving
    /// </summary>
    public interface IOptionsWorkerController<T>
    {
        T Options { get; }

        bool CanSave { get; }

        void Save();
    }
}
