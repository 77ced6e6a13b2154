// Stand-in for DevExpress.LookAndFeel and DevExpress.Skins (DevExpress WinForms): the paint style of a
// control. A button is drawn flat in the flat styles and raised in the others.
using System;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        WindowsXP,
        Skin
    }

    public class UserLookAndFeel
    {
        readonly Control m_owner;
        LookAndFeelStyle m_style = LookAndFeelStyle.Skin;

        public UserLookAndFeel(Control owner)
        {
            m_owner = owner;
            UseDefaultLookAndFeel = true;
        }

        public bool UseDefaultLookAndFeel { get; set; }

        /// <summary>
        /// The look and feel the control is drawn with: this one (the stand-in has no default one).
        /// </summary>
        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return this; }
        }

        /// <summary>
        /// Kept only: the stand-in draws with the system's colours.
        /// </summary>
        public bool UseWindowsXPTheme { get; set; }

        /// <summary>
        /// Kept only: the stand-in draws with the system's colours.
        /// </summary>
        public string SkinName { get; set; }

        public LookAndFeelStyle Style
        {
            get { return m_style; }
            set
            {
                m_style = value;
                var button = m_owner as ButtonBase;
                if (button != null)
                {
                    button.FlatStyle = value == LookAndFeelStyle.Style3D ? FlatStyle.Standard : FlatStyle.Flat;
                }
            }
        }
    }
}

namespace DevExpress.Skins
{
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraEditors.Base
{
    static class NamespaceMarker
    {
    }
}
