/*
 * Shows a tree of model nodes with a read-only Description column. For non-folder nodes, that
 * column's cells use a DependenceStatusEditor built from the node content, the modifier localizer
 * and an image list. The constructor creates the column and the image list, container activation
 * fills the list, and CustomNodeCellEdit supplies the editors.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.UI.Tree.TreeView;
using Quest.Schema.Common.UI.Tree.TreeView.Controller.Base;

namespace Quest.Schema.Common.UI.ModelViewers.Dependencies
{
   public partial class DependenceTreeViewControl : TreeViewControl<ModelTreeViewNodeContent>
   {
      private readonly TreeListColumn m_columnDesc;
      private ILocalizerWithNameAndIcon<uint> m_modifierLocalizer;
      private readonly ImageList m_dependenceImageList;
      private readonly Dictionary<object, DependenceStatusEditor> m_editors = new Dictionary<object, DependenceStatusEditor>();

      public DependenceTreeViewControl()
      {
         InitializeComponent();

         // BeginInit and EndInit bracket the setting and column changes, so the tree applies them
         // as one batch.
         treeUI.BeginInit();
         treeUI.HorzScrollVisibility = ScrollVisibility.Auto;
         treeUI.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
         treeUI.CustomNodeCellEdit += treeUI_CustomNodeCellEdit;

         m_columnDesc = new TreeListColumn();
         m_columnDesc.Caption = "Description";
         m_columnDesc.MinWidth = 27;
         m_columnDesc.Name = "columnDesc";
         // Binds to the node's Content field; VisibleIndex 1 places it after the first column, and
         // users cannot move, focus, edit or hide it.
         m_columnDesc.FieldName = "Content";
         m_columnDesc.OptionsColumn.AllowMove = false;
         m_columnDesc.OptionsColumn.AllowFocus = false;
         m_columnDesc.OptionsColumn.AllowEdit = false;
         m_columnDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
         m_columnDesc.OptionsColumn.ReadOnly = true;
         m_columnDesc.OptionsColumn.ShowInCustomizationForm = false;
         m_columnDesc.Visible = true;
         m_columnDesc.VisibleIndex = 1;
         treeUI.Columns.AddRange(new TreeListColumn[] { m_columnDesc });

         // Owned by the components container, so it is disposed along with the control.
         m_dependenceImageList = new ImageList(components);
         m_dependenceImageList.ColorDepth = ColorDepth.Depth24Bit;
         m_dependenceImageList.ImageSize = new Size(16, 16);
         m_dependenceImageList.TransparentColor = Color.Transparent;

         treeUI.EndInit();
      }

      /// <summary>
      /// Always true; assigned values are ignored.
      /// </summary>
      public bool ShowRoot
      {
         get { return true; }
         set { }
      }

      public bool ShowDependenceDetails
      {
         get { return m_columnDesc.Visible; }
         set { m_columnDesc.Visible = value; }
      }

      private void treeUI_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
      {
         if(ReferenceEquals(e.Column, m_columnDesc))
         {
            // The Tag is cast directly, so a Tag of another type throws; a null Tag or a folder
            // node keeps the default editor.
            var uiNode = (TreeViewUINode<ModelTreeViewNodeContent>)e.Node.Tag;
            if(!ReferenceEquals(uiNode, null) && !uiNode.Node.IsFolder)
            {
               DependenceStatusEditor editor;
               if(!m_editors.TryGetValue(uiNode.Content, out editor))
               {
                  editor = new DependenceStatusEditor(DIContainer, m_modifierLocalizer, m_dependenceImageList, uiNode.Content);
                  treeUI.RepositoryItems.Add(editor);
                  m_editors.Add(uiNode.Content, editor);
               }
               e.RepositoryItem = editor;
            }
         }
      }

      /// <summary>
      /// Replaces the base reaction to a root change with nothing.
      /// </summary>
      protected override void OnRootChanged()
      {
      }
   }
}
