/*
 * Declares two template editor modes, numbered 0 and 1, for files or objects.
 */
using System.Windows.Forms;

namespace Quest.Schema.Common.UI.Tree.TemplateEditor
{
	public enum TreeViewTemplateEditorModes
	{
		WorkWithFiles = 0,
		WorkWithObjects = 1
	}
}
