/*
 * Base panel that keeps the model view manager passed to Initialize, requiring it to be an
 * ISingleModelViewManager so subclasses can read it through Manager.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.ModelViewers.Panels;

namespace Quest.Schema.Common.UI.ModelViewers.Single.Panels
{
	public class SingleModelPanel : PanelWithParentSelectedObjectController, IModelManagerInitialization
	{
		private ISingleModelViewManager m_manager;

		public ISingleModelViewManager Manager
		{
			[DebuggerStepThrough]
			get { return m_manager; }
		}

		#region IModelManagerInitialization Members

		public virtual void Initialize(IModelViewManager manager, params object[] args)
		{
			// A null manager is ignored and keeps any earlier one; a non-null manager of another
			// type throws ArgumentException.
			if (!ReferenceEquals(manager, null))
			{
				m_manager = manager as ISingleModelViewManager;
				if (ReferenceEquals(m_manager, null))
					throw new System.ArgumentException("Must be convertable to ISingleModelViewManager", "manager");
			}
		}

		#endregion
	}
}
