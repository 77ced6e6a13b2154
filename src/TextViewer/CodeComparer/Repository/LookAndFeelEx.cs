/*
 * One shared instance passes the theme helper's ThemeChanged event on as StyleChanged with empty
 * arguments. IsXPTheme reports whether a theme is active at the moment of the call.
 */
using System;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    /// <summary>
    /// Tells whether the system draws with XP themes and when its theme changes.
    /// </summary>
    public class LookAndFeelEx
    {
        private static readonly LookAndFeelEx m_Instance = new LookAndFeelEx();

        private LookAndFeelEx()
        {
            // The subscription is made once, when the static instance is built, and is never
            // removed.
            ThemeHelper.ThemeHelper.Instance.ThemeChanged += ThemeHelper_ThemeChanged;
        }

        public static LookAndFeelEx Instance
        {
            get { return m_Instance; }
        }

        public event EventHandler StyleChanged;

        public static bool IsXPTheme()
        {
            return ThemeHelper.ThemeHelper.IsThemeActive;
        }

        private void ThemeHelper_ThemeChanged(object sender, ThemeHelper.ThemeEventArgs e)
        {
            // The delegate is copied first so that a subscriber removed between the null test and
            // the call cannot leave a null to invoke.
            var handler = StyleChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
