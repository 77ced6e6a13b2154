/*
 * Specializes the viewer context for comparing one source with several targets, using only a plain
 * viewer; the tree viewer becomes the base's fake. Refresh takes the script panel and the targets
 * panel from the dock controller and initializes both with the plain viewer's TargetIndexHolder,
 * so the two panels work from the same holder.
 */
using Quest.Common.Forms.Controls.Docking;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.UI.ModelViewers.Pair.Panels;
using Quest.Shared;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    public abstract class MultiPairModelViewerContext : ModelViewerContext
    {

        protected MultiPairModelViewerContext() : base(new MultiPairModelPlainViewer(), null)
        {
        }

        public MultiPairModelPlainViewer PlainViewer
        {
            get
            {
                // The cast always holds, because the constructor always passes a
                // MultiPairModelPlainViewer.
                return (MultiPairModelPlainViewer)base.PlainViewer;
            }
        }

        protected override System.Collections.Generic.IEnumerable<DataGroupInfo> DataGroups
        {
            get
            {
                return new DataGroupInfo[]
                {
                    CommonDataGroups.Infos.Type,
                    CommonDataGroups.Infos.CompareStatus,
                    CommonDataGroups.Infos.SyncStatus 
                };
            }
        }

        public override void Refresh(ProviderPlatforms platform, IModelViewManager manager, DockContainerControllerAdv dockController)
        {
            // An explicit cast: a null manager stays null and takes the else branch, while a
            // manager of any other type throws InvalidCastException.
            var multiPairManager = (IMultiPairModelViewManager)manager;
            var scriptPanel = dockController.Controller.GetPanelControl<PairScriptPanel>(CommonPanels.Infos.MultiPairModel.Script);
            if (multiPairManager != null)
            {
                scriptPanel.ApplySourceStyle(multiPairManager.SourceFriendlyName);
                scriptPanel.ApplyTargetStyle(multiPairManager.TargetFriendlyName);
            }
            else
            {
                // Without a manager, both styles are still applied, with null names.
                scriptPanel.ApplySourceStyle(null);
                scriptPanel.ApplyTargetStyle(null);
            }
            // Runs in both branches, so InitializeMulti receives a null manager when none was
            // given.
            scriptPanel.InitializeMulti(PlainViewer.TargetIndexHolder, multiPairManager);
            var targetsPanel = dockController.Controller.GetPanelControl<MultiPairModelTargetsPanel>(CommonPanels.Infos.MultiPairModel.Targets);
            targetsPanel.Initialize(PlainViewer.TargetIndexHolder, PlainViewer.TargetRecordsHolder);
        }
    }
}
