// Stand-in for Quest.Schema.Common.Interfaces.Viewer.Template.Editor (the product's interface library): the
// edit set (the types a template may give entries to, the groups of children and the custom loads each
// offers), the editor's node model, and the editor that opens, saves and generates templates.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces.Viewer.Template.Filters;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
    public interface IViewEditType
    {
        int Index { get; }

        IViewEditTreeSet Set { get; }

        ViewSupportedGroups SupportedGroups { get; }

        /// <summary>
        /// The names of the custom loads an object of the type offers.
        /// </summary>
        IList<string> CustomLoads { get; }
    }

    public interface IViewEditTreeSet
    {
        IEnumerable<IViewEditType> Types { get; }

        bool TryGetViewEditType(int index, out IViewEditType type);
    }

    /// <summary>
    /// The types of a viewer's tree; the host adds them.
    /// </summary>
    public sealed class ViewEditTreeSet : IViewEditTreeSet
    {
        readonly Dictionary<int, IViewEditType> m_types = new Dictionary<int, IViewEditType>();

        public IEnumerable<IViewEditType> Types
        {
            get { return m_types.Values; }
        }

        public ViewEditType Add(int index, params string[] customLoads)
        {
            var type = new ViewEditType(this, index, customLoads);
            m_types.Add(index, type);
            return type;
        }

        public bool TryGetViewEditType(int index, out IViewEditType type)
        {
            return m_types.TryGetValue(index, out type);
        }
    }

    public sealed class ViewEditType : IViewEditType
    {
        internal ViewEditType(IViewEditTreeSet set, int index, IList<string> customLoads)
        {
            Set = set;
            Index = index;
            CustomLoads = customLoads;
            SupportedGroups = new ViewSupportedGroups();
        }

        public int Index { get; private set; }

        public IViewEditTreeSet Set { get; private set; }

        public ViewSupportedGroups SupportedGroups { get; private set; }

        public IList<string> CustomLoads { get; private set; }
    }

    /// <summary>
    /// The groups of children of a type, by code; the first added is the default one.
    /// </summary>
    public sealed class ViewSupportedGroups : Dictionary<short, ViewSupportedGroup>
    {
        /// <summary>
        /// Null when the type has no children.
        /// </summary>
        public ViewSupportedGroup DefaultGroup { get; private set; }

        public ICollection<short> Groups
        {
            get { return Keys; }
        }

        public ViewSupportedGroup Add(short code, params int[] indexes)
        {
            var group = new ViewSupportedGroup(code, indexes);
            Add(code, group);
            DefaultGroup = DefaultGroup ?? group;
            return group;
        }
    }

    /// <summary>
    /// A group of children: the types of objects it holds.
    /// </summary>
    public sealed class ViewSupportedGroup
    {
        internal ViewSupportedGroup(short code, IList<int> indexes)
        {
            Code = code;
            AllSupportedIndexes = indexes;
        }

        public short Code { get; private set; }

        public IList<int> AllSupportedIndexes { get; private set; }
    }

    /// <summary>
    /// A list that tells its owner of each change.
    /// </summary>
    public sealed class EditList<T> : Collection<T>
    {
        readonly Action m_changed;
        readonly Action<T> m_added;

        internal EditList(Action changed, Action<T> added)
        {
            m_changed = changed;
            m_added = added;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            m_added(item);
            m_changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_changed();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            m_added(item);
            m_changed();
        }
    }

    /// <summary>
    /// The objects of a group and type shown under an object, being edited; Changed tells of a change to it or
    /// its sub-indexes.
    /// </summary>
    public sealed class ItemsIndexEdit
    {
        short m_group;
        int m_index;

        public ItemsIndexEdit(ViewSupportedGroup group, int index)
            : this(group.Code, index)
        {
        }

        internal ItemsIndexEdit(short group, int index)
        {
            m_group = group;
            m_index = index;
            SubItemIndexes = new EditList<ItemsIndexEdit>(OnChanged, sub => sub.Changed += (sender, e) => OnChanged());
        }

        public event EventHandler Changed;

        public short Group
        {
            get { return m_group; }
            set
            {
                m_group = value;
                OnChanged();
            }
        }

        public int Index
        {
            get { return m_index; }
            set
            {
                m_index = value;
                OnChanged();
            }
        }

        public EditList<ItemsIndexEdit> SubItemIndexes { get; private set; }

        void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A custom load of a type and whether the node uses it.
    /// </summary>
    public sealed class CustomLoadEdit
    {
        bool m_selected;

        internal CustomLoadEdit(string name, bool selected)
        {
            Name = name;
            m_selected = selected;
        }

        internal event EventHandler Changed;

        public string Name { get; private set; }

        public bool Selected
        {
            get { return m_selected; }
            set
            {
                m_selected = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A node of the template being edited: the entry of a type, or a folder under it. Changed tells of a change
    /// to its name, indexes, custom loads or sorting, not to its sub-nodes.
    /// </summary>
    public sealed class TemplateEditNode
    {
        string m_folderName;
        bool m_useCustomSorting;

        internal TemplateEditNode(IViewEditType type, string folderName, TreeViewTemplateItem item)
        {
            Type = type;
            m_folderName = folderName;
            Nodes = new List<TemplateEditNode>();
            Indexes = new EditList<ItemsIndexEdit>(OnChanged, edit => edit.Changed += (sender, e) => OnChanged());
            Sorting = new SortDescription();
            var loads = new List<CustomLoadEdit>();
            foreach (var name in type.CustomLoads)
            {
                var load = new CustomLoadEdit(name, item != null && item.CustomLoads.Contains(name));
                load.Changed += (sender, e) => OnChanged();
                loads.Add(load);
            }
            CustomLoads = loads.AsReadOnly();
            if (item != null)
            {
                foreach (var index in item.Indexes)
                {
                    Indexes.Add(ToEdit(index));
                }
                m_useCustomSorting = item.UseCustomSorting;
                Sorting.CopyFrom(item.Sorting);
                foreach (var folder in item.Folders)
                {
                    Nodes.Add(new TemplateEditNode(type, folder.FolderName, folder));
                }
            }
            Sorting.Changed += (sender, e) => OnChanged();
        }

        public event EventHandler Changed;

        public IViewEditType Type { get; private set; }

        /// <summary>
        /// The type's index, also for its folders.
        /// </summary>
        public int Index
        {
            get { return Type.Index; }
        }

        public bool IsFolder
        {
            get { return m_folderName != null; }
        }

        public string FolderName
        {
            get { return m_folderName; }
            set
            {
                m_folderName = value;
                OnChanged();
            }
        }

        public List<TemplateEditNode> Nodes { get; private set; }

        public EditList<ItemsIndexEdit> Indexes { get; private set; }

        public IList<CustomLoadEdit> CustomLoads { get; private set; }

        public bool UseCustomSorting
        {
            get { return m_useCustomSorting; }
            set
            {
                m_useCustomSorting = value;
                OnChanged();
            }
        }

        public SortDescription Sorting { get; private set; }

        public TemplateEditNode AddFolder(string name)
        {
            var folder = new TemplateEditNode(Type, name, null);
            Nodes.Add(folder);
            return folder;
        }

        /// <summary>
        /// The entry or folder of the template; null for a type's entry that shows nothing.
        /// </summary>
        internal TreeViewTemplateItem ToItem()
        {
            var item = new TreeViewTemplateItem(m_folderName);
            item.Indexes.AddRange(Indexes.Select(ToIndex));
            item.CustomLoads.AddRange(CustomLoads.Where(l => l.Selected).Select(l => l.Name));
            item.UseCustomSorting = m_useCustomSorting;
            item.Sorting.CopyFrom(Sorting);
            item.Folders.AddRange(Nodes.Select(n => n.ToItem()));
            bool empty = item.Indexes.Count == 0 && item.CustomLoads.Count == 0 && item.Folders.Count == 0 && !item.UseCustomSorting;
            return IsFolder || !empty ? item : null;
        }

        void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        static ItemsIndexEdit ToEdit(TemplateItemIndex index)
        {
            var edit = new ItemsIndexEdit(index.Group, index.Index);
            foreach (var sub in index.SubIndexes)
            {
                edit.SubItemIndexes.Add(ToEdit(sub));
            }
            return edit;
        }

        static TemplateItemIndex ToIndex(ItemsIndexEdit edit)
        {
            var index = new TemplateItemIndex(edit.Group, edit.Index);
            index.SubIndexes.AddRange(edit.SubItemIndexes.Select(ToIndex));
            return index;
        }
    }

    /// <summary>
    /// Edits a template of an edit set: one node for each type of the set, opened from a template or a file, and
    /// saved to a file or generated as a template.
    /// </summary>
    public sealed class TemplateEditor
    {
        readonly IViewEditTreeSet m_set;
        readonly TreeViewTemplateContext m_context;
        string m_fileName;

        public TemplateEditor(IViewEditTreeSet set, TreeViewTemplateContext context)
        {
            if (set == null)
            {
                throw new ArgumentNullException("set");
            }
            m_set = set;
            m_context = context;
        }

        /// <summary>
        /// Whether the template has no file yet, so that only Save as can save it.
        /// </summary>
        public bool IsNew
        {
            get { return m_fileName == null; }
        }

        public IList<TemplateEditNode> Nodes { get; private set; }

        public TemplateDefaultSettings DefaultSettings { get; private set; }

        public List<TreeViewFilter> Filters { get; private set; }

        public void CreateNew()
        {
            Open(new TreeViewTemplate(), null);
        }

        public void OpenTemplate(TreeViewTemplate template)
        {
            Open(template, null);
        }

        public void OpenTemplate(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                Open(TreeViewTemplate.Load(stream, m_context), fileName);
            }
        }

        public void Save(List<TreeViewFilter> filters)
        {
            if (IsNew)
            {
                throw new InvalidOperationException("The template has no file yet");
            }
            using (var stream = File.Create(m_fileName))
            {
                TreeViewTemplate.Save(stream, GenerateTemplate(filters));
            }
        }

        public void SaveAs(string fileName, List<TreeViewFilter> filters)
        {
            m_fileName = fileName;
            Save(filters);
        }

        /// <summary>
        /// The template of the nodes, the default settings and the filters; a type's node that shows nothing gets
        /// no entry.
        /// </summary>
        public TreeViewTemplate GenerateTemplate(List<TreeViewFilter> filters)
        {
            var template = new TreeViewTemplate();
            foreach (var node in Nodes)
            {
                var item = node.ToItem();
                if (item != null)
                {
                    template.Types.Add(node.Index, item);
                }
            }
            template.DefaultSettings.CopyFrom(DefaultSettings);
            if (filters != null)
            {
                template.Filters.AddRange(filters);
            }
            return template;
        }

        void Open(TreeViewTemplate template, string fileName)
        {
            Nodes = m_set.Types.Select(t =>
            {
                TreeViewTemplateItem item;
                template.Types.TryGetValue(t.Index, out item);
                return new TemplateEditNode(t, null, item);
            }).ToList();
            DefaultSettings = new TemplateDefaultSettings();
            DefaultSettings.CopyFrom(template.DefaultSettings);
            Filters = new List<TreeViewFilter>(template.Filters);
            m_fileName = fileName;
        }
    }
}
