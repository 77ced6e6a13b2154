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
    /// Shows the description of the item whose value is the edit value.
    /// </summary>
    public class ImageComboBoxEdit : ComboBox
    {
        readonly RepositoryItemImageComboBox m_properties = new RepositoryItemImageComboBox();
        object m_editValue;

        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public RepositoryItemImageComboBox Properties
        {
            get { return m_properties; }
        }

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                m_editValue = value;
                Items.Clear();
                Items.AddRange(m_properties.Items.Select(i => i.Description).ToArray());
                var item = m_properties.Items.GetItem(value);
                SelectedIndex = item == null ? -1 : m_properties.Items.IndexOf(item);
                Enabled = !m_properties.ReadOnly;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event ChangingEventHandler EditValueChanging;

        public event EventHandler EditValueChanged;

        /// <summary>
        /// The user's pick becomes the edit value, unless an EditValueChanging handler cancels it.
        /// </summary>
        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            var args = new ChangingEventArgs(m_editValue, SelectedIndex < 0 ? null : m_properties.Items[SelectedIndex].Value);
            EditValueChanging?.Invoke(this, args);
            if (args.Cancel)
            {
                var item = m_properties.Items.GetItem(m_editValue);
                SelectedIndex = item == null ? -1 : m_properties.Items.IndexOf(item);
                return;
            }
            m_editValue = args.NewValue;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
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
            get { return Text; }
            set
            {
                Text = Convert.ToString(value);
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
