/*
 * Shows the example model in the library's model tree, shaped by a template the user can edit.
 * When the DI container activates, TreePage gives the tree a controller with type images and an
 * ExampleTreeView initialized with the default template. The edit button opens the template editor
 * and applies the edited template on OK. ExampleTreeView holds the model as Item objects keyed by
 * their levels and builds nodes on demand. Each node carries the template entry that decides its
 * folders and children. GetItems turns that entry into sorted child nodes, filtered by the
 * template's type filter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.Filters;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Tree.TemplateEditor;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Image;
using Quest.Schema.Common.UI.Tree.TreeView.View;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// The page "Tree": the model as a tree built by a template (the database's schemas, in each folders of tables and
    /// views), the chosen node's name beside it, and the template editor that changes the template
    /// </summary>
    class TreePage : SchemaBaseControl
    {
        readonly ModelTreeViewControl m_tree = new ModelTreeViewControl { Dock = DockStyle.Left, Width = 420 };
        readonly Label m_selected = new Label { AutoSize = true, Location = new Point(430, 44) };
        readonly ExampleTreeView m_view = new ExampleTreeView();
        TreeViewTemplate m_template = ExampleTreeView.DefaultTemplate();

        public TreePage()
        {
            var edit = new Button { Text = "Edit template...", AutoSize = true, Location = new Point(430, 8) };
            edit.Click += (sender, e) => EditTemplate();
            Controls.Add(m_selected);
            Controls.Add(edit);
            Controls.Add(m_tree);
            // A null node, meaning nothing is selected, shows 'none'.
            m_tree.SelectedNodeChange += (sender, e) =>
                m_selected.Text = "Selected: " + (e.Node == null ? "none" : e.Node.Name);
        }

        protected override void OnDIContainerActivated()
        {
            m_tree.Controller = new TreeViewController<ModelTreeViewNodeContent>(new NodeController<string, ModelTreeViewNodeContent>(
                new ModelNodeImageController(DIContainer.Get<SchemaUIService>().GetTypeLocalizer())));
            m_view.Initialize(m_template);
            m_tree.Initialize(m_view);
            // The view answers any requested level with its database node.
            m_tree.RootLevel = 1;
        }

        /// <summary>
        /// Opens the template editor as a model viewer does; OK builds the tree by the edited template
        /// </summary>
        void EditTemplate()
        {
            var ui = DIContainer.Get<SchemaUIService>();
            var filters = new TreeViewFilterLocalizerDictionary();
            filters.Add(ExampleTreeView.TypesFilter, ui.GetTypeLocalizer());
            // The editor gets the same EditSet and Context that the view uses, so it offers the
            // types, groups, custom loads, filter and name resolvers the view reads.
            var settings = new TreeViewTemplateEditorLocalizeSettings(m_view.EditSet, ExampleTreeView.Context, new GroupLocalizer(),
                ui.GetTypeLocalizer(), ui.GetTypeLocalizer(), new ResolverNames(), filters);
            using (var dialog = TreeViewTemplateEditorForm.GetEditor("Edit tree view template", settings))
            {
                dialog.Mode = TreeViewTemplateEditorModes.WorkWithObjects;
                dialog.LoadTemplate(m_template);
                // Cancel leaves both the stored template and the tree unchanged, and the dialog is
                // disposed either way.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_template = dialog.GetTemplate();
                    m_tree.SetTemplate(m_template);
                }
            }
        }

        class GroupLocalizer : ILocalizerWithNameAndIcon<short>
        {
            public bool CloneSupported { get { return true; } }
            public ILocalizerWithNameAndIcon<short> Clone() { return new GroupLocalizer(); }
            public void FillAppend(ImageList list) { }

            public NameAndIconPair Localize(short group)
            {
                // Group numbers inside the table get their names, and others get a generated one:
                // 2 gives 'Objects' and 7 gives 'Group 7'. The icon index is -1.
                return new NameAndIconPair(group < ExampleTreeView.GroupNames.Length ? ExampleTreeView.GroupNames[group] : "Group " + group, -1);
            }
        }

        class ResolverNames : Localizer<NameResolverInfo, string>
        {
            public override string Localize(NameResolverInfo value)
            {
                return value.Name;
            }
        }
    }

    /// <summary>
    /// The host's tree of the example's model by a template: the database, its schemas, their tables, views and
    /// procedures, the tables' columns. An object shows the folders of its type's entry and its children that the
    /// entry's indexes pick (the objects it depends on for the custom load "Depends on"); a folder shows its own
    /// folders and the children its indexes pick; an object picked by an index with sub-indexes shows what they pick.
    /// </summary>
    class ExampleTreeView : ITreeView<string>, IViewWithNodeContent<string, ModelTreeViewNodeContent>
    {
        /// <summary>
        /// These group ids are used in EditSet and in template indexes. Id 0 is no group and means
        /// any group. GroupNames is indexed by these ids, with 'Any' at 0.
        /// </summary>
        internal const short Schemas = 1, Objects = 2, Columns = 3;
        internal static readonly string[] GroupNames = { "Any", "Schemas", "Objects", "Columns" };
        /// <summary>
        /// This is the name of the custom load that adds the objects an item depends on.
        /// </summary>
        const string DependsOn = "Depends on";

        /// <summary>
        /// The filter's items are the indexes of the types checked in its set.
        /// </summary>
        internal static readonly TreeViewFilterInfo<int> TypesFilter = new TreeViewFilterInfo<int>("Object types", set => set.Types.Select(t => t.Index));
        static readonly NameResolverInfo s_qualified = new NameResolverInfo("Schema and name");
        internal static readonly TreeViewTemplateContext Context = new TreeViewTemplateContext();

        /// <summary>
        /// An object of the tree: the database, a schema, or an object of the model
        /// </summary>
        class Item
        {
            public int Type;
            public string Name, FullName;
            public SearchLevels<string> Levels;
            public List<Item> Children = new List<Item>();
            /// <summary>
            /// This list is filled after all items exist, since a dependency may come later in the
            /// model.
            /// </summary>
            public List<Item> DependsOn = new List<Item>();
        }

        class Node : TreeViewNode<string>
        {
            public Node(Item item, TreeViewTemplateItem entry, bool isFolder, bool hasChildren)
                : base(item.Levels, isFolder, hasChildren)
            {
                Item = item;
                Entry = entry;
            }

            /// <summary>
            /// This is the model object behind the node; a folder node shares its owner's item.
            /// </summary>
            public readonly Item Item;

            /// <summary>
            /// What the node shows under it
            /// </summary>
            public readonly TreeViewTemplateItem Entry;
        }

        readonly Item m_database;
        readonly Dictionary<SearchLevels<string>, Item> m_items = new Dictionary<SearchLevels<string>, Item>();
        TreeViewTemplate m_template;

        /// <summary>
        /// The shared context gets the filter and two name resolvers once, before any view or
        /// editor uses it.
        /// </summary>
        static ExampleTreeView()
        {
            Context.FilterInfos.Add(TypesFilter);
            Context.NameResolverInfos.Add(new NameResolverInfo("Name"));
            Context.NameResolverInfos.Add(s_qualified);
        }

        public ExampleTreeView()
        {
            EditSet = new ViewEditTreeSet();
            // Each line declares a type, its custom loads, and which child types each group number
            // admits; Picks reads these groups.
            EditSet.Add(ExampleSchemaService.Database).SupportedGroups.Add(Schemas, ExampleSchemaService.Schema);
            EditSet.Add(ExampleSchemaService.Schema).SupportedGroups.Add(Objects, ExampleSchemaService.Table, ExampleSchemaService.View, ExampleSchemaService.Procedure);
            EditSet.Add(ExampleSchemaService.Table, DependsOn).SupportedGroups.Add(Columns, ExampleSchemaService.Column);
            EditSet.Add(ExampleSchemaService.View, DependsOn);
            EditSet.Add(ExampleSchemaService.Procedure, DependsOn);
            EditSet.Add(ExampleSchemaService.Column);

            m_database = Add(new Item { Type = ExampleSchemaService.Database, Name = "Example", FullName = "Example" }, null);
            var objects = new Dictionary<ExampleObject, Item>();
            foreach (var schemaName in ExampleModel.Schemas)
            {
                var schema = Add(new Item { Type = ExampleSchemaService.Schema, Name = schemaName, FullName = schemaName }, m_database);
                foreach (var obj in ExampleModel.Objects.Where(o => o.Schema == schemaName))
                {
                    // Objects are remembered by model object so that the dependency pass can map
                    // them to items.
                    var item = objects[obj] = Add(new Item { Type = obj.Type, Name = obj.Name, FullName = obj.FullName }, schema);
                    foreach (var column in obj.Columns)
                    {
                        Add(new Item { Type = column.Type, Name = column.Name, FullName = obj.FullName + "." + column.Name }, item);
                    }
                }
            }
            foreach (var obj in ExampleModel.Objects)
            {
                // Every object's schema must be among ExampleModel.Schemas and every dependency
                // among ExampleModel.Objects, or this lookup throws KeyNotFoundException.
                objects[obj].DependsOn.AddRange(obj.DependsOn.Select(d => objects[d]));
            }
        }

        /// <summary>
        /// The types, their groups of children and custom loads, for the template editor
        /// </summary>
        public ViewEditTreeSet EditSet { get; private set; }

        /// <summary>
        /// The database's schemas; in a schema a folder of tables and one of views
        /// </summary>
        internal static TreeViewTemplate DefaultTemplate()
        {
            var template = new TreeViewTemplate();
            var database = new TreeViewTemplateItem(null);
            database.Indexes.Add(new TemplateItemIndex(Schemas, ExampleSchemaService.Schema));
            template.Types.Add(ExampleSchemaService.Database, database);
            var schema = new TreeViewTemplateItem(null);
            // The schema entry has no indexes of its own, only two folders. Procedures fall in
            // neither folder, so the default template does not show them.
            foreach (var folder in new[] { Tuple.Create("Tables", ExampleSchemaService.Table), Tuple.Create("Views", ExampleSchemaService.View) })
            {
                var item = new TreeViewTemplateItem(folder.Item1);
                item.Indexes.Add(new TemplateItemIndex(Objects, folder.Item2));
                schema.Folders.Add(item);
            }
            template.Types.Add(ExampleSchemaService.Schema, schema);
            var table = new TreeViewTemplateItem(null);
            // Index 0 within the Columns group picks every type that the table's Columns group
            // admits, so it picks all the table's columns.
            table.Indexes.Add(new TemplateItemIndex(Columns, 0));
            template.Types.Add(ExampleSchemaService.Table, table);
            return template;
        }

        Item Add(Item item, Item parent)
        {
            // Levels leave out the database: a schema has one level, a table two, and a column
            // three, such as schema, table and column Id.
            var levels = new List<SearchLevel<string>>(parent == null || parent == m_database ? Enumerable.Empty<SearchLevel<string>>() : parent.Levels);
            levels.Add(new SearchLevel<string>(item.Type, item.Name));
            item.Levels = new SearchLevels<string>(levels.ToArray());
            // Dictionary.Add throws ArgumentException if two items end up with equal levels.
            m_items.Add(item.Levels, item);
            if (parent != null)
            {
                parent.Children.Add(item);
            }
            return item;
        }

        public bool IsInitialized
        {
            get { return m_template != null; }
        }

        public void Initialize(TreeViewTemplate template)
        {
            m_template = template;
        }

        public TreeViewNode<string> GetNode(SearchLevels<string> levels)
        {
            // Throws KeyNotFoundException for unknown levels; TryGetNode is the tolerant form.
            // Both give the node its type's own entry.
            return NodeOf(m_items[levels], null);
        }

        /// <summary>
        /// Level 1 is the database
        /// </summary>
        public TreeViewNode<string> GetNode(byte level)
        {
            // Whatever level is asked for, the database node is returned.
            return NodeOf(m_database, null);
        }

        public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
        {
            Item item;
            node = m_items.TryGetValue(levels, out item) ? NodeOf(item, null) : null;
            return node != null;
        }

        public IEnumerable<TreeViewNode<string>> GetItems(TreeViewNode<string> node, bool all)
        {
            // The node must have been made by this view, because the cast is needed to reach its
            // item and entry.
            var own = (Node)node;
            // The entry's own sorting is used only when it asks for custom sorting; otherwise the
            // template's default applies.
            var sorting = own.Entry.UseCustomSorting ? own.Entry.Sorting : m_template.DefaultSettings.Sorting;
            // A folder node keeps its owner's item and takes the folder as its entry. Expanding it
            // then lists what the folder's indexes pick from the owner's children.
            var folders = Sorted(own.Entry.Folders.Select(f => new Node(own.Item, f, true, Children(own.Item, f).Any())), sorting.FoldersSorting);
            var items = Sorted(Children(own.Item, own.Entry).Select(c => NodeOf(c.Item1, c.Item2)), sorting.ItemsSorting);
            // Folders come first or last. For any other position, they are mixed with the items
            // and all are sorted together by the items' sorting.
            var nodes = sorting.FoldersPosition == FolderPositions.First ? folders.Concat(items)
                : sorting.FoldersPosition == FolderPositions.Last ? items.Concat(folders)
                : Sorted(folders.Concat(items), sorting.ItemsSorting);
            // With all set, each node is followed by all its descendants, depth first, and the
            // list is built at once.
            return nodes.SelectMany(n => all ? new[] { n }.Concat(GetItems(n, true)) : new[] { n }).ToList();
        }

        IEnumerable<Node> Sorted(IEnumerable<Node> nodes, SortDirections direction)
        {
            // None keeps the order of the model and of the folder definitions. The other
            // directions compare display names in the current culture.
            return direction == SortDirections.None ? nodes
                : direction == SortDirections.Ascending ? nodes.OrderBy(Name, StringComparer.CurrentCulture)
                : nodes.OrderByDescending(Name, StringComparer.CurrentCulture);
        }

        public ModelTreeViewNodeContent GetContent(TreeViewNode<string> node, TreeViewNode<string> parent)
        {
            var own = (Node)node;
            // A folder carries type 0 and its folder name; an object carries its own type and its
            // resolved name.
            return own.IsFolder ? new ModelTreeViewNodeContent(own.Entry.FolderName, 0, false) : new ModelTreeViewNodeContent(Name(own), own.Item.Type, true);
        }

        string Name(Node node)
        {
            // The qualified resolver shows the full name. For a column, that is the object's full
            // name, a dot, then the column name. Any other resolver shows the bare name.
            return node.IsFolder ? node.Entry.FolderName
                : m_template.DefaultSettings.NameResolver == s_qualified ? node.Item.FullName : node.Item.Name;
        }

        /// <summary>
        /// The object's node, showing what its type's entry says, or the sub-indexes it was picked by
        /// </summary>
        Node NodeOf(Item item, List<TemplateItemIndex> subIndexes)
        {
            TreeViewTemplateItem entry;
            // Sub-indexes replace the type's entry entirely, folders included, so a table picked
            // with sub-indexes shows only what those sub-indexes pick.
            if (subIndexes != null && subIndexes.Count > 0)
            {
                entry = new TreeViewTemplateItem(null);
                entry.Indexes.AddRange(subIndexes);
            }
            else if (!m_template.Types.TryGetValue(item.Type, out entry))
            {
                // A type without an entry gets an empty one, so its node is a leaf.
                entry = new TreeViewTemplateItem(null);
            }
            return new Node(item, entry, false, entry.Folders.Count > 0 || Children(item, entry).Any());
        }

        /// <summary>
        /// The children of the item that the entry's indexes and custom loads pick, each with the sub-indexes it was
        /// picked by, but those of the types the template's filter leaves out
        /// </summary>
        IEnumerable<Tuple<Item, List<TemplateItemIndex>>> Children(Item item, TreeViewTemplateItem entry)
        {
            // Only a template filter built on TypesFilter applies; without one, nothing is
            // filtered out.
            var filter = m_template.Filters.FirstOrDefault(f => f.Info == TypesFilter);
            IViewEditType type;
            // For a type not in EditSet, type stays null, so only indexes with group 0 can pick
            // its children.
            EditSet.TryGetViewEditType(item.Type, out type);
            // A child matched by two indexes is yielded once for each index.
            var picked = entry.Indexes.SelectMany(index => item.Children.Where(child => Picks(type, index, child.Type)).Select(child => Tuple.Create(child, index.SubIndexes)));
            if (entry.CustomLoads.Contains(DependsOn))
            {
                // Dependencies carry no sub-indexes, so they show their own type's entry.
                picked = picked.Concat(item.DependsOn.Select(d => Tuple.Create(d, (List<TemplateItemIndex>)null)));
            }
            return picked.Where(c => filter == null || filter.GetItems().Contains(c.Item1.Type));
        }

        static bool Picks(IViewEditType type, TemplateItemIndex index, int childType)
        {
            ViewSupportedGroup group;
            // Both parts must hold. Group 0 admits any child, and any other group admits only the
            // types the item's type lists there. Index 0 then takes any of those, and any other
            // index takes only that type. For example, a schema with index (Objects, Table) picks
            // its tables but not its views.
            return (index.Group == 0 || (type != null && type.SupportedGroups.TryGetValue(index.Group, out group) && group.AllSupportedIndexes.Contains(childType)))
                && (index.Index == 0 || index.Index == childType);
        }
    }
}
