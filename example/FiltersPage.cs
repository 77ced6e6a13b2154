/*
 * Shows a FiltersPanel above a ListView of the model's tables, views and procedures, filtered by
 * object type and by schema. On activation the page puts type icons into the list's image list and
 * gives the panel its two filter kinds and three folder stores, for layout, public and private
 * profiles. It fills the filter values from ModelContext, lists the rows, and applies the current
 * profile only when the page is first shown. After that, every Changed event of the panel lists
 * the rows again. ExampleFilterUIService supplies the filters' names, icons and values, and also
 * handles CommonFilters.CompareStatus and PairModelTypes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quest.Common.Forms.Localization;
using Quest.Common.Forms.Settings;
using Quest.Shared.Settings;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.UI.Filters;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Shared.Resources;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Filters": the filter panel with filters by object type and by schema over the example's model,
    /// its profiles and layout kept in files under a folder of the temp directory; below it, the objects that
    /// pass the checked filters
    /// </summary>
    class FiltersPage : SchemaBaseControl
    {
        /// <summary>
        /// Root folder in the temp directory; each FolderStore uses a subfolder under it.
        /// </summary>
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "Quest.Schema.Common.UI.Example", "Filters");

        readonly FiltersPanel m_filters = new FiltersPanel { Dock = DockStyle.Fill };
        /// <summary>
        /// The image list is filled with type icons on activation, so item icon indexes from
        /// m_types point into it.
        /// </summary>
        readonly ListView m_rows = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, SmallImageList = new ImageList() };
        /// <summary>
        /// Set on activation; ShowRows needs it for names and icon indexes.
        /// </summary>
        ILocalizerWithNameAndIcon<int> m_types;

        public FiltersPage()
        {
            m_rows.Columns.Add("Object", 200);
            m_rows.Columns.Add("Type", 100);
            m_rows.Columns.Add("Schema", 100);
            // With horizontal orientation the filter panel is on top and the list below, with the
            // splitter starting 330 pixels down.
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 330 };
            split.Panel1.Controls.Add(m_filters);
            split.Panel2.Controls.Add(m_rows);
            Controls.Add(split);
            // Any change to the checked values lists the rows again.
            m_filters.Changed += (sender, e) => ShowRows();
        }

        /// <summary>
        /// The panel is activated now: hand it the filters, the stores and the model
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            m_types = DIContainer.Get<SchemaUIService>().GetTypeLocalizer();
            // FillAppend records the list's image count as this localizer's offset, so the indexes
            // Localize returns fit this image list.
            m_types.FillAppend(m_rows.SmallImageList);
            // Layout is saved as .bin files in Layout, and profiles go to the Public and Private
            // folders with the panel's profile extension.
            m_filters.Initialize(new FilterInfo[] { new ObjectTypeFilter(), new SchemaFilter() }, new FolderStore("Layout", ".bin"),
                new FolderStore("Public", TreeFiltersControlWithProfilesControl.ProfileExtension), new FolderStore("Private", TreeFiltersControlWithProfilesControl.ProfileExtension),
                new LayoutSettingsInfo("Default", true));
            // ModelContext hands ExampleModel.Objects to the filter service's GetFilterValues.
            m_filters.FillFilters(new ModelContext());
            ShowRows();
            RestoreProfileWhenShown(this, m_filters);
        }

        /// <summary>
        /// A filters panel applies no profile before it is shown: the first time its page is shown, apply the
        /// panel's current profile (as its RestoreCurrentProfile does)
        /// </summary>
        internal static void RestoreProfileWhenShown(Control page, FiltersPanel filters)
        {
            // The handler variable is declared first so that the lambda can refer to it and remove
            // itself.
            EventHandler restore = null;
            restore = (sender, e) =>
            {
                // VisibleChanged also fires when the page is hidden; only the change to visible
                // does any work.
                if (page.Visible)
                {
                    // Removing the handler before raising means the profile is applied only on the
                    // first showing.
                    page.VisibleChanged -= restore;
                    filters.SettingsController.RaiseSettingsChanged();
                }
            };
            page.VisibleChanged += restore;
        }

        /// <summary>
        /// Lists the objects whose values pass every filter that has checked values
        /// </summary>
        void ShowRows()
        {
            // Each item pairs a filter with its values. An object is kept when every item's values
            // contain its type (for the type filter) or its schema (for any other filter). With
            // types {Table} and schemas {"dbo"}, only dbo.Customers and dbo.Orders are kept. With
            // no items, every object is kept.
            var filters = m_filters.GetFilterItems();
            // Redrawing is held off while the list is cleared and refilled, then resumed by
            // EndUpdate.
            m_rows.BeginUpdate();
            m_rows.Items.Clear();
            // The cast to object gives both branches one type, and the boxed type number is
            // compared by value with the boxed ints the filter holds.
            foreach (var item in ExampleModel.Objects.Where(o => filters.All(f => f.Value.Contains(f.Key is ObjectTypeFilter ? (object)o.Type : o.Schema))))
            {
                var type = m_types.Localize(item.Type);
                // Columns are full name, localized type name and schema, and the icon index comes
                // from the type localizer.
                m_rows.Items.Add(new ListViewItem(new[] { item.FullName, type.Name, item.Schema }, type.IcoIndex));
            }
            m_rows.EndUpdate();
        }

        /// <summary>
        /// The model the values of the filters come from
        /// </summary>
        internal class ModelContext : FilterValuesContext
        {
            /// <summary>
            /// Returns the shared static list itself, not a copy.
            /// </summary>
            public List<ExampleObject> Objects
            {
                get { return ExampleModel.Objects; }
            }
        }

        /// <summary>
        /// Filters objects by their type; values are type numbers
        /// </summary>
        internal class ObjectTypeFilter : FilterInfo
        {
            public override void Serialize(object value, BinaryWriter writer)
            {
                // Type numbers are written as 4-byte ints and read back as boxed ints; a value
                // that is not a boxed int throws InvalidCastException.
                writer.Write((int)value);
            }

            public override object Deserialize(BinaryReader reader)
            {
                return reader.ReadInt32();
            }
        }

        /// <summary>
        /// Filters objects by their schema; values are schema names
        /// </summary>
        internal class SchemaFilter : FilterInfo
        {
            public override void Serialize(object value, BinaryWriter writer)
            {
                // BinaryWriter writes the string with a length prefix, and ReadString reads that
                // same format back.
                writer.Write((string)value);
            }

            public override object Deserialize(BinaryReader reader)
            {
                return reader.ReadString();
            }
        }

        /// <summary>
        /// The files of one extension in a folder under <see cref="Folder"/>, named without the extension
        /// </summary>
        class FolderStore : INamedStreamExtractor
        {
            readonly string m_folder;
            readonly string m_extension;

            public FolderStore(string folder, string extension)
            {
                m_folder = Path.Combine(Folder, folder);
                m_extension = extension;
                // Creates the folder when the store is constructed and does nothing if it already
                // exists, so later file calls find it.
                Directory.CreateDirectory(m_folder);
            }

            public ICollection<string> Names
            {
                // Only files with this store's extension are listed, and they are named without
                // it; for example "Mine.bin" in Layout is listed as "Mine".
                get { return Directory.GetFiles(m_folder, "*" + m_extension).Select(Path.GetFileNameWithoutExtension).ToList(); }
            }

            public Stream GetStream(string name)
            {
                // Opening a name with no file throws FileNotFoundException.
                return File.OpenRead(Path.Combine(m_folder, name + m_extension));
            }

            public Stream GenerateStream(string name)
            {
                // File.Create overwrites an existing file of the same name.
                return File.Create(Path.Combine(m_folder, name + m_extension));
            }

            public void Delete(string name)
            {
                File.Delete(Path.Combine(m_folder, name + m_extension));
            }
        }
    }

    /// <summary>
    /// The host's filter service: the example's filters by object type and schema, their names and icons, and
    /// the values the model has
    /// </summary>
    class ExampleFilterUIService : FilterUIService
    {
        public override ILocalizerWithNameAndIcon<FilterInfo> GetFilterInfoLocalizer()
        {
            return new FilterNames();
        }

        public override ILocalizerWithNameAndIcon<object> GetFilterLocalizer(FilterInfo info)
        {
            // Compare status gets the compare status names. The type filter and PairModelTypes get
            // type names, and any other filter falls through to schema names.
            if (info == CommonFilters.CompareStatus)
            {
                return new StatusNames(Get<SchemaUIService>().GetCompareStatusLocalizer());
            }
            return info is FiltersPage.ObjectTypeFilter || info == CommonFilters.PairModelTypes
                ? (ILocalizerWithNameAndIcon<object>)new TypeNames(Get<SchemaUIService>().GetTypeLocalizer()) : new SchemaNames();
        }

        public override IList<object> GetFilterValues(FilterInfo info, FilterValuesContext context)
        {
            // A null context gives no type or schema values. A context that is not a ModelContext
            // throws on the cast.
            var objects = context == null ? new List<ExampleObject>() : ((FiltersPage.ModelContext)context).Objects;
            if (info == CommonFilters.CompareStatus)
            {
                // Compare status values do not depend on the model; there are always these four.
                return new object[] { CompareStatuses.Common, CompareStatuses.Modified, CompareStatuses.LeftLonely, CompareStatuses.RightLonely }.ToList();
            }
            return info is FiltersPage.ObjectTypeFilter || info == CommonFilters.PairModelTypes
                ? objects.Select(o => o.Type).Distinct().OrderBy(t => t).Cast<object>().ToList()
                : objects.Select(o => o.Schema).Distinct().Cast<object>().ToList();
        }

        public override IList<object> GetFilterDisabledValues(FilterInfo info, FilterValuesContext context)
        {
            return new List<object>();
        }

        class FilterNames : ILocalizerWithNameAndIcon<FilterInfo>
        {
            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<FilterInfo> Clone()
            {
                return new FilterNames();
            }

            public NameAndIconPair Localize(FilterInfo info)
            {
                return new NameAndIconPair(info is FiltersPage.ObjectTypeFilter || info == CommonFilters.PairModelTypes ? "Object type"
                    : info == CommonFilters.CompareStatus ? "Compare status" : "Schema", -1);
            }

            public void FillAppend(ImageList list)
            {
            }
        }

        /// <summary>
        /// Type numbers to the names and icons of the types
        /// </summary>
        class TypeNames : ILocalizerWithNameAndIcon<object>
        {
            readonly ILocalizerWithNameAndIcon<int> m_types;

            public TypeNames(ILocalizerWithNameAndIcon<int> types)
            {
                m_types = types;
            }

            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<object> Clone()
            {
                // The clone wraps a clone of the inner localizer, so each copy keeps its own icon
                // offset.
                return new TypeNames(m_types.Clone());
            }

            public NameAndIconPair Localize(object type)
            {
                // The value must be a boxed int type number; anything else throws
                // InvalidCastException.
                return m_types.Localize((int)type);
            }

            public void FillAppend(ImageList list)
            {
                // Appends the inner localizer's type icons and sets its offset, which is why
                // Localize indexes fit this list.
                m_types.FillAppend(list);
            }
        }

        /// <summary>
        /// Compare statuses to their names and icons
        /// </summary>
        class StatusNames : ILocalizerWithNameAndIcon<object>
        {
            readonly ILocalizerWithNameAndIcon<CompareStatuses> m_statuses;

            public StatusNames(ILocalizerWithNameAndIcon<CompareStatuses> statuses)
            {
                m_statuses = statuses;
            }

            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<object> Clone()
            {
                return new StatusNames(m_statuses.Clone());
            }

            public NameAndIconPair Localize(object status)
            {
                return m_statuses.Localize((CompareStatuses)status);
            }

            public void FillAppend(ImageList list)
            {
                m_statuses.FillAppend(list);
            }
        }

        class SchemaNames : ILocalizerWithNameAndIcon<object>
        {
            public bool CloneSupported
            {
                get { return true; }
            }

            public ILocalizerWithNameAndIcon<object> Clone()
            {
                return new SchemaNames();
            }

            public NameAndIconPair Localize(object schema)
            {
                // The schema name itself is the text, with no icon.
                return new NameAndIconPair((string)schema, -1);
            }

            public void FillAppend(ImageList list)
            {
            }
        }
    }
}
