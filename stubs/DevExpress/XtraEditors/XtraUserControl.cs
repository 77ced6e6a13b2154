// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the skinned user control and split container.
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        readonly AppearanceObject m_appearance = new AppearanceObject();

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        protected override void OnCreateControl()
        {
            // The appearance's back color is applied only when the control is created, so later
            // changes to Appearance are not shown; DevExpress applies them.
            if (m_appearance.Options.UseBackColor)
            {
                BackColor = m_appearance.BackColor;
            }
            base.OnCreateControl();
        }
    }

    public enum SplitCollapsePanel
    {
        None,
        Panel1,
        Panel2
    }

    public enum SplitFixedPanel
    {
        None,
        Panel1,
        Panel2
    }

    /// <summary>
    /// A panel of a split container: its controls, text and the least size the splitter leaves it.
    /// </summary>
    public class SplitGroupPanel
    {
        readonly SplitContainerControl m_owner;
        readonly bool m_first;
        int m_minSize;

        internal SplitGroupPanel(SplitContainerControl owner, bool first)
        {
            m_owner = owner;
            m_first = first;
        }

        SplitterPanel Panel
        {
            get { return m_first ? ((SplitContainer)m_owner).Panel1 : ((SplitContainer)m_owner).Panel2; }
        }

        public Control.ControlCollection Controls
        {
            get { return Panel.Controls; }
        }

        public string Text
        {
            get { return Panel.Text; }
            set { Panel.Text = value; }
        }

        public System.Drawing.Color BackColor
        {
            get { return Panel.BackColor; }
            set { Panel.BackColor = value; }
        }

        /// <summary>
        /// The least size of the panel; it holds once the container is large enough for it.
        /// </summary>
        public int MinSize
        {
            get { return m_minSize; }
            set
            {
                m_minSize = value;
                m_owner.ApplyMinSizes();
            }
        }
    }

    public enum SplitPanelVisibility
    {
        Both,
        Panel1,
        Panel2
    }

    public class SplitContainerControl : SplitContainer, System.ComponentModel.ISupportInitialize
    {
        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
        }

        readonly AppearanceObject m_appearance = new AppearanceObject();
        readonly SplitGroupPanel m_panel1;
        readonly SplitGroupPanel m_panel2;

        public SplitContainerControl()
        {
            m_panel1 = new SplitGroupPanel(this, true);
            m_panel2 = new SplitGroupPanel(this, false);
        }

        public new SplitGroupPanel Panel1
        {
            get { return m_panel1; }
        }

        public new SplitGroupPanel Panel2
        {
            get { return m_panel2; }
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return (SplitFixedPanel)(int)base.FixedPanel; }
            set { base.FixedPanel = (FixedPanel)(int)value; }
        }

        internal void ApplyMinSizes()
        {
            int size = Orientation == Orientation.Vertical ? Width : Height;
            if (m_panel1.MinSize + m_panel2.MinSize + SplitterWidth <= size)
            {
                Panel1MinSize = m_panel1.MinSize;
                Panel2MinSize = m_panel2.MinSize;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyMinSizes();
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        /// <summary>
        /// Which panels are shown; the other one is collapsed.
        /// </summary>
        public SplitPanelVisibility PanelVisibility
        {
            get
            {
                return Panel1Collapsed ? SplitPanelVisibility.Panel2 : Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both;
            }
            set
            {
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }

        /// <summary>
        /// False stacks the panels one above the other.
        /// </summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        /// <summary>
        /// The panel that the splitter collapses when double-clicked.
        /// </summary>
        public SplitCollapsePanel CollapsePanel { get; set; }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (CollapsePanel == SplitCollapsePanel.Panel1)
            {
                Panel1Collapsed = !Panel1Collapsed;
            }
            else if (CollapsePanel == SplitCollapsePanel.Panel2)
            {
                Panel2Collapsed = !Panel2Collapsed;
            }
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// The size of the fixed panel: the second one's when it is fixed, else the first one's.
        /// </summary>
        public int SplitterPosition
        {
            get { return FixedPanel == SplitFixedPanel.Panel2 ? Size2 - SplitterDistance - SplitterWidth : SplitterDistance; }
            set
            {
                var distance = FixedPanel == SplitFixedPanel.Panel2 ? Size2 - value - SplitterWidth : value;
                SplitterDistance = Math.Max(Panel1MinSize, Math.Min(distance, Size2 - Panel2MinSize - SplitterWidth));
            }
        }

        int Size2
        {
            get { return Orientation == Orientation.Vertical ? Width : Height; }
        }

        protected override void OnCreateControl()
        {
            // As in XtraUserControl, the back color reaches both panels only when the control is
            // created, not on later changes to Appearance.
            if (m_appearance.Options.UseBackColor)
            {
                Panel1.BackColor = m_appearance.BackColor;
                Panel2.BackColor = m_appearance.BackColor;
            }
            base.OnCreateControl();
        }
    }
}
