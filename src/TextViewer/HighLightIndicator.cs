/*
 * Marks text with a highlighting style named HighLight, built from the given colors. The colors
 * are also kept in fields, and the constructor replaces their static defaults.
 */
using System.Drawing;
using ActiproSoftware.SyntaxEditor;

namespace Quest.Schema.Common.UI.TextViewer
{
    public class HighLightIndicator:HighlightingStyleSpanIndicator
    {
        public static Color m_s_DefaultForeground = Color.Black;
        public static Color m_s_DefaultBackground = Color.LightBlue;        
        public const int c_nDisplayPriority = 15;
        Color m_clrForeground = m_s_DefaultForeground;
        Color m_clrBackground = m_s_DefaultBackground;

        /// <summary>
        /// The arguments come background first, but HighlightingStyle takes foreground first, then
        /// background.
        /// </summary>
        public HighLightIndicator(Color backgroundColor,Color foregroundColor)
            : base("HighLight",  new HighlightingStyle("HighLight", "HighLightName", foregroundColor, backgroundColor))
        {
            m_clrBackground = backgroundColor;
            m_clrForeground = foregroundColor;
        }
    }
}
