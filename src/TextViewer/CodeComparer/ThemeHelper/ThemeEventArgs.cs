using System;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.ThemeHelper
{
	/// <summary> 
	/// Event data carrying theme, color and size.
	/// </summary>
	public class ThemeEventArgs : EventArgs
	{
		private string m_Theme;
		private string m_Color;
		private string m_size;
		public ThemeEventArgs()
		{
		}

		#region Properties
        /// <summary>
        /// Gets/Sets the Theme
        /// </summary>
		public string Theme
		{
			get
			{
				return m_Theme;
			}
			set
			{
				m_Theme = value;
			}
		}

        /// <summary>
        /// Gets/Sets the Color
        /// </summary>
		public string Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
			}
		}

        /// <summary>
        /// Gets/Sets the Size
        /// </summary>
		public string Size
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}

		#endregion

	}
}
