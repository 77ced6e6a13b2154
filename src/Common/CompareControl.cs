/*
 * Builds a split view that holds one header-wrapped TControl in each panel. The constructor docks
 * the left control into the first panel and the right control into the second, then fills itself
 * with the split. Callers reach the two controls through the typed properties, or through
 * ICompareControl when they don't know TControl. The Orientation property only forwards to the
 * split, so changing it rearranges the two panels without rebuilding them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Schema.Common.UI.Common
{
    /// <summary>
    /// Two controls under headers side by side (the source left, the target right), or one above the other
    /// </summary>
    public class CompareControl<TControl> : XtraUserControl, ICompareControl
        where TControl : Control, new()
    {
        private readonly SplitContainer m_split;
        private readonly ControlWithHeader<TControl> m_left;
        private readonly ControlWithHeader<TControl> m_right;

        public CompareControl()
        {
            m_left = new ControlWithHeader<TControl> { Dock = DockStyle.Fill, Name = "m_left" };
            m_right = new ControlWithHeader<TControl> { Dock = DockStyle.Fill, Name = "m_right" };
            m_split = new SplitContainer { Dock = DockStyle.Fill, Name = "m_split" };
            m_split.Panel1.Controls.Add(m_left);
            m_split.Panel2.Controls.Add(m_right);
            Controls.Add(m_split);
        }

        /// <summary>
        /// Hidden from the designer's property grid because the control is created in the
        /// constructor and is meant to be reached from code.
        /// </summary>
        [Browsable(false)]
        public ControlWithHeader<TControl> LeftControl
        {
            get { return m_left; }
        }

        [Browsable(false)]
        public ControlWithHeader<TControl> RightControl
        {
            get { return m_right; }
        }

        /// <summary>
        /// The explicit implementations return the same two controls, typed only as their header
        /// interface.
        /// </summary>
        IControlWithHeader ICompareControl.LeftControl
        {
            get { return m_left; }
        }

        IControlWithHeader ICompareControl.RightControl
        {
            get { return m_right; }
        }

        /// <summary>
        /// Vertical puts the two controls side by side, Horizontal one above the other
        /// </summary>
        public Orientation Orientation
        {
            get { return m_split.Orientation; }
            set { m_split.Orientation = value; }
        }

        /// <summary>
        /// Does no more than the Orientation setter.
        /// </summary>
        public void ChangeOrientation(Orientation orientation)
        {
            Orientation = orientation;
        }
    }
}
