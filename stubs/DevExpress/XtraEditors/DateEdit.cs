// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): the date editor, which holds a date or none.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A date picker whose box, when cleared, makes the edit value null.
    /// </summary>
    public class DateEdit : DateTimePicker
    {
        readonly RepositoryItemDateEdit m_properties = new RepositoryItemDateEdit();

        public DateEdit()
        {
            ShowCheckBox = true;
            Format = DateTimePickerFormat.Short;
            Checked = false;
        }

        public event EventHandler EditValueChanged;

        public RepositoryItemDateEdit Properties
        {
            get { return m_properties; }
        }

        public object EditValue
        {
            get { return Checked ? (object)Value.Date : null; }
            set
            {
                if (value is DateTime)
                {
                    Value = (DateTime)value;
                    Checked = true;
                }
                else
                {
                    Checked = false;
                }
                OnEditValueChanged();
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            OnEditValueChanged();
        }

        void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItem
    {
        readonly List<EditorButton> m_buttons = new List<EditorButton>();

        public DefaultBoolean AllowNullInput { get; set; }

        public List<EditorButton> Buttons
        {
            get { return m_buttons; }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemTimeEdit
    {
        readonly RepositoryItemTimeEdit m_vistaTimeProperties = new RepositoryItemTimeEdit();

        /// <summary>
        /// Stored only: the date editor here never reads these settings, while DevExpress uses
        /// VistaDisplayMode and VistaEditTime to change the drop-down calendar and let it edit the
        /// time.
        /// </summary>
        public DefaultBoolean VistaDisplayMode { get; set; }

        public DefaultBoolean VistaEditTime { get; set; }

        public RepositoryItemTimeEdit VistaTimeProperties
        {
            get { return m_vistaTimeProperties; }
        }
    }
}
