// Stand-in for Quest.Common.Forms.DE (the maker's forms library): the checked list box whose items show the
// icons a method gives for their values.
using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace Quest.Common.Forms.DE
{
    public class CheckedListBoxAdvControl : CheckedListBoxControl
    {
        Func<object, Image> m_getImage;

        /// <summary>
        /// Whether items without an icon line up with those that have one.
        /// </summary>
        public bool AlignByLeftItemsWithoutImage { get; set; }

        /// <summary>
        /// Sets the method that gives the icon of a value, of the width given; the items added after show it.
        /// </summary>
        public void SetGetImageMethod(int imageWidth, Func<object, Image> getImage)
        {
            m_getImage = getImage;
        }

        protected override Image GetItemImage(object value)
        {
            var image = m_getImage == null ? null : m_getImage(value);
            if (image == null && m_getImage != null && AlignByLeftItemsWithoutImage)
            {
                image = new Bitmap(16, 16);
            }
            return image;
        }
    }
}
