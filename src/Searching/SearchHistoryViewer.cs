/*
 * A user control that keeps saved searches as a tree of folders and search instances, persists
 * that tree as XML in a history file, and raises events to restore one search or to run all
 * checked ones. A node whose Tag is null is a folder, and a node whose Tag holds a
 * HistorySearchInstance is a search. A top-level untagged node named with the recent-searches
 * resource string serves as the recent folder, which SaveRecent keeps newest first.
 * InitializeHistoryPath binds the file and loads it, and InitializeInstanceHolder supplies the
 * current search needed for adding. Edits write to the file only when SaveMode is None, and check
 * boxes propagate up to parents and down to children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraEditors;
using System.Drawing;
using System.IO;
using Quest.Schema.Common.Interfaces.Searching.History;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Common.Forms.Layouts;
using Quest.Shared.Serialization;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Schema.Common.UI.Properties;

namespace Quest.Schema.Common.UI.Searching
{
  public partial class SearchHistoryViewer : XtraUserControl, ISearchInstanceControl, ISearchHistory
  {
    /// <summary>
    /// This static default is copied into RecentInstancesCount by each constructor, so changing it
    /// affects only controls created afterwards.
    /// </summary>
    private static int ms_defaultRecentInstancesCount = 8;
    public static int DefaultRecentInstancesCount 
    { 
      get 
      { 
        return ms_defaultRecentInstancesCount; 
      } 
      set 
      { 
        ms_defaultRecentInstancesCount = value; 
      } 
    }
    #region private class IcoIndexes
    /// <summary>
    /// These are indexes into the designer's imageCollection and match the SearchInstance, Folder
    /// and FolderExpanded key names set there.
    /// </summary>
    private static class IcoIndexes
    {
      public const int SearchInstance = 1;
      public const int Folder = 2;
      public const int FolderExpanded = 3;
    }
    #endregion

    #region public interface ISearchInstanceHolder
    /// <summary>
    /// It supplies the search that "Add Search" stores, and the base instance passed to
    /// GetRealInstance when checked searches are collected.
    /// </summary>
    public interface ISearchInstanceHolder
    {
      SearchInstance Instance { get; }
    }
    #endregion

    #region public events
    public event EventHandler<SearchClickedEventArgs> SearchClicked;
    public event EventHandler<HistorySearchInstanceEventArgs> RestoreInstanceClicked;
    #endregion

    #region private events
    /// <summary>
    /// Instances are gathered when the event is raised, so they reflect the check boxes at click
    /// time; append is true only from the "Append search by checked" menu item.
    /// </summary>
    private void OnSearchClicked(bool append)
    {
      if (!ReferenceEquals(SearchClicked, null)) SearchClicked(this, new SearchClickedEventArgs(GetInstances(), append));
    }

    private void OnRestoreInstanceClicked(HistorySearchInstance instance)
    {
      if (!ReferenceEquals(RestoreInstanceClicked, null)) RestoreInstanceClicked(this, new HistorySearchInstanceEventArgs(instance));
    }
    #endregion

    #region ctor
    /// <summary>
    /// refreshButtons must follow InitializeComponent because it reads the bar items and the tree;
    /// no holder is set yet, so Add Search starts disabled.
    /// </summary>
    public SearchHistoryViewer()
    {
      InitializeComponent();
      this.RecentInstancesCount = DefaultRecentInstancesCount;
      refreshButtons();
    }
    #endregion

    #region private GetInstance
    /// <summary>
    /// Returns null both for a missing node and for folder nodes, whose Tag is null.
    /// </summary>
    private static HistorySearchInstance getInstance(TreeListNode node)
    {
      if (ReferenceEquals(node, null)) return null;
      return node.Tag as HistorySearchInstance;
    }
    #endregion

    #region public properties
    public SaveModes SaveMode { get; set; }

    /// <summary>
    /// Folder nodes have a null Tag, so this yields null for a focused folder as well as when
    /// nothing is focused.
    /// </summary>
    public HistorySearchItem SelectedItem
    {
      get { return ReferenceEquals(treeList.FocusedNode, null) ? null : (HistorySearchItem)treeList.FocusedNode.Tag; }
    }

    public HistorySearchInstance CurrentInstance
    {
      get { return getInstance(treeList.FocusedNode); }
    }

    private ISearchInstanceHolder m_instanceHolder;
    public int RecentInstancesCount { get; set; }

    /// <summary>
    /// ButtonsEnabled always reports true and ignores writes, and the visibility controller passed
    /// below is not kept.
    /// </summary>
    bool ISearchInstanceControl.ButtonsEnabled
    {
      get
      {
        return true;
      }
      set
      {
      }
    }
    void ISearchInstanceControl.InitializeObjTypeVisibilityController(IObjTypeVisibilityController controller)
    {
    }
    #endregion

    #region public interface
    private FileInfo m_historyFile;

    /// <summary>
    /// A null or empty path only detaches the file and leaves the tree as it is; otherwise the tree
    /// is replaced by the file's contents (emptied if the file is missing), and restoreLast then
    /// raises RestoreInstanceClicked for the newest recent entry.
    /// </summary>
    public void InitializeHistoryPath(string value, bool restoreLast)
    {
      if (string.IsNullOrEmpty(value))
      {
        m_historyFile = null;
        return;
      }
      m_historyFile = new FileInfo(value);
      LoadFromFile();
      if (restoreLast) RestoreLastRecent();
    }

    /// <summary>
    /// The first child of the recent folder is the newest, because SaveRecent inserts the new
    /// search before the older ones. Returns false if there is no recent folder, it is empty, or
    /// its first child is not a search.
    /// </summary>
    public bool RestoreLastRecent()
    {
      TreeListNode folder = findRecentForder();
      if (ReferenceEquals(folder, null) || folder.Nodes.Count == 0) return false;
      HistorySearchInstance instance = getInstance(folder.FirstNode);
      if (ReferenceEquals(instance, null)) return false;
      OnRestoreInstanceClicked(instance);
      return true;
    }

    /// <summary>
    /// The Add Search button stays disabled until a holder is set here, and its click handler reads
    /// the holder's Instance.
    /// </summary>
    public void InitializeInstanceHolder(ISearchInstanceHolder holder)
    {
      m_instanceHolder = holder;

      refreshButtons();
    }

    /// <summary>
    /// Refresh updates the cached file state so Exists is current; a missing file leaves history
    /// null, and fillTree then just clears the tree.
    /// </summary>
    public void LoadFromFile()
    {
      SearchHistory history = null;
      if (!ReferenceEquals(m_historyFile, null))
      {
        m_historyFile.Refresh();
        if (m_historyFile.Exists) history = new SearchHistory { SerializationItems = m_historyFile.FromXml<List<SerializationHistoryItem>>() };
      }
      fillTree(history);
    }

    /// <summary>
    /// The hierarchy is rebuilt from the current nodes, so the names and descriptions shown in the
    /// tree overwrite those held in the items.
    /// </summary>
    public void SaveToFile()
    {
      if (!ReferenceEquals(m_historyFile, null))
      {
        SearchHistory history = new SearchHistory { Roots = getItems(treeList.Nodes) };
        history.SerializationItems.ToXml(m_historyFile);
      }
    }

    /// <summary>
    /// Every node at any depth is visited; only checked nodes that carry a search contribute, and
    /// the base instance is null when no holder is set.
    /// </summary>
    public List<SearchInstance> GetInstances()
    {
      return fillCheckedInstances(ReferenceEquals(m_instanceHolder, null) ? null : m_instanceHolder.Instance, treeList.NodesIterator);
    }
    #endregion

    #region treeList saving-loading
    /// <summary>
    /// This works recursively: an untagged node becomes a new folder built from its child nodes,
    /// while a tagged node reuses its stored instance object, whose Name and Description are
    /// overwritten from the cells.
    /// </summary>
    private List<HistorySearchItem> getItems(TreeListNodes nodes)
    {
      List<HistorySearchItem> items = new List<HistorySearchItem>(nodes.Count);
      foreach (TreeListNode node in nodes)
      {
        HistorySearchItem item;
        if (ReferenceEquals(node.Tag, null))
        {
          item = new HistorySearchFolder { Children = getItems(node.Nodes), };
        }
        else
        {
          item = (HistorySearchInstance)node.Tag;
        }

        item.Name = (string)node.GetValue(clmnName);
        item.Description = (string)node.GetValue(clmnDesc);
        items.Add(item);
      }
      return items;
    }

    private void fillTree(SearchHistory history)
    {
      treeList.ClearNodes();
      if (ReferenceEquals(history, null)) return;
      foreach (HistorySearchItem root in history.Roots)
      {
        addNode(null, root);
      }
    }

    /// <summary>
    /// Folders are given no Tag, which is how the rest of the control tells them apart from
    /// searches; children are appended recursively in their stored order.
    /// </summary>
    private void addNode(TreeListNode parent, HistorySearchItem item)
    {
      TreeListNode node = treeList.AppendNode(new[] { item.Name, item.Description }, parent);
      if (item.IsFolder)
      {
        node.ImageIndex = IcoIndexes.Folder;
        node.SelectImageIndex = IcoIndexes.Folder;
        foreach (HistorySearchItem child in ((HistorySearchFolder)item).Children) addNode(node, child);
      }
      else
      {
        node.Tag = item;
        node.ImageIndex = IcoIndexes.SearchInstance;
        node.SelectImageIndex = IcoIndexes.SearchInstance;
      }
    }

    /// <summary>
    /// Closing the dialog with anything but OK returns before a node is added or the history is
    /// written.
    /// </summary>
    private void addFolder(TreeListNode parent)
    {
      HistorySearchFolder folder = new HistorySearchFolder();

      using (XtraForm frm = new XtraForm())
      {
        HistorySearchFolderControl folderCtrl = new HistorySearchFolderControl();
        folderCtrl.Dock = DockStyle.Fill;
        frm.Icon = Properties.Resources.Folder;
        frm.Text = Properties.Resources.Search_HistoryFolderCreateForm_Caption;
        frm.Controls.Add(folderCtrl);
        frm.ClientSize = folderCtrl.Size;

        if (frm.ShowDialog() != DialogResult.OK) return;

        folder.Name = folderCtrl.ItemName;
        folder.Description = folderCtrl.ItemDescription;
      }

      addNode(parent, folder);
      saveHistory();
    }

    /// <summary>
    /// force skips the naming dialog and adds the instance as it is, as SaveRecent does; otherwise
    /// a cancelled dialog adds nothing. Callers save afterwards.
    /// </summary>
    private void addInstance(TreeListNode parent, HistorySearchInstance instance, bool force)
    {
      if (!force)
      {
        using (XtraForm frm = new XtraForm())
        {
          HistorySearchInstanceControl instanceCtrl = new HistorySearchInstanceControl();
          instanceCtrl.Dock = DockStyle.Fill;
          frm.Icon = Properties.Resources.SearchInstance;
          frm.Text = Properties.Resources.Search_HistoryInstanceCreateForm_Caption;
          frm.Controls.Add(instanceCtrl);
          frm.ClientSize = instanceCtrl.Size;

          if (frm.ShowDialog() != DialogResult.OK) return;

          instance.Name = instanceCtrl.ItemName;
          instance.Description = instanceCtrl.ItemDescription;
          instance.UseOptions = instanceCtrl.UseOptions;
        }
      }

      addNode(parent, instance);
    }
    #endregion

    #region private
    /// <summary>
    /// A focused folder other than the recent folder receives the new item itself; a focused search
    /// or the recent folder sends it to that node's parent, which is null at top level, so the item
    /// becomes a root. Example: with a search inside folder A focused, the new item goes into A
    /// beside it.
    /// </summary>
    private TreeListNode getAddParent()
    {
      if (ReferenceEquals(treeList.FocusedNode, null)) return null;
      if (ReferenceEquals(treeList.FocusedNode.Tag, null) && !isRecentFolder(treeList.FocusedNode)) return treeList.FocusedNode;
      return treeList.FocusedNode.ParentNode;
    }

    /// <summary>
    /// Restore and Remove Search need a focused search, while Remove Folder needs a focused folder,
    /// the recent folder included. Both run buttons are enabled when any checked search exists
    /// anywhere in the tree.
    /// </summary>
    private void refreshButtons()
    {
      barButtonAddSearchInstance.Enabled = !ReferenceEquals(m_instanceHolder, null);
      if (ReferenceEquals(treeList.FocusedNode, null))
      {
        barButtonRestore.Enabled = false;
        barButtonRemoveSearchInstance.Enabled = false;
        barButtonRemoveFolder.Enabled = false;
      }
      else
      {
        barButtonRestore.Enabled = !ReferenceEquals(treeList.FocusedNode.Tag, null);
        barButtonRemoveSearchInstance.Enabled = !ReferenceEquals(treeList.FocusedNode.Tag, null);
        barButtonRemoveFolder.Enabled = ReferenceEquals(treeList.FocusedNode.Tag, null);
      }
      bool anyChecked = false;
      treeList.NodesIterator.DoOperation(delegate(TreeListNode node) { anyChecked |= node.Checked && !ReferenceEquals(node.Tag, null); });
      barButtonSearchByChecked.Enabled = anyChecked;
      barButtonAppendSearchByChecked.Enabled = anyChecked;
    }

    /// <summary>
    /// Saving happens only with SaveMode None and a bound file; in other modes the file changes
    /// only through an explicit SaveToFile call.
    /// </summary>
    private void saveHistory()
    {
      if (SaveMode == SaveModes.None && !ReferenceEquals(m_historyFile, null)) SaveToFile();
    }

    /// <summary>
    /// The parent takes the state its children share if they all agree, and Indeterminate
    /// otherwise; an Indeterminate node makes its parent Indeterminate without scanning. The walk
    /// then repeats upward to the root. Example: siblings Checked, Checked, Unchecked give
    /// Indeterminate, while three Checked give Checked.
    /// </summary>
    private static void changeParentNodeState(TreeListNode node)
    {
      if (ReferenceEquals(node.ParentNode, null)) return;
      CheckState prevState = node.CheckState;
      if (prevState != CheckState.Indeterminate)
      {
        foreach (TreeListNode item in node.ParentNode.Nodes)
        {
          bool differs;
          switch (item.CheckState)
          {
            case CheckState.Unchecked:
            case CheckState.Checked:
              differs = prevState != item.CheckState;
              break;
            case CheckState.Indeterminate:
              differs = true;
              break;
            default:
              throw new ApplicationException("Wrong logical branch.");
          }
          if (differs)
          {
            prevState = CheckState.Indeterminate;
            break;
          }
        }
      }
      node.ParentNode.CheckState = prevState;
      changeParentNodeState(node.ParentNode);
    }

    /// <summary>
    /// Copies the node's state to all its descendants, so checking a folder checks every search
    /// beneath it.
    /// </summary>
    private static void changeChildrenNodeState(TreeListNode node)
    {
      foreach (TreeListNode item in node.Nodes)
      {
        item.CheckState = node.CheckState;
        changeChildrenNodeState(item);
      }
    }

    /// <summary>
    /// The recent folder is recognised only by being an untagged top-level node whose name equals
    /// the resource string, so a user root folder with that name is treated the same way.
    /// </summary>
    private bool isRecentFolder(TreeListNode node)
    {
      return ReferenceEquals(node.ParentNode, null) && ReferenceEquals(node.Tag, null) && (string)node.GetValue(clmnName) == Resources.RecentSearchInstancesFolder;
    }

    /// <summary>
    /// A parent index of -1 appends the folder at the root, untagged, with its name and description
    /// taken from resources.
    /// </summary>
    private TreeListNode getOrCreateRecentFolder()
    {
      TreeListNode folder = findRecentForder();
      if (!ReferenceEquals(folder, null)) return folder;
      return treeList.AppendNode(new[] { Resources.RecentSearchInstancesFolder, Resources.RecentSearchInstancesFolderDesc, }, -1);
    }

    private TreeListNode findRecentForder()
    {
      foreach (TreeListNode node in treeList.Nodes)
      {
        if (isRecentFolder(node)) return node;
      }
      return null;
    }

    private static List<SearchInstance> fillCheckedInstances(SearchInstance baseInstance, TreeListNodesIterator nodesIterator)
    {
      List<SearchInstance> _instances = new List<SearchInstance>();
      nodesIterator.DoOperation(delegate(TreeListNode node)
      {
        if (node.Checked && !ReferenceEquals(node.Tag, null)) _instances.Add(((HistorySearchInstance)node.Tag).GetRealInstance(baseInstance));
      });
      return _instances;
    }
    #endregion

    #region event handlers
    /// <summary>
    /// Only left double-clicks on search nodes restore; double-clicks on folders or on empty space
    /// do nothing.
    /// </summary>
    private void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        TreeListHitInfo info = treeList.CalcHitInfo(e.Location);
        if (!ReferenceEquals(getInstance(info.Node), null))
        {
          OnRestoreInstanceClicked(getInstance(info.Node));
        }
      }
    }

    private void treeList_AfterFocusNode(object sender, NodeEventArgs e)
    {
      refreshButtons();
    }

    /// <summary>
    /// Buttons are refreshed first; then states are adjusted upward through the ancestors and
    /// downward through the children of the checked node.
    /// </summary>
    private void treeList_AfterCheckNode(object sender, NodeEventArgs e)
    {
      refreshButtons();
      changeParentNodeState(e.Node);
      changeChildrenNodeState(e.Node);
    }

    /// <summary>
    /// After a move, the node's new parent may need its check state recomputed from its new set of
    /// children.
    /// </summary>
    private void treeList_AfterDragNode(object sender, NodeEventArgs e)
    {
      changeParentNodeState(e.Node);
    }

    /// <summary>
    /// A drop is refused over empty space, over a search, or over the recent folder; only other
    /// folders can receive dragged nodes.
    /// </summary>
    private void treeList_DragOver(object sender, DragEventArgs e)
    {
      TreeListHitInfo info = treeList.CalcHitInfo(treeList.PointToClient(new Point(e.X, e.Y)));
      TreeListNode node = info.Node;
      if (ReferenceEquals(node, null) || !ReferenceEquals(node.Tag, null) || isRecentFolder(node)) e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// The recent folder itself cannot be dragged, though the nodes inside it can.
    /// </summary>
    private void treeList_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
    {
      e.CanDrag = !isRecentFolder(e.Node);
    }

    /// <summary>
    /// Folders switch between the open and closed icon with their expanded state, and searches
    /// always use the search icon.
    /// </summary>
    private void treeList_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
    {
      if (ReferenceEquals(e.Node.Tag, null)) 
      {
        if(e.Node.Expanded)
        {
          e.SelectImageIndex = IcoIndexes.FolderExpanded;
        }
        else
        {
          e.SelectImageIndex = IcoIndexes.Folder;
        }
      }
      else
      {
        e.SelectImageIndex = IcoIndexes.SearchInstance;
      }
    }

    /// <summary>
    /// The new entry takes the holder's current search and its search text as the default name,
    /// which the dialog in addInstance lets the user change.
    /// </summary>
    private void barButtonAddSearchInstance_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      HistorySearchInstance instance = new HistorySearchInstance();
      instance.Instance = m_instanceHolder.Instance;
      instance.Name = instance.Instance.SearchText;
      addInstance(getAddParent(), instance, false);
      saveHistory();
    }

    private void barButtonRestore_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      OnRestoreInstanceClicked(CurrentInstance);
    }

    private void barButtonSearchByChecked_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      OnSearchClicked(false);
    }

    private void barButtonAppendSearchByCheck_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      OnSearchClicked(true);
    }

    private void barButtonAddFolder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      addFolder(getAddParent());
    }

    private void barButtonAddRootFolder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      addFolder(null);
      saveHistory();
    }

    /// <summary>
    /// Both remove buttons share this handler; it deletes the selected nodes, so removing a folder
    /// also removes its contents.
    /// </summary>
    private void barButtonRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      treeList.DeleteSelectedNodes();
      saveHistory();
    }
    #endregion

    #region public interfaces implementation
    /// <summary>
    /// Existing searches are snapshotted, the folder is cleared, and the new search is inserted
    /// first; older ones are then appended after it. Any exception from clearing is swallowed.
    /// </summary>
    public void SaveRecent(HistorySearchInstance instance)
    {
      TreeListNode recentFolder = getOrCreateRecentFolder();
      List<HistorySearchInstance> prevInstances = new List<HistorySearchInstance>(recentFolder.Nodes.Count);
      foreach (TreeListNode node in recentFolder.Nodes)
        if (!ReferenceEquals(node.Tag, null)) prevInstances.Add((HistorySearchInstance)node.Tag);
      if (recentFolder.Nodes.Count != 0)
      {
        try
        {
          recentFolder.Nodes.Clear();
        }
        catch{}
      }
      addInstance(recentFolder, instance, true);
      // At most RecentInstancesCount - 1 older entries are kept; a skipped duplicate shrinks the
      // list, and the bound is recomputed on each pass. Example: with a count of 8 and 10 older
      // entries, none of them equal to the new search, the new search plus the first 7 older ones
      // give 8 entries.
      for (int i = 0; i < Math.Min(RecentInstancesCount - 1, prevInstances.Count); i++)
      {
        HistorySearchInstance prevInstance = prevInstances[i];
        // An older entry whose Instance equals the new one is dropped, so a repeated search moves
        // to the top instead of being listed twice.
        if (prevInstance.Instance.Equals(instance.Instance))
        {
          prevInstances.RemoveAt(i);
          i--;
          continue;
        }
        addNode(recentFolder, prevInstance);
      }
      saveHistory();
    }
    #endregion
  }
}
