/*
 * Immutable event data for a search click, carrying the search instances, an append flag and an
 * optional targets controller. The two-argument constructor leaves the controller null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.UI.Searching
{
    public sealed class SearchClickedEventArgs : EventArgs
    {
        #region Constructor + Fields

        public SearchClickedEventArgs(List<SearchInstance> instances, bool append)
            : this(null, instances, append)
        {
        }

        public SearchClickedEventArgs(ITargetsController targetsController, List<SearchInstance> instances, bool append)
        {
            // Null instances become an empty list, so Instances is never null; a non-null list is
            // kept by reference, so later changes by the caller show through.
            m_instances = instances ?? new List<SearchInstance>();
            m_targetsController = targetsController;
            m_append = append;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly ITargetsController m_targetsController;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly List<SearchInstance> m_instances;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly bool m_append;
        #endregion

        #region Public API Methods
        /// <summary>
        /// This is null when the event data was built with the constructor that takes no
        /// controller.
        /// </summary>
        public ITargetsController TargetsController
        {
            get { return m_targetsController; }
        }

        public List<SearchInstance> Instances
		{
			get { return m_instances; }
		}

        public bool Append
        {
            get { return m_append; }
        }

        #endregion
    }
}
