/*
 * Platform invoke declarations for Windows visual style functions in uxtheme.dll. They read the
 * current theme's file, color and size names into caller buffers, get a window's theme handle, and
 * check whether theming is active and applied to the application.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.ThemeHelper
{
    public class Uxtheme
    {
        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern Boolean GetCurrentThemeName(Char[] themeName, Int32 nameSize, Char[] colorName, Int32 colorSize, Char[] sizeName, Int32 sizeSize);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindowTheme(IntPtr hWnd);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern Boolean IsAppThemed();

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern Boolean IsThemeActive();
    }
}
