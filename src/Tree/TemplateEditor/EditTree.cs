/*
 * A user control that shows a tree of TemplateEditNode objects in a TreeView and lets the user
 * add, remove and rename folder nodes. It reports edits through Changed and selection moves
 * through SelectionChanged. InitializeView must run first: it clones the type localizer and
 * rebuilds the image list with the folder icon followed by the localizer's icons. Initialize then
 * rebuilds the visible tree recursively, optionally ordering the top level by localized name. Each
 * TreeNode's Tag holds its TemplateEditNode, and only the selected node's Changed event is
 * forwarded as this control's Changed.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.UI.Properties;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
	public class EditTree : XtraUserControl
	{
		private IContainer components;
		private System.Windows.Forms.TreeView treeView;
		private ImageList imageList;

		/// <summary>
		/// Always 0 after InitializeView, because the image list is cleared just before the folder
		/// icon is added.
		/// </summary>
		private int m_folderIconIndex;
		/// <summary>
		/// Mirrors the Tag of the TreeView's selected node; treeView_AfterSelect keeps the two in
		/// step.
		/// </summary>
		private TemplateEditNode m_selectedNode;
		/// <summary>
		/// Null until InitializeView runs; IsViewInitialized tests exactly this.
		/// </summary>
		private ILocalizerWithNameAndIcon<int> m_cachedLocalizer;

		//Events
		public event EventHandler Changed;
		public event EventHandler SelectionChanged;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.ImageIndex = 0;
			this.treeView.ImageList = this.imageList;
			this.treeView.LabelEdit = true;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(226, 258);
			this.treeView.StateImageList = this.imageList;
			this.treeView.TabIndex = 0;
			this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
			this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.treeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_BeforeLabelEdit);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// EditTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.treeView);
			this.Name = "EditTree";
			this.Size = new System.Drawing.Size(226, 258);
			this.ResumeLayout(false);
		}

		//Default constructor//////////////////////////////////////////////
		public EditTree()
		{
			InitializeComponent();
		}
		////////////////////////////////////////////////////////////////////

		//Events handlers///////////////////////////////////////////////
		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		private void OnSelectionChanged()
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}
		////////////////////////////////////////////////////////////////

		//Selected node////////////////////////////////////////////
		public TemplateEditNode SelectedNode
		{
			[DebuggerStepThrough]
			get { return m_selectedNode; }
		}
		////////////////////////////////////////////////////////////

		//Cached localizer description///////////////////////////////////////////////
		public ILocalizerWithNameAndIcon<int> CachedLocalizer
		{
			[DebuggerStepThrough]
			get { return m_cachedLocalizer; }
		}
		///////////////////////////////////////////////////////////////////////////////

		public bool IsViewInitialized
		{
			[DebuggerStepThrough]
			get { return !ReferenceEquals(m_cachedLocalizer, null); }
		}

		public void InitializeView(ILocalizerWithNameAndIcon<int> typeLocalizer)
		{
			if (ReferenceEquals(typeLocalizer, null))
				throw new ArgumentNullException("typeLocalizer");

			// Clearing first puts the folder icon at index 0 and stops repeated calls from
			// stacking duplicate icons.
			imageList.Images.Clear();

			m_cachedLocalizer = typeLocalizer.Clone();

			//Folder icon
			m_folderIconIndex = imageList.Images.Count;
			imageList.Images.Add(Resources.Folder);

			m_cachedLocalizer.FillAppend(imageList);
		}

		public void Initialize(IList<TemplateEditNode> nodes)
		{
			Initialize(nodes, null);
		}

		/// <summary>
		/// Requires InitializeView whenever a comparer is passed, because the sort reads names
		/// through m_cachedLocalizer; a null node list just leaves the tree empty.
		/// </summary>
		public void Initialize(IList<TemplateEditNode> nodes, StringComparer comparer)
		{
			treeView.Nodes.Clear();

			if (ReferenceEquals(nodes, null))
				return;

			if (!ReferenceEquals(comparer, null))
			{
				// Sorting a copy leaves the caller's list untouched, and only the top level is
				// reordered, because FillNodes walks each node's own child collection.
				List<TemplateEditNode> list = new List<TemplateEditNode>(nodes);
				// For example, with StringComparer.OrdinalIgnoreCase, nodes localized as "Tables"
				// and "indexes" come out as "indexes", then "Tables".
				list.Sort((node, editNode) => comparer.Compare(m_cachedLocalizer.Localize(node.Index).Name,
															  m_cachedLocalizer.Localize(editNode.Index).Name));
				nodes = list;
			}

			FillNodes(treeView.Nodes, nodes);
		}

		/// <summary>
		/// Adds a folder under the selected node in both the model and the view, selects it and
		/// opens its label for editing; does nothing when no node is selected.
		/// </summary>
		public void AddFolder()
		{
			if (!ReferenceEquals(SelectedNode, null))
			{
				TreeNode treeNode = treeView.SelectedNode;

				TemplateEditNode node = SelectedNode.AddFolder("<New Folder>");
				TreeNode newNode = AddNode(treeNode.Nodes, node);

				// Changing the selection fires treeView_AfterSelect, so SelectedNode already
				// points at the new folder when editing starts.
				treeView.SelectedNode = newNode;
				treeView.SelectedNode.BeginEdit();

				OnChanged();
			}
		}

		/// <summary>
		/// Expects a selected node with a parent TreeNode whose Tag holds the parent
		/// TemplateEditNode. Removes the node from the model first and then from the view;
		/// non-folder nodes are left alone.
		/// </summary>
		public void RemoveFolder()
		{
			if (SelectedNode.IsFolder)
			{
				TreeNode nodeToRemove = treeView.SelectedNode;
				TreeNode parentNode = treeView.SelectedNode.Parent;
				TemplateEditNode parent = (TemplateEditNode)parentNode.Tag;

				parent.Nodes.Remove(SelectedNode);
				parentNode.Nodes.Remove(nodeToRemove);

				OnChanged();
			}
		}

		/// <summary>
		/// Folders show their FolderName with the folder icon, while other nodes take their name
		/// and icon from the cached localizer by Index. Tag links the TreeNode back to its model
		/// node.
		/// </summary>
		private TreeNode AddNode(TreeNodeCollection nodes, TemplateEditNode viewNode)
		{
			NameAndIconPair pair;
			if (viewNode.IsFolder)
				pair = new NameAndIconPair(viewNode.FolderName, m_folderIconIndex);
			else
				pair = m_cachedLocalizer.Localize(viewNode.Index);
			
			TreeNode node = new TreeNode(pair.Name, pair.IcoIndex, pair.IcoIndex);
			node.Tag = viewNode;

			nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Depth-first: each node is added, then its children are added beneath it, so the view
		/// mirrors the model's nesting.
		/// </summary>
		private void FillNodes(TreeNodeCollection nodes, ICollection<TemplateEditNode> viewNodes)
		{
			foreach (TemplateEditNode node in viewNodes)
			{
				TreeNode treeNode = AddNode(nodes, node);
				FillNodes(treeNode.Nodes, node.Nodes);
			}
		}

		/// <summary>
		/// Unsubscribing from the old node first ensures only the currently selected node's Changed
		/// is forwarded.
		/// </summary>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			//Detach from previous node
			if (!ReferenceEquals(m_selectedNode, null))
				m_selectedNode.Changed -= Node_Changed;

			if (ReferenceEquals(treeView.SelectedNode, null))
				m_selectedNode = null;
			else
				m_selectedNode = (TemplateEditNode)treeView.SelectedNode.Tag;

			//Attach to new node
			if (!ReferenceEquals(m_selectedNode, null))
				m_selectedNode.Changed += Node_Changed;

			OnSelectionChanged();
		}
		/// <summary>
		/// Only folders can be renamed; label editing is cancelled on every other node.
		/// </summary>
		private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (!((TemplateEditNode)e.Node.Tag).IsFolder)
				e.CancelEdit = true;
		}
		/// <summary>
		/// A double-click starts editing on any node, and treeView_BeforeLabelEdit then cancels it
		/// for non-folders.
		/// </summary>
		private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			e.Node.BeginEdit();
		}

		private void Node_Changed(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			TemplateEditNode curNode = (TemplateEditNode)e.Node.Tag;
			// WinForms passes a null Label when the edit is cancelled or unchanged, and this check
			// also skips empty labels, so the model keeps its old name in those cases.
			if (curNode.IsFolder && !string.IsNullOrEmpty(e.Label))
				curNode.FolderName = e.Label;
			else if (e.Label != null)
				e.CancelEdit = true;
		}
	}
}
