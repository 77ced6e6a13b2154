// Stand-in for Quest.Common.Forms.Localization (the maker's forms library): the fillers of an image combo's
// items and icons.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace Quest.Common.Forms.Localization
{
    public abstract class RepositoryItemsFiller
    {
        public abstract void FillImages(ImageList list);

        public abstract void FillItems(ImageComboBoxItemCollection items);

        public void FillItems(ImageComboBoxItemCollection items, Quest.Common.Forms.DE.Editors.DEColumnEditorConfig config)
        {
            FillItems(items);
        }

        /// <summary>
        /// Fills the items, then orders them all by their descriptions.
        /// </summary>
        public void FillItems(ImageComboBoxItemCollection items, Quest.Common.Forms.DE.Editors.DEColumnEditorConfig config, System.Windows.Forms.SortOrder order)
        {
            FillItems(items, config);
            if (order == System.Windows.Forms.SortOrder.None)
            {
                return;
            }
            var sorted = items.OrderBy(i => i.Description, System.StringComparer.CurrentCulture).ToList();
            if (order == System.Windows.Forms.SortOrder.Descending)
            {
                sorted.Reverse();
            }
            items.Clear();
            foreach (var item in sorted)
            {
                items.Add(item);
            }
        }
    }

    /// <summary>
    /// Fills one item for each value, with the name and icon its localizer gives.
    /// </summary>
    public class RepositoryItemsLocalizeFiller<T> : RepositoryItemsFiller
    {
        readonly ILocalizerWithNameAndIcon<T> m_localizer;
        List<T> m_values;
        bool m_imagesFilled;

        public RepositoryItemsLocalizeFiller(ILocalizerWithNameAndIcon<T> localizer, IEnumerable<T> values)
        {
            m_localizer = localizer;
            m_values = values.ToList();
        }

        public RepositoryItemsLocalizeFiller(ILocalizerWithNameAndIcon<T> localizer, params T[] values)
            : this(localizer, (IEnumerable<T>)values)
        {
        }

        /// <summary>
        /// Sets the values to fill items for.
        /// </summary>
        public void Initialize(IEnumerable<T> values)
        {
            m_values = values.ToList();
        }

        public override void FillImages(ImageList list)
        {
            m_localizer.FillAppend(list);
            m_imagesFilled = true;
        }

        public override void FillItems(ImageComboBoxItemCollection items)
        {
            foreach (var value in m_values)
            {
                var localized = m_localizer.Localize(value);
                items.Add(new ImageComboBoxItem(localized.Name, value, m_imagesFilled ? localized.IcoIndex : -1));
            }
        }
    }
}
