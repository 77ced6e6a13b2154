/*
 * A properties panel preset with a SinglePairModelTreeViewer as its viewer; all behaviour comes
 * from PropertiesPanel.
 */
using Quest.Schema.Common.UI.ModelViewers.Pair.Single;
using Quest.Schema.Common.UI.ModelViewers.Panels;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Panels
{
	public sealed class PairModelPropertiesPanel : PropertiesPanel
	{
		#region Constructors

		public PairModelPropertiesPanel()
			: base(new SinglePairModelTreeViewer())
		{ }

		#endregion
	}
}
