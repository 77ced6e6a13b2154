/*
 * Wraps four bar buttons and a popup menu into a toolbar object that reports clicks as plain
 * events. The constructor hooks each button's ItemClick to a private method that raises the
 * matching event, with this toolbar as sender and empty arguments, so listeners never see the bar
 * item. The Enabled properties read and write straight through to the buttons, and one of them
 * switches the clear-selected and check-selected buttons together.
 */
using System;
using System.Diagnostics;
using DevExpress.XtraBars;

namespace Quest.Schema.Common.UI.Mapping.Property
{
	public sealed class MappingToolBar
	{
		public event EventHandler ClearAll
		{
			// Delegate.Combine on a null field returns just the added handler, and removing the
			// last handler returns null, which the On methods check for.
			add { m_clearAllHandler = Delegate.Combine(m_clearAllHandler, value) as EventHandler; }
			remove { m_clearAllHandler = Delegate.Remove(m_clearAllHandler, value) as EventHandler; }
		}
		public event EventHandler ClearSelected
		{
			add { m_clearSelectedHandler = Delegate.Combine(m_clearSelectedHandler, value) as EventHandler; }
			remove { m_clearSelectedHandler = Delegate.Remove(m_clearSelectedHandler, value) as EventHandler; }
		}
		public event EventHandler CheckSelected
		{
			add { m_checkSelectedHandler = Delegate.Combine(m_checkSelectedHandler, value) as EventHandler; }
			remove { m_checkSelectedHandler = Delegate.Remove(m_checkSelectedHandler, value) as EventHandler; }
		}
		public event EventHandler ModifySelected
		{
			add { m_modifySelectedHandler = Delegate.Combine(m_modifySelectedHandler, value) as EventHandler; }
			remove { m_modifySelectedHandler = Delegate.Remove(m_modifySelectedHandler, value) as EventHandler; }
		}
		#region Constructor + Fields
		/// <summary>
		/// All four buttons must be non-null because their ItemClick is subscribed at once; the
		/// menu is only stored. These subscriptions are never removed here, so the buttons keep
		/// this object reachable for as long as they live.
		/// </summary>
		public MappingToolBar(BarButtonItem clearAllButton,
		                      BarButtonItem clearSelectedButton,
		                      BarButtonItem checkselectedButton,
		                      BarButtonItem modifySelectedButton,
		                      PopupMenu menu)
		{
			m_clearAllButton = clearAllButton;
			m_clearAllButton.ItemClick += OnClearAll;


			m_clearSelectedButton = clearSelectedButton;
			m_clearSelectedButton.ItemClick += OnClearSelected;

			m_checkselectedButton = checkselectedButton;
			m_checkselectedButton.ItemClick += OnCheckSelected;

			m_modifySelectedButton = modifySelectedButton;
			m_modifySelectedButton.ItemClick += OnModifySelected;
			m_menu = menu;
		}
		#endregion

		#region Properties
		public PopupMenu Menu
		{
			get { return m_menu; }
		}
		public bool SelectedModifyEnabled
		{
			get { return m_modifySelectedButton.Enabled; }
			set { m_modifySelectedButton.Enabled = value; }
		}
		/// <summary>
		/// The getter reads only the clear-selected button, while the setter sets both buttons, so
		/// the two match only if nothing else changes them directly.
		/// </summary>
		public bool SelectedUsedEnabled
		{
			get { return m_clearSelectedButton.Enabled; }
			set
			{
				m_clearSelectedButton.Enabled = value;
				m_checkselectedButton.Enabled = value;
			}
		}
		public bool ClearAllEnabled
		{
			get { return m_clearAllButton.Enabled; }
			set { m_clearAllButton.Enabled = value; }
		}
		#endregion
		
		#region Event methods

		private void OnClearAll(object sender, ItemClickEventArgs e)
		{
			// The field is null while no handler is attached; without this check a click would
			// throw NullReferenceException.
			if (!ReferenceEquals(m_clearAllHandler, null))
			{
				m_clearAllHandler(this, EventArgs.Empty);
			}
		}


		private void OnClearSelected(object sender, ItemClickEventArgs e)
		{
			if (!ReferenceEquals(m_clearSelectedHandler, null))
			{
				m_clearSelectedHandler(this, EventArgs.Empty);
			}
		}

		private void OnCheckSelected(object sender, ItemClickEventArgs e)
		{
			if (!ReferenceEquals(m_checkSelectedHandler, null))
			{
				m_checkSelectedHandler(this, EventArgs.Empty);
			}
		}

		private void OnModifySelected(object sender, ItemClickEventArgs e)
		{
			if (!ReferenceEquals(m_modifySelectedHandler, null))
			{
				m_modifySelectedHandler(this, EventArgs.Empty);
			}
		}

		#endregion

		private readonly BarButtonItem m_clearAllButton;
		private readonly BarButtonItem m_clearSelectedButton;
		private readonly BarButtonItem m_checkselectedButton;
		private readonly BarButtonItem m_modifySelectedButton;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly PopupMenu m_menu;

		private EventHandler m_clearAllHandler;
		private EventHandler m_clearSelectedHandler;
		private EventHandler m_checkSelectedHandler;
		private EventHandler m_modifySelectedHandler;

	}
}
