/*
 * Panel that shows the dependency tree of the focused object, rooting its viewer at each newly
 * focused object.
 */
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.ModelViewers.Dependencies;

namespace Quest.Schema.Common.UI.ModelViewers.Single.Panels
{
	public partial class DependenciesPanel : SingleModelPanel
	{
		public DependenciesPanel()
		{
			InitializeComponent();
		}

		public override void Initialize(IModelViewManager manager, params object[] args)
		{
			// The base call comes first because it sets Manager, which the next line dereferences;
			// a null manager leaves Manager unset.
			base.Initialize(manager, args);
			m_dependanceViewer.Initialize(Manager.GetDependenciesTreeView(Platform));
		}

		protected override void OnFocusedObjectChanged(SearchLevels<string> obj)
		{
			m_dependanceViewer.SetRootNode(obj);
		}
	}
}
