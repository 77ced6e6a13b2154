// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the popup container editor, a drop-down button
// whose popup window shows a container control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Mask
{
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraEditors
{
    public class PopupContainerProperties
    {
        readonly Control m_owner;
        Size m_popupFormSize;

        internal PopupContainerProperties(Control owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// The size of the popup that shows the container; the container takes it at once, so that what it holds
        /// is laid out at that size.
        /// </summary>
        public Size PopupFormSize
        {
            get { return m_popupFormSize; }
            set
            {
                m_popupFormSize = value;
                m_owner.Size = value;
            }
        }
    }

    /// <summary>
    /// The control a popup container editor shows in its popup; hidden elsewhere.
    /// </summary>
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl()
        {
            PopupContainerProperties = new PopupContainerProperties(this);
            Visible = false;
        }

        public PopupContainerProperties PopupContainerProperties { get; private set; }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItem
    {
        readonly List<EditorButton> m_buttons = new List<EditorButton>();

        public List<EditorButton> Buttons
        {
            get { return m_buttons; }
        }

        public PopupContainerControl PopupControl { get; set; }

        public bool ShowPopupCloseButton { get; set; }

        public bool AutoHeight { get; set; }

        public BorderStyles BorderStyle { get; set; }

        public TextEditStyles TextEditStyle { get; set; }
    }

    /// <summary>
    /// A button with its first editor button's caption and an arrow; a click opens the popup control below it.
    /// </summary>
    public class PopupContainerEdit : SimpleButton
    {
        readonly RepositoryItemPopupContainerEdit m_properties = new RepositoryItemPopupContainerEdit();
        Form m_popup;

        public PopupContainerEdit()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public RepositoryItemPopupContainerEdit Properties
        {
            get { return m_properties; }
        }

        public object EditValue { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            var caption = m_properties.Buttons.Count == 0 ? null : m_properties.Buttons[0].Caption;
            Text = (caption ?? string.Empty) + " \u25BE";
        }

        /// <summary>
        /// Opens the popup, or closes it when open.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_popup == null)
            {
                ShowPopup();
            }
            else
            {
                ClosePopup();
            }
        }

        /// <summary>
        /// Shows the popup control in a borderless window under the button, right-aligned; the window closes on a
        /// click outside it, and gives the control back.
        /// </summary>
        public void ShowPopup()
        {
            var control = m_properties.PopupControl;
            if (control == null)
            {
                return;
            }
            ClosePopup();
            var size = control.PopupContainerProperties.PopupFormSize;
            m_popup = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Size = size.IsEmpty ? control.Size : size
            };
            m_popup.Location = PointToScreen(new Point(Width - m_popup.Width, Height));
            control.Dock = DockStyle.Fill;
            control.Visible = true;
            m_popup.Controls.Add(control);
            var popup = m_popup;
            var filter = new OutsideClickFilter(this, popup);
            Application.AddMessageFilter(filter);
            popup.FormClosed += (sender, e) => Application.RemoveMessageFilter(filter);
            popup.Show(FindForm());
        }

        /// <summary>
        /// Closes the popup when a mouse button goes down on a control outside it and its button.
        /// </summary>
        sealed class OutsideClickFilter : IMessageFilter
        {
            const int WM_LBUTTONDOWN = 0x0201, WM_RBUTTONDOWN = 0x0204, WM_MBUTTONDOWN = 0x0207;
            readonly PopupContainerEdit m_edit;
            readonly Form m_popup;

            public OutsideClickFilter(PopupContainerEdit edit, Form popup)
            {
                m_edit = edit;
                m_popup = popup;
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN)
                {
                    var control = Control.FromHandle(m.HWnd);
                    if (control != null && control != m_edit && !m_popup.Contains(control) && control != m_popup && m_edit.m_popup == m_popup)
                    {
                        m_edit.ClosePopup();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Closes the popup and gives the focus back to the form it opened from, to this editor in it (the form
        /// has no focused control once the popup window is gone).
        /// </summary>
        public void ClosePopup()
        {
            var popup = m_popup;
            m_popup = null;
            if (popup != null)
            {
                var control = m_properties.PopupControl;
                popup.Controls.Remove(control);
                control.Visible = false;
                popup.Close();
                popup.Dispose();
                Focus();
            }
        }
    }
}
