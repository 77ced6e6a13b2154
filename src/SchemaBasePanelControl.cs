using System;
using System.Diagnostics;
using Quest.Common.Forms.Controls.Docking;
using Quest.Common.Forms.Controls;

namespace Quest.Schema.Common.UI
{
    /// <summary>
    /// Represents base for panels in the <see cref="IMainFrameForm"/>
    /// </summary>
    public class SchemaBasePanelControl : SchemaBaseControl, IDockPanelControl
    {
      
        /// <summary>
        /// Get panel holder for this panel
        /// </summary>
        public PanelControlHolder PanelHolder
        {
            get
            {
                return m_panelHolder;
            }
        }
        
        /// <summary>
        /// Clear all data and released control to the initial state
        /// </summary>
        public virtual void Clear()
        {
        }
        /// <summary>
        /// Method called when parent panel changed status of a panel
        /// </summary>
        protected virtual void OnIsPanelClosedChanged()
        {
        }
        /// <summary>
        /// Handler called when visibility of the panel holder has changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Parameters of a event</param>
        void parentPanel_IsPanelClosedChanged(object sender, EventArgs e)
        {
            OnIsPanelClosedChanged();
        }
        /// <summary>
        ///  Panel holder for this panel
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PanelControlHolder m_panelHolder;

        /// <summary>
        /// Set panel holder
        /// </summary>
        /// <param name="holder">Panel holder</param>
        void IDockPanelControl.SetPanelHolder(PanelControlHolder holder)
        {
            if (!ReferenceEquals(m_panelHolder, null))
            {
                m_panelHolder.VisibleChanged -= parentPanel_IsPanelClosedChanged;
            }
            m_panelHolder = holder;
            if (!ReferenceEquals(m_panelHolder, null))
            {
                m_panelHolder.VisibleChanged += parentPanel_IsPanelClosedChanged;
                OnIsPanelClosedChanged();
            }
        }
    }
}
