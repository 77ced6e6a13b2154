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

        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set { SplitterDistance = Math.Max(Panel1MinSize, Math.Min(value, (Orientation == Orientation.Vertical ? Width : Height) - Panel2MinSize - SplitterWidth)); }
        }

        protected override void OnCreateControl()
        {
            if (m_appearance.Options.UseBackColor)
            {
                Panel1.BackColor = m_appearance.BackColor;
                Panel2.BackColor = m_appearance.BackColor;
            }
            base.OnCreateControl();
        }
    }
}
