/*
 * Hosts an IPropertyViewer inside a dockable panel and forwards model setup, view type,
 * orientation and focus changes to it. The constructor docks the viewer to fill the panel. Focus
 * changes either clear the viewer or make the object its root node. GetAdvancedActions offers a
 * vertical or horizontal choice that feeds ChangeOrientation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms.Controls.Docking;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Interfaces.ObjectProperties;
using Quest.Schema.Common.UI.ModelViewers.Single;
using Quest.Schema.Common.UI.Properties;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers.Panels
{
	public class PropertiesPanel : PanelWithParentSelectedObjectController, IAdvDockPanelControl, IModelManagerInitialization
	{
		private readonly IPropertyViewer m_propertiesViewer;

		public PropertiesPanel(IPropertyViewer propertiesViewer)
		{
			if (ReferenceEquals(propertiesViewer, null))
				throw new ArgumentNullException("propertiesViewer");

			m_propertiesViewer = propertiesViewer;

			// Precondition: the viewer must also be a WinForms Control, because it is docked and
			// added as a child here.
			Control viewer = m_propertiesViewer as Control;
			viewer.Dock = DockStyle.Fill;
			Controls.Add(viewer);
		}

		/// <summary>
		/// Exposes the viewer's own holder, so subscribers follow the viewer's focus directly.
		/// </summary>
		public IChangeHolder<SearchLevels<string>> FocusedObjectHolder
		{
			get { return m_propertiesViewer.FocusedObjectHolder; }
		}

		/// <summary>
		/// The viewer must also implement IViewerControl, or the cast throws; the extra args are
		/// not used.
		/// </summary>
		public void Initialize(IModelViewManager manager, params object[] args)
		{
			((IViewerControl)m_propertiesViewer).Initialize(manager);
		}

		/// <summary>
		/// TreeView shows only the viewer's properties view; every other view type shows both.
		/// </summary>
		public void ApplyViewType(ViewTypes viewType)
		{
			m_propertiesViewer.View = viewType == ViewTypes.TreeView
			                          	? TreeViewerViews.Properties
			                          	: TreeViewerViews.Both;
		}

		public virtual void InitializeContext(PropertyViewerContext context)
		{
			m_propertiesViewer.Initialize(context);
		}

		#region Overrides of PanelWithParentSelectedObjectController

		/// <summary>
		/// A null object clears the viewer instead of being set as a null root node.
		/// </summary>
		protected override void OnFocusedObjectChanged(SearchLevels<string> obj)
		{
			if (ReferenceEquals(obj, null))
				m_propertiesViewer.Clear();
			else
				m_propertiesViewer.RootNode = obj;
		}

		#endregion

		#region IAdvDockPanelControl Members

		private void ChangeOrientation(Orientation value)
		{
			m_propertiesViewer.Orientation = value;
		}

		/// <summary>
		/// Returns one check-group action whose two items carry Orientation values; choosing an
		/// item calls ChangeOrientation with that value.
		/// </summary>
		public AdvancedActionController[] GetAdvancedActions()
		{
			return new AdvancedActionController[]
			       	{
			       		new CheckGroupAdvancedActionController<Orientation>(new Guid("FC122615-CE25-49CF-94E2-A17FEB5BE06C"),
			       		                                                    ChangeOrientation,
			       		                                                    new CheckGroupItem<Orientation>
			       		                                                    	{
			       		                                                    		Value = Orientation.Vertical,
			       		                                                    		Name =
			       		                                                    			Resources.Properties_VerticalOrientationCaption, Icon = Resources.Orientation_Vertical.ToBitmap()
			       		                                                    	},
			       		                                                    new CheckGroupItem<Orientation>
			       		                                                    	{
			       		                                                    		Value = Orientation.Horizontal,
			       		                                                    		Name =
			       		                                                    			Resources.Properties_HorizontalOrientationCaption, Icon = Resources.Orientation_Horizontal.ToBitmap()
			       		                                                    	})
			       	};
		}

		#endregion
	}
}
