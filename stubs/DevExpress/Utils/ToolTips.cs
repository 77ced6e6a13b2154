// Stand-in for DevExpress.Utils (DevExpress WinForms): tool tips (a plain hint or a super tip of a title and
// lines) and the tool tip controller, shown as plain Windows Forms tool tips; the appearance of an editor
// button and a key shortcut.
using System;
using System.Collections.ObjectModel;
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

        public ImageList Images { get; set; }

        public int ImageIndex { get; set; }
    }

    public class ToolTipSeparatorItem : ToolTipItem
    {
        public int MaxWidth { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class ToolTipItemCollection : Collection<ToolTipItem>
    {
        public ToolTipTitleItem AddTitle(string text)
        {
            var item = new ToolTipTitleItem { Text = text };
            Add(item);
            return item;
        }

        public ToolTipItem Add(string text)
        {
            var item = new ToolTipItem { Text = text };
            Add(item);
            return item;
        }

        /// <summary>
        /// Adds an empty line between items.
        /// </summary>
        public ToolTipSeparatorItem AddSeparator()
        {
            var item = new ToolTipSeparatorItem { Text = string.Empty };
            Add(item);
            return item;
        }
    }

    /// <summary>
    /// A tool tip of a title and lines; shown as their text, one a line
    /// </summary>
    public class SuperToolTip
    {
        public SuperToolTip()
        {
            Items = new ToolTipItemCollection();
        }

        public ToolTipItemCollection Items { get; private set; }

        public int DistanceBetweenItems { get; set; }

        internal string Text
        {
            get { return ToString(); }
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, Items.Select(i => i.Text));
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }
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
