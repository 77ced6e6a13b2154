/*
 * Tests of the template-driven model tree and of the template editor form. ModelTree serves a
 * fixed five-object model (db, then dbo, then T1, T2 and P1) through the tree interfaces. It uses
 * whatever TreeViewTemplate it was given to decide the folders and children of each node, and Tree
 * wires it into an activated ModelTreeViewControl. Editor opens the editor form on a template. The
 * tests drive the form's private controls through reflection (Field, SelectInEditTree,
 * PickInCell), then read the edited template back with GetTemplate. The constructor fills the edit
 * set and context the editor works from, and Dispose disposes every control and form a test
 * created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.Filters;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.Tree.TemplateEditor;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Image;
using Quest.Schema.Common.UI.Tree.TreeView.View;
using Quest.Shared.Localization;
using Xunit;

namespace Quest.Schema.Common.UI.Tests
{
    public class TreeTests : IDisposable
    {
        /// <summary>
        /// Type numbers double as indexes into s_typeNames, so Db reads "Database" and 0 reads
        /// "Any".
        /// </summary>
        const int Db = 1, Schema = 2, Table = 3, Procedure = 4;
        /// <summary>
        /// The only group number used. The editor's group localizer names it "Objects" and any
        /// other group "Any".
        /// </summary>
        const short Objects = 1;

        /// <summary>
        /// An object of the model with its children
        /// </summary>
        class Obj
        {
            public Obj(string name, int type, params Obj[] children)
            {
                Name = name;
                Type = type;
                Children = children;
            }

            /// <summary>
            /// Path stays null until the ModelTree constructor fills it in.
            /// </summary>
            public string Name, Path;
            public int Type;
            public Obj[] Children;
        }

        class Node : TreeViewNode<string>
        {
            /// <summary>
            /// The search level carries the object's type and full path. The second base argument
            /// is true only for folder nodes.
            /// </summary>
            public Node(Obj obj, TreeViewTemplateItem folder, bool hasChildren)
                : base(new SearchLevels<string>(new SearchLevel<string>(obj.Type, obj.Path)), folder != null, hasChildren)
            {
                Obj = obj;
                Folder = folder;
            }

            public readonly Obj Obj;
            public readonly TreeViewTemplateItem Folder;
        }

        /// <summary>
        /// The host's tree of the model: an object shows the folders of its type's entry and its children of the entry's
        /// indexes; a folder shows its folders and the children of its indexes
        /// </summary>
        class ModelTree : ITreeView<string>, IViewWithNodeContent<string, ModelTreeViewNodeContent>
        {
            readonly Obj m_root;
            TreeViewTemplate m_template;

            public ModelTree(Obj root)
            {
                m_root = root;
                // Gives paths such as "/db", "/db/dbo" and "/db/dbo/T1". Every node lookup matches
                // on these paths.
                SetPaths(root, "");
            }

            static void SetPaths(Obj obj, string parent)
            {
                obj.Path = parent + "/" + obj.Name;
                foreach (var child in obj.Children)
                    SetPaths(child, obj.Path);
            }

            public bool IsInitialized
            {
                // True once Initialize has been given a template.
                get { return m_template != null; }
            }

            public void Initialize(TreeViewTemplate template)
            {
                m_template = template;
            }

            IEnumerable<Obj> All(Obj obj)
            {
                // Pre-order list of the object and all its descendants, used for path lookups.
                return new[] { obj }.Concat(obj.Children.SelectMany(All));
            }

            public TreeViewNode<string> GetNode(SearchLevels<string> levels)
            {
                // Single throws for an unknown path, whereas TryGetNode uses FirstOrDefault and
                // reports false instead.
                return NodeOf(All(m_root).Single(o => o.Path == levels.LastLevel.Name), null);
            }

            public TreeViewNode<string> GetNode(byte level)
            {
                // Ignores the level and always returns the root object's node.
                return NodeOf(m_root, null);
            }

            public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
            {
                var obj = All(m_root).FirstOrDefault(o => o.Path == levels.LastLevel.Name);
                node = obj == null ? null : NodeOf(obj, null);
                return obj != null;
            }

            TreeViewTemplateItem EntryOf(Node node)
            {
                TreeViewTemplateItem entry;
                // A folder node uses its own template item. An object node uses its type's entry.
                // When the template has no entry for the type, it falls back to a fresh item with
                // a null name; Template() gives Table and Procedure no entry, for example.
                return node.Folder ?? (m_template.Types.TryGetValue(node.Obj.Type, out entry) ? entry : new TreeViewTemplateItem(null));
            }

            Node NodeOf(Obj obj, TreeViewTemplateItem folder)
            {
                // A throwaway node is built only so Children can be asked whether anything exists.
                // Any stops at the first child, but that child is built through NodeOf too, so the
                // check recurses down the first branch.
                var node = new Node(obj, folder, false);
                return new Node(obj, folder, Children(node).Any());
            }

            IEnumerable<Node> Children(Node node)
            {
                var entry = EntryOf(node);
                // Folders come first, then the children whose type matches one of the entry's
                // indexes; an index of 0 matches every type. For example, Schema's entry has only
                // the "Tables" folder, so dbo shows just "Tables". That folder's Table index then
                // admits T1 and T2 but not P1.
                return entry.Folders.Select(f => NodeOf(node.Obj, f)).Concat(node.Obj.Children
                    .Where(c => entry.Indexes.Any(i => i.Index == 0 || i.Index == c.Type)).Select(c => NodeOf(c, null)));
            }

            public IEnumerable<TreeViewNode<string>> GetItems(TreeViewNode<string> node, bool all)
            {
                // With all set, each child is followed by its whole subtree in pre-order;
                // otherwise only direct children are returned.
                return Children((Node)node).SelectMany(n => all ? new[] { n }.Concat(GetItems(n, true)) : new[] { n });
            }

            public ModelTreeViewNodeContent GetContent(TreeViewNode<string> node, TreeViewNode<string> parent)
            {
                var own = (Node)node;
                // Object nodes show the object's name and type. Folder nodes show the folder name
                // with type 0.
                return own.Folder == null ? new ModelTreeViewNodeContent(own.Obj.Name, own.Obj.Type, true) : new ModelTreeViewNodeContent(own.Folder.FolderName, 0, false);
            }
        }

        /// <summary>
        /// Builds both the name-and-icon form and the plain string form from one naming function,
        /// with icon index -1.
        /// </summary>
        class Names<T> : ILocalizerWithNameAndIcon<T>, ILocalizer<T, string>
        {
            readonly Func<T, string> m_name;

            public Names(Func<T, string> name) { m_name = name; }
            public bool CloneSupported { get { return true; } }
            public ILocalizerWithNameAndIcon<T> Clone() { return this; }
            public NameAndIconPair Localize(T value) { return new NameAndIconPair(m_name(value), -1); }
            string ILocalizer<T, string>.Localize(T value) { return m_name(value); }
            public void FillAppend(ImageList list) { }
        }

        static readonly string[] s_typeNames = { "Any", "Database", "Schema", "Table", "Procedure" };

        readonly List<Control> m_controls = new List<Control>();
        /// <summary>
        /// The Types filter takes its candidate values from the index numbers of the set's types.
        /// </summary>
        readonly TreeViewFilterInfo<int> m_typesFilter = new TreeViewFilterInfo<int>("Types", set => set.Types.Select(t => t.Index));
        readonly NameResolverInfo m_qualified = new NameResolverInfo("Qualified");
        readonly TreeViewTemplateContext m_context = new TreeViewTemplateContext();
        readonly ViewEditTreeSet m_set = new ViewEditTreeSet();
        /// <summary>
        /// The fixture's model; its paths are set once in the ModelTree constructor.
        /// </summary>
        readonly ModelTree m_model = new ModelTree(new Obj("db", Db, new Obj("dbo", Schema, new Obj("T1", Table), new Obj("T2", Table), new Obj("P1", Procedure))));

        public TreeTests()
        {
            m_context.FilterInfos.Add(m_typesFilter);
            m_context.NameResolverInfos.Add(m_qualified);
            // Database may contain schemas in the Objects group, and Schema may contain tables and
            // procedures. The editor offers these choices for indexes.
            m_set.Add(Db).SupportedGroups.Add(Objects, Schema);
            m_set.Add(Schema).SupportedGroups.Add(Objects, Table, Procedure);
            // Table and Procedure are registered with no supported groups.
            m_set.Add(Table);
            m_set.Add(Procedure);
        }

        public void Dispose()
        {
            foreach (var control in m_controls)
                control.Dispose();
        }

        /// <summary>
        /// Database: its schemas; schema: a folder of tables
        /// </summary>
        static TreeViewTemplate Template()
        {
            var template = new TreeViewTemplate();
            template.Types.Add(Db, new TreeViewTemplateItem(null));
            template.Types[Db].Indexes.Add(new TemplateItemIndex(Objects, Schema));
            var tables = new TreeViewTemplateItem("Tables");
            tables.Indexes.Add(new TemplateItemIndex(Objects, Table));
            template.Types.Add(Schema, new TreeViewTemplateItem(null));
            template.Types[Schema].Folders.Add(tables);
            return template;
        }

        ModelTreeViewControl Tree(TreeViewTemplate template)
        {
            var tree = TestHost.Start(new ModelTreeViewControl());
            m_controls.Add(tree);
            // The image controller names node types through s_typeNames, e.g. type 3 as "Table".
            tree.Controller = new TreeViewController<ModelTreeViewNodeContent>(
                new NodeController<string, ModelTreeViewNodeContent>(new ModelNodeImageController(new Names<int>(t => s_typeNames[t]))));
            // The model is given the template before the control is initialized with it, so any
            // node the control builds during Initialize follows this template.
            m_model.Initialize(template);
            tree.Initialize(m_model);
            tree.RootLevel = 1;
            return tree;
        }

        static TreeListNode Child(TreeListNode node, string name)
        {
            // The Tag holds the UI node whose Name is compared. Single throws when the name is
            // missing or duplicated.
            return node.Nodes.Single(n => ((TreeViewUINode<ModelTreeViewNodeContent>)n.Tag).Name == name);
        }

        static string[] ChildNames(TreeListNode node)
        {
            return node.Nodes.Select(n => ((TreeViewUINode<ModelTreeViewNodeContent>)n.Tag).Name).ToArray();
        }

        TreeViewTemplateEditorForm Editor(TreeViewTemplate template)
        {
            var filters = new TreeViewFilterLocalizerDictionary();
            filters.Add(m_typesFilter, new Names<int>(t => s_typeNames[t]));
            // Localizers passed in order: groups, two type localizers, name resolvers by their
            // Name, and the filter localizers.
            var form = TreeViewTemplateEditorForm.GetEditor("Edit template", new TreeViewTemplateEditorLocalizeSettings(m_set, m_context,
                new Names<short>(g => g == Objects ? "Objects" : "Any"), new Names<int>(t => s_typeNames[t]), new Names<int>(t => s_typeNames[t]),
                new Names<NameResolverInfo>(r => r.Name), filters));
            // Tracked so Dispose closes the form after the test.
            m_controls.Add(form);
            form.Mode = TreeViewTemplateEditorModes.WorkWithObjects;
            form.LoadTemplate(template);
            form.Show();
            return form;
        }

        static T Field<T>(object owner, string name)
        {
            // Reads a non-public instance field by name. GetField returns null for a name that
            // does not exist, so GetValue then throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Selects the node of the editor's folder tree with the text
        /// </summary>
        static void SelectInEditTree(TreeViewTemplateEditor editor, string text)
        {
            var view = TestHost.All(editor).OfType<System.Windows.Forms.TreeView>().Single();
            // Matches only top-level nodes of the editor's folder tree, by exact text.
            view.SelectedNode = view.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        /// <summary>
        /// Clicks the cell of the focused index row in the column and picks the item of the list it opens
        /// </summary>
        static void PickInCell(TreeList tree, int column, string item)
        {
            var table = TestHost.All(tree).OfType<DataGridView>().Single();
            var row = table.CurrentCell.RowIndex;
            var bounds = table.GetCellDisplayRectangle(column, row, false);
            // The click position is 5 pixels inside the cell's right edge and 5 pixels from its
            // top, in the row of the table's current cell.
            table.GetType().GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table,
                new object[] { new DataGridViewCellMouseEventArgs(column, row, bounds.Width - 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            var list = table.Controls.OfType<ComboBox>().Single();
            list.SelectedIndex = list.Items.IndexOf(item);
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
            // protected handler is invoked directly to commit the pick.
            list.GetType().GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void TreeListsTemplateFoldersAndLoadsFolderObjectsOnExpand()
        {
            var tree = Tree(Template());
            var root = TestHost.All(tree).OfType<TreeList>().Single().Nodes.Single();

            // Only dbo appears under db, through Database's index on the Objects group and Schema
            // type.
            Assert.Equal(new[] { "dbo" }, ChildNames(root));
            var schema = Child(root, "dbo");
            schema.Expanded = true;
            Assert.Equal(new[] { "Tables" }, ChildNames(schema));
            var tables = Child(schema, "Tables");
            // The folder's children are not loaded until it is expanded.
            Assert.False(((TreeViewUINode<ModelTreeViewNodeContent>)tables.Tag).Loaded);

            tables.Expanded = true;
            // The folder's Table index admits the tables but not P1.
            Assert.Equal(new[] { "T1", "T2" }, ChildNames(tables));
        }

        [Fact]
        public void FolderAddedInEditorComesBackAndBuildsInTree()
        {
            var form = Editor(Template());
            var editor = Field<TreeViewTemplateEditor>(form, "editor");
            SelectInEditTree(editor, "Schema");
            Field<ToolStripButton>(editor, "toolStripButtonAddFolder").PerformClick();
            var view = TestHost.All(editor).OfType<System.Windows.Forms.TreeView>().Single();
            view.Controls.OfType<TextBox>().Single().Text = "Procedures";
            view.SelectedNode.EndEdit(false);
            // Renaming the folder to an empty text must keep "Procedures", as the assert below
            // checks.
            view.SelectedNode.BeginEdit();
            view.Controls.OfType<TextBox>().Single().Text = string.Empty;
            view.SelectedNode.EndEdit(false);
            Assert.Equal("Procedures", view.SelectedNode.Text);
            var properties = Field<EditTemplateItemProperties>(editor, "templateItemProperties");
            Field<SimpleButton>(properties, "buttonAddItemsIndex").PerformClick();
            // Column 1 of the new index row holds the type, so this makes the folder index
            // Procedure.
            PickInCell(Field<TreeList>(properties, "gridItemsIndexes"), 1, "Procedure");

            var template = form.GetTemplate();
            // The new folder is appended after "Tables", so Last picks it.
            var folder = template.Types[Schema].Folders.Last();
            Assert.Equal("Procedures", folder.FolderName);
            Assert.Equal(new[] { Procedure }, folder.Indexes.Select(i => i.Index));

            var tree = Tree(Template());
            // The tree starts from the unedited template, and SetTemplate then switches it to the
            // edited one.
            tree.SetTemplate(template);
            var schema = Child(TestHost.All(tree).OfType<TreeList>().Single().Nodes.Single(), "dbo");
            schema.Expanded = true;
            var procedures = Child(schema, "Procedures");
            procedures.Expanded = true;
            // Only P1 passes the new folder's Procedure index.
            Assert.Equal(new[] { "P1" }, ChildNames(procedures));
        }

        [Fact]
        public void TemplateSavedToFileOpensUnchanged()
        {
            var template = Template();
            // Non-default settings, so the saved text has values to check.
            template.DefaultSettings.NameResolver = m_qualified;
            template.DefaultSettings.Sorting.ItemsSorting = SortDirections.Descending;
            // The filter keeps Table (3) and Procedure (4).
            var filter = m_typesFilter.Generate(new List<object> { Table, Procedure });
            filter.ShowCheckAllButton = true;
            template.Filters.Add(filter);
            var file = Path.GetTempFileName();
            try
            {
                using (var stream = File.Create(file))
                    TreeViewTemplate.Save(stream, Editor(template).GetTemplate());
                var saved = File.ReadAllText(file);
                TreeViewTemplate opened;
                using (var stream = File.OpenRead(file))
                    opened = TreeViewTemplate.Load(stream, m_context);

                var again = new MemoryStream();
                TreeViewTemplate.Save(again, Editor(opened).GetTemplate());
                // Reading from a new stream over ToArray starts at the first byte, whatever
                // position Save left the stream at.
                Assert.Equal(saved, new StreamReader(new MemoryStream(again.ToArray())).ReadToEnd());
                Assert.Contains("Descending", saved);
                Assert.Contains("Qualified", saved);
                // Procedure's type number 4, one of the filter's values, appears as a value
                // element.
                Assert.Contains("<value>4</value>", saved);
            }
            finally
            {
                // The temp file is deleted even when an assert fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void AnyGroupChosenForIndexClearsItsType()
        {
            var form = Editor(Template());
            SelectInEditTree(Field<TreeViewTemplateEditor>(form, "editor"), "Database");
            var properties = Field<EditTemplateItemProperties>(Field<TreeViewTemplateEditor>(form, "editor"), "templateItemProperties");
            var indexes = Field<TreeList>(properties, "gridItemsIndexes");
            // Database's entry has a single index row, (Objects, Schema), which gets focus.
            indexes.FocusedNode = indexes.Nodes.Single();

            // Column 0 holds the group, and "Any" is the name given to group numbers other than
            // Objects.
            PickInCell(indexes, 0, "Any");

            var index = form.GetTemplate().Types[Db].Indexes.Single();
            Assert.Equal(0, index.Group);
            // Choosing Any for the group resets the type to 0 as well.
            Assert.Equal(0, index.Index);
        }

        [Fact]
        public void RemovedSubIndexLeavesNoRow()
        {
            var form = Editor(Template());
            SelectInEditTree(Field<TreeViewTemplateEditor>(form, "editor"), "Database");
            var properties = Field<EditTemplateItemProperties>(Field<TreeViewTemplateEditor>(form, "editor"), "templateItemProperties");
            var indexes = Field<TreeList>(properties, "gridItemsIndexes");
            indexes.FocusedNode = indexes.Nodes.Single();
            Field<SimpleButton>(properties, "buttonAddSubIndex").PerformClick();
            // The sub-index appears as a child row of the focused index.
            Assert.Single(indexes.Nodes.Single().Nodes);

            Field<SimpleButton>(properties, "buttonRemoveIndex").PerformClick();

            Assert.Empty(indexes.Nodes.Single().Nodes);
            // The parent index remains, with neither a child row in the grid nor any SubIndexes in
            // the returned template.
            Assert.Empty(form.GetTemplate().Types[Db].Indexes.Single().SubIndexes);
        }
    }
}
