#pragma warning disable 1591

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.Repository
{
	[System.SerializableAttribute]
	public delegate void EventHandlerAdv(object sender, EventArgsAdv e);

	[System.SerializableAttribute]
	public class EventArgsAdv : System.EventArgs
	{
		public EventArgsAdv(object tag)
		{
			Tag = tag;
		}

		public object Tag { get; private set; }
	}

		
	public enum LookAndFeelExStyle : int
	{
		/// <summary>
		/// Flat.
		/// </summary>
		Flat = 1,

		/// <summary>
		/// Mixed XP.
		/// </summary>
		MixedXP = 5,

		/// <summary>
		/// Office 2003.
		/// </summary>
		Office2003 = 4,

		/// <summary>
		/// Style 3D.
		/// </summary>
		Style3D = 0,

		/// <summary>
		/// Ultra flat.
		/// </summary>
		UltraFlat = 2,

		/// <summary>
		/// XP.
		/// </summary>
		XP = 3

	}
}

#pragma warning restore 1591
