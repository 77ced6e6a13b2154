// Stand-in for Quest.Common.Forms.Localization (the maker's forms library): localizers to a name and an
// icon, the image fillers, and the image list host of an image list.
using System.Windows.Forms;
using Quest.Shared.Localization;

namespace Quest.Common.Forms.Localization
{
    public struct NameAndIconPair : System.IComparable<NameAndIconPair>
    {
        /// <summary>
        /// No name and no icon.
        /// </summary>
        public static readonly NameAndIconPair Empty = new NameAndIconPair(string.Empty, -1);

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

        /// <summary>
        /// Orders by the name, then by the icon.
        /// </summary>
        public int CompareTo(NameAndIconPair other)
        {
            int result = string.CompareOrdinal(Name, other.Name);
            return result != 0 ? result : IcoIndex.CompareTo(other.IcoIndex);
        }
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

        /// <summary>
        /// Appends the icons to the host's image list.
        /// </summary>
        public static void FillAppend(this IImageFiller filler, ImageHost host)
        {
            filler.FillAppend(host.Images);
        }
    }

    /// <summary>
    /// A localizer to a name and an icon whose icons count from a shift in the list they were appended to.
    /// </summary>
    public abstract class LocalizerWithNameAndIcon<T> : ILocalizerWithNameAndIcon<T>
    {
        public virtual int IcoIndexShift
        {
            get { return 0; }
        }

        public virtual bool CloneSupported
        {
            get { return false; }
        }

        public virtual ILocalizerWithNameAndIcon<T> Clone()
        {
            throw new System.NotSupportedException();
        }

        public abstract NameAndIconPair Localize(T value);

        public abstract void FillAppend(ImageList list);
    }

    /// <summary>
    /// Localizes each value once to a name and an icon and keeps the result until icons are appended again.
    /// </summary>
    public abstract class CachedLocalizerWithNameAndIcon<T> : LocalizerWithNameAndIcon<T>
    {
        readonly System.Collections.Generic.Dictionary<T, NameAndIconPair> m_cache = new System.Collections.Generic.Dictionary<T, NameAndIconPair>();

        public override NameAndIconPair Localize(T value)
        {
            NameAndIconPair item;
            if (!m_cache.TryGetValue(value, out item))
            {
                item = GetLocalizedItem(value);
                m_cache.Add(value, item);
            }
            return item;
        }

        public override void FillAppend(ImageList list)
        {
            ProtectedFill(list.ToHost());
            m_cache.Clear();
        }

        protected abstract string GetName(T value);

        protected abstract NameAndIconPair GetLocalizedItem(T value);

        protected abstract void ProtectedFill(ImageHost list);
    }
}

namespace Quest.Common.Forms.Localization
{
    /// <summary>
    /// A localizer of the values of another type, which it casts them to.
    /// </summary>
    public class ConvertedLocalizerWithNameAndIcon<TIn, TOut> : ILocalizerWithNameAndIcon<TOut>
    {
        readonly ILocalizerWithNameAndIcon<TIn> m_localizer;

        public ConvertedLocalizerWithNameAndIcon(ILocalizerWithNameAndIcon<TIn> localizer)
        {
            m_localizer = localizer;
        }

        public bool CloneSupported
        {
            get { return m_localizer.CloneSupported; }
        }

        public ILocalizerWithNameAndIcon<TOut> Clone()
        {
            return new ConvertedLocalizerWithNameAndIcon<TIn, TOut>(m_localizer.Clone());
        }

        public NameAndIconPair Localize(TOut value)
        {
            return m_localizer.Localize((TIn)(object)value);
        }

        public void FillAppend(ImageList list)
        {
            m_localizer.FillAppend(list);
        }
    }

    /// <summary>
    /// Names from a name localizer, without icons.
    /// </summary>
    public class EmptyLocalizerWithNameAndIcon<T> : ILocalizerWithNameAndIcon<T>
    {
        readonly ILocalizer<T, string> m_localizer;

        public EmptyLocalizerWithNameAndIcon(ILocalizer<T, string> localizer)
        {
            m_localizer = localizer;
        }

        public bool CloneSupported
        {
            get { return true; }
        }

        public ILocalizerWithNameAndIcon<T> Clone()
        {
            return new EmptyLocalizerWithNameAndIcon<T>(m_localizer);
        }

        public NameAndIconPair Localize(T value)
        {
            return new NameAndIconPair(m_localizer.Localize(value), -1);
        }

        public void FillAppend(ImageList list)
        {
        }
    }
}
