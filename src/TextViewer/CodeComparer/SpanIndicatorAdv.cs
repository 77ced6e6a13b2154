/*
 * A span indicator for the code comparer whose look is driven by a Settings bit mask. Bold, Italic
 * and Underline are turned into the HighlightingStyle built in the constructor. HasNotGlypth and
 * MarksAdornments are read at draw time to decide whether a glyph is shown and whether a rounded
 * brown frame is drawn around the span. Foreground and background colours come from the caller or
 * from two static defaults.
 */
using System;
using System.Drawing;
using Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer
{
    /// <summary>
    /// The class provides extended indicator span, 
    /// inherited from actipro's indicator
    /// </summary>
    public class SpanIndicatorAdv : BaseSpanIndicator
    {
        /// <summary>
        /// Shared by every instance and read by the one-argument constructor and the field
        /// initialisers; assigning them affects only indicators created afterwards.
        /// </summary>
        public static Color m_clrDefaultForeground = Color.Black;
        public static Color m_clrDefaultBackground = Color.LightBlue;
        
        /// <summary>
        /// Settings of indicator appearance as a collection of bits. They can be set in string form 
        /// via Enum.Parse or Enum.ToString
        /// </summary>
        [Flags]
        public enum Settings : uint
        {
            None = 0,
            /// <summary>
            /// When this bit is set the glyph is suppressed: HasGlyph is true only while it is
            /// clear.
            /// </summary>
            HasNotGlypth = 1,
            Bold = 1 << 1,
            Italic = 1 << 2,
            Underline = 1 << 3,
            [Obsolete]MarksStyleAssignmentOff = 1 << 4,
            MarksAdornments = 1 << 5 
        }
        public const Settings c_settingsDefault = Settings.None;
        public const int c_nDisplayPriority = 15;

        public SpanIndicatorAdv(string sIndicatorName)
            : this(sIndicatorName, Settings.None, m_clrDefaultForeground, m_clrDefaultBackground)
        { }
        
        private Color m_clrForeground = m_clrDefaultForeground;
        private Color m_clrBackground = m_clrDefaultBackground;
        private Settings m_nSettingsMask;

        //  Construct span indicator
        public SpanIndicatorAdv(string sIndicatorName, Settings settings, Color clrForeground, Color clrBackground)
            : base(sIndicatorName, new HighlightingStyle("SpanIndicatorAdvStyle",
                                      "SpanIndicatorAdv_DefaultStyle",
                                      clrForeground,
                                      clrBackground,
                                      DefaultableBooleanHelper.ConvertFromBoolean((settings & Settings.Bold) != 0),
                                      DefaultableBooleanHelper.ConvertFromBoolean((settings & Settings.Italic) != 0),
                                      (((settings & Settings.Underline) == 0) ? HighlightingStyleLineStyle.None : HighlightingStyleLineStyle.Solid)))
        {
            // The mask is kept because the style built above captures only Bold, Italic and
            // Underline; DrawMarks and HasGlyph check the other bits later.
            m_nSettingsMask = settings;
            m_clrForeground = clrForeground;
            m_clrBackground = clrBackground;
        }

        /// <summary>
        /// get settings
        /// </summary>
        /// <returns>Settings</returns>
        public Settings GetSettings()
        {
            return m_nSettingsMask;
        }

        /// <summary>
        /// Draws the adornment marks when they are enabled in the settings.
        /// </summary>
        protected override void DrawMarks(PaintEventArgs e, EditorView view, Rectangle bounds, int displayLineIndex, TextRange textRange)
        {
            // Without MarksAdornments nothing is drawn here, so only the highlighting style shows.
            if ((m_nSettingsMask & Settings.MarksAdornments) != 0)
            {
                FigureDrawer.DrawRectangleRounded(e.Graphics, bounds, Pens.Brown);
            }
        }

        /// <summary>
        /// Draws the indicator glyph.
        /// </summary>
        public override void DrawGlyph(PaintEventArgs e, Rectangle bounds)
        {
            // Rectangle is a struct, so this shrinking affects only the glyph drawn here: a 16×16
            // box at (0,0) becomes 13×13 at (1,1), an inset of 1 pixel at top and left and 2 at
            // bottom and right.
            bounds.X++; bounds.Y++; bounds.Width-=3; bounds.Height-=3;
            FigureDrawer.DrawRectangleRounded(e.Graphics, bounds, Pens.Brown);
        }

        public override bool HasGlyph
        {
            get
            {
                return (m_nSettingsMask & Settings.HasNotGlypth) == 0;
            }
        }
    }
}
