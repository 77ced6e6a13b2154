// Stand-in for Quest.Shared.Settings (the maker's shared library): options that remember the chosen named
// settings.
using System;
using Quest.Common.Forms.Settings;
using Quest.Shared.Options.Base;

namespace Quest.Shared.Settings
{
    /// <summary>
    /// Options that remember which named settings were chosen last, and whether their panel is expanded
    /// </summary>
    [Serializable]
    public abstract class SettingsOptions : BaseOptions
    {
        public abstract class Defaults
        {
            public static readonly LayoutSettingsInfo CurrentSettings = LayoutSettingsInfo.Empty;

            public const bool Expanded = true;
        }

        LayoutSettingsInfo m_currentSettings;
        bool m_expanded;

        protected SettingsOptions()
        {
        }

        protected SettingsOptions(SettingsOptions original)
            : base(original)
        {
            m_currentSettings = original.m_currentSettings;
            m_expanded = original.m_expanded;
        }

        public LayoutSettingsInfo CurrentSettings
        {
            get { return m_currentSettings; }
            set { ChangeOption("CurrentSettings", ref m_currentSettings, value, false, Defaults.CurrentSettings); }
        }

        public bool Expanded
        {
            get { return m_expanded; }
            set { ChangeOption("Expanded", ref m_expanded, value, false, Defaults.Expanded); }
        }

        public override void RestoreDefaultOptions()
        {
            base.RestoreDefaultOptions();
            m_currentSettings = Defaults.CurrentSettings;
            m_expanded = Defaults.Expanded;
        }
    }
}
