/*
 * Wraps a Windows Forms ElementHost as an IElementHost so that focus requests go to that hosting
 * control.
 */
using System.Windows.Forms.Integration;

using Quest.Shared.WPF.Dependencies;

namespace Quest.Schema.Common.UI.ModelViewers.Dependencies
{
	public class WinFormsHost : IElementHost
	{
		public WinFormsHost(ElementHost elementHost)
		{
			m_elementHost = elementHost;
		}
		private readonly ElementHost m_elementHost;

		public void Focus()
		{
			m_elementHost.Focus();
		}
	}
}
