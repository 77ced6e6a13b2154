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
        MiddleRight,
        TopCenter,
        BottomCenter
    }

    public class SimpleButton : Button
    {
        /// <summary>
        /// Where the image stands on the button.
        /// </summary>
        public ImageLocation ImageLocation
        {
            get { return ImageAlign == ContentAlignment.MiddleCenter ? ImageLocation.MiddleCenter : ImageLocation.Default; }
            set
            {
                ImageAlign = value == ImageLocation.MiddleLeft || value == ImageLocation.Default ? ContentAlignment.MiddleLeft
                    : value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight
                    : value == ImageLocation.TopCenter ? ContentAlignment.TopCenter
                    : value == ImageLocation.BottomCenter ? ContentAlignment.BottomCenter : ContentAlignment.MiddleCenter;
            }
        }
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

        /// <summary>
        /// Whether it is checked, as a bool.
        /// </summary>
        public object EditValue
        {
            get { return Checked; }
            set { Checked = Equals(value, true); }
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

    /// <summary>
    /// A change of an editor's value about to be made; Cancel keeps the old value.
    /// </summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
        }

        public ButtonPredefines Kind { get; private set; }

        public bool Visible { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an editor.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public virtual bool ReadOnly { get; set; }

        /// <summary>
        /// Raised before an editor of these settings takes a value the user gives it.
        /// </summary>
        public event ChangingEventHandler EditValueChanging;

        /// <summary>
        /// Raises EditValueChanging; false when a handler cancels the change.
        /// </summary>
        internal bool RaiseEditValueChanging(object oldValue, object newValue)
        {
            var args = new ChangingEventArgs(oldValue, newValue);
            EditValueChanging?.Invoke(this, args);
            return !args.Cancel;
        }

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
        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            return GetDisplayText(editValue);
        }

        public virtual string GetDisplayText(object editValue)
        {
            return Convert.ToString(editValue);
        }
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

namespace DevExpress.XtraEditors.ViewInfo
{
    static class NamespaceMarker
    {
    }
}
