/*
 * Lists pair-model objects in a grid. When the DI container activates, it takes the default root
 * levels and a grid controller from SchemaViewerUIService. InternalInitialize stores the manager
 * and the name resolver and then fills the grid. InitializeDataSource always clears the grid, then
 * adds whatever the manager's GetObjects returns for the current root levels. SetRootLevels swaps
 * the levels and refills the grid.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Single {
   public sealed partial class SinglePairModelPlainViewer : ObjectsPlainViewer {
      private ISinglePairModelViewManager m_manager;
      /// <summary>
      /// Levels passed to GetObjects. This holds the service's or caller's list reference itself,
      /// not a copy, and is null until OnDIContainerActivated runs.
      /// </summary>
      private List<byte> m_rootLevels;

      public SinglePairModelPlainViewer() {
         InitializeComponent();
      }

      protected override void OnDIContainerActivated() {
         base.OnDIContainerActivated();
         m_rootLevels = DIContainer.Get<SchemaViewerUIService>().PairModelViewDefaultRootLevels;
         InitializeGridController(DIContainer.Get<SchemaViewerUIService>().GetPairModelPlainGridController());
      }

      protected override string InitiatorName { get { return "MSPairPlainModelViewer"; } }

      public override void SetRootLevels(List<byte> rootLevels) {
         // A null argument becomes an empty list, so GetObjects gets an empty array instead of
         // ToArray failing on null.
         m_rootLevels = rootLevels ?? new List<byte>();
         InitializeDataSource();
      }

      public Dictionary<GridColumn, string> GetReportBindingList() {
         return GridViewController.GetReportBindingList();
      }

      protected override void InternalInitialize(IModelViewManager manager, params object[] args) {
         if (ReferenceEquals(manager, null)) {
            m_manager = null;
            GridViewController.Clear();
            return;
         }
         // This is a hard cast: a manager of another type throws InvalidCastException here.
         m_manager = (ISinglePairModelViewManager)manager;
         GridViewController.SetNameResolver(manager.Template.DefaultSettings.NameResolver);
         InitializeDataSource();
      }

      private void InitializeDataSource() {
         GridViewController.Clear();
         // With no manager, the grid is left cleared and empty.
         if (ReferenceEquals(m_manager, null)) return;
         var result = new List<ISearchLevelsDecorator<string>>();
         // The explicit element type in foreach casts each returned item, so any item that is not
         // a SelectedRowObject<PairModelTreeViewNodeContent> throws.
         foreach (SelectedRowObject<PairModelTreeViewNodeContent> node in m_manager.GetObjects(m_rootLevels.ToArray())) {
            result.Add(node);
         }
         SetDataSource(result);
      }
   }
}
