// Stand-in for Quest.Common.Forms.Localization (the maker's forms library): localizers to a name and an
// icon, the image fillers, and the image list host of an image list.
using System.Windows.Forms;
using Quest.Shared.Localization;

namespace Quest.Common.Forms.Localization
{
    public struct NameAndIconPair
    {
        public NameAndIconPair(string name, int icoIndex)
            : this()
        {
            Name = name;
            IcoIndex = icoIndex;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The index of the icon in the image list the localizer last appended its icons to.
        /// </summary>
        public int IcoIndex { get; private set; }
    }

    public interface IImageFiller
    {
        /// <summary>
        /// Appends the icons to the list, after those it holds.
        /// </summary>
        void FillAppend(ImageList list);
    }

    public interface ILocalizerWithNameAndIcon<T> : ILocalizer<T, NameAndIconPair>, IImageFiller
    {
        bool CloneSupported { get; }

        ILocalizerWithNameAndIcon<T> Clone();
    }

    public static class ImageFillerExtensions
    {
        /// <summary>
        /// Empties the list, then appends the icons
        /// </summary>
        public static void Fill(this IImageFiller filler, ImageList list)
        {
            list.Images.Clear();
            filler.FillAppend(list);
        }
    }

    public static class ImageHostExtensions
    {
        public static ImageHost ToHost(this ImageList list)
        {
            return new ImageHost(list);
        }
    }
}
