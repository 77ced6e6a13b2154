// Stand-in for Quest.Common.Forms.Controls.Docking (the maker's forms library): dock panels and
// their holders.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quest.Common.Forms.Controls.Docking
{
    public interface IDockContainerController
    {
        IEnumerable<PanelControlHolder> Holders { get; }
    }

    public interface IDockContainerControl
    {
        IDockContainerController Controller { get; }
    }

    public interface IDockPanelControl
    {
        void SetPanelHolder(PanelControlHolder holder);
    }

    /// <summary>
    /// Holds the user control of one dock panel.
    /// </summary>
    public class PanelControlHolder
    {
        bool m_visible = true;

        public PanelControlHolder(UserControl userControl)
        {
            UserControl = userControl;
            var panel = userControl as IDockPanelControl;
            if (panel != null)
            {
                panel.SetPanelHolder(this);
            }
        }

        public UserControl UserControl { get; private set; }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible != value)
                {
                    m_visible = value;
                    var handler = VisibleChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler VisibleChanged;
    }
}
