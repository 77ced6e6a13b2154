using System;
using System.Collections;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Filters;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers
{	
    public interface IViewerControl
    {
        IChangeHolder<SearchLevels<string>> FocusedObjectHolder { get; }
        event EventHandler<DetailsStateChangedEventArgs> DetailsStateChanged;

        void ApplyFilters(FiltersCollection filterItems);

        void ApplyGrouping(List<DataGroupInfo> grouping);
        void SetRootLevels(List<byte> rootLevels);
        void Initialize(IModelViewManager manager, params Object[] args);
        void Clear();
        IEnumerable GetSelectedRows();
        void OpenSearchPanel();

        bool IsFake { get; }
        bool SupportFilters { get; }
        bool SupportGrouping { get; }
    }
}
