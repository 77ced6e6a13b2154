/*
 * Base for two-pane script comparison views. A derived class supplies the hosting Control, clears
 * the panes, loads the source and target texts and styles each side from a friendly name.
 */
namespace Quest.Schema.Common.UI
{
    using System.Windows.Forms;

    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.UI.ModelViewers.Pair;

    public abstract class ScriptsCompareViewer : IPairPanelsView
    {
        #region .ctor

        protected ScriptsCompareViewer()
        {
        }

        #endregion

        #region Properties

        public abstract Control Control { get; }

        #endregion

        #region Methods

        public abstract void Clear();

        public abstract void SetTexts(string sourceText, string targetText);

        public abstract void ApplySourceStyle(FriendlyName friendlyName);

        public abstract void ApplyTargetStyle(FriendlyName friendlyName);

        #endregion
    }
}
