/*
 * Applies WinForms and DevExpress look-and-feel settings to a control tree through one shared
 * instance. Instance creates that object on first use and records once whether an XP theme is
 * active; PrepareControls then walks the tree depth first. Each node is offered to the style
 * handlers in turn, and the first handler that recognizes its type styles it and stops the walk
 * beneath it, while an unmatched node has its child controls visited instead. The DevExpress
 * handlers choose Office2003 under an XP theme and Style3D otherwise.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    public partial class ControlStyles
    {
        /// <summary>
        /// Created lazily by Instance; the private constructor makes this the only instance handed
        /// out.
        /// </summary>
        private static ControlStyles m_Instance = null;

        private bool m_IsXP;

        private ControlStyles() { }

        public static ControlStyles Instance
        {
            get
            {
                if (object.ReferenceEquals(m_Instance, null))
                {
                    m_Instance = new ControlStyles();
                    // The theme is read only here, so a theme change after first access is not
                    // reflected in IsXP.
                    m_Instance.m_IsXP = LookAndFeelEx.IsXPTheme();
                }
                return m_Instance;
            }
        }

        public void PrepareControls(Control container)
        {
            SetControlStyles(container);
        }

        private void SetControlStyles(Control container)
        {
            // A control matched by any handler returns at once, so its own child controls are
            // never styled; a GridControl's children, for example, are skipped.
            if (SetStyleForButtons(container)) return;
            if (SetStyleForDevButtons(container)) return;
            if (SetStyleForDevButtons(container)) return;
            if (SetStyleForDevCheck(container)) return;
            if (SetStyleForDevCombo(container)) return;
            if (SetStyleForDevSpinEdit(container)) return;
            if (SetStyleForDevColorEdit(container)) return;
            if (SetStyleForDevGrid(container)) return;

            // Only controls that no handler claimed reach this loop, which recurses into each
            // child.
            foreach (Control c in container.Controls)
            {
                SetControlStyles(c);
            }
        }

        private bool SetStyleForButtons(Control container)
        {
            // FlatStyle.System hands drawing of standard WinForms buttons, check boxes and radio
            // buttons to the operating system.
            if (container is ButtonBase)
            {
                {
                    (container as ButtonBase).FlatStyle = FlatStyle.System;
                }
                return true;
            }
            else
            {
                return false;
            }

        }
        private bool SetStyleForDevButtons(Control container)
        {
            if (container is SimpleButton)
            {
                // UseDefaultLookAndFeel is cleared so that the per-control Style set next takes
                // effect instead of the application default.
                if (this.IsXP)
                {
                    (container as SimpleButton).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as SimpleButton).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as SimpleButton).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as SimpleButton).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        private bool SetStyleForDevGrid(Control container)
        {
            if (container is GridControl)
            {
                // Uses the same XP-dependent choice as the button handler, applied to the grid
                // control's own look and feel.
                if (this.IsXP)
                {
                    (container as GridControl).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as GridControl).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as GridControl).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as GridControl).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        private bool SetStyleForDevCombo(Control container)
        {
            if (container is ComboBoxEdit)
            {
                if (this.IsXP)
                {
                    (container as ComboBoxEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as ComboBoxEdit).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as ComboBoxEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as ComboBoxEdit).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        private bool SetStyleForDevCheck(Control container)
        {
            if (container is CheckEdit)
            {
                if (this.IsXP)
                {
                    (container as CheckEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as CheckEdit).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as CheckEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as CheckEdit).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Reflects the theme state captured when the instance was created.
        /// </summary>
        public bool IsXP
        {
            get { return this.m_IsXP; }
        }
    }
}
