// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the image combo editor, which shows a value
// as the icon and description of its item.
using System.Collections.ObjectModel;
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
        }

        public ImageComboBoxItemCollection Items { get; private set; }

        public ImageList SmallImages { get; set; }

        /// <summary>
        /// Center shows the icon alone, without the description.
        /// </summary>
        public HorzAlignment GlyphAlignment { get; set; }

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
        /// <summary>
        /// Returns the item of the value, or null.
        /// </summary>
        public ImageComboBoxItem GetItem(object value)
        {
            return this.FirstOrDefault(i => Equals(i.Value, value));
        }
    }
}
