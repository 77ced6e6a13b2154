/*
 * Reports the current visual theme and raises ThemeChanged when a window forwards WM_THEMECHANGED
 * to WndProc. On that message, if there are subscribers, the theme, color and size names are read
 * through GetCurrentThemeName and handed to the handlers. The static properties and the name
 * lookup turn any exception from the Uxtheme calls into false.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.ThemeHelper
{
	/// <summary>
	/// Auxiliary class that makes possible getting the current xp theme
	/// </summary>
	public class ThemeHelper
	{
		#region Constants

		// http://www.pinvoke.net/default.aspx/Constants.WM
		private const int WM_THEMECHANGED = 0x031A;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ThemeHelper()
		{

		}

		#endregion

		#region Events

		private ThemeHandler m_onThemeChanged;

		public event ThemeHandler ThemeChanged
		{
			add
			{
				ThemeHandler onThemeChanged;
				ThemeHandler expected;

				onThemeChanged = m_onThemeChanged;

				// This is a lock-free update: it combines the new handler with the list just read
				// and publishes the result only if the field still holds that list. If another
				// thread changed the field in the meantime, it retries with the value
				// CompareExchange returned.
				do
				{
					expected = onThemeChanged;
					ThemeHandler found = (ThemeHandler)Delegate.Combine(expected, value);
					onThemeChanged = System.Threading.Interlocked.CompareExchange<ThemeHandler>(ref m_onThemeChanged, found, expected);

				} while (!ReferenceEquals(onThemeChanged, expected));
			}
			remove
			{
				ThemeHandler onThemeChanged;
				ThemeHandler expected;

				onThemeChanged = m_onThemeChanged;

				do
				{ 
					expected = onThemeChanged;
					// Uses the same retry loop as add, but with Delegate.Remove; removing a
					// handler that is not subscribed leaves the list unchanged.
					ThemeHandler found = (ThemeHandler)Delegate.Remove(expected, value);
					onThemeChanged = System.Threading.Interlocked.CompareExchange<ThemeHandler>(ref m_onThemeChanged, found, expected);

				} while (!ReferenceEquals(onThemeChanged, expected));
			}
		}
		
		#endregion

		#region Methods

		public static bool GetCurrentThemeName(ref string theme, ref string color, ref string size)
		{
			bool retVal;

			try
			{
				char[] lThemeFileName = new char[256];
				char[] lColorBuff = new char[256];
				char[] lSizeBuff = new char[256];

				// Each buffer holds 256 chars while 255 is passed with it; the whole buffer is
				// then turned into a string, and NUL characters are trimmed from both ends.
				Uxtheme.GetCurrentThemeName(lThemeFileName, 255, lColorBuff, 255, lSizeBuff, 255);
				
				// Get the result
				theme = new string(lThemeFileName, 0, 256).Trim(new char[] { '\0' });
				color = new string(lColorBuff, 0, 256).Trim(new char[] { '\0' });
				size = new string(lSizeBuff, 0, 256).Trim(new char[] { '\0' });
				retVal = true;
			}
			catch 
			{
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// WndProc override that let detect if the theme was changed. 
		/// </summary>
		/// <param name="m"></param>
		public void WndProc(ref Message m)
		{
			// Handlers run only when there are subscribers and the theme names were read; if the
			// lookup fails, the message is ignored.
			if (m.Msg == WM_THEMECHANGED && !ReferenceEquals(m_onThemeChanged, null))
			{
				ThemeEventArgs args = new ThemeEventArgs();
				string theme = String.Empty;
				string color = String.Empty;
				string size = String.Empty;


				if (ThemeHelper.GetCurrentThemeName(ref theme, ref color, ref size))
				{
					args.Theme = theme;
					args.Color = color;
					args.Size = size;
					m_onThemeChanged(this, args);
				}
			}
		}

		public object GetTitleBar(object sender)
		{
			if (ReferenceEquals(sender, null))
				return null;

			Type type = sender.GetType();

			// Looks only for a non-public instance property named TitleBar; a sender without one
			// yields null instead of an exception.
			PropertyInfo pi = type.GetProperty("TitleBar",
				BindingFlags.Instance | BindingFlags.NonPublic);

			if (ReferenceEquals(pi, null))
				return null;
			else
				return pi.GetValue(sender, null);
		}
		
		#endregion

		#region Properties

		/// <summary>
		/// Retrieves if the app explicitly support xp themes.
		/// </summary>
		public static bool IsAppThemed
		{
			get
			{
				try
				{
					return Uxtheme.IsAppThemed();
				}
				catch
				{
					return false;
				}
				
			}
		}
		
		public static bool IsThemeActive
		{
			get
			{
				try
				{
					return Uxtheme.IsThemeActive();
				}
				catch
				{
					return false;
				}
			}
		}

		#endregion

		#region Singleton

		private static ThemeHelper m_instance;

		public static ThemeHelper Instance
		{
			get
			{
				// Created on first access and reused afterwards.
				if (ReferenceEquals(m_instance, null))
				{
					m_instance = new ThemeHelper();
				}

				return m_instance;
			}
		}

		#endregion
	}
}
