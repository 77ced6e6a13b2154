// Stand-in for DevExpress.Utils (DevExpress WinForms): appearance settings of a control.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }

        public bool UseTextOptions { get; set; }

        public bool UseForeColor { get; set; }

        public bool UseFont { get; set; }

        public bool UseBorderColor { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }

        public VertAlignment VAlignment { get; set; }
    }

    /// <summary>
    /// Colours and text layout that a control applies to itself.
    /// </summary>
    public class AppearanceObject
    {
        readonly AppearanceOptions m_options = new AppearanceOptions();
        readonly TextOptions m_textOptions = new TextOptions();
        Color m_backColor;
        Font m_font;

        public Color BackColor
        {
            get { return m_backColor; }
            set
            {
                m_backColor = value;
                m_options.UseBackColor = true;
            }
        }

        /// <summary>
        /// Setting it leaves Options.UseForeColor unchanged here, unlike DevExpress, which sets it
        /// true.
        /// </summary>
        public Color ForeColor { get; set; }

        public Color BackColor2 { get; set; }

        /// <summary>
        /// Setting it leaves Options.UseBorderColor unchanged here, unlike DevExpress, which sets
        /// it true.
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// The control's default font until one is set; setting one makes it used.
        /// </summary>
        public Font Font
        {
            get { return m_font ?? System.Windows.Forms.Control.DefaultFont; }
            set
            {
                m_font = value;
                m_options.UseFont = true;
            }
        }

        public Image Image { get; set; }

        public ContentAlignment ImageAlign { get; set; }

        public AppearanceOptions Options
        {
            get { return m_options; }
        }

        public TextOptions TextOptions
        {
            get { return m_textOptions; }
        }
    }
}
