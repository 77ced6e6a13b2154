/*
 * A grid viewer that lists model objects for a set of root levels and tracks which of several
 * targets is current. The current target index and the target records sit in ChangeHolder
 * instances that the viewer creates. The viewer hands those same instances to the grid controller
 * when the controller is initialized. Clicking a column tagged with a TargetRecord, or pressing
 * the Left and Right keys, sets the index. Each change is pushed to the manager and raises a
 * focused-object change. Nothing is listed until InternalInitialize supplies a manager; root
 * levels come from the UI service when the DI container activates and can be replaced through
 * SetRootLevels.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Changing;
using Quest.Schema.Common.UI.ModelViewers.Interfaces.Multi;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
  public sealed class MultiPairModelPlainViewer : ObjectsPlainViewer
  {
    private readonly ChangeHolder<int> m_targetIndexHolder;
    private readonly ChangeHolder<List<TargetRecord>> m_targetRecordsHolder;

    private IMultiPairModelViewManager m_manager;
    private List<byte> m_rootLevels;

    public MultiPairModelPlainViewer()
    {
      InitializeComponent();
      // The index starts at -1, below every valid target index. Because of this, Left does nothing
      // until a target is chosen, while Right moves from -1 to 0.
      m_targetIndexHolder = new ChangeHolder<int>(-1) { RaiseOnlyUniqueValue = true };
      m_targetIndexHolder.Changed += targetIndexHolder_Changed;
      // Starts null; the same holder instance is handed to the grid controller in
      // InitializeGridController.
      m_targetRecordsHolder = new ChangeHolder<List<TargetRecord>>(null);
    }

    protected override void OnDIContainerActivated()
    {
      base.OnDIContainerActivated();
      // Default root levels are loaded before the controller is set up, so InitializeDataSource
      // has a list to query once a manager arrives.
      m_rootLevels = DIContainer.Get<SchemaViewerUIService>().PairModelViewDefaultRootLevels;
      InitializeGridController(DIContainer.Get<SchemaViewerUIService>().GetMultiPairModelPlainGridController());
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (!ReferenceEquals(components, null)))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      barDockControlTop = new BarDockControl();
      barDockControlBottom = new BarDockControl();
      barDockControlLeft = new BarDockControl();
      barDockControlRight = new BarDockControl();
      SuspendLayout();
      //
      // barDockControlLeft
      //
      Controls.Add(barDockControlLeft);
      //
      // barDockControlRight
      //
      Controls.Add(barDockControlRight);
      //
      // barDockControlBottom
      //
      Controls.Add(barDockControlBottom);
      //
      // barDockControlTop
      //
      Controls.Add(barDockControlTop);
      //
      // MultiPairModelPlainViewer
      //
      Name = "PairModelPlainViewer";
      Controls.SetChildIndex(barDockControlTop, 0);
      Controls.SetChildIndex(barDockControlBottom, 0);
      Controls.SetChildIndex(barDockControlRight, 0);
      Controls.SetChildIndex(barDockControlLeft, 0);
      ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;

    #region Public properties

    public int TargetIndex
    {
      get { return TargetIndexHolder.Value; }
    }

    public ChangeHolder<int> TargetIndexHolder
    {
      get { return m_targetIndexHolder; }
    }

    #endregion

    public ChangeHolder<List<TargetRecord>> TargetRecordsHolder
    {
      get { return m_targetRecordsHolder; }
    }
    protected override string InitiatorName
    {
      [DebuggerStepThrough]
      get { return "MultiPairPlainModelViewer"; }
    }
    public new ModelViewers.Interfaces.IMultiPairPlainGridViewerController GridViewController
    {
      get { return (ModelViewers.Interfaces.IMultiPairPlainGridViewerController)base.GridViewController; }
    }
    public override void InitializeGridController(ModelViewers.Interfaces.IPlainGridViewerController controller)
    {
      base.InitializeGridController(controller);
      // The controller receives this viewer's own holders, so index changes made through
      // GridViewController.TargetIndexHolder reach targetIndexHolder_Changed.
      GridViewController.TargetIndexHolder = TargetIndexHolder;
      GridViewController.TargetRecordsHolder = TargetRecordsHolder;
    }
    public override void SetRootLevels(List<byte> rootLevels)
    {
      // A null argument becomes an empty list so the ToArray call in InitializeDataSource never
      // meets null; the data is reloaded at once.
      m_rootLevels = rootLevels ?? new List<byte>();
      InitializeDataSource();
    }
    public Dictionary<GridColumn, string> GetReportBindingList()
    {
      return ((ModelViewers.Interfaces.IPlainGridViewerController)GridViewController).GetReportBindingList();
    }

    #region Overrides of ObjectsPlainViewer

    protected override void InternalInitialize(IModelViewManager manager, params object[] args)
    {
      // A null manager detaches the viewer: the grid is cleared and m_manager stays null, so later
      // index changes skip the manager.
      if (ReferenceEquals(manager, null))
      {
        m_manager = null;
        GridViewController.Clear();
        return;
      }
      m_manager = (IMultiPairModelViewManager)manager;
      GridViewController.SetNameResolver(m_manager.Template.DefaultSettings.NameResolver);
      // An optional first argument is used as the request generator only if it is a
      // MultiTargetController; otherwise, or with no arguments, null is passed.
      MultiTargetController requestGenerator = null;
      if (args.Length > 0)
      {
        requestGenerator = args[0] as MultiTargetController;
      }
      // Targets are set on the controller before the data source is loaded.
      GridViewController.SetTargets(requestGenerator, m_manager.GetTargetDescriptors());
      InitializeDataSource();
    }

    #endregion

    private void InitializeDataSource()
    {
      // Cleared first so that, without a manager, the grid ends up empty instead of keeping old
      // objects.
      GridViewController.ClearDataSource();
      if (ReferenceEquals(m_manager, null))
        return;
      var firstLevelObjects = new List<ISearchLevelsDecorator<string>>();
      // Each object the manager returns for the current root levels becomes a first-level row.
      foreach (var item in m_manager.GetObjects(m_rootLevels.ToArray()))
      {
          firstLevelObjects.Add(item);
      }
      SetDataSource(firstLevelObjects);
    }

    protected override void OnViewClick(GridView view, System.EventArgs e)
    {
      // MousePosition is in screen coordinates and is converted to grid-client coordinates before
      // hit testing.
      var viewPoint = view.GridControl.PointToClient(MousePosition);
      var hi = view.CalcHitInfo(viewPoint);
      if (hi.HitTest == GridHitTest.RowCell || hi.InRowCell)
      {
        // Only columns whose Tag is a TargetRecord select a target; clicks on other cells leave
        // the index unchanged.
        var targetRecord = hi.Column.Tag as TargetRecord;
        if (!ReferenceEquals(targetRecord, null))
        {
          GridViewController.TargetIndexHolder.SetValue(targetRecord.Index);
        }
      }
    }

    protected override void OnViewKeyUp(KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case Keys.Left:
          // At index 0, or before any target is chosen, Left does nothing; from 2 it moves to 1.
          if (TargetIndex > 0)
          {
            GridViewController.TargetIndexHolder.SetValue(TargetIndex - 1);
          }
          break;
        case Keys.Right:
          // The upper bound is the last descriptor: with 3 descriptors, Right stops at 2.
          if (TargetIndex < GridViewController.TargetDescriptors.Length - 1)
          {
            GridViewController.TargetIndexHolder.SetValue(TargetIndex + 1);
          }
          break;
        default:
          // Keys other than Left and Right get the base handling.
          base.OnViewKeyUp(e);
          break;
      }
    }

    #region Event handlers

    private void targetIndexHolder_Changed(object sender, System.EventArgs e)
    {
      // The manager is updated only while one is attached; the focus notification is raised either
      // way.
      if (!ReferenceEquals(m_manager, null))
        m_manager.TargetIndex = TargetIndexHolder.Value;
      RaiseFocusedObjectChanged();
    }

    #endregion
  }
}
