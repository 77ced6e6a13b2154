// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the image combo box and memo editors, which
// show an edit value.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Shows the icon and description of the item whose value is the edit value; choosing an item makes its
    /// value the edit value. Its buttons but the drop-down ones are shown as small buttons at its right, in its
    /// parent.
    /// </summary>
    public class ImageComboBoxEdit : ComboBox
    {
        /// <summary>
        /// The list of descriptions, the selection and ReadOnly are applied only when EditValue is
        /// set, so later changes to Properties show nothing until EditValue is set again;
        /// DevExpress applies such changes at once.
        /// </summary>
        readonly RepositoryItemImageComboBox m_properties;
        object m_editValue;
        readonly System.Collections.Generic.List<Button> m_shown = new System.Collections.Generic.List<Button>();

        public ImageComboBoxEdit()
            : this(new RepositoryItemImageComboBox())
        {
        }

        /// <summary>
        /// An editor over the settings of a bar's editor item.
        /// </summary>
        internal ImageComboBoxEdit(RepositoryItemImageComboBox properties)
        {
            m_properties = properties;
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public event EventHandler EditValueChanged;

        /// <summary>
        /// Raised before the user's pick becomes the edit value; a handler may cancel it.
        /// </summary>
        public event ChangingEventHandler EditValueChanging;

        public RepositoryItemImageComboBox Properties
        {
            get { return m_properties; }
        }

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                var changed = !Equals(m_editValue, value);
                m_editValue = value;
                Items.Clear();
                Items.AddRange(m_properties.Items.Select(i => i.Description).ToArray());
                var item = m_properties.Items.GetItem(value);
                SelectedIndex = item == null ? -1 : m_properties.Items.IndexOf(item);
                Enabled = !m_properties.ReadOnly;
                if (changed)
                {
                    OnEditValueChanged();
                }
            }
        }

        void OnEditValueChanged()
        {
            var handler = EditValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            if (SelectedIndex >= 0 && SelectedIndex < m_properties.Items.Count && !Equals(m_editValue, m_properties.Items[SelectedIndex].Value))
            {
                var args = new ChangingEventArgs(m_editValue, m_properties.Items[SelectedIndex].Value);
                EditValueChanging?.Invoke(this, args);
                if (args.Cancel)
                {
                    var item = m_properties.Items.GetItem(m_editValue);
                    SelectedIndex = item == null ? -1 : m_properties.Items.IndexOf(item);
                    return;
                }
                m_editValue = args.NewValue;
                OnEditValueChanged();
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < m_properties.Items.Count)
            {
                var item = m_properties.Items[e.Index];
                var images = m_properties.SmallImages;
                var x = e.Bounds.X + 2;
                if (images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count)
                {
                    e.Graphics.DrawImage(images.Images[item.ImageIndex], x, e.Bounds.Y + (e.Bounds.Height - images.ImageSize.Height) / 2, images.ImageSize.Width, images.ImageSize.Height);
                    x += images.ImageSize.Width + 2;
                }
                TextRenderer.DrawText(e.Graphics, item.Description, e.Font, new System.Drawing.Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowButtons();
        }

        /// <summary>
        /// The buttons go with the editor to its new parent.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            foreach (var shown in m_shown)
            {
                if (shown.Parent != null)
                {
                    shown.Parent.Controls.Remove(shown);
                }
                Width += shown.Width;
            }
            m_shown.Clear();
            ShowButtons();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            ShowButtons();
            base.OnLayout(levent);
        }

        /// <summary>
        /// Puts a small button for each visible button but the drop-down ones right of the editor, in its parent,
        /// narrowing the editor by their width
        /// </summary>
        internal void ShowButtons()
        {
            // Unlike DevExpress, which draws an editor's buttons inside its own bounds, this stub
            // adds real buttons to the parent and narrows the editor by their width, and it
            // rebuilds them only when the count of buttons changes.
            var buttons = m_properties.Buttons.Where(b => b.Visible && b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown).ToList();
            if (Parent == null || buttons.Count == m_shown.Count)
            {
                return;
            }
            foreach (var shown in m_shown)
            {
                Parent.Controls.Remove(shown);
                Width += shown.Width;
            }
            m_shown.Clear();
            foreach (var button in buttons)
            {
                var shown = new Button { Text = button.Caption, Image = button.Image, Height = Math.Max(Height, 23), Tag = button,
                    Anchor = AnchorStyles.Top | ((Anchor & AnchorStyles.Right) != 0 ? AnchorStyles.Right : AnchorStyles.Left) };
                shown.Width = TextRenderer.MeasureText(button.Caption ?? string.Empty, shown.Font).Width + 12;
                shown.Click += (sender, e) => m_properties.RaiseButtonClick((EditorButton)((Control)sender).Tag);
                m_shown.Add(shown);
            }
            Width -= m_shown.Sum(b => b.Width);
            var x = Right;
            foreach (var shown in m_shown)
            {
                shown.Location = new System.Drawing.Point(x, Top + (Height - shown.Height) / 2);
                x += shown.Width;
                Parent.Controls.Add(shown);
            }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItem
    {
        public RepositoryItemMemoEdit()
        {
            AppearanceReadOnly = new AppearanceObject();
            WordWrap = true;
        }

        public AppearanceObject AppearanceReadOnly { get; private set; }

        public bool WordWrap { get; set; }
    }

    /// <summary>
    /// Shows the edit value as text of several lines, in the read-only appearance while read-only.
    /// </summary>
    public class MemoEdit : TextBox
    {
        readonly RepositoryItemMemoEdit m_properties = new RepositoryItemMemoEdit();

        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
        }

        public RepositoryItemMemoEdit Properties
        {
            get { return m_properties; }
        }

        public object EditValue
        {
            // This gives the text, not the value set, so a number set here comes back as its
            // string; DevExpress keeps the object given.
            get { return Text; }
            set
            {
                Text = Convert.ToString(value);
                // Read-only, word wrap and the read-only appearance are applied only while
                // EditValue is set; DevExpress applies changes to Properties at once.
                ReadOnly = m_properties.ReadOnly;
                WordWrap = m_properties.WordWrap;
                var appearance = m_properties.AppearanceReadOnly;
                if (ReadOnly && appearance.Options.UseFont)
                {
                    Font = appearance.Font;
                }
                if (ReadOnly && appearance.Options.UseForeColor)
                {
                    ForeColor = appearance.ForeColor;
                }
            }
        }
    }
}
