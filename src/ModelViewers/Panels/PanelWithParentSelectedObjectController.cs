using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers.Panels
{
    /// <summary>
    /// Represents base panel with assumptions that it can provide information about a parent selected object
    /// </summary>
    public class PanelWithParentSelectedObjectController : SchemaBasePanelControl
    {
        /// <summary>
        /// Whether to enable watching <see cref="ModelViewerController.SelectedParentObject"/> independently of IsPanelClosedChanged or not
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_alwaysEnableWatching;

        /// <summary>
        /// Initialize object
        /// </summary>
        public PanelWithParentSelectedObjectController()
        {
            m_changeController = new ChangeHolderController<SearchLevels<string>>(OnFocusedObjectChanged);
        }

        /// <summary>
        /// Whether to enable watching <see cref="ModelViewerController.SelectedParentObject"/> independently of IsPanelClosedChanged or not
        /// </summary>
        public bool AlwaysEnableWatching
        {
            get
            {
                return m_alwaysEnableWatching;
            }
            set
            {
                m_alwaysEnableWatching = value;
                ChangeWatching();
            }
        }
        /// <summary>
        /// Change controller of <see cref="SearchLevels{T}"/> objects
        /// </summary>
        public ChangeHolderController<SearchLevels<string>> FocusedObjectChangeController
        {
            get
            {
                return m_changeController;
            }
        }

        /// <summary>
        /// Change controller of <see cref="SearchLevels{T}"/> objects
        /// </summary>
        private readonly ChangeHolderController<SearchLevels<string>> m_changeController;
        /// <summary>
        /// Detect focused object in the <paramref name="obj"/>
        /// </summary>
        /// <param name="obj">Possible container or objects</param>
        protected virtual void OnFocusedObjectChanged(SearchLevels<string> obj)
        {
        }
        /// <summary>
        /// Method called when parent panel changed status of a panel
        /// </summary>
        protected override void OnIsPanelClosedChanged()
        {
            base.OnIsPanelClosedChanged();
            ChangeWatching();
        }
        /// <summary>
        /// Change whether track <see cref="ModelViewerController.SelectedParentObject"/> or not
        /// </summary>
        private void ChangeWatching()
        {
            m_changeController.Enabled = m_alwaysEnableWatching || !PanelHolder.IsPanelClosed;
        }
    }
}
