// Stand-in for Quest.Schema.Common.Interfaces.Viewer.Template (the product's interface library): the template
// that builds a model's tree (what each type of object shows under it, in which folders, in which order), its
// default settings, and its file form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quest.Schema.Common.Interfaces.Viewer.Template.Filters;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    public enum FolderPositions
    {
        First,
        Last,
        Mixed
    }

    public enum SortDirections
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// Where the folders stand among the items and how folders and items are sorted.
    /// </summary>
    public sealed class SortDescription
    {
        FolderPositions m_foldersPosition = FolderPositions.First;
        SortDirections m_foldersSorting = SortDirections.Ascending;
        SortDirections m_itemsSorting = SortDirections.Ascending;

        public event EventHandler Changed;

        public FolderPositions FoldersPosition
        {
            get { return m_foldersPosition; }
            set { Set(ref m_foldersPosition, value); }
        }

        public SortDirections FoldersSorting
        {
            get { return m_foldersSorting; }
            set { Set(ref m_foldersSorting, value); }
        }

        public SortDirections ItemsSorting
        {
            get { return m_itemsSorting; }
            set { Set(ref m_itemsSorting, value); }
        }

        internal void CopyFrom(SortDescription other)
        {
            FoldersPosition = other.FoldersPosition;
            FoldersSorting = other.FoldersSorting;
            ItemsSorting = other.ItemsSorting;
        }

        void Set<T>(ref T field, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        internal XElement ToXml(string name)
        {
            return new XElement(name, new XAttribute("folders", FoldersPosition), new XAttribute("foldersSorting", FoldersSorting),
                new XAttribute("itemsSorting", ItemsSorting));
        }

        internal void ReadXml(XElement element)
        {
            FoldersPosition = (FolderPositions)Enum.Parse(typeof(FolderPositions), (string)element.Attribute("folders"));
            FoldersSorting = (SortDirections)Enum.Parse(typeof(SortDirections), (string)element.Attribute("foldersSorting"));
            ItemsSorting = (SortDirections)Enum.Parse(typeof(SortDirections), (string)element.Attribute("itemsSorting"));
        }
    }

    /// <summary>
    /// The sorting of every folder and item that has none of its own, and how objects are named.
    /// </summary>
    public sealed class TemplateDefaultSettings
    {
        readonly SortDescription m_sorting = new SortDescription();
        NameResolverInfo m_nameResolver;

        public TemplateDefaultSettings()
        {
            m_sorting.Changed += (sender, e) => OnChanged();
        }

        public event EventHandler Changed;

        public SortDescription Sorting
        {
            get { return m_sorting; }
        }

        /// <summary>
        /// Null names objects by their own names.
        /// </summary>
        public NameResolverInfo NameResolver
        {
            get { return m_nameResolver; }
            set
            {
                if (!ReferenceEquals(m_nameResolver, value))
                {
                    m_nameResolver = value;
                    OnChanged();
                }
            }
        }

        internal void CopyFrom(TemplateDefaultSettings other)
        {
            m_sorting.CopyFrom(other.Sorting);
            NameResolver = other.NameResolver;
        }

        void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The name resolvers and filters a template may name; the host fills it.
    /// </summary>
    public sealed class TreeViewTemplateContext
    {
        public TreeViewTemplateContext()
        {
            NameResolverInfos = new NameResolverInfoDictionary();
            FilterInfos = new TreeViewFilterInfoDictionary();
        }

        public NameResolverInfoDictionary NameResolverInfos { get; private set; }

        public TreeViewFilterInfoDictionary FilterInfos { get; private set; }
    }

    /// <summary>
    /// Objects shown under an object: its children of a group (0: any), of a type of that group (0: any); the
    /// sub-indexes say what these show under them instead of their type's entry.
    /// </summary>
    public sealed class TemplateItemIndex
    {
        public TemplateItemIndex(short group, int index)
        {
            Group = group;
            Index = index;
            SubIndexes = new List<TemplateItemIndex>();
        }

        public short Group { get; private set; }

        public int Index { get; private set; }

        public List<TemplateItemIndex> SubIndexes { get; private set; }
    }

    /// <summary>
    /// What an object of a type shows under it, or what a folder shows: the objects of its indexes, its custom
    /// loads and its folders, in its own order when it uses custom sorting.
    /// </summary>
    public sealed class TreeViewTemplateItem
    {
        public TreeViewTemplateItem(string folderName)
        {
            FolderName = folderName;
            Indexes = new List<TemplateItemIndex>();
            CustomLoads = new List<string>();
            Sorting = new SortDescription();
            Folders = new List<TreeViewTemplateItem>();
        }

        /// <summary>
        /// Null for the entry of a type.
        /// </summary>
        public string FolderName { get; private set; }

        public List<TemplateItemIndex> Indexes { get; private set; }

        public List<string> CustomLoads { get; private set; }

        public bool UseCustomSorting { get; set; }

        public SortDescription Sorting { get; private set; }

        public List<TreeViewTemplateItem> Folders { get; private set; }

        internal XElement ToXml(XName name)
        {
            var element = new XElement(name, new XAttribute("customSorting", UseCustomSorting), Sorting.ToXml("sorting"));
            if (FolderName != null)
            {
                element.Add(new XAttribute("name", FolderName));
            }
            element.Add(Indexes.Select(IndexToXml));
            element.Add(CustomLoads.Select(l => new XElement("load", new XAttribute("name", l))));
            element.Add(Folders.Select(f => f.ToXml("folder")));
            return element;
        }

        internal static TreeViewTemplateItem FromXml(XElement element)
        {
            var item = new TreeViewTemplateItem((string)element.Attribute("name"));
            item.UseCustomSorting = (bool)element.Attribute("customSorting");
            item.Sorting.ReadXml(element.Element("sorting"));
            item.Indexes.AddRange(element.Elements("index").Select(IndexFromXml));
            item.CustomLoads.AddRange(element.Elements("load").Select(l => (string)l.Attribute("name")));
            item.Folders.AddRange(element.Elements("folder").Select(FromXml));
            return item;
        }

        static XElement IndexToXml(TemplateItemIndex index)
        {
            return new XElement("index", new XAttribute("group", index.Group), new XAttribute("type", index.Index), index.SubIndexes.Select(IndexToXml));
        }

        static TemplateItemIndex IndexFromXml(XElement element)
        {
            var index = new TemplateItemIndex((short)element.Attribute("group"), (int)element.Attribute("type"));
            index.SubIndexes.AddRange(element.Elements("index").Select(IndexFromXml));
            return index;
        }
    }

    /// <summary>
    /// Builds a model's tree: the entry of each type says what an object of that type shows under it; a type
    /// without an entry shows nothing. The filters are those a viewer offers over the tree.
    /// </summary>
    public sealed class TreeViewTemplate
    {
        public TreeViewTemplate()
        {
            Types = new Dictionary<int, TreeViewTemplateItem>();
            DefaultSettings = new TemplateDefaultSettings();
            Filters = new List<TreeViewFilter>();
        }

        /// <summary>
        /// The entries by type index.
        /// </summary>
        public Dictionary<int, TreeViewTemplateItem> Types { get; private set; }

        public TemplateDefaultSettings DefaultSettings { get; private set; }

        public List<TreeViewFilter> Filters { get; private set; }

        /// <summary>
        /// Writes the template as XML; filters and name resolver by name.
        /// </summary>
        public static void Save(Stream stream, TreeViewTemplate template)
        {
            var defaults = template.DefaultSettings;
            var root = new XElement("template", defaults.Sorting.ToXml("defaultSorting"));
            if (defaults.NameResolver != null)
            {
                root.Add(new XAttribute("nameResolver", defaults.NameResolver.Name));
            }
            foreach (var entry in template.Types.OrderBy(t => t.Key))
            {
                var element = entry.Value.ToXml("type");
                element.Add(new XAttribute("index", entry.Key));
                root.Add(element);
            }
            foreach (var filter in template.Filters)
            {
                root.Add(new XElement("filter", new XAttribute("name", filter.Info.Name), new XAttribute("checkAll", filter.ShowCheckAllButton),
                    filter.GetItems().Select(v => new XElement("value", filter.Info.ValueToText(v)))));
            }
            new XDocument(root).Save(stream);
        }

        /// <summary>
        /// Reads a template that Save wrote; names of filters and name resolvers are looked up in the context.
        /// </summary>
        public static TreeViewTemplate Load(Stream stream, TreeViewTemplateContext context)
        {
            var root = XDocument.Load(stream).Root;
            var template = new TreeViewTemplate();
            template.DefaultSettings.Sorting.ReadXml(root.Element("defaultSorting"));
            var resolver = (string)root.Attribute("nameResolver");
            if (resolver != null)
            {
                template.DefaultSettings.NameResolver = context.NameResolverInfos[resolver];
            }
            foreach (var element in root.Elements("type"))
            {
                template.Types.Add((int)element.Attribute("index"), TreeViewTemplateItem.FromXml(element));
            }
            foreach (var element in root.Elements("filter"))
            {
                var info = context.FilterInfos[(string)element.Attribute("name")];
                var filter = info.Generate(element.Elements("value").Select(v => info.TextToValue(v.Value)).ToList());
                filter.ShowCheckAllButton = (bool)element.Attribute("checkAll");
                template.Filters.Add(filter);
            }
            return template;
        }
    }
}
