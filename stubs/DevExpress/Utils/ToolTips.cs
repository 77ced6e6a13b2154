// Stand-in for DevExpress.Utils (DevExpress WinForms): super tips and the tool tip controller, shown as plain
// Windows Forms tool tips.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipType
    {
        Default,
        Standard,
        SuperTip
    }

    public class ToolTipItem
    {
        public string Text { get; set; }

        public int LeftIndent { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    /// <summary>
    /// A tool tip of several items, shown as their texts one a line.
    /// </summary>
    public class SuperToolTip
    {
        readonly ItemCollection<ToolTipItem> m_items = new ItemCollection<ToolTipItem>();

        public ItemCollection<ToolTipItem> Items
        {
            get { return m_items; }
        }

        internal string Text
        {
            get { return string.Join(Environment.NewLine, m_items.Select(i => i.Text)); }
        }
    }

    /// <summary>
    /// The tool tip its controls show, and whether they show their super tip or their plain tip.
    /// </summary>
    public class ToolTipController : Component
    {
        readonly ToolTip m_toolTip = new ToolTip();
        ToolTipType m_type;

        public ToolTipController(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler TypeChanged;

        public ToolTipType ToolTipType
        {
            get { return m_type; }
            set
            {
                m_type = value;
                TypeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal ToolTip ToolTip
        {
            get { return m_toolTip; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    static class NamespaceMarker
    {
    }
}
