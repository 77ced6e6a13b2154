/*
 * Two helpers of the partial ControlStyles class give a DevExpress spin editor or colour editor
 * its own look and feel: Office 2003 when IsXP is set, 3D otherwise. Each returns true only when
 * the control was of its type and was styled, and false with no change for any other control.
 */
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
    public partial class ControlStyles
    {
        private bool SetStyleForDevSpinEdit(Control container)
        {
            // UseDefaultLookAndFeel is cleared before Style is set, because while it is true the
            // editor follows the application's default look and ignores its own Style.
            if (container is SpinEdit)
            {
                (container as SpinEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                (container as SpinEdit).LookAndFeel.Style = this.IsXP ? LookAndFeelStyle.Office2003 : LookAndFeelStyle.Style3D;
                return true;
            }
            return false;
        }

        private bool SetStyleForDevColorEdit(Control container)
        {
            if (container is ColorEdit)
            {
                (container as ColorEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                (container as ColorEdit).LookAndFeel.Style = this.IsXP ? LookAndFeelStyle.Office2003 : LookAndFeelStyle.Style3D;
                return true;
            }
            return false;
        }
    }
}
