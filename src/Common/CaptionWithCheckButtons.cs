/*
 * A caption bar user control: a label on the left, with Check All and Uncheck All buttons at its
 * right edge. Clicks on the buttons are raised again as CheckAllClicked and ClearAllClicked, with
 * this control as the sender. The Mode flags decide which of the three parts are shown. applyMode
 * then moves the check button and widens the label into the space that frees up. It runs when Mode
 * is set and again when visibility changes, because it does nothing while the control is hidden.
 * Tooltip settings go to the inner controls, and ToolTipType changes are announced through the
 * IToolTipSupportedControl event.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using Quest.Common.Forms.DE;

namespace Quest.Schema.Common.UI.Common
{
    public partial class CaptionWithCheckButtons : DevExpress.XtraEditors.XtraUserControl, IToolTipSupportedControl
    {
        #region Public events

        public event EventHandler CheckAllClicked;

        public event EventHandler ClearAllClicked;

        #endregion Public events

        #region Event raisers

        /// <summary>
        /// InitializeComponent wires this to buttonCheckAll.Click. It raises the event again with
        /// this control as sender, so subscribers never see the inner button.
        /// </summary>
        private void OnCheckAllClicked(object sender, EventArgs e)
        {
            if (!ReferenceEquals(CheckAllClicked, null))
            {
                CheckAllClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Works like OnCheckAllClicked, for the Uncheck All button.
        /// </summary>
        private void OnClearAllClicked(object sender, EventArgs e)
        {
            if (!ReferenceEquals(ClearAllClicked, null))
            {
                ClearAllClicked(this, EventArgs.Empty);
            }
        }

        #endregion Event raisers

        /// <summary>
        /// Only applyMode reads this; a change takes effect through the Mode setter.
        /// </summary>
        private ShowCaptionMode m_mode = ShowCaptionMode.All;

        public CaptionWithCheckButtons()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // applyMode skips layout while the control is hidden, so a Mode set before the control
            // is shown is applied here.
            applyMode();
        }

        public ShowCaptionMode Mode
        {
            get
            {
                return m_mode;
            }

            set
            {
                m_mode = value;

                applyMode();
            }
        }

        /// <summary>
        /// Sends Text to the inner label; the attributes let the designer show and save it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get
            {
                return this.label.Text;
            }

            set
            {
                this.label.Text = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Browsable(true)]
        public string ButtonCheckAllText
        {
            get
            {
                return this.buttonCheckAll.Text;
            }

            set
            {
                this.buttonCheckAll.Text = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Browsable(true)]
        public string ButtonCheckAllToolTip
        {
            get
            {
                return this.buttonCheckAll.ToolTip;
            }

            set
            {
                this.buttonCheckAll.ToolTip = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Browsable(true)]
        public string ButtonClearAllText
        {
            get
            {
                return this.buttonClearAll.Text;
            }

            set
            {
                this.buttonClearAll.Text = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Browsable(true)]
        public string ButtonClearAllToolTip
        {
            get
            {
                return this.buttonClearAll.ToolTip;
            }

            set
            {
                this.buttonClearAll.ToolTip = value;
            }
        }

        public DevExpress.Utils.ToolTipType ToolTipType
        {
            get
            {
                return labelToolTipController.ToolTipType;
            }

            set
            {
                labelToolTipController.ToolTipType = value;
                // The event is raised after the controller is updated, so handlers read the new
                // type.
                this.OnToolTipTypeChanged();
            }
        }

        private void applyMode()
        {
            // Visible is false while the control is hidden; OnVisibleChanged runs this again once
            // it is shown.
            if (!base.Visible)
            {
                return;
            }

            // The check button is placed first, because the label width below is measured from its
            // Left. At the designer layout (Uncheck All at 729, both buttons 75 wide), with
            // ClearAll set Check All moves to 729 - 75 - 5 = 649. Without ClearAll it takes
            // Uncheck All's place at 729.
            if (m_mode.HasValue(ShowCaptionMode.ClearAll))
            {
                this.buttonCheckAll.Left = this.buttonClearAll.Left - this.buttonCheckAll.Width - 5;
                this.buttonClearAll.Visible = true;
            }
            else
            {
                this.buttonCheckAll.Left = this.buttonClearAll.Left;
                this.buttonClearAll.Visible = false;
            }

            this.buttonCheckAll.Visible = m_mode.HasValue(ShowCaptionMode.CheckAll);
            this.label.Visible = m_mode.HasValue(ShowCaptionMode.Caption);
            if (this.label.Visible)
            {
                // The label starts at 3 and stretches up to the first visible button. With both
                // buttons it is 649 - 3 = 646 wide, with one button 729 - 3 = 726, and with none
                // 729 - 3 + 75 = 801.
                if (m_mode.HasValue(ShowCaptionMode.CheckAll))
                {
                    this.label.Width = this.buttonCheckAll.Left - this.label.Left;
                }
                else if (m_mode.HasValue(ShowCaptionMode.ClearAll))
                {
                    this.label.Width = this.buttonClearAll.Left - this.label.Left;
                }
                else
                {
                    this.label.Width = this.buttonClearAll.Left - this.label.Left + this.buttonClearAll.Width;
                }
            }
        }

        #region IToolTipSupportedControl implementation

        /// <summary>
        /// Backing delegate for the explicitly implemented TypeChanged event, which callers reach
        /// only through IToolTipSupportedControl.
        /// </summary>
        private EventHandler m_toolTipTypeChangedEvent;

        event EventHandler IToolTipSupportedControl.TypeChanged
        {
            add
            {
                m_toolTipTypeChangedEvent += value;
            }

            remove
            {
                m_toolTipTypeChangedEvent -= value;
            }
        }

        private void OnToolTipTypeChanged()
        {
            if (!ReferenceEquals(m_toolTipTypeChangedEvent, null))
            {
                m_toolTipTypeChangedEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// SuperTip and Hint go to the label, which shows them through labelToolTipController;
        /// button tooltips are set on their own.
        /// </summary>
        public SuperToolTip SuperTip
        {
            get
            {
                return label.SuperTip;
            }

            set
            {
                label.SuperTip = value;
            }
        }

        public String Hint
        {
            get
            {
                return label.ToolTip;
            }

            set
            {
                label.ToolTip = value;
            }
        }

        #endregion IToolTipSupportedControl implementation
    }
}
