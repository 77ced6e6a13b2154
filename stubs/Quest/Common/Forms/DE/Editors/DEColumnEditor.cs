// Stand-in for Quest.Common.Forms.DE.Editors (the maker's forms library): the image combo column editor
// filled from a filler.
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quest.Common.Forms.Localization;

namespace Quest.Common.Forms.DE.Editors
{
    [Flags]
    public enum DEColumnEditorConfig
    {
        SortedNoConfig = 0,
        Images = 8,
        DisplayText = 16,
        UnsortedNoConfig = 32,
        AllowFilters = 1,
        IconEditor = 2,
        TextEditor = 4,
        Filtering = 8,
        AdvancedFiltering = 16,
        ValueColumn = 32,
        Basic = 64,
        Default = 0,
        ImageComboBox = 128,
        SkipReadOnly = 256,
        Image = 512,
        LocalizeString = 1024,
        BaseInfoWithImages = 2048,
        All_Image = 4096,
        CloseUpEditBox = 8192,
        SetImagesToItems = 16384,
        /// <summary>
        /// Only the value's own icon, centred.
        /// </summary>
        CustomImageOnly = IconEditor
    }

    public class DEColumnEditor : RepositoryItemImageComboBox
    {
        /// <summary>
        /// Creates an editor in the collection whose items and icons, appended to the host's image list, come from the filler.
        /// </summary>
        public static DEColumnEditor CreateWithFillImages(RepositoryItemCollection collection, ImageHost host, DEColumnEditorConfig config, RepositoryItemsFiller filler)
        {
            if (host != null)
            {
                filler.FillImages(host.Images);
            }
            return Create(collection, host, config, filler);
        }

        /// <summary>
        /// Creates an editor in the collection whose items come from the filler; its icons are those the host's image list holds.
        /// </summary>
        public static DEColumnEditor Create(RepositoryItemCollection collection, ImageHost host, DEColumnEditorConfig config, RepositoryItemsFiller filler)
        {
            return Create(collection, host, config, filler, new ImageComboBoxItem[0]);
        }

        /// <summary>
        /// Creates an editor whose first items are the given ones, followed by those of the filler.
        /// </summary>
        public static DEColumnEditor Create(RepositoryItemCollection collection, ImageHost host, DEColumnEditorConfig config, RepositoryItemsFiller filler,
            ImageComboBoxItem[] items)
        {
            var editor = new DEColumnEditor();
            foreach (var item in items)
            {
                editor.Items.Add(item);
            }
            if (host != null)
            {
                editor.SmallImages = host.Images;
            }
            if ((config & DEColumnEditorConfig.IconEditor) != 0)
            {
                editor.GlyphAlignment = HorzAlignment.Center;
            }
            filler.FillItems(editor.Items);
            collection.Add(editor);
            return editor;
        }
    }
}
