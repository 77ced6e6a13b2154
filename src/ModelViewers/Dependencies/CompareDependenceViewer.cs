/*
 * Shows two dependency trees side by side. Each method forwards its argument to both the left and
 * right DependenceViewer held by the CompareControl base, so the two sides share one template and
 * one root node. Initialize binds each side to its own tree view.
 */
using System;
using Quest.Schema.Common.UI.Common;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;


namespace Quest.Schema.Common.UI.ModelViewers.Dependencies
{
	public sealed class CompareDependenceViewer : CompareControl<DependenceViewer>
	{
		public void Initialize(ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> left, ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> right)
		{
			if (ReferenceEquals(left, null)) throw new ArgumentNullException("left");
			LeftControl.Control.Initialize(left);
			RightControl.Control.Initialize(right);
		}

		public void SetTemplate(TreeViewTemplate template)
		{
			LeftControl.Control.SetTemplate(template);
			RightControl.Control.SetTemplate(template);
		}

		public void SetRootNode(SearchLevels<string> root)
		{
			LeftControl.Control.TrySetRootNode(root);
			RightControl.Control.TrySetRootNode(root);
		}
	}
}
