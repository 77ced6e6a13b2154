/*
 * Edits the properties of one template node: a tree of item indexes, a list of custom loads, and a
 * custom-sorting flag with its sorting value. InitializeView must run first to supply the group
 * and type localizers and the type icons; Initialize then binds a node and rebuilds the tree from
 * its Indexes. Each tree node carries its ItemsIndexEdit in Tag, and the add, remove and cell-edit
 * handlers change both that model and the tree so the two stay in step. Cell editors are chosen
 * per cell from the edit type of the node or of the parent index. Button enabling is recomputed
 * whenever focus or cell values change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
    public partial class EditTemplateItemProperties : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Clone of the group localizer passed to InitializeView; supplies names for the Group
        /// column editor.
        /// </summary>
        private ILocalizerWithNameAndIcon<short> m_treeGroupLocalizer;
        /// <summary>
        /// Clone of the type localizer; supplies names for the Index column editor, while its icons
        /// go into imageListTypes.
        /// </summary>
        private ILocalizerWithNameAndIcon<int> m_typeLocalizer;
        /// <summary>
        /// Node being edited, null after Initialize(null). The click and check handlers read it
        /// without a null check, so they rely on the control being disabled while it is null.
        /// </summary>
        private TemplateEditNode m_node;

        public EditTemplateItemProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Инициализирует локалайзеры для групп и типов.
        /// </summary>
        /// <param name="treeGroupLocalizer">Локалайзер групп.</param>
        /// <param name="typeLocalizer">Локалайзер типов, с установленными иконками.</param>
        public void InitializeView(ILocalizerWithNameAndIcon<short> treeGroupLocalizer, ILocalizerWithNameAndIcon<int> typeLocalizer)
        {
            if (ReferenceEquals(treeGroupLocalizer, null)) throw new ArgumentNullException("treeGroupLocalizer");
            if (ReferenceEquals(typeLocalizer, null)) throw new ArgumentNullException("typeLocalizer");

            // The localizers are cloned and kept, but the image list is filled from the argument
            // itself, replacing any icons from an earlier call.
            m_treeGroupLocalizer = treeGroupLocalizer.Clone();
            m_typeLocalizer = typeLocalizer.Clone();

            imageListTypes.Images.Clear();
            typeLocalizer.FillAppend(imageListTypes);
        }

        /// <summary>
        /// Инициализирует рабочую область элемента шаблона.
        /// </summary>
        /// <param name="node">Инициализируемый элемент шаблона.</param>
        public void Initialize(TemplateEditNode node)
        {
            m_node = node;

            // Both views are cleared before the null check, so Initialize(null) leaves the control
            // empty as well as disabled.
            gridItemsIndexes.ClearNodes();
            gridCustomLoads.DataSource = null;

            if (ReferenceEquals(m_node, null))
            {
                Enabled = false;
                return;
            }

            m_node = node;
            Enabled = true;

            // Root indexes start in the type's default group, so adding one is only possible when
            // the node's type has a default group.
            buttonAddItemsIndex.Enabled = !ReferenceEquals(m_node.Type.SupportedGroups.DefaultGroup, null);

            // Builds the whole tree recursively, with FillNodes and AddTreeNode calling each other
            // once per nesting level.
            FillNodes(node.Indexes, null);

            gridCustomLoads.DataSource = new List<CustomLoadEdit>(m_node.CustomLoads);

            // m_node is already set here, so if this value changes the box's state, CheckedChanged
            // can write the flag back to the node and enable or disable the sorting editor.
            chkOrder.Checked = node.UseCustomSorting;
            sortingEditor.Value = node.Sorting;

            ChangeButtonsEnable();
        }

        public void InitializeControl(ILocalizerWithNameAndIcon<short> treeGroupLocalizer)
        {
            // Maintained for compability (don't remove)
        }

        #region Grid

        private void gridItemsIndexes_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            ChangeButtonsEnable();
        }

        private void gridItemsIndexes_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (!ReferenceEquals(m_node, null))
            {
                IViewEditType type;
                // Root rows are typed by the node's own type, and child rows by the type that the
                // parent's Index resolves to in the node's type set. A failed lookup leaves type
                // null, and both editor getters then return null, so the cell gets no custom
                // editor.
                if (ReferenceEquals(e.Node.ParentNode, null))
                {
                    type = m_node.Type;
                }
                else
                {
                    var parent = (ItemsIndexEdit) e.Node.ParentNode.Tag;
                    m_node.Type.Set.TryGetViewEditType(parent.Index, out type);
                }

                if (e.Column == treeClmnGroup)
                {
                    e.RepositoryItem = GetGroupEditor(type);
                }
                if (e.Column == treeClmnIndex)
                {
                    var index = (ItemsIndexEdit) e.Node.Tag;
                    e.RepositoryItem = GetItemIndexEditor(type, index);
                }
            }
        }

        private void gridItemsIndexes_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var index = (ItemsIndexEdit) e.Node.Tag;
            if (e.Column == treeClmnGroup)
            {
                // The cast needs a boxed short, which is why the group editor's Any item is built
                // with (short)0.
                index.Group = (short) e.Value;
            }
            else if (e.Column == treeClmnIndex)
            {
                index.Index = (int) e.Value;
            }
            else
            {
                throw new ApplicationException("Unknown column");
            }
        }

        /// <summary>
        /// Runs while the user edits, before CellValueChanged, so the model and the button state
        /// follow each selection.
        /// </summary>
        private void gridItemsIndexes_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            var index = (ItemsIndexEdit) e.Node.Tag;
            if (e.Column == treeClmnGroup)
            {
                index.Group = (short) e.Value;
                // An index chosen under the old group may not exist in the new one, so it is reset
                // to 0, the Any value, in both the model and the cell.
                index.Index = 0;
                e.Node[treeClmnIndex] = index.Index;
            }
            else if (e.Column == treeClmnIndex)
            {
                index.Index = (int) e.Value;
            }
            else
            {
                throw new ApplicationException("Unknown column");
            }
            // Whether a sub index can be added depends on Index, so the buttons are rechecked.
            ChangeButtonsEnable();
        }

        #endregion

        #region Events

        private void buttonAddItemsIndex_Click(object sender, EventArgs e)
        {
            // The new index goes into both the model and the tree. Focusing it raises
            // FocusedNodeChanged, which recomputes the buttons.
            var index = new ItemsIndexEdit(m_node.Type.SupportedGroups.DefaultGroup, 0);
            m_node.Indexes.Add(index);

            gridItemsIndexes.FocusedNode = AddTreeNode(index, null);
        }

        private void buttonAddSubIndex_Click(object sender, EventArgs e)
        {
            IViewEditType editType;
            // Reads the focused row's Index cell. ChangeButtonsEnable enables this button only
            // when the same lookup succeeds and yields a default group. Example: a focused Index
            // of 5 that resolves to a type with default group G adds a child with group G and
            // index 0.
            if (!m_node.Type.Set.TryGetViewEditType((int) gridItemsIndexes.FocusedNode.GetValue(treeClmnIndex), out editType))
            {
                throw new ApplicationException("Can't add sub index. Type is undefined");
            }

            var index = new ItemsIndexEdit(editType.SupportedGroups.DefaultGroup, 0);
            var currentIndex = (ItemsIndexEdit) gridItemsIndexes.FocusedNode.Tag;
            currentIndex.SubItemIndexes.Add(index);

            gridItemsIndexes.FocusedNode = AddTreeNode(index, gridItemsIndexes.FocusedNode);
        }

        private void buttonRemoveIndex_Click(object sender, EventArgs e)
        {
            var index = ((ItemsIndexEdit) gridItemsIndexes.FocusedNode.Tag);
            // A nested index lives in its parent's SubItemIndexes and a root index in the node's
            // Indexes. Removing the entry also drops its sub indexes from the model, and deleting
            // the tree node removes its subtree from view.
            if (!ReferenceEquals(gridItemsIndexes.FocusedNode.ParentNode, null))
            {
                var parentIndex = (ItemsIndexEdit) gridItemsIndexes.FocusedNode.ParentNode.Tag;
                parentIndex.SubItemIndexes.Remove(index);
            }
            else
            {
                m_node.Indexes.Remove(index);
            }

            gridItemsIndexes.DeleteNode(gridItemsIndexes.FocusedNode);
        }

        private void chkOrder_CheckedChanged(object sender, EventArgs e)
        {
            sortingEditor.Enabled = chkOrder.Checked;
            m_node.UseCustomSorting = chkOrder.Checked;
        }

        #endregion

        private void ChangeButtonsEnable()
        {
            // Remove needs only a focused row. Add sub index also needs the focused Index to
            // resolve to a type with a default group, since the new child starts in that group.
            buttonAddSubIndex.Enabled = false;
            if (ReferenceEquals(gridItemsIndexes.FocusedNode, null))
            {
                buttonRemoveIndex.Enabled = false;
                return;
            }
            buttonRemoveIndex.Enabled = true;

            IViewEditType type;
            var index = (ItemsIndexEdit) gridItemsIndexes.FocusedNode.Tag;
            if (m_node.Type.Set.TryGetViewEditType(index.Index, out type))
            {
                buttonAddSubIndex.Enabled = !ReferenceEquals(type.SupportedGroups.DefaultGroup, null);
            }
        }

        private TreeListNode AddTreeNode(ItemsIndexEdit edit, TreeListNode parent)
        {
            // Cell values come from the edit, and the edit itself is kept as the node's tag, which
            // every handler casts back to ItemsIndexEdit.
            TreeListNode node = gridItemsIndexes.AppendNode(new object[] {edit.Group, edit.Index}, parent, edit);
            FillNodes(edit.SubItemIndexes, node);
            return node;
        }

        private void FillNodes(ICollection<ItemsIndexEdit> indexes, TreeListNode parent)
        {
            foreach (var indexEdit in indexes)
            {
                AddTreeNode(indexEdit, parent);
            }
        }

        private DEColumnEditor GetGroupEditor(IViewEditType type)
        {
            if (ReferenceEquals(type, null))
            {
                return null;
            }

            var groups = new RepositoryItemsLocalizeFiller<short>(m_treeGroupLocalizer, type.SupportedGroups.Groups);
            // Offers the type's supported groups plus an Any entry valued 0.
            return DEColumnEditor.Create(gridItemsIndexes.RepositoryItems, null, DEColumnEditorConfig.Default, groups,
                new[] {new ImageComboBoxItem("Any", (short)0, -1)});
        }

        private DEColumnEditor GetItemIndexEditor(IViewEditType type, ItemsIndexEdit index)
        {
            if (ReferenceEquals(type, null))
            {
                return null;
            }

            ViewSupportedGroup groupType;
            //Группы не определены - индексов тоже нет
            if (!type.SupportedGroups.TryGetValue(index.Group, out groupType))
            {
                return null;
            }

            // Offers every index supported by the row's group, shown with icons from
            // imageListTypes, plus an Any entry valued 0.
            var types = new RepositoryItemsLocalizeFiller<int>(m_typeLocalizer);
            types.Initialize(groupType.AllSupportedIndexes);
            return DEColumnEditor.Create(gridItemsIndexes.RepositoryItems, imageListTypes.ToHost(), DEColumnEditorConfig.Default | DEColumnEditorConfig.ImageComboBox, types,
                new[] {new ImageComboBoxItem("Any", 0, -1)});
        }
    }
}
