// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the form, label, button, text, check and
// combo editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public enum ImageLocation
    {
        Default,
        MiddleCenter,
        MiddleLeft,
        MiddleRight
    }

    public class SimpleButton : Button
    {
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    public class LabelControl : Label
    {
        readonly AppearanceObject m_appearance = new AppearanceObject();

        public LabelControl()
        {
            AutoSize = true;
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; }
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }

        protected override void OnCreateControl()
        {
            var options = m_appearance.TextOptions;
            int row = options.VAlignment == VertAlignment.Center ? 1 : options.VAlignment == VertAlignment.Bottom ? 2 : 0;
            int column = options.HAlignment == HorzAlignment.Center ? 1 : options.HAlignment == HorzAlignment.Far ? 2 : 0;
            TextAlign = (ContentAlignment)(1 << (row * 4 + column));
            base.OnCreateControl();
        }
    }

    public class TextEdit : TextBox
    {
        readonly RepositoryItemTextEdit m_properties = new RepositoryItemTextEdit();

        public RepositoryItemTextEdit Properties
        {
            get { return m_properties; }
        }
    }

    public class CheckEdit : CheckBox
    {
        readonly RepositoryItemCheckEdit m_properties;

        public CheckEdit()
        {
            m_properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties
        {
            get { return m_properties; }
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        readonly RepositoryItemComboBox m_properties;

        public ComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            m_properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties
        {
            get { return m_properties; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph,
        Close,
        Right,
        Left,
        Up,
        Down,
        OK,
        Plus,
        Minus,
        Undo,
        Redo,
        Delete,
        Search,
        Clear,
        Combo,
        Ellipsis,
        DropDown
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image,
            KeyShortcut shortcut, SerializableAppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        {
            Kind = kind;
            Caption = caption;
            Visible = visible;
            Image = image;
            ToolTip = toolTip;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; private set; }

        public bool Visible { get; set; }

        public string Caption { get; set; }

        public Image Image { get; set; }

        public string ToolTip { get; set; }

        public object Tag { get; set; }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an editor.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public bool ReadOnly { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        readonly CheckBox m_owner;

        /// <summary>
        /// The settings of the check box a grid paints in a cell.
        /// </summary>
        public RepositoryItemCheckEdit()
        {
        }

        internal RepositoryItemCheckEdit(CheckBox owner)
        {
            m_owner = owner;
        }

        public bool AutoHeight { get; set; }

        public StyleIndeterminate NullStyle { get; set; }

        public string Caption
        {
            get { return m_owner.Text; }
            set { m_owner.Text = value; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        readonly ComboBox m_owner;
        readonly System.Collections.Generic.List<EditorButton> m_buttons = new System.Collections.Generic.List<EditorButton>();

        internal RepositoryItemComboBox(ComboBox owner)
        {
            m_owner = owner;
        }

        public ComboBox.ObjectCollection Items
        {
            get { return m_owner.Items; }
        }

        public System.Collections.Generic.List<EditorButton> Buttons
        {
            get { return m_buttons; }
        }
    }
}
