/*
 * A serializable pair of background and foreground colours for a highlighted script span; both are
 * fixed by the constructor and only read afterwards.
 */
using System;
using System.Drawing;

namespace Quest.Schema.Common.UI.TextViewer
{
    /// <summary>
    /// Background and foreground colours of a highlighted script span
    /// </summary>
    [Serializable]
    public sealed class HighlightColor
    {
        private readonly Color m_background;
        private readonly Color m_foreground;

        public HighlightColor(Color background, Color foreground)
        {
            m_background = background;
            m_foreground = foreground;
        }

        public Color Background
        {
            get { return m_background; }
        }

        public Color Foreground
        {
            get { return m_foreground; }
        }
    }
}
