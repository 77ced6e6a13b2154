/*
 * Event data for SelectedObjectController.CollectionChanged: the name of the viewer that made the
 * change, the objects involved, and whether they were added, removed or the whole selection was
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// All three values are set once by the constructor; the Items list is stored as given, so
    /// handlers see the very list the controller built.
    /// </summary>
    public sealed class SelectedObjectCollectionChangedEventArgs : EventArgs
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string m_initiator;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<SelectedObject> m_items;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SelectedObjectControllerChangeType m_changeType;

        public SelectedObjectCollectionChangedEventArgs(string initiator, List<SelectedObject> items, SelectedObjectControllerChangeType changeType)
        {
            m_initiator = initiator;
            m_items = items;
            m_changeType = changeType;
        }

        /// <summary>
        /// The name of the viewer which made the change, or null; a viewer skips the changes it made itself.
        /// </summary>
        public string Initiator
        {
            [DebuggerStepThrough]
            get { return m_initiator; }
        }

        /// <summary>
        /// For Added and Removed, the objects actually changed; for Refresh, the whole selection
        /// after the change.
        /// </summary>
        public List<SelectedObject> Items
        {
            [DebuggerStepThrough]
            get { return m_items; }
        }

        public SelectedObjectControllerChangeType ChangeType
        {
            [DebuggerStepThrough]
            get { return m_changeType; }
        }
    }
}
