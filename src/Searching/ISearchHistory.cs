/*
 * Contract for search history that saves recent search instances and raises an event when an
 * instance is clicked for restoring.
 */
using System;
using Quest.Schema.Common.Interfaces.Searching.History;

namespace Quest.Schema.Common.UI.Searching
{
    public interface ISearchHistory
    {
        void SaveRecent(HistorySearchInstance instance);
        event EventHandler<HistorySearchInstanceEventArgs> RestoreInstanceClicked;
    }
}
