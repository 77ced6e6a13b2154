using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.ModelViewers;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;

namespace Quest.Schema.Common.UI.Searching
{
    /// <summary>
    /// The grid controller of the search results, which the host writes: it makes a row of each object found.
    /// </summary>
    public abstract class SearchedObjectsGridController : ModelPlainGridViewController
    {
        protected SearchedObjectsGridController(ProviderPlatforms platform)
            : base(platform)
        {
        }

        /// <summary>
        /// The rows the grid shows, those appended included.
        /// </summary>
        public override IEnumerable Values
        {
            get { return (IEnumerable)View.GridControl.DataSource ?? new ObjRecord[0]; }
        }

        /// <summary>
        /// Makes the row of an object found.
        /// </summary>
        protected abstract ObjRecord CreateRecord(SearchResult result);

        protected override object GetDataSource(IEnumerable<ISearchLevelsDecorator<string>> dataSource)
        {
            return dataSource.Select(item => item as ObjRecord ?? CreateRecord((SearchResult)item)).ToList();
        }
    }
}
