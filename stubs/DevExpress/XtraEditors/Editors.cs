// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the form, label, button, text, check and
// combo editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// An empty Form: unlike DevExpress's XtraForm, it applies no skin or look-and-feel to the
    /// window.
    /// </summary>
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
        /// <summary>
        /// Where the image stands beside the text.
        /// </summary>
        public ImageLocation ImageLocation
        {
            get { return ImageAlign == ContentAlignment.MiddleLeft ? ImageLocation.MiddleLeft : ImageAlign == ContentAlignment.MiddleRight ? ImageLocation.MiddleRight : ImageLocation.MiddleCenter; }
            set
            {
                ImageAlign = value == ImageLocation.MiddleLeft ? ContentAlignment.MiddleLeft : value == ImageLocation.MiddleRight ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
                TextImageRelation = value == ImageLocation.MiddleLeft ? TextImageRelation.ImageBeforeText : value == ImageLocation.MiddleRight ? TextImageRelation.TextBeforeImage : TextImageRelation.Overlay;
            }
        }

        ToolTip m_toolTip;

        /// <summary>
        /// The text of the button's tool tip.
        /// </summary>
        public string ToolTip
        {
            get { return m_toolTip == null ? string.Empty : m_toolTip.GetToolTip(this); }
            set
            {
                if (m_toolTip == null)
                {
                    m_toolTip = new ToolTip();
                }
                m_toolTip.SetToolTip(this, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_toolTip != null)
            {
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        readonly UserLookAndFeel m_lookAndFeel;

        public SimpleButton()
        {
            m_lookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return m_lookAndFeel; }
        }
    }

    public class SpinEdit : NumericUpDown
    {
        readonly UserLookAndFeel m_lookAndFeel;

        public SpinEdit()
        {
            m_lookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return m_lookAndFeel; }
        }
    }

    public class ColorEdit : ComboBox
    {
        readonly UserLookAndFeel m_lookAndFeel;

        public ColorEdit()
        {
            m_lookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return m_lookAndFeel; }
        }
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    public enum ImageAlignToText
    {
        None,
        LeftCenter,
        RightCenter,
        TopCenter,
        BottomCenter
    }

    public enum LineLocation
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public enum LabelLineOrientation
    {
        Default,
        Horizontal,
        Vertical
    }

    public class LabelControl : Label
    {
        /// <summary>
        /// Whether the label draws a line across itself, at the line location.
        /// </summary>
        public bool LineVisible { get; set; }

        public LineLocation LineLocation { get; set; }

        public LabelLineOrientation LineOrientation { get; set; }

        void PaintLine(PaintEventArgs e)
        {
            if (LineVisible)
            {
                if (LineOrientation == LabelLineOrientation.Vertical)
                {
                    e.Graphics.DrawLine(SystemPens.ControlDark, Width / 2, 0, Width / 2, Height);
                }
                else
                {
                    int y = LineLocation == LineLocation.Top ? 0 : LineLocation == LineLocation.Bottom ? Height - 1 : Height / 2;
                    e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
                }
            }
        }

        readonly AppearanceObject m_appearance = new AppearanceObject();
        readonly ToolTip m_ownToolTip = new ToolTip();
        string m_toolTip = string.Empty;
        SuperToolTip m_superTip;
        ToolTipController m_toolTipController;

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
            // Horizontal and Vertical both only turn AutoSize on and read back as Default; in
            // DevExpress, Vertical keeps the width and wraps the text, growing the height.
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }

        public string ToolTip
        {
            get { return m_toolTip; }
            set
            {
                m_toolTip = value;
                UpdateToolTip();
            }
        }

        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            set
            {
                m_superTip = value;
                UpdateToolTip();
            }
        }

        /// <summary>
        /// The controller whose tool tip the label shows, its super tip where the controller's type says so.
        /// </summary>
        public ToolTipController ToolTipController
        {
            get { return m_toolTipController; }
            set
            {
                if (m_toolTipController != null)
                {
                    m_toolTipController.TypeChanged -= toolTipController_TypeChanged;
                }
                m_ownToolTip.SetToolTip(this, null);
                m_toolTipController = value;
                if (m_toolTipController != null)
                {
                    m_toolTipController.TypeChanged += toolTipController_TypeChanged;
                }
                UpdateToolTip();
            }
        }

        void toolTipController_TypeChanged(object sender, EventArgs e)
        {
            UpdateToolTip();
        }

        void UpdateToolTip()
        {
            var superTip = m_toolTipController != null && m_toolTipController.ToolTipType == ToolTipType.SuperTip && m_superTip != null;
            (m_toolTipController == null ? m_ownToolTip : m_toolTipController.ToolTip).SetToolTip(this, superTip ? m_superTip.Text : m_toolTip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ownToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            // Every style but NoBorder becomes one single-line border and reads back as Default,
            // where DevExpress draws each style its own way.
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>
        /// Where the appearance's image stands beside the text; the label draws it at the appearance's ImageAlign.
        /// </summary>
        public ImageAlignToText ImageAlignToText { get; set; }

        /// <summary>
        /// Shows the appearance's image, which may change after the label is created.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image != m_appearance.Image)
            {
                Image = m_appearance.Image;
                ImageAlign = m_appearance.ImageAlign;
            }
            base.OnPaint(e);
            PaintLine(e);
        }

        protected override void OnCreateControl()
        {
            var options = m_appearance.TextOptions;
            int row = options.VAlignment == VertAlignment.Center ? 1 : options.VAlignment == VertAlignment.Bottom ? 2 : 0;
            int column = options.HAlignment == HorzAlignment.Center ? 1 : options.HAlignment == HorzAlignment.Far ? 2 : 0;
            // The alignment is taken from TextOptions once, when the control is created; later
            // changes to TextOptions do not move the text, unlike in DevExpress.
            TextAlign = (ContentAlignment)(1 << (row * 4 + column));
            base.OnCreateControl();
        }
    }

    public class TextEdit : TextBox
    {
        readonly RepositoryItemTextEdit m_properties = new RepositoryItemTextEdit();
        object m_editValue;

        public RepositoryItemTextEdit Properties
        {
            get { return m_properties; }
        }

        public event ChangingEventHandler EditValueChanging;

        public event EventHandler EditValueChanged;

        /// <summary>
        /// The text; null until the first text is typed or set.
        /// </summary>
        public object EditValue
        {
            get { return m_editValue; }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Cancel and a changed NewValue are not checked after the handlers run, so the new
            // text stays, while in DevExpress setting Cancel keeps the old value;
            // Properties.EditValueChanging is not raised here either.
            EditValueChanging?.Invoke(this, new ChangingEventArgs(m_editValue, Text));
            m_editValue = Text;
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CheckEdit : CheckBox
    {
        readonly RepositoryItemCheckEdit m_properties;
        System.Windows.Forms.ToolTip m_toolTip;

        public CheckEdit()
        {
            m_properties = new RepositoryItemCheckEdit(this);
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public RepositoryItemCheckEdit Properties
        {
            get { return m_properties; }
        }

        public object EditValue
        {
            get { return Checked; }
            // Any value that is not a bool, null included, unchecks the box and reads back as
            // false; DevExpress shows null by the NullStyle setting instead.
            set { Checked = value is bool && (bool)value; }
        }

        public string ToolTip
        {
            get { return m_toolTip == null ? string.Empty : m_toolTip.GetToolTip(this); }
            set
            {
                if (m_toolTip == null)
                {
                    m_toolTip = new System.Windows.Forms.ToolTip();
                }
                m_toolTip.SetToolTip(this, value);
            }
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        readonly RepositoryItemComboBox m_properties;

        public ComboBoxEdit()
        {
            // Fixed to a list without typing; DevExpress's ComboBoxEdit takes typed text unless
            // its TextEditStyle forbids it.
            DropDownStyle = ComboBoxStyle.DropDownList;
            m_properties = new RepositoryItemComboBox(this);
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public RepositoryItemComboBox Properties
        {
            get { return m_properties; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat,
        HotFlat,
        UltraFlat,
        Style3D,
        Office2003
    }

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
        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
        }

        /// <summary>
        /// Only kind, caption, visibility, image, tool tip and tag are kept; width, enabled state,
        /// side, image location, shortcut, appearance, super tip and image transparency are
        /// dropped, though DevExpress applies them to the button.
        /// </summary>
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

        /// <summary>
        /// A glyph button of a cell editor: its image and caption
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, DevExpress.Utils.HorzAlignment imageAlignment,
            Image image, KeyShortcut shortcut, AppearanceObject appearance)
        {
            // Only kind, caption, visibility and image are kept; the width, enabled state, side,
            // image alignment, shortcut and appearance that DevExpress applies are dropped.
            Kind = kind;
            Caption = caption;
            Visible = visible;
            Image = image;
        }

        public ImageLocation ImageLocation { get; set; }

        public ButtonPredefines Kind { get; private set; }

        public bool Visible { get; set; }

        public string Caption { get; set; }

        public Image Image { get; set; }

        public string ToolTip { get; set; }

        public object Tag { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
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
            // The format is ignored and the plain Convert.ToString text is given; DevExpress
            // formats the value with it.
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
        string m_caption;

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

        public event EventHandler EditValueChanged;

        public bool AutoHeight { get; set; }

        public StyleIndeterminate NullStyle { get; set; }

        /// <summary>
        /// Tells that the box in a cell was toggled.
        /// </summary>
        internal void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The text beside the box; a grid's check box shows none.
        /// </summary>
        public string Caption
        {
            get { return m_owner == null ? m_caption : m_owner.Text; }
            set
            {
                if (m_owner == null)
                {
                    m_caption = value;
                }
                else
                {
                    m_owner.Text = value;
                }
            }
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
