// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the bordered panel.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// NoBorder shows the panel without a border
        /// </summary>
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; }
            // Every style but NoBorder becomes one single line and reads back as Default;
            // DevExpress draws each style.
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
