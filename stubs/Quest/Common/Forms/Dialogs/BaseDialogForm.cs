// Stand-in for Quest.Common.Forms.Dialogs (the maker's forms library): a dialog form with a row of dialog
// buttons at its bottom.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Common.Forms.Dialogs
{
    public enum DialogFormButtonContent
    {
        Ok,
        OkCancel
    }

    public class BaseDialogForm : XtraForm
    {
        readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(4) };
        DialogFormButtonContent m_content;

        public BaseDialogForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Controls.Add(m_buttons);
            DialogButtonContent = DialogFormButtonContent.Ok;
        }

        /// <summary>
        /// The buttons shown; OK closes the dialog with DialogResult.OK, Cancel with DialogResult.Cancel.
        /// </summary>
        public DialogFormButtonContent DialogButtonContent
        {
            get { return m_content; }
            set
            {
                m_content = value;
                m_buttons.Controls.Clear();
                if (value == DialogFormButtonContent.OkCancel)
                {
                    var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                    m_buttons.Controls.Add(cancel);
                    CancelButton = cancel;
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                m_buttons.Controls.Add(ok);
                AcceptButton = ok;
            }
        }
    }
}
