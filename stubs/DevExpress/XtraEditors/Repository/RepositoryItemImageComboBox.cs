// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the image combo editor, which shows a value
// as the icon and description of its item.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageComboBox : RepositoryItem
    {
        public RepositoryItemImageComboBox()
        {
            Items = new ImageComboBoxItemCollection();
            Buttons = new System.Collections.Generic.List<EditorButton> { new EditorButton(ButtonPredefines.Combo) };
        }

        public ImageComboBoxItemCollection Items { get; private set; }

        /// <summary>
        /// Raised when a button of the editor but its drop-down button is clicked
        /// </summary>
        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(EditorButton button)
        {
            var handler = ButtonClick;
            if (handler != null)
            {
                handler(this, new ButtonPressedEventArgs(button));
            }
        }

        /// <summary>
        /// The editor's buttons, the drop-down button first.
        /// </summary>
        public System.Collections.Generic.List<EditorButton> Buttons { get; private set; }

        public ImageList SmallImages { get; set; }

        public bool AutoHeight { get; set; }

        /// <summary>
        /// Center shows the icon alone, without the description.
        /// </summary>
        public HorzAlignment GlyphAlignment { get; set; }

        /// <summary>
        /// Kept only: the drop-down list takes its own size.
        /// </summary>
        public bool PopupSizeable { get; set; }

        internal string GetDisplayText(object value)
        {
            var item = Items.GetItem(value);
            return item == null ? string.Empty : item.Description;
        }

        /// <summary>
        /// Paints a table cell as the value's icon and, unless the icon is centred, its description.
        /// </summary>
        internal void PaintCell(DataGridViewCellPaintingEventArgs e, object value)
        {
            var item = Items.GetItem(value);
            var selected = (e.State & DataGridViewElementStates.Selected) != 0;
            using (var back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
            {
                e.Graphics.FillRectangle(back, e.CellBounds);
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            var bounds = e.CellBounds;
            var iconOnly = GlyphAlignment == HorzAlignment.Center;
            if (item != null && SmallImages != null && item.ImageIndex >= 0 && item.ImageIndex < SmallImages.Images.Count)
            {
                var image = SmallImages.Images[item.ImageIndex];
                var x = iconOnly ? bounds.X + (bounds.Width - image.Width) / 2 : bounds.X + 2;
                e.Graphics.DrawImage(image, x, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                bounds = new Rectangle(x + image.Width + 2, bounds.Y, Math.Max(0, bounds.Right - x - image.Width - 2), bounds.Height);
            }
            if (item != null && !iconOnly)
            {
                TextRenderer.DrawText(e.Graphics, item.Description, e.CellStyle.Font, bounds, selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Opens the list of the items over the cell of the table, the value's item selected; picked gets the value of
        /// the item the user picks. The caller removes the list it is given.
        /// </summary>
        internal ComboBox ShowList(DataGridView table, Rectangle bounds, object value, Action<object> picked)
        {
            var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = bounds };
            box.Items.AddRange(Items.Select(i => (object)i.Description).ToArray());
            var current = Items.GetItem(value);
            box.SelectedIndex = current == null ? -1 : Items.IndexOf(current);
            box.SelectionChangeCommitted += (sender, e) => picked(Items[box.SelectedIndex].Value);
            box.Leave += (sender, e) => table.BeginInvoke((MethodInvoker)(() => table.Controls.Remove(box)));
            table.Controls.Add(box);
            box.Focus();
            box.DroppedDown = true;
            return box;
        }

        /// <summary>
        /// Kept only: a grid cell's list never takes typed text.
        /// </summary>
        public TextEditStyles TextEditStyle { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value)
            : this(description, value, -1)
        {
        }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }

        public object Value { get; set; }

        public int ImageIndex { get; set; }
    }

    public class ImageComboBoxItemCollection : Collection<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Returns the item of the value, or null.
        /// </summary>
        public ImageComboBoxItem GetItem(object value)
        {
            return this.FirstOrDefault(i => Equals(i.Value, value));
        }
    }
}
