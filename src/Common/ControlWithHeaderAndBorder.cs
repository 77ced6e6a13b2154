/*
 * Hosts a ControlWithHeader<TControl> inset inside this control, so the uncovered strip around it
 * acts as a border. The border width is not stored: it is the inner control's left offset, and
 * setting it moves and resizes the inner control to match. The border color is kept in a field and
 * only painted as this control's background while the width is nonzero. Both border setters end in
 * setBackColor, which keeps the painted background in step with the current width. Control and
 * Header pass through to the inner control, and a click on the border area moves focus into it.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Schema.Common.UI.Common
{
	public class ControlWithHeaderAndBorder<TControl> : XtraUserControl, IControlWithHeaderAndBorder
        where TControl : Control, new()
	{
		#region Fields

		/// <summary>
		/// Color painted in the border strip. It starts as this control's BackColor at construction
		/// and is applied by setBackColor only while the border width is nonzero.
		/// </summary>
		private Color m_borderColor;
        private readonly ControlWithHeader<TControl> m_control;
		private readonly ViewStyleStorage m_viewStyle;

		#endregion // Fields

		#region ~Default

		public ControlWithHeaderAndBorder()
		{
			m_viewStyle = new ViewStyleStorage(this);
            m_borderColor = this.BackColor;
            // 
            // ControlWithHeaderAndBorder
            // 
            m_control = new ControlWithHeader<TControl>();
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(216, 219);
            // 
            // mainControl
            // 
            m_control.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // These designer values set the starting border width to 3. The inner control is
            // 210x213 inside the 216x219 outer size, which leaves 3 pixels on every side.
            m_control.Location = new System.Drawing.Point(3, 3);
            m_control.Name = "mainControl";
            m_control.Size = new System.Drawing.Size(210, 213);
            m_control.TabIndex = 0;
            // 
            // ControlWithHeaderAndBorder
            // 
            this.Controls.Add(m_control);
            this.Name = "ControlWithHeaderAndBorder";
            this.ResumeLayout(false);
    
		}

		#endregion // ~Default

		#region Properties

		#region Interface

		#region IControlWithHeaderAndBorder

		[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility
            (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		Color IControlWithHeaderAndBorder.BorderColor
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_borderColor; }
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_borderColor = value;
				setBackColor();
			}
		}

		[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility
            (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		int IControlWithHeaderAndBorder.BorderWidth
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_control.Left; }
			set
			{
				// An unchanged width returns early and skips both the re-layout and the appearance
				// update.
				if (m_control.Left == value)
					return;
				m_control.Top = m_control.Left = value;
                // The inner control shrinks by the width on both sides. For example, an outer size
                // of 216x219 with width 5 gives a 206x209 inner control at (5, 5).
                m_control.Height = Height - (value * 2);
                m_control.Width = Width - (value * 2);
				setBackColor();
			}
		}

		#endregion // IControlWithHeaderAndBorder

		#endregion // Interface

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility
            (System.ComponentModel.DesignerSerializationVisibility.Content)]
        public TControl Control
        {
            get { return m_control.Control; }
        }

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Browsable(true)]
		public ViewStyleStorage ViewStyle
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_viewStyle; }
		}

        public Control Header
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_control.Header; }
        }

		#endregion // Properties

        #region Methods

        /// <summary>
        /// Focus moves to the inner control before the base Click event fires. A click on the bare
        /// border strip therefore acts like activating the hosted content.
        /// </summary>
        protected override void OnClick(System.EventArgs e)
        {
            m_control.Focus();
            base.OnClick(e);
        }

		private void setBackColor()
		{
            // With no visible strip the custom background is switched off, which restores the
            // default appearance. Otherwise the stored border color is painted behind the inner
            // control.
            if (((IControlWithHeaderAndBorder)this).BorderWidth == 0)
			{
				Appearance.BackColor = Color.Empty;
				Appearance.Options.UseBackColor = false;
			}
			else
			{
                Appearance.BackColor = m_borderColor;
				Appearance.Options.UseBackColor = true;
			}
		}

        #endregion // Methods
    }
}
