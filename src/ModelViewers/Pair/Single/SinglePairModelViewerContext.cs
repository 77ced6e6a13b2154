/*
 * Configures the single-pair comparison viewer by pairing a plain viewer with a tree viewer,
 * offering grouping by type, compare status and sync status, and coloring the source and target
 * headers. Refresh takes the script panel and the dependencies panel from the dock controller. It
 * then applies the manager's source and target friendly names to each panel, or null for both
 * sides when there is no manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Forms;
using Quest.Common.Forms.Controls.Docking;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.UI.ModelViewers.Options;
using Quest.Schema.Common.UI.ModelViewers.Pair.Panels;
using Quest.Schema.Common.UI.ModelViewers.Pair.Single.Panels;
using Quest.Shared;
using Quest.Shared.Options;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Single
{
    public abstract class SinglePairModelViewerContext : ModelViewerContext
    {
        /// <summary>
        /// Builds a detached header strip, 200 by 3 pixels, whose text is "Source" or "Target" and
        /// whose color comes from ApplyStyle without a friendly name.
        /// </summary>
        public static Control CreateHeaderControl(bool isSource)
        {
            var header = new Control();
            ApplyStyle(header, isSource);
            header.Text = isSource ? "Source" : "Target";
            header.Size = new Size(200, 3);
            return header;
        }

        /// <summary>
        /// The header color is chosen in this order: a friendly name whose color converts to a
        /// Color, then the source or target border color from initialized options, then the option
        /// defaults.
        /// </summary>
        public static void ApplyStyle(Control header, bool isSource, FriendlyName friendlyName = null)
        {
            if (friendlyName != null)
            {
                // If ToColor yields no Color, control falls through to the options even though a
                // friendly name was given.
                if (friendlyName.Color.ToColor() is Color color)
                {
                    header.BackColor = color;
                    return;
                }
            }

            var worker = OptionsWorker<SinglePairModelViewerOptions>.Instance;

            // Options that have not been initialized are not used, and the static defaults apply
            // instead.
            if (OptionsWorker<SinglePairModelViewerOptions>.Instance.IsInitialized)
            {
                header.BackColor = isSource ? worker.Options.SourceBorderColor : worker.Options.TargetBorderColor;
                return;
            }

            header.BackColor = isSource
                ? SinglePairModelViewerOptions.Defaults.SourceBorderColor
                : SinglePairModelViewerOptions.Defaults.TargetBorderColor;
        }

        /// <summary>
        /// The base receives a plain viewer and a tree viewer that starts in the tree view.
        /// </summary>
        protected SinglePairModelViewerContext()
            : base(new SinglePairModelPlainViewer(),
                new SinglePairModelTreeViewer
                {
                    View = TreeViewerViews.Tree,
                })
        {
        }

        protected override IEnumerable<DataGroupInfo> DataGroups
        {
            get 
            {
                return new [] { CommonDataGroups.Infos.Type,
                                CommonDataGroups.Infos.CompareStatus,
                                CommonDataGroups.Infos.SyncStatus
                };
            }
        }

        public override void Refresh(ProviderPlatforms platform, IModelViewManager manager, DockContainerControllerAdv dockController)
        {
            // This is a direct cast, so a null manager stays null and takes the else branch, while
            // a manager of another type throws InvalidCastException.
            var singleManager = (ISinglePairModelViewManager) manager;

            var scriptPanel = dockController.Controller.GetPanelControl<PairScriptPanel>(CommonPanels.Infos.SinglePairModel.Script);
            var dependenciesPanel = dockController.Controller.GetPanelControl<SinglePairDependenciesPanel>(CommonPanels.Infos.SinglePairModel.Dependencies);

            if (singleManager != null)
            {
                scriptPanel.ApplySourceStyle(singleManager.SourceFriendlyName);
                scriptPanel.ApplyTargetStyle(singleManager.TargetFriendlyName);

                dependenciesPanel.ApplySourceStyle(singleManager.SourceFriendlyName);
                dependenciesPanel.ApplyTargetStyle(singleManager.TargetFriendlyName);
            }
            else
            {
                scriptPanel.ApplySourceStyle(null);
                scriptPanel.ApplyTargetStyle(null);

                dependenciesPanel.ApplySourceStyle(null);
                dependenciesPanel.ApplyTargetStyle(null);
            }
        }
    }
}
