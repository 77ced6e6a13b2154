// Stand-in for DevExpress.Utils (DevExpress WinForms): the image collection, read from a designer's image
// stream, and the stream's form in a .resx: a picture of the images side by side, as base64 text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(Image strip)
        {
            Strip = strip;
        }

        /// <summary>
        /// The images side by side, each as wide as high.
        /// </summary>
        internal Image Strip { get; private set; }
    }

    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            return new ImageCollectionStreamer(Image.FromStream(new MemoryStream(Convert.FromBase64String(text))));
        }
    }

    /// <summary>
    /// Images of one size, kept in an image list.
    /// </summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        readonly ImageList m_list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

        public ImageCollection(IContainer container)
        {
            container.Add(this);
        }

        public ImageList.ImageCollection Images
        {
            get { return m_list.Images; }
        }

        /// <summary>
        /// Replaces the images by those of the stream, cut from its picture.
        /// </summary>
        public ImageCollectionStreamer ImageStream
        {
            set
            {
                m_list.Images.Clear();
                var strip = value.Strip;
                m_list.ImageSize = new Size(strip.Height, strip.Height);
                for (var x = 0; x + strip.Height <= strip.Width; x += strip.Height)
                {
                    var image = new Bitmap(strip.Height, strip.Height);
                    using (var graphics = Graphics.FromImage(image))
                    {
                        graphics.DrawImage(strip, new Rectangle(0, 0, strip.Height, strip.Height), new Rectangle(x, 0, strip.Height, strip.Height), GraphicsUnit.Pixel);
                    }
                    m_list.Images.Add(image);
                }
            }
        }

        public void AddImage(Image image)
        {
            m_list.Images.Add(image);
        }

        public static implicit operator ImageList(ImageCollection collection)
        {
            return collection == null ? null : collection.m_list;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_list.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
