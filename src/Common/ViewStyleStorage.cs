using System.Drawing;

namespace Quest.Schema.Common.UI.Common
{
	/// <summary>
	/// Passes the border settings through to the control with header and border it was made for,
	/// one object for the designer to set them on.
	/// </summary>
	public sealed class ViewStyleStorage
	{
		#region Fields

		private readonly IControlWithHeaderAndBorder m_control;

		#endregion // Fields

		#region ~Default

		internal ViewStyleStorage(IControlWithHeaderAndBorder control)
		{
			m_control = control;
		}

		#endregion // ~Default

		#region Properties

		public Color BorderColor
		{
			get { return m_control.BorderColor; }
			set { m_control.BorderColor = value; }
		}

		public int BorderWidth
		{
			get { return m_control.BorderWidth; }
			set { m_control.BorderWidth = value; }
		}

		#endregion // Properties
	}
}
