// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the popup container editor, a drop-down button
// whose popup shows a container control; the key shortcut and serializable appearance of editor buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}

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
        /// <summary>
        /// The size of the popup that shows the container.
        /// </summary>
        public Size PopupFormSize { get; set; }
    }

    /// <summary>
    /// The control a popup container editor shows in its popup; hidden elsewhere.
    /// </summary>
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl()
        {
            PopupContainerProperties = new PopupContainerProperties();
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
        ToolStripDropDown m_popup;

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

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPopup();
        }

        public void ShowPopup()
        {
            var control = m_properties.PopupControl;
            if (control == null)
            {
                return;
            }
            ClosePopup();
            var size = control.PopupContainerProperties.PopupFormSize;
            control.Visible = true;
            var host = new ToolStripControlHost(control) { AutoSize = false, Size = size.IsEmpty ? control.Size : size, Margin = Padding.Empty };
            m_popup = new ToolStripDropDown { Padding = Padding.Empty };
            m_popup.Items.Add(host);
            m_popup.Show(this, new Point(Width - host.Width, Height));
        }

        public void ClosePopup()
        {
            if (m_popup != null)
            {
                m_popup.Close();
                m_popup = null;
            }
        }
    }
}
