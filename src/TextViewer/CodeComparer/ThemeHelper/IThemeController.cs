using System.Windows.Forms;
using ActiproSoftware.Shared;
using ActiproSoftware.SyntaxEditor;

namespace Quest.Schema.Common.UI.TextViewer.CodeComparer.ThemeHelper
{	public delegate void ThemeHandler(object sender, ThemeEventArgs e);	
}
