/*
 * Property viewer context for pair views that adds one flag, fixed at construction, stating
 * whether the mapping column is visible.
 */
using System.Diagnostics;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;

namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair
{
	public sealed class PairPropertyViewerContext : PropertyViewerContext
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool m_mappingColumnVisible;



		/// <summary>
		/// The base constructor takes context and descSet in the reverse of this constructor's
		/// parameter order.
		/// </summary>
		public PairPropertyViewerContext(PropertyDescControllerSet descSet, DisplayContext context, bool mappingColumnVisible) : base(context, descSet)
		{
			m_mappingColumnVisible = mappingColumnVisible;
		}



		public bool MappingColumnVisible { [DebuggerStepThrough] get { return m_mappingColumnVisible; } }
	}
}
