/*
 * Carries a list of root levels and a model view manager as a filter values context. Both are
 * stored as given, with no copy or null check, and returned through read-only properties.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Quest.Schema.Common.UI.Interfaces.Filters;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI.ModelViewers
{
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	public sealed class ModelViewerFilterValuesContext : FilterValuesContext
	{
		#region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never )]
		private readonly List<byte> m_rootLevels;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IModelViewManager m_manager;

		#endregion

		#region .ctor

		/// <summary>
		/// Only the list reference is kept, so later changes to the caller's list show through
		/// RootLevels.
		/// </summary>
		public ModelViewerFilterValuesContext(List<byte> rootLevels, IModelViewManager manager)
		{
			m_rootLevels = rootLevels;
			m_manager = manager;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the stored list itself, and callers can change its contents.
		/// </summary>
		public List<byte> RootLevels
		{
			[DebuggerStepThrough]
			get { return m_rootLevels; }
		}

		public IModelViewManager Manager
		{
			[DebuggerStepThrough]
			get { return m_manager; }
		}

		#endregion
	}
}
