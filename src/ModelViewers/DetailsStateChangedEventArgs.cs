/*
 * Carries the DetailsStates value for DetailsStateChanged. Instances cannot change, which is what
 * lets the shared Show and Hide objects be raised repeatedly without allocating a new one each
 * time.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Quest.Schema.Common.UI.ModelViewers
{
	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
	public sealed class DetailsStateChangedEventArgs : EventArgs
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly DetailsStates m_state;

		public static readonly DetailsStateChangedEventArgs Show = new DetailsStateChangedEventArgs(DetailsStates.Show);
		public static readonly DetailsStateChangedEventArgs Hide = new DetailsStateChangedEventArgs(DetailsStates.Hide);

		public DetailsStateChangedEventArgs(DetailsStates state)
		{
			m_state = state;
		}

		public DetailsStates State
		{
			[DebuggerStepThrough]
			get { return m_state; }
		}
	}
}
