// Stand-in for DevExpress.XtraBars (DevExpress WinForms): the popup menu, shown as a context menu of its links.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip m_menu;

        public PopupMenu()
        {
            LinksPersistInfo = new ItemCollection<LinkPersistInfo>();
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public ItemCollection<LinkPersistInfo> LinksPersistInfo { get; private set; }

        /// <summary>
        /// The bar manager whose images the menu shows.
        /// </summary>
        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Shows the links' items, with their current captions, icons and enabled states, at the screen point.
        /// </summary>
        public void ShowPopup(Point point)
        {
            if (m_menu != null)
            {
                m_menu.Dispose();
            }
            m_menu = new ContextMenuStrip { ImageList = Manager == null ? null : Manager.Images };
            foreach (var link in LinksPersistInfo)
            {
                if (link.BeginGroup && m_menu.Items.Count > 0)
                {
                    m_menu.Items.Add(new ToolStripSeparator());
                }
                m_menu.Items.Add(link.Item.CreateMenuItem());
            }
            m_menu.Show(point);
        }
    }
}
