using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Schema.Common.UI.TextViewer
{
    /// <summary>
    /// Dialog that asks for the number of the line to go to
    /// </summary>
    public class GoToLineForm : XtraForm
    {
        private readonly Label m_label = new Label();
        private readonly NumericUpDown m_lineNumber = new NumericUpDown();

        public GoToLineForm()
        {
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 56), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 56), Size = new Size(75, 23) };
            m_label.Location = new Point(12, 9);
            m_label.Size = new Size(260, 16);
            m_lineNumber.Location = new Point(12, 28);
            m_lineNumber.Size = new Size(260, 20);
            Controls.AddRange(new Control[] { m_label, m_lineNumber, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(284, 88);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Go To Line";
        }

        /// <summary>
        /// Gets the chosen line number, 1-based
        /// </summary>
        public int LineNumber
        {
            get { return (int)m_lineNumber.Value; }
        }

        /// <summary>
        /// Starts the dialog at the current line of a text of the given number of lines
        /// </summary>
        /// <param name="currentLine">Current line, 1-based</param>
        /// <param name="lineCount">Number of lines</param>
        public void Init(int currentLine, int lineCount)
        {
            m_label.Text = string.Format("Line number (1 - {0}):", lineCount);
            m_lineNumber.Minimum = 1;
            m_lineNumber.Maximum = Math.Max(1, lineCount);
            m_lineNumber.Value = Math.Max(1, Math.Min(currentLine, lineCount));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_lineNumber.Select(0, m_lineNumber.Text.Length);
            m_lineNumber.Focus();
        }
    }
}
