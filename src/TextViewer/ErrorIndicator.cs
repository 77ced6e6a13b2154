/*
 * Marks a span of text in the Actipro SyntaxEditor with a shared error highlighting style. It
 * keeps a begin and end line and the colours given for error and normal lines.
 */
namespace Quest.Schema.Common.UI.TextViewer
{
    using System.Drawing;
    using System.Windows.Forms;
    using ActiproSoftware.SyntaxEditor;

    /// <summary>
    /// Error indicator.
    /// </summary>
    public class ErrorIndicator : HighlightingStyleSpanIndicator
    {
        /// <summary>
        /// Must stay declared before m_hs, because static initializers run in textual order and
        /// m_hs copies this value once when the type is initialized; changing it later does not
        /// change m_hs.
        /// </summary>
        public static Color m_s_DefaultForeground  = Color.WhiteSmoke;

        public static Color m_s_DefaultBackground  = Color.Red;

        // The shared highlighting style used by all spans of this type.
        private static readonly HighlightingStyle m_hs =
            new HighlightingStyle("ErrorStyle", "ErrorStyleName", m_s_DefaultForeground, m_s_DefaultBackground);

        /// <summary>
        /// Never negative, because the constructor turns values below 1 into 0; m_EndLine is kept
        /// unchanged.
        /// </summary>
        private int m_BeginLine;
        private int m_EndLine;

        /// <summary>
        /// Only m_clrForeground keeps its default, since the constructor overwrites the error and
        /// normal colours.
        /// </summary>
        private Color m_clrForeground   = m_s_DefaultForeground;
        private Color m_clrError        = m_s_DefaultBackground;
        private Color m_clrNormal       = Color.White;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorIndicator" /> class.
        /// </summary>
        /// <param name="beginLine">Begin line number of the error.</param>
        /// <param name="endLine">End line number of the error.</param>
        /// <param name="errorColor">Color for error definition.</param>
        /// <param name="normalColor">Normal color for lines without the error.</param>
        public ErrorIndicator(int beginLine, int endLine, Color errorColor, Color normalColor)
            : base("ErrorIndicator", m_hs)
        {
            // Clamps the begin line: -5 or 0 becomes 0, and 7 stays 7.
            if (0 < beginLine)
            {
                m_BeginLine = beginLine;
            }
            else
            {
                m_BeginLine = 0;
            }

            m_EndLine = endLine;

            m_clrError = errorColor;
            m_clrNormal = normalColor;
        }

        /// <summary>
        /// Color for the background of the error.
        /// </summary>
        public Color ErrorColor
        {
            get
            {
                return m_clrError;
            }

            // Only the stored colour changes; m_hs keeps the colours it was created with.
            set
            {
                m_clrError = value;
            }
        }

        /// <summary>
        /// Colors the error lines.
        /// </summary>
        /// <param name="pColor">Background color of the line.</param>
        private void ColorLines(Color pColor)
        {
        }

        protected override void DrawMarks(PaintEventArgs e, EditorView view, Rectangle bounds, int displayLineIndex, TextRange textRange)
        {           
        }
    }
}
