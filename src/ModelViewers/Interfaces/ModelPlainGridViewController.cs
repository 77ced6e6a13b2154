/*
 * Defines the shared base for plain grid viewer controllers, which binds each controller to the
 * dependency-injection container for its provider platform. Grouping is rebuilt as a whole inside
 * one view update: every column's grouping is cleared, then each requested group is mapped to a
 * column by the subclass. The name resolver stays null until SetNameResolver is called, and
 * filtering passes records through unchanged unless a subclass overrides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.Filters;
using Quest.Shared;
using Quest.Shared.DependencyInjection;

namespace Quest.Schema.Common.UI.ModelViewers.Interfaces
{
  public abstract class ModelPlainGridViewController : GridViewController<ISearchLevelsDecorator<string>>, IPlainGridViewerController, IGridViewController, IByDependStyleFormat
  {
    /// <summary>
    /// Null until SetNameResolver runs, because the constructor does not set it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private NameResolverInfo m_resolver;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly DependencyInjectionContainer m_diContainer;

    /// <summary>
    /// The container is looked up once here and then served by DIContainer for the controller's
    /// lifetime.
    /// </summary>
    protected ModelPlainGridViewController(ProviderPlatforms platform)
    {
      this.m_diContainer = GlobalServices.GetContainer(platform);
    }

    public DependencyInjectionContainer DIContainer
    {
      [DebuggerStepThrough] get
      {
        return this.m_diContainer;
      }
    }

    public NameResolverInfo Resolver
    {
      [DebuggerStepThrough] get
      {
        return this.m_resolver;
      }
    }

    public abstract Color BackColor { get; set; }

    public abstract void ApplyFilters(FiltersCollection filters);

    /// <summary>
    /// Rejects null, so once a resolver has been set, Resolver never goes back to null.
    /// </summary>
    public void SetNameResolver(NameResolverInfo resolver)
    {
      if (resolver == null)
        throw new ArgumentNullException("resolver");
      this.m_resolver = resolver;
    }

    public virtual void ApplyGrouping(IEnumerable<DataGroupInfo> grouping)
    {
      // Batching the changes in one update keeps the grid from regrouping after each column
      // change; the finally block ends the update even if GetGroupingColumn throws.
      this.View.BeginUpdate();
      try
      {
        // Old grouping is cleared first so that columns absent from the new list do not stay
        // grouped.
        this.ClearGrouping();
        int groupIndex = 0;
        foreach (DataGroupInfo info in grouping)
        {
          GridColumn groupingColumn = this.GetGroupingColumn(info);
          // Levels follow enumeration order: for three infos, the first column gets 0, the second
          // 1 and the third 2. A null column from GetGroupingColumn would throw here.
          groupingColumn.GroupIndex = groupIndex++;
        }
      }
      finally
      {
        this.View.EndUpdate();
      }
    }

    /// <summary>
    /// The default keeps every record; the filters argument is ignored unless a subclass overrides
    /// this.
    /// </summary>
    public virtual IEnumerable FilterRecords(IEnumerable records, FiltersCollection filter)
    {
      return records;
    }

    protected virtual void ClearGrouping()
    {
      // A GroupIndex of -1 takes a DevExpress grid column out of grouping.
      foreach (GridColumn gridColumn in this.View.Columns)
        gridColumn.GroupIndex = -1;
    }

    protected abstract GridColumn GetGroupingColumn(DataGroupInfo info);
  }
}
