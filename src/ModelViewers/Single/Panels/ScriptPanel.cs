/*
 * Panel that shows the focused object's script in a single text viewer and clears the viewer when
 * focus moves to no object.
 */
using System;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces.Model.Single.Script;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.TextViewer.Languages;

namespace Quest.Schema.Common.UI.ModelViewers.Single.Panels
{
	public partial class ScriptPanel : SingleModelPanel
	{
		public ScriptPanel()
		{
			InitializeComponent();
		}



		#region Private functions

		protected override void OnFocusedObjectChanged(SearchLevels<string> obj)
		{
			if (ReferenceEquals(obj, null))
			{
				scriptViewer.Clear();
				return;
			}

			// The script is fetched from the manager again on every focus change.
			scriptViewer.Text = Manager.GetScript(obj);
		}

		#endregion Private functions
	}
}
