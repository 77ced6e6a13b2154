/*
 * Owns a history viewer it creates itself, passes the recent count, restore and history-path calls
 * on to that viewer, and re-raises the viewer's search clicks as the editor's own.
 */
using System.Diagnostics;
using Quest.Schema.Common.Scripter;

namespace Quest.Schema.Common.UI.Searching
{
    public class SearchInstanceEditorWithHistory : SearchInstanceEditor
    {
        private readonly SearchHistoryViewer m_searchHistoryViewer;

        public SearchInstanceEditorWithHistory()
        {
            // The viewer is built first because the next two calls and the event subscription all
            // use it; the field is readonly, so the editor keeps this one viewer for its lifetime.
            m_searchHistoryViewer = new SearchHistoryViewer();
            InitializeHistory(m_searchHistoryViewer);
            m_searchHistoryViewer.InitializeInstanceHolder(this);
            
            m_searchHistoryViewer.SearchClicked += historyViewer_SearchClicked;
        }

        public int RecentInstancesCount
        {
            [DebuggerStepThrough]
            get => m_searchHistoryViewer.RecentInstancesCount;
            [DebuggerStepThrough]
            set => m_searchHistoryViewer.RecentInstancesCount = value;
        }

        public bool RestoreLastRecent()
        {
            return m_searchHistoryViewer.RestoreLastRecent();
        }
        
        public void InitializeHistoryPath(string value, bool restoreLast)
        {
            m_searchHistoryViewer.InitializeHistoryPath(value, restoreLast);
        }

        /// <summary>
        /// Passes the instances and the append flag on unchanged.
        /// </summary>
        private void historyViewer_SearchClicked(object sender, SearchClickedEventArgs e)
        {
            OnSearchClicked(e.Instances, e.Append);
        }
    }
}
