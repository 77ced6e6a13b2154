/*
 * Contract for a plain grid controller. It adds a map from grid columns to report binding names,
 * filtering of record sequences by a filter collection, a name resolver, and application of filter
 * collections and data grouping infos.
 */
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Schema.Common.UI.Filters;
using DevExpress.XtraGrid.Columns;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Schema.Common.UI.ModelViewers.Interfaces
{
    public interface IPlainGridViewerController : IGridViewController
    {
        Dictionary<GridColumn, string> GetReportBindingList();

        IEnumerable FilterRecords(IEnumerable records, FiltersCollection filter);

        void SetNameResolver(NameResolverInfo nameResolver);

        void ApplyFilters(FiltersCollection filters);

        void ApplyGrouping(IEnumerable<DataGroupInfo> grouping);
    }
}
