/*
 * Event data that wraps one HistorySearchInstance for event handlers; the instance is fixed at
 * construction and read-only afterwards.
 */
using System;
using Quest.Schema.Common.Interfaces.Searching.History;

namespace Quest.Schema.Common.UI.Searching
{
    public sealed class HistorySearchInstanceEventArgs : EventArgs
    {
        private readonly HistorySearchInstance m_instance;
        public HistorySearchInstanceEventArgs(HistorySearchInstance instance)
        {
            // A null instance is rejected here, so handlers can read Instance without a null
            // check.
            if (ReferenceEquals(instance, null))
                throw new ArgumentNullException("instance");

            m_instance = instance;
        }
        public HistorySearchInstance Instance
        {
            get { return m_instance; }
        }
    }
}
