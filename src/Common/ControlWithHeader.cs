/*
 * Stacks a header bar above a control of type TControl, both created in the constructor. The
 * header comes from SinglePairModelViewerContext.CreateHeaderControl(true), and the control comes
 * from its parameterless constructor. The setup brackets the child's configuration with BeginInit
 * and EndInit when it implements ISupportInitialize. Clicks on this container move focus to the
 * inner control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Quest.Schema.Common.UI.ModelViewers.Pair.Single;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Quest.Schema.Common.UI.Common
{
    /// <summary>
    /// Represents an extension of a given control with specified header.
    /// </summary>
    /// <typeparam name="TControl">Type of extended control.</typeparam>
    /// <remarks>Also does not initialize header with task. Should be done by user.</remarks>
    public class ControlWithHeader<TControl> : XtraUserControl, IControlWithHeader
        where TControl : Control, new()
    {
        private readonly Control m_header;
        private readonly TControl m_control;

        public ControlWithHeader()
        {
            this.m_header = SinglePairModelViewerContext.CreateHeaderControl(true);
            this.m_control = new TControl();
            // Paired with the EndInit after the layout is set, so an ISupportInitialize child
            // receives its property changes as one batch.
            if (this.m_control is ISupportInitialize)
                ((ISupportInitialize)this.m_control).BeginInit();
            this.SuspendLayout();
            // 
            // m_header
            // 
            this.m_header.Dock = DockStyle.Top;
            this.m_header.Location = new System.Drawing.Point(0, 0);
            this.m_header.Name = "m_header";
            this.m_header.Padding = new System.Windows.Forms.Padding(4);
            this.m_header.Size = new System.Drawing.Size(216, 22);
            this.m_header.TabIndex = 1;
            this.m_header.Text = "Header";
            // 
            // m_control
            // 
            this.m_control.Dock = DockStyle.Fill;
            // Location and size only hold until docking runs. The 22-pixel header plus the
            // 197-pixel control make up the 219-pixel height set below.
            this.m_control.Location = new System.Drawing.Point(0, 22);
            this.m_control.Name = "control";
            this.m_control.Size = new System.Drawing.Size(216, 197);
            this.m_control.TabIndex = 2;
            this.m_control.Visible = true;
            // 
            // ControlWithHeader
            // 
            this.Controls.Add(this.m_control);
            // The Fill control is added before the Top header. WinForms docks in reverse order of
            // addition, so the header takes its 22 pixels first and the control fills what
            // remains.
            this.Controls.Add(this.m_header);
            this.Name = "ControlWithHeader";
            this.Size = new System.Drawing.Size(216, 219);
            if (this.m_control is ISupportInitialize)
                ((ISupportInitialize)this.m_control).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <value>The control.</value>
        [Browsable(false)]
        public TControl Control
        {
            // Returns the instance built in the constructor. The field is readonly, so it never
            // changes.
            get { return this.m_control; }
        }

        /// <summary>
        /// Gets the header control.
        /// </summary>
        /// <value>The header control.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Header
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_header; }
        }

        #region Overrides of Control

        protected override void OnClick(EventArgs e)
        {
            // make sure that it works in the dialog if you navigate with
            // tab until viewer (headers don't have tab stops and it will not work)
            this.m_control.Focus();

            // Focus moves before base.OnClick raises Click, so Click handlers already see the
            // inner control focused.
            base.OnClick(e);
        }
        #endregion
    }
}
