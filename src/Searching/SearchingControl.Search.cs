using System;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.UI.Searching
{
    public partial class SearchingControl
    {
        /// <summary>
        /// Runs the searches through the progress controller; their results come in parts. A search asked for
        /// while another runs, or while searching is disabled, waits as the suspended search and runs after.
        /// </summary>
        private void search(SearchClickedEventArgs e)
        {
            lock(this.m_syncObj)
            {
                if(this.m_isBusy || this.m_disableSearch)
                {
                    this.m_suspendedSearch = e;
                    return;
                }
                this.m_suspendedSearch = null;
                this.m_isBusy = true;
            }

            if(!e.Append)
            {
                this.objectsViewer.Clear();
            }

            SearchSession session = this.m_searchController.CreateSession(e.TargetsController, e.Instances);
            session.PartCompleted += this.session_PartCompleted;
            this.m_progressController.ShowProgress(session.Run, result =>
            {
                session.PartCompleted -= this.session_PartCompleted;
                lock(this.m_syncObj)
                {
                    this.m_isBusy = false;
                }
                if(this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(this.resumeSuspendedSearch));
                }
                else
                {
                    this.resumeSuspendedSearch();
                }
            });
        }
    }
}
