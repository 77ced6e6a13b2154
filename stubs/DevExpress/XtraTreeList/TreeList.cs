// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms): the tree list, which builds its nodes from a
// list bound through KeyFieldName and ParentFieldName and shows the expanded ones in a DataGridView, the
// first visible column indented by level with a +/- box that expands and collapses a node, and its images;
// nodes may also be appended one by one with their cell values, which editable cells' editors change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, Graphics graphics, Rectangle bounds) : base(node)
        {
            Column = column;
            Graphics = graphics;
            Bounds = bounds;
        }

        public TreeListColumn Column { get; private set; }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node)
        {
            CanExpand = true;
        }

        public bool CanExpand { get; set; }
    }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node)
        {
            CanCollapse = true;
        }

        public bool CanCollapse { get; set; }
    }

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, RepositoryItem repositoryItem) : base(node)
        {
            Column = column;
            RepositoryItem = repositoryItem;
        }

        public TreeListColumn Column { get; private set; }

        /// <summary>
        /// The editor of the cell; the column's editor unless a handler sets another.
        /// </summary>
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node)
        {
            Column = column;
            Value = value;
        }

        public TreeListColumn Column { get; private set; }

        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class TreeListAppearanceCollection
    {
        public TreeListAppearanceCollection()
        {
            GroupButton = new AppearanceObject();
        }

        public AppearanceObject GroupButton { get; private set; }
    }

    public class TreeListOptionsMenu
    {
        /// <summary>
        /// Both menus start disabled in this stub; DevExpress enables the column and footer menus
        /// by default.
        /// </summary>
        public bool EnableColumnMenu { get; set; }

        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsView
    {
        public TreeListOptionsView()
        {
            ShowHorzLines = ShowIndicator = ShowColumns = ShowVertLines = ShowRoot = true;
        }

        public bool ShowHorzLines { get; set; }

        public bool ShowIndicator { get; set; }

        /// <summary>
        /// Whether each node shows a check box before its image and text
        /// </summary>
        public bool ShowCheckBoxes { get; set; }

        public bool ShowColumns { get; set; }

        public bool ShowVertLines { get; set; }

        /// <summary>
        /// False shows the root nodes without expand boxes, the tree a level less indented.
        /// </summary>
        public bool ShowRoot { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        /// <summary>
        /// Whether a click on a check box goes from unchecked to indeterminate (checked, unchecked, indeterminate)
        /// </summary>
        public bool AllowIndeterminateCheckState { get; set; }

        public bool AllowIncrementalSearch { get; set; }

        public bool AutoChangeParent { get; set; }

        public bool AutoSelectAllInEditor { get; set; }

        public bool CanCloneNodesOnDrop { get; set; }

        public bool DragNodes { get; set; }

        public bool AutoMoveRowFocus { get; set; }

        /// <summary>
        /// Editable starts false in this stub; DevExpress tree lists are editable by default.
        /// </summary>
        public bool Editable { get; set; }

        public bool ImmediateEditor { get; set; }
    }

    public class BeforeDragNodeEventArgs : NodeEventArgs
    {
        public BeforeDragNodeEventArgs(TreeListNode node) : base(node)
        {
            CanDrag = true;
        }

        public bool CanDrag { get; set; }
    }

    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);

    /// <summary>
    /// The icon drawn before a node's text; a handler may change it.
    /// </summary>
    public class CustomDrawNodeImagesEventArgs : NodeEventArgs
    {
        public CustomDrawNodeImagesEventArgs(TreeListNode node, int selectImageIndex) : base(node)
        {
            SelectImageIndex = selectImageIndex;
        }

        public int SelectImageIndex { get; set; }
    }

    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListHitInfo(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class TreeListOptionsLayout
    {
        public bool AddNewColumns { get; set; }
    }

    public class TreeListOptionsSelection
    {
        /// <summary>
        /// Both focus appearances start off in this stub; DevExpress turns them on by default.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; }

        public bool EnableAppearanceFocusedRow { get; set; }

        public bool MultiSelect { get; set; }
    }

    public class TreeList : UserControl, ISupportInitialize
    {
        const int LevelIndent = 16;

        readonly DataGridView m_table;
        readonly TreeListColumnCollection m_columns = new TreeListColumnCollection();
        readonly RepositoryItemCollection m_repositoryItems = new RepositoryItemCollection();
        readonly TreeListNodes m_nodes;
        readonly Dictionary<Tuple<TreeListNode, TreeListColumn>, RepositoryItem> m_cellEditors = new Dictionary<Tuple<TreeListNode, TreeListColumn>, RepositoryItem>();
        List<TreeListNode> m_rows = new List<TreeListNode>();
        object m_dataSource;
        TreeListNode m_focusedNode;
        int m_updateCount;
        bool m_filling;
        ComboBox m_comboEditor;

        public TreeList()
        {
            m_nodes = new TreeListNodes(this, null);
            m_table = new DevExpress.XtraGrid.VirtualTable();
            m_table.KeyDown += (sender, e) => OnKeyDown(e);
            m_table.Scroll += (sender, e) => CloseComboEditor();
            m_table.CellValueNeeded += table_CellValueNeeded;
            m_table.CellPainting += table_CellPainting;
            m_table.CellMouseClick += table_CellMouseClick;
            m_table.CurrentCellChanged += table_CurrentCellChanged;
            m_table.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(e);
            Controls.Add(m_table);
            Appearance = new TreeListAppearanceCollection();
            OptionsMenu = new TreeListOptionsMenu();
            OptionsView = new TreeListOptionsView();
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsLayout = new TreeListOptionsLayout();
            OptionsSelection = new TreeListOptionsSelection();
            KeyFieldName = "ID";
            ParentFieldName = "ParentID";
            ImageIndexFieldName = "ImageIndex";
        }

        /// <summary>
        /// Raised when a click on its check box has changed a node's check state
        /// </summary>
        public event NodeEventHandler AfterCheckNode;

        public event NodeEventHandler AfterExpand;

        public event NodeEventHandler AfterDragNode;

        public event BeforeDragNodeEventHandler BeforeDragNode;

        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;

        public TreeListNodesIterator NodesIterator
        {
            get { return new TreeListNodesIterator(m_nodes); }
        }

        /// <summary>
        /// parentNodeId is ignored here, so the node is always appended as a root node; DevExpress
        /// appends it under the node whose Id equals parentNodeId, and at the root only for -1.
        /// </summary>
        public TreeListNode AppendNode(object[] values, int parentNodeId)
        {
            return AppendNode(values, (TreeListNode)null);
        }

        /// <summary>
        /// Removes the focused node with its children.
        /// </summary>
        public void DeleteSelectedNodes()
        {
            var node = m_focusedNode;
            if (node != null)
            {
                (node.ParentNode == null ? m_nodes : node.ParentNode.Nodes).Remove(node);
                SetFocusedNode(null);
            }
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hit = m_table.HitTest(point.X - m_table.Left, point.Y - m_table.Top);
            return new TreeListHitInfo(hit.RowIndex >= 0 && hit.RowIndex < m_rows.Count ? m_rows[hit.RowIndex] : null);
        }

        public event NodeEventHandler AfterCollapse;

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public TreeListOptionsLayout OptionsLayout { get; private set; }

        public TreeListOptionsSelection OptionsSelection { get; private set; }

        /// <summary>
        /// The node images, drawn before the text by the index the record's ImageIndexFieldName field gives, or an
        /// appended node's ImageIndex (SelectImageIndex while focused)
        /// </summary>
        public ImageList SelectImageList { get; set; }

        /// <summary>
        /// The images shown before the node images, by the nodes' StateImageIndex.
        /// </summary>
        public ImageList StateImageList { get; set; }

        public string ImageIndexFieldName { get; set; }

        public event BeforeExpandEventHandler BeforeExpand;

        public event BeforeCollapseEventHandler BeforeCollapse;

        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;

        /// <summary>
        /// Kept only: the rows' table shows its horizontal scroll bar when the columns are wider than it.
        /// </summary>
        public ScrollVisibility HorzScrollVisibility { get; set; }

        /// <summary>
        /// Kept only: the expand boxes show on every node with children.
        /// </summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public event CellValueChangedEventHandler CellValueChanging;

        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>
        /// Adds a node under the parent (null: a root node, focused when none is) with the values of the columns, in the order of the
        /// columns, and the tag.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(this, nodeData);
            node.Values = ((object[])nodeData ?? new object[0]).Concat(Enumerable.Repeat<object>(null, m_columns.Count)).Take(m_columns.Count).ToArray();
            node.Tag = tag;
            (parentNode == null ? m_nodes : parentNode.Nodes).Add(node);
            if (m_focusedNode == null && parentNode == null)
            {
                SetFocusedNode(node);
            }
            return node;
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            return AppendNode(nodeData, parentNode, null);
        }

        /// <summary>
        /// Removes the node with its children.
        /// </summary>
        public void DeleteNode(TreeListNode node)
        {
            (node.ParentNode == null ? m_nodes : node.ParentNode.Nodes).Remove(node);
        }

        internal bool RaiseBeforeExpand(TreeListNode node)
        {
            var args = new BeforeExpandEventArgs(node);
            BeforeExpand?.Invoke(this, args);
            return args.CanExpand;
        }

        internal bool RaiseBeforeCollapse(TreeListNode node)
        {
            var args = new BeforeCollapseEventArgs(node);
            BeforeCollapse?.Invoke(this, args);
            return args.CanCollapse;
        }

        /// <summary>
        /// After nodes are removed: the focus leaves them for the parent they were removed from.
        /// </summary>
        internal void NodesRemoved(TreeListNode parent)
        {
            var focused = m_focusedNode;
            while (focused != null && focused != parent && !AllNodes(m_nodes).Contains(focused))
            {
                focused = focused.ParentNode;
            }
            if (focused != m_focusedNode)
            {
                SetFocusedNode(focused);
            }
            RefreshRows();
        }

        /// <summary>
        /// Builds the nodes from the data source again
        /// </summary>
        public void RefreshDataSource()
        {
            BuildNodes();
        }

        /// <summary>
        /// Kept only: the nodes are built as soon as the data source is set
        /// </summary>
        public void ForceInitialize()
        {
        }

        public void ExpandAll()
        {
            SetExpanded(true);
        }

        public void CollapseAll()
        {
            SetExpanded(false);
        }

        void SetExpanded(bool expanded)
        {
            BeginUpdate();
            foreach (var node in AllNodes(m_nodes).Where(n => n.HasChildren))
            {
                node.Expanded = expanded;
            }
            EndUpdate();
        }

        internal void OnExpandedChanged(TreeListNode node)
        {
            RefreshRows();
            var handler = node.Expanded ? AfterExpand : AfterCollapse;
            if (handler != null)
            {
                handler(this, new NodeEventArgs(node));
            }
        }

        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public event NodeEventHandler AfterFocusNode;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListColumnCollection Columns
        {
            get { return m_columns; }
        }

        public RepositoryItemCollection RepositoryItems
        {
            get { return m_repositoryItems; }
        }

        public TreeListAppearanceCollection Appearance { get; private set; }

        public TreeListOptionsMenu OptionsMenu { get; private set; }

        public TreeListOptionsView OptionsView { get; private set; }

        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        /// <summary>
        /// The root nodes.
        /// </summary>
        public TreeListNodes Nodes
        {
            get { return m_nodes; }
        }

        /// <summary>
        /// The list whose items become the nodes: an item is the child of the item whose key is its parent value.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                BuildNodes();
            }
        }

        public TreeListNode FocusedNode
        {
            get { return m_focusedNode; }
            set
            {
                for (var parent = value == null ? null : value.ParentNode; parent != null; parent = parent.ParentNode)
                {
                    parent.Expanded = true;
                }
                SetFocusedNode(value);
            }
        }

        public object GetDataRecordByNode(TreeListNode node)
        {
            return node == null ? null : node.Record;
        }

        public TreeListNode FindNodeByKeyID(object keyId)
        {
            return AllNodes(m_nodes).FirstOrDefault(n => Equals(GridView.GetValue(n.Record, KeyFieldName), keyId));
        }

        public void ClearNodes()
        {
            m_nodes.Clear();
            SetFocusedNode(null);
            RefreshRows();
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0)
            {
                RefreshRows();
            }
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        static IEnumerable<TreeListNode> AllNodes(TreeListNodes nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        void BuildNodes()
        {
            m_updateCount++;
            m_nodes.Clear();
            var records = (m_dataSource as IEnumerable ?? new object[0]).Cast<object>().ToList();
            if (m_columns.Count == 0)
            {
                PopulateColumns();
            }
            var nodes = new Dictionary<object, TreeListNode>();
            foreach (var record in records)
            {
                var key = GridView.GetValue(record, KeyFieldName);
                if (key != null && !nodes.ContainsKey(key))
                {
                    nodes.Add(key, new TreeListNode(this, record));
                }
            }
            foreach (var record in records)
            {
                TreeListNode node;
                var key = GridView.GetValue(record, KeyFieldName);
                if (key == null || !nodes.TryGetValue(key, out node) || node.Record != record)
                {
                    node = new TreeListNode(this, record);
                }
                TreeListNode parent;
                var parentKey = GridView.GetValue(record, ParentFieldName);
                (parentKey != null && nodes.TryGetValue(parentKey, out parent) && parent != node ? parent.Nodes : m_nodes).Add(node);
            }
            m_updateCount--;
            SetFocusedNode(null);
            RefreshRows();
        }

        /// <summary>
        /// With no columns, the data source's item type gives one for each public property but the key, parent and
        /// image index fields.
        /// </summary>
        void PopulateColumns()
        {
            var list = m_dataSource == null ? null : m_dataSource.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (list == null)
            {
                return;
            }
            var hidden = new[] { KeyFieldName, ParentFieldName, ImageIndexFieldName };
            foreach (var property in list.GetGenericArguments()[0].GetProperties().Where(p => !hidden.Contains(p.Name)))
            {
                m_columns.Add(new TreeListColumn { Caption = property.Name, FieldName = property.Name, Name = "col" + property.Name, Visible = true, VisibleIndex = m_columns.Count });
            }
        }

        /// <summary>
        /// Shows the visible nodes whose parents are all expanded.
        /// </summary>
        internal void RefreshRows()
        {
            if (m_updateCount > 0)
            {
                return;
            }
            m_filling = true;
            CloseComboEditor();
            m_cellEditors.Clear();
            m_rows = new List<TreeListNode>();
            AddRows(m_nodes);
            m_table.Columns.Clear();
            foreach (var column in m_columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                m_table.Columns.Add(new DataGridViewTextBoxColumn
                {
                    HeaderText = column.Caption,
                    Name = column.Name,
                    Width = Math.Max(column.Width, column.MinWidth),
                    MinimumWidth = Math.Max(2, column.MinWidth),
                    FillWeight = Math.Max(1, column.Width),
                    AutoSizeMode = column.OptionsColumn.FixedWidth ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill,
                    Tag = column
                });
            }
            m_table.RowHeadersVisible = OptionsView.ShowIndicator;
            m_table.ColumnHeadersVisible = OptionsView.ShowColumns;
            m_table.CellBorderStyle = OptionsView.ShowHorzLines
                ? (OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal)
                : (OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None);
            if (m_table.ColumnCount > 0)
            {
                m_table.RowCount = m_rows.Count;
                int row = m_rows.IndexOf(m_focusedNode);
                if (row >= 0)
                {
                    m_table.CurrentCell = m_table[0, row];
                }
            }
            m_table.Invalidate();
            m_filling = false;
        }

        void AddRows(TreeListNodes nodes)
        {
            foreach (var node in nodes.Where(n => n.Visible))
            {
                m_rows.Add(node);
                if (node.Expanded)
                {
                    AddRows(node.Nodes);
                }
            }
        }

        void SetFocusedNode(TreeListNode node)
        {
            var old = m_focusedNode;
            m_focusedNode = node;
            RefreshRows();
            if (old != node)
            {
                var changed = FocusedNodeChanged;
                if (changed != null)
                {
                    changed(this, new FocusedNodeChangedEventArgs(old, node));
                }
            }
            var after = AfterFocusNode;
            if (after != null && node != null)
            {
                after(this, new NodeEventArgs(node));
            }
        }

        void table_CurrentCellChanged(object sender, EventArgs e)
        {
            if (!m_filling && m_table.CurrentCell != null && m_table.CurrentCell.RowIndex < m_rows.Count)
            {
                SetFocusedNode(m_rows[m_table.CurrentCell.RowIndex]);
            }
        }

        void table_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < m_rows.Count)
            {
                var column = (TreeListColumn)m_table.Columns[e.ColumnIndex].Tag;
                var value = m_rows[e.RowIndex].GetValue(column);
                var combo = GetCellEditor(m_rows[e.RowIndex], column) as RepositoryItemImageComboBox;
                e.Value = combo == null ? Convert.ToString(value) : combo.GetDisplayText(value);
            }
        }

        /// <summary>
        /// The editor of the cell, asked once for each showing of the rows.
        /// </summary>
        RepositoryItem GetCellEditor(TreeListNode node, TreeListColumn column)
        {
            RepositoryItem editor;
            var key = Tuple.Create(node, column);
            if (!m_cellEditors.TryGetValue(key, out editor))
            {
                var args = new GetCustomNodeCellEditEventArgs(node, column, column.ColumnEdit);
                CustomNodeCellEdit?.Invoke(this, args);
                editor = args.RepositoryItem;
                m_cellEditors.Add(key, editor);
            }
            return editor;
        }

        /// <summary>
        /// The levels the first column indents a node's cell by, one more than its level while roots show their boxes.
        /// </summary>
        int Indent(TreeListNode node)
        {
            return node.Level + (OptionsView.ShowRoot ? 1 : 0);
        }

        /// <summary>
        /// The first column indents its cells by level and draws the expand box of nodes with children.
        /// </summary>
        Rectangle ExpandBox(Rectangle cell, TreeListNode node)
        {
            return new Rectangle(cell.X + (Indent(node) - 1) * LevelIndent + 3, cell.Y + (cell.Height - 9) / 2, 9, 9);
        }

        int DrawImage(Graphics graphics, ImageList images, int index, int x, Rectangle cell)
        {
            if (images == null || index < 0 || index >= images.Images.Count)
            {
                return x;
            }
            graphics.DrawImage(images.Images[index], x, cell.Y + (cell.Height - images.ImageSize.Height) / 2, images.ImageSize.Width, images.ImageSize.Height);
            return x + images.ImageSize.Width + 2;
        }

        /// <summary>
        /// Paints a button editor's cell: each visible button's image and caption, then the editor's text.
        /// </summary>
        static void PaintButtons(DataGridViewCellPaintingEventArgs e, RepositoryItemButtonEdit editor, object value)
        {
            var selected = (e.State & DataGridViewElementStates.Selected) != 0;
            using (var back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
            {
                e.Graphics.FillRectangle(back, e.CellBounds);
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            var fore = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            var x = e.CellBounds.X + 2;
            foreach (var button in editor.Buttons.Where(b => b.Visible))
            {
                if (button.Image != null)
                {
                    e.Graphics.DrawImage(button.Image, x, e.CellBounds.Y + (e.CellBounds.Height - button.Image.Height) / 2, button.Image.Width, button.Image.Height);
                    x += button.Image.Width + 2;
                }
                if (!string.IsNullOrEmpty(button.Caption))
                {
                    var width = TextRenderer.MeasureText(button.Caption, e.CellStyle.Font).Width;
                    TextRenderer.DrawText(e.Graphics, button.Caption, e.CellStyle.Font, new Rectangle(x, e.CellBounds.Y, width, e.CellBounds.Height), fore,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                    x += width + 2;
                }
            }
            TextRenderer.DrawText(e.Graphics, editor.GetDisplayText(value), e.CellStyle.Font,
                new Rectangle(x, e.CellBounds.Y, Math.Max(0, e.CellBounds.Right - x), e.CellBounds.Height), fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        void table_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= m_rows.Count)
            {
                return;
            }
            var node = m_rows[e.RowIndex];
            var column = (TreeListColumn)m_table.Columns[e.ColumnIndex].Tag;
            var editor = GetCellEditor(node, column);
            var combo = editor as RepositoryItemImageComboBox;
            var buttons = editor as RepositoryItemButtonEdit;
            if (combo != null)
            {
                combo.PaintCell(e, node.GetValue(column));
            }
            else if (buttons != null)
            {
                PaintButtons(e, buttons, node.GetValue(column));
            }
            else
            {
                var selected = (e.State & DataGridViewElementStates.Selected) != 0;
                using (var back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
                {
                    e.Graphics.FillRectangle(back, e.CellBounds);
                }
                e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
                var text = e.CellBounds;
                if (e.ColumnIndex == 0)
                {
                    var left = text.X + Indent(node) * LevelIndent + 2;
                    if (OptionsView.ShowCheckBoxes)
                    {
                        var box = CheckBox(e.CellBounds, node);
                        if (node.CheckState == CheckState.Indeterminate)
                        {
                            ControlPaint.DrawMixedCheckBox(e.Graphics, box, ButtonState.Checked);
                        }
                        else
                        {
                            ControlPaint.DrawCheckBox(e.Graphics, box, node.CheckState == CheckState.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                        }
                        left = box.Right + 3;
                    }
                    left = DrawImage(e.Graphics, StateImageList, node.StateImageIndex, left, text);
                    var image = SelectImageList == null ? -1 : node.Values != null ? (node == m_focusedNode ? node.SelectImageIndex : node.ImageIndex)
                        : Convert.ToInt32(GridView.GetValue(node.Record, ImageIndexFieldName) ?? -1);
                    var drawImages = CustomDrawNodeImages;
                    if (SelectImageList != null && drawImages != null)
                    {
                        var args = new CustomDrawNodeImagesEventArgs(node, image);
                        drawImages(this, args);
                        image = args.SelectImageIndex;
                    }
                    left = DrawImage(e.Graphics, SelectImageList, image, left, text);
                    text = new Rectangle(left, text.Y, Math.Max(0, text.Right - left), text.Height);
                }
                TextRenderer.DrawText(e.Graphics, Convert.ToString(e.Value), e.CellStyle.Font, text,
                    selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            if (e.ColumnIndex == 0 && node.HasChildren && Indent(node) > 0)
            {
                var box = ExpandBox(e.CellBounds, node);
                e.Graphics.FillRectangle(Brushes.White, box);
                e.Graphics.DrawRectangle(Pens.Gray, box);
                e.Graphics.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                if (!node.Expanded)
                {
                    e.Graphics.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                }
            }
            // Raised only after the cell has been fully painted, so a handler can only draw over
            // it; DevExpress raises it before its own painting and lets the handler replace that
            // painting by setting Handled, which these event args lack.
            var handler = CustomDrawNodeCell;
            if (handler != null)
            {
                handler(this, new CustomDrawNodeCellEventArgs(node, column, e.Graphics, e.CellBounds));
            }
            e.Handled = true;
        }

        /// <summary>
        /// The check box of a node, after its expand box
        /// </summary>
        Rectangle CheckBox(Rectangle cell, TreeListNode node)
        {
            return new Rectangle(cell.X + Indent(node) * LevelIndent + 2, cell.Y + (cell.Height - 13) / 2, 13, 13);
        }

        /// <summary>
        /// A click on a check box goes checked, unchecked, then indeterminate when allowed, and raises AfterCheckNode
        /// </summary>
        void ClickCheckBox(TreeListNode node)
        {
            node.CheckState = node.CheckState == CheckState.Checked ? CheckState.Unchecked
                : node.CheckState == CheckState.Unchecked && OptionsBehavior.AllowIndeterminateCheckState ? CheckState.Indeterminate : CheckState.Checked;
            var handler = AfterCheckNode;
            if (handler != null)
            {
                handler(this, new NodeEventArgs(node));
            }
        }

        void table_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0 && e.RowIndex < m_rows.Count && OptionsView.ShowCheckBoxes)
            {
                if (CheckBox(new Rectangle(0, 0, m_table.Columns[0].Width, m_table.Rows[e.RowIndex].Height), m_rows[e.RowIndex]).Contains(e.Location))
                {
                    ClickCheckBox(m_rows[e.RowIndex]);
                    return;
                }
            }
            if (e.RowIndex < 0 || e.RowIndex >= m_rows.Count || e.ColumnIndex < 0)
            {
                return;
            }
            var node = m_rows[e.RowIndex];
            var cell = m_table.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            if (e.ColumnIndex == 0 && node.HasChildren && Indent(node) > 0 && ExpandBox(new Rectangle(0, 0, cell.Width, cell.Height), node).Contains(e.Location))
            {
                node.Expanded = !node.Expanded;
                return;
            }
            var column = (TreeListColumn)m_table.Columns[e.ColumnIndex].Tag;
            var combo = GetCellEditor(node, column) as RepositoryItemImageComboBox;
            if (e.Button == MouseButtons.Left && combo != null && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly)
            {
                CloseComboEditor();
                m_comboEditor = combo.ShowList(m_table, cell, node.GetValue(column), value =>
                {
                    CloseComboEditor();
                    SetCellValue(node, column, value);
                });
            }
        }

        /// <summary>
        /// Raises CellValueChanging, sets the value, then raises CellValueChanged.
        /// </summary>
        void SetCellValue(TreeListNode node, TreeListColumn column, object value)
        {
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
            node[column] = value;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
        }

        void CloseComboEditor()
        {
            if (m_comboEditor != null)
            {
                var box = m_comboEditor;
                m_comboEditor = null;
                m_table.Controls.Remove(box);
                m_table.BeginInvoke((MethodInvoker)box.Dispose);
            }
        }

        /// <summary>
        /// Shows a changed cell value anew, with the editors asked again.
        /// </summary>
        internal void CellChanged()
        {
            m_cellEditors.Clear();
            m_table.Invalidate();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        bool m_expanded;
        bool m_visible = true;
        CheckState m_checkState;

        internal TreeListNode(TreeList treeList, object record)
        {
            TreeList = treeList;
            Record = record;
            Nodes = new TreeListNodes(treeList, this);
            ImageIndex = SelectImageIndex = StateImageIndex = -1;
        }

        public TreeList TreeList { get; private set; }

        public object Tag { get; set; }

        public int ImageIndex { get; set; }

        public int SelectImageIndex { get; set; }

        public int StateImageIndex { get; set; }

        /// <summary>
        /// The value of the column: of the appended node's values, or of the bound record's field.
        /// </summary>
        public object GetValue(TreeListColumn column)
        {
            if (Values == null)
            {
                return GridView.GetValue(Record, column.FieldName);
            }
            int index = TreeList.Columns.IndexOf(column);
            return index < Values.Length ? Values[index] : null;
        }

        public object this[TreeListColumn column]
        {
            get { return GetValue(column); }
            set
            {
                if (Values == null)
                {
                    TypeDescriptor.GetProperties(Record)[column.FieldName].SetValue(Record, value);
                }
                else
                {
                    Values[TreeList.Columns.IndexOf(column)] = value;
                }
                TreeList.CellChanged();
            }
        }

        /// <summary>
        /// The cell values of an appended node; null for a node of a bound record.
        /// </summary>
        internal object[] Values { get; set; }

        public TreeListNode ParentNode { get; internal set; }

        public TreeListNodes Nodes { get; private set; }

        public TreeListNode FirstNode
        {
            get { return Nodes.FirstNode; }
        }

        public bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }

        public int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }

        /// <summary>
        /// The node before this one among its parent's nodes; null for the first.
        /// </summary>
        public TreeListNode PrevNode
        {
            get
            {
                var siblings = ParentNode == null ? TreeList.Nodes : ParentNode.Nodes;
                int index = siblings.IndexOf(this);
                return index > 0 ? siblings[index - 1] : null;
            }
        }

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded != value && (value ? TreeList.RaiseBeforeExpand(this) : TreeList.RaiseBeforeCollapse(this)))
                {
                    m_expanded = value;
                    TreeList.OnExpandedChanged(this);
                }
            }
        }

        /// <summary>
        /// A hidden node is not shown, nor are its children
        /// </summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible != value)
                {
                    m_visible = value;
                    TreeList.RefreshRows();
                }
            }
        }

        public CheckState CheckState
        {
            get { return m_checkState; }
            set
            {
                m_checkState = value;
                TreeList.Invalidate(true);
            }
        }

        /// <summary>
        /// Whether the check state is Checked; setting it checks or unchecks the node
        /// </summary>
        public bool Checked
        {
            get { return m_checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        internal object Record { get; private set; }
    }

    public class TreeListNodes : System.Collections.ObjectModel.Collection<TreeListNode>
    {
        readonly TreeList m_treeList;
        readonly TreeListNode m_owner;

        internal TreeListNodes(TreeList treeList, TreeListNode owner)
        {
            m_treeList = treeList;
            m_owner = owner;
        }

        public TreeListNode FirstNode
        {
            get { return Count == 0 ? null : this[0]; }
        }

        protected override void InsertItem(int index, TreeListNode item)
        {
            item.ParentNode = m_owner;
            base.InsertItem(index, item);
            m_treeList.RefreshRows();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_treeList.NodesRemoved(m_owner);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_treeList.NodesRemoved(m_owner);
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowEdit = AllowFocus = AllowMove = AllowMoveToCustomizationForm = true;
        }

        public bool AllowEdit { get; set; }

        public bool AllowFocus { get; set; }

        public bool AllowMove { get; set; }

        public bool AllowMoveToCustomizationForm { get; set; }

        public bool FixedWidth { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// ShowInCustomizationForm starts false in this stub; DevExpress defaults it to true.
        /// </summary>
        public bool ShowInCustomizationForm { get; set; }
    }

    public class TreeListColumn
    {
        public TreeListColumn()
        {
            OptionsColumn = new TreeListOptionsColumn();
            Width = 75;
        }

        public string Caption { get; set; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }

        public int Width { get; set; }

        public int MinWidth { get; set; }

        public RepositoryItem ColumnEdit { get; set; }

        /// <summary>
        /// The type of the values of a column with no field in the bound records.
        /// </summary>
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }
    }

    public class TreeListColumnCollection : ItemCollection<TreeListColumn>
    {
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>
    /// Runs an operation on every node, parents before their children.
    /// </summary>
    public class TreeListNodesIterator
    {
        readonly TreeListNodes m_nodes;

        public TreeListNodesIterator(TreeListNodes nodes)
        {
            m_nodes = nodes;
        }

        public void DoOperation(Action<TreeListNode> operation)
        {
            DoOperation(m_nodes, operation);
        }

        static void DoOperation(TreeListNodes nodes, Action<TreeListNode> operation)
        {
            foreach (var node in nodes.ToList())
            {
                operation(node);
                DoOperation(node.Nodes, operation);
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public enum ScrollVisibility
    {
        Never,
        Always,
        Auto
    }

    public enum ShowButtonModeEnum
    {
        Default,
        ShowAlways,
        ShowForFocusedRow,
        ShowOnlyInEditor
    }
}
