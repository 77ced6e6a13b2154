/*
 * Declares two controller states, Empty as 0 and Initialized as 1.
 */
using System.Windows.Forms;

namespace Quest.Schema.Common.UI.Tree.TreeView.Controller.Base
{
	public enum TreeViewControllerStates
	{
		Empty = 0,
		Initialized = 1
	}
}
