// Stand-in for DevExpress.Utils (DevExpress WinForms): tool tips (a plain hint or a super tip of a title and
// lines), the appearance of an editor button and a key shortcut.
using System.Collections.ObjectModel;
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

        public ImageList Images { get; set; }

        public int ImageIndex { get; set; }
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

        public override string ToString()
        {
            return string.Join(System.Environment.NewLine, Items.Select(i => i.Text));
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
}
