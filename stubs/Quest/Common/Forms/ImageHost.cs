// Stand-in for Quest.Common.Forms.Localization (the maker's forms library): the shared image list host.
namespace Quest.Common.Forms.Localization
{
    public class ImageHost
    {
        public ImageHost(System.Windows.Forms.ImageList images)
        {
            Images = images;
        }

        /// <summary>
        /// The shared image list; whoever appends icons to it keeps the offset they start at.
        /// </summary>
        public System.Windows.Forms.ImageList Images { get; private set; }

        public int Count
        {
            get { return Images.Images.Count; }
        }

        public void Add(System.Drawing.Icon icon)
        {
            Images.Images.Add(icon);
        }
    }
}
