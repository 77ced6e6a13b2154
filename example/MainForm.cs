using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The example's main window: one page for each job of the library
    /// </summary>
    class MainForm : Form
    {
        readonly XtraTabControl m_pages = new XtraTabControl();

        public MainForm()
        {
            Text = "Quest.Schema.Common.UI example";
            ClientSize = new Size(1000, 700);
            m_pages.Dock = DockStyle.Fill;
            Controls.Add(m_pages);
        }

        /// <summary>
        /// Adds a page that hosts one of the library's controls
        /// </summary>
        internal void AddPage(string caption, Control content)
        {
            var page = new XtraTabPage { Text = caption };
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            m_pages.TabPages.Add(page);
        }
    }
}
