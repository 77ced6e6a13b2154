/*
 * Panel that shows the focused object's source and target scripts side by side in a compare viewer
 * obtained from the DI container. The viewer is created only on DI activation, so the style and
 * focus methods depend on activation having run first. InitializeMulti subscribes to a target
 * index holder, and each change restyles the target side with the multi-pair manager's current
 * target name.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Properties;
using Quest.Shared;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Panels
{
	public partial class PairScriptPanel : PairModelPanel, IPairPanelsView
	{
		#region Construction
		public PairScriptPanel()
		{
			InitializeComponent();
		}
		#endregion Construction



		#region Private functions

		protected override void OnDIContainerActivated()
		{
			base.OnDIContainerActivated();

			m_scriptsViewer = DIContainer.Get<ScriptViewerService>().CreateScriptsCompareViewer();
			m_scriptsViewer.Control.Dock = DockStyle.Fill;

			// Removes the existing children first, so a repeated activation replaces the previous
			// viewer instead of stacking a second one.
			Controls.Clear();
			Controls.Add(m_scriptsViewer.Control);
		}

		public void ApplySourceStyle(FriendlyName friendlyName)
		{
			m_scriptsViewer.ApplySourceStyle(friendlyName);
		}

		public void ApplyTargetStyle(FriendlyName friendlyName)
		{
			m_scriptsViewer.ApplyTargetStyle(friendlyName);
		}

		public void InitializeMulti(ChangeHolder<int> targetIndexHolder, IMultiPairModelViewManager multiPairManager)
		{
			m_multiPairManager = multiPairManager;
			// Unhooks the previous holder before switching, so an old holder no longer restyles
			// this panel; passing null leaves the panel unsubscribed.
			if (!ReferenceEquals(m_targetIndexHolder, null))
			{
				m_targetIndexHolder.Changed -= targetIndexHolder_Changed;
			}
			m_targetIndexHolder = targetIndexHolder;
			if (!ReferenceEquals(m_targetIndexHolder, null))
			{
				m_targetIndexHolder.Changed += targetIndexHolder_Changed;
			}
		}

		protected override void OnFocusedObjectChanged(SearchLevels<string> obj)
		{
			if (ReferenceEquals(obj, null))
			{
				m_scriptsViewer.Clear();
				return;
			}

			var watch = new Stopwatch();
			watch.Start();
			string source;
			string target;
			Manager.GetObjectScripts(obj, out source, out target);
			watch.Stop();
			watch.Reset();
			watch.Start();

			// Only when both scripts are null or empty do both sides show the empty-script
			// resource text; a single empty side is shown as it is.
			if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(target))
			{
				source = Resources.ScriptsPanels_EmptyScript;
				target = Resources.ScriptsPanels_EmptyScript;
			}

			m_scriptsViewer.SetTexts(source, target);
			watch.Stop();
			watch.Reset();
		}

		private void targetIndexHolder_Changed(object sender, System.EventArgs e)
		{
			ApplyTargetStyle(m_multiPairManager.TargetFriendlyName);
		}
		#endregion Private functions
	}
}
