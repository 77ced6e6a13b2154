using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    /// <summary>
    /// Represents panel with the <see cref="TargetsViewer"/> control
    /// </summary>
    public partial class MultiPairModelTargetsPanel : SchemaBasePanelControl
    {
        #region Constructors
        /// <summary>
        /// Initializes object
        /// </summary>
        public MultiPairModelTargetsPanel()
        {
            InitializeComponent();
            targetsViewer.InitializeGridController(new TargetsViewerController());
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Initialize with the holders with targets and target index
        /// </summary>
        /// <param name="targetIndexHolder">Target index holder</param>
        /// <param name="targetRecordsHolder">Target source holder</param>
        public void Initialize(ChangeHolder<int> targetIndexHolder,
            ChangeHolder<List<TargetRecord>> targetRecordsHolder)
        {
            if (!ReferenceEquals(m_targetIndexHolder, null))
                m_targetIndexHolder.Changed -= targetIndexHolder_Changed;
            m_targetIndexHolder = targetIndexHolder;
            if (!ReferenceEquals(m_targetIndexHolder, null))
                m_targetIndexHolder.Changed += targetIndexHolder_Changed;
            if (!ReferenceEquals(m_targetRecordsHolder, null))
                m_targetRecordsHolder.Changed -= targetRecordsHolder_Changed;
            m_targetRecordsHolder = targetRecordsHolder;
            if (!ReferenceEquals(m_targetRecordsHolder, null))
            {
                m_targetRecordsHolder.Changed += targetRecordsHolder_Changed;
                targetRecordsHolder_Changed(m_targetRecordsHolder, EventArgs.Empty);
            }
            if (!ReferenceEquals(m_targetIndexHolder, null))
                targetIndexHolder_Changed(m_targetIndexHolder, EventArgs.Empty);
        }

        /// <summary>
        /// Get checked targets
        /// </summary>
        /// <returns>Checked targets</returns>
        public List<TargetRecord> GetCheckedTargets()
        {
            return targetsViewer.GetChecked();
        }
        /// <summary>
        /// Clear the <see cref="SchemaBasePanelControl.Clear"/>
        /// </summary>
        public override void Clear()
        {
            targetsViewer.Clear();
        }
        #endregion

        private Quest.Shared.Changing.ChangeHolder<int> m_targetIndexHolder;
        private Quest.Shared.Changing.ChangeHolder<System.Collections.Generic.List<TargetRecord>> m_targetRecordsHolder;
        /// <summary>
        /// Handler for <see cref="TargetsViewer.TargetIndexChanged"/> event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameters of the event</param>
        private void targetsViewer_TargetIndexChanged(object sender, EventArgs e)
        {
            if (!ReferenceEquals(m_targetIndexHolder, null))
                m_targetIndexHolder.SetValue(targetsViewer.TargetIndex);
        }
        /// <summary>
        /// Handler for <see cref="ChangeHolder{T}.Changed"/> event of <see cref="m_targetRecordsHolder"/>
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameters of the event</param>
        private void targetRecordsHolder_Changed(object sender, EventArgs e)
        {
            targetsViewer.SetDataSource(m_targetRecordsHolder.Value);
        }
        /// <summary>
        /// Handler for <see cref="ChangeHolder{T}.Changed"/> event of <see cref="m_targetIndexHolder"/>
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameters of the event</param>
        private void targetIndexHolder_Changed(object sender, EventArgs e)
        {
            targetsViewer.TargetIndex = m_targetIndexHolder.Value;
        }
    }
}
