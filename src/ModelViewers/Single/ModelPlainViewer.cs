/*
 * Lists single-model objects in a grid and follows the same flow as the pair viewer. It uses
 * ISingleModelViewManager and the service's single-model defaults and grid controller. The grid is
 * cleared and refilled from GetObjects whenever the manager or the root levels change.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Tree.Search.Nodes;

namespace Quest.Schema.Common.UI.ModelViewers.Single {
   public sealed partial class ModelPlainViewer : ObjectsPlainViewer {
      private ISingleModelViewManager m_manager;
      /// <summary>
      /// Shares the reference given by the service or by SetRootLevels; it is null until
      /// OnDIContainerActivated runs.
      /// </summary>
      private List<byte> m_rootLevels;

      public ModelPlainViewer() {
         InitializeComponent();
      }

      protected override void OnDIContainerActivated() {
         base.OnDIContainerActivated();
         m_rootLevels = DIContainer.Get<SchemaViewerUIService>().SingleModelViewDefaultRootLevels;
         InitializeGridController(DIContainer.Get<SchemaViewerUIService>().GetSingleModelPlainGridController());
      }

      protected override string InitiatorName { get { return "MSPlainModelViewer"; } }

      public override void SetRootLevels(List<byte> rootLevels) {
         // Null is replaced by an empty list so that ToArray in InitializeDataSource never runs on
         // null.
         m_rootLevels = rootLevels ?? new List<byte>();
         InitializeDataSource();
      }

      /// <summary>
      /// A null manager detaches the viewer and empties the grid without querying anything.
      /// </summary>
      protected override void InternalInitialize(IModelViewManager manager, params object[] args) {
         if (ReferenceEquals(manager, null)) {
            m_manager = null;
            GridViewController.Clear();
            return;
         }
         // Casting to any other manager type throws InvalidCastException.
         m_manager = (ISingleModelViewManager)manager;
         GridViewController.SetNameResolver(manager.Template.DefaultSettings.NameResolver);
         InitializeDataSource();
      }

      private void InitializeDataSource() {
         GridViewController.Clear();
         if (ReferenceEquals(m_manager, null)) return;
         var result = new List<ISearchLevelsDecorator<string>>();
         // Each item is cast to SelectedRowObject<ModelTreeViewNodeContent> by the typed foreach
         // and stored as ISearchLevelsDecorator<string> for SetDataSource.
         foreach (SelectedRowObject<ModelTreeViewNodeContent> node in m_manager.GetObjects(m_rootLevels.ToArray())) {
            result.Add(node);
         }
         SetDataSource(result);
      }
   }
}
