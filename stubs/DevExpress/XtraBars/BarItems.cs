// Stand-in for DevExpress.XtraBars (DevExpress WinForms): the sub menu, check and editor bar items and
// the links of a sub menu.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemLinkAlignment
    {
        Default,
        Left,
        Right
    }

    [Flags]
    public enum BarCanDockStyle
    {
        None = 0,
        Floating = 1,
        Left = 2,
        Top = 4,
        Right = 8,
        Bottom = 16,
        Standalone = 32,
        All = 63
    }

    [Serializable]
    public class BarManagerCategory
    {
        public string Name { get; set; }

        public Guid Guid { get; set; }
    }

    public class BarCheckItemLink : BarItemLink
    {
        internal BarCheckItemLink(BarCheckItem item, bool beginGroup)
            : base(item, beginGroup)
        {
        }
    }

    /// <summary>
    /// A sub menu: a drop-down button on a bar, a sub menu in a menu; its links are listed when it opens.
    /// </summary>
    public class BarSubItem : BarItem, BarLinksHolder
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(() => { });
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        /// <summary>
        /// Kept only: the links are listed when the sub menu opens.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public BarItemLinkAlignment Alignment { get; set; }

        protected override ToolStripItem CreateBarLink()
        {
            var button = new ToolStripDropDownButton(Caption) { Name = Name, Enabled = Enabled, ImageIndex = ImageIndex };
            if (Glyph != null)
            {
                button.Image = Glyph;
            }
            button.DisplayStyle = PaintStyle == BarItemPaintStyle.CaptionInMenu && (ImageIndex >= 0 || Glyph != null)
                ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            button.ToolTipText = Caption;
            if (Alignment == BarItemLinkAlignment.Right)
            {
                button.Alignment = ToolStripItemAlignment.Right;
            }
            AttachMenu(button);
            return button;
        }

        internal override ToolStripItem CreateMenuItem()
        {
            var item = (ToolStripMenuItem)base.CreateMenuItem();
            AttachMenu(item);
            return item;
        }

        void AttachMenu(ToolStripDropDownItem item)
        {
            item.DropDown.ImageList = Manager == null ? null : Manager.Images;
            // A placeholder, so that the item shows its arrow before it is first opened.
            item.DropDownItems.Add(new ToolStripMenuItem());
            item.DropDownOpening += (sender, e) =>
            {
                item.DropDown.ImageList = Manager == null ? null : Manager.Images;
                ItemLinks.FillMenu(item.DropDownItems);
            };
        }
    }

    /// <summary>
    /// A check item, a button that a click checks and unchecks; Checked and Down are one state.
    /// </summary>
    public class BarCheckItem : BarButtonItem
    {
        public BarCheckItem()
        {
            ButtonStyle = BarButtonStyle.Check;
        }

        public BarCheckItem(BarManager manager, bool check)
            : this()
        {
            Manager = manager;
            if (manager != null)
            {
                manager.Items.Add(this);
            }
            Checked = check;
        }

        public bool Checked
        {
            get { return Down; }
            set { Down = value; }
        }
    }

    /// <summary>
    /// An editor on a bar: its caption and an image combo box over its image combo settings, with the
    /// settings' other buttons beside it.
    /// </summary>
    public class BarEditItem : BarItem
    {
        object m_editValue;
        ImageComboBoxEdit m_editor;

        public event EventHandler EditValueChanged;

        public RepositoryItem Edit { get; set; }

        public int Width { get; set; }

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                {
                    return;
                }
                m_editValue = value;
                if (m_editor != null)
                {
                    m_editor.EditValue = value;
                }
                var handler = EditValueChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The editor that shows the item on its bar; choosing in it sets the edit value.
        /// </summary>
        public ImageComboBoxEdit Editor
        {
            get
            {
                if (m_editor == null)
                {
                    m_editor = new ImageComboBoxEdit((RepositoryItemImageComboBox)Edit) { Width = Width > 0 ? Width : 150, Name = Name + "Editor" };
                    m_editor.EditValue = m_editValue;
                    m_editor.EditValueChanged += (sender, e) => EditValue = m_editor.EditValue;
                }
                return m_editor;
            }
        }

        protected override ToolStripItem CreateBarLink()
        {
            var panel = new Panel { BackColor = Color.Transparent, Margin = Padding.Empty, Name = Name };
            var x = 0;
            if (PaintStyle == BarItemPaintStyle.Caption && !string.IsNullOrEmpty(Caption))
            {
                var label = new Label { Text = Caption, AutoSize = true, Location = new Point(3, 4) };
                panel.Controls.Add(label);
                x = label.PreferredWidth + 6;
            }
            Editor.Location = new Point(x, 0);
            panel.Controls.Add(Editor);
            Editor.EditValue = m_editValue;
            Editor.ShowButtons();
            var host = new ToolStripControlHost(panel) { Name = Name, AutoSize = false };
            FitPanel(host, panel);
            // The editor's buttons, added later by those who set it up, widen the item.
            panel.ControlAdded += (sender, e) => FitPanel(host, panel);
            panel.ControlRemoved += (sender, e) => FitPanel(host, panel);
            return host;
        }

        static void FitPanel(ToolStripControlHost host, Panel panel)
        {
            panel.Size = new Size(panel.Controls.Cast<Control>().Max(c => c.Right) + 2, panel.Controls.Cast<Control>().Max(c => c.Bottom));
            host.Size = panel.Size;
        }
    }
}
