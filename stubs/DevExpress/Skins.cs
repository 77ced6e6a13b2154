// Stand-in for DevExpress.Skins (DevExpress WinForms): a look and feel's skin, its named colours and the back
// colours of its elements, taken from the system's colours.
using System.Drawing;
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    public enum SkinProductId
    {
        Common,
        Grid
    }

    public static class CommonColors
    {
        public const string HideSelection = "HideSelection";
    }

    public static class GridSkins
    {
        public const string SkinGridRow = "GridRow";
    }

    public class SkinColors
    {
        /// <summary>
        /// The colour of the name: the highlight of a view without the focus for HideSelection, else (a grid
        /// row's back colour) the window's.
        /// </summary>
        public Color GetColor(string name)
        {
            return name == CommonColors.HideSelection ? SystemColors.GradientInactiveCaption : SystemColors.Window;
        }
    }

    public class Skin
    {
        readonly SkinColors m_colors = new SkinColors();

        public SkinColors Colors
        {
            get { return m_colors; }
        }
    }

    public static class CommonSkins
    {
        static readonly Skin s_skin = new Skin();

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return s_skin;
        }
    }
}
