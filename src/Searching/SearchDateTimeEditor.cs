/*
 * A caption, a start date editor, a delimiter and an end date editor, all docked left and added in
 * reverse order so the caption lands leftmost. Interval packs the two dates into a
 * SearchDateCriteria. Setting Interval fills both editors and raises IntervalChanged once, while
 * each user edit of either editor raises it on its own.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.UI.Searching
{
    /// <summary>
    /// A caption and a range of two dates, each of which may stay empty.
    /// </summary>
    public class SearchDateTimeEditor : XtraUserControl
    {
        private LabelControl labelCaption;
        private DateTimeEdit startEdit;
        private LabelControl labelDelimiter;
        private DateTimeEdit endEdit;
        /// <summary>
        /// True while the Interval setter writes both editors, so their two EditValueChanged events
        /// raise nothing.
        /// </summary>
        private bool m_settingInterval;

        public event EventHandler IntervalChanged;

        public SearchDateTimeEditor()
        {
            InitializeComponent();
        }

        public string Caption
        {
            get { return labelCaption.Text; }
            set { labelCaption.Text = value; }
        }

        public int CaptionWidth
        {
            get { return labelCaption.Width; }
            set { labelCaption.Width = value; }
        }

        public string DelimiterCaption
        {
            get { return labelDelimiter.Text; }
            set { labelDelimiter.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? StartValue
        {
            // The cast unboxes EditValue, so a value that is neither null nor a DateTime throws
            // InvalidCastException.
            get { return (DateTime?)startEdit.EditValue; }
            set { startEdit.EditValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? EndValue
        {
            get { return (DateTime?)endEdit.EditValue; }
            set { endEdit.EditValue = value; }
        }

        /// <summary>
        /// The range of the two dates; null when both are empty.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SearchDateCriteria Interval
        {
            get
            {
                // Example: a start value with an empty end gives criteria whose End is null; both
                // empty give null.
                if (!StartValue.HasValue && !EndValue.HasValue)
                {
                    return null;
                }
                return new SearchDateCriteria { Start = StartValue, End = EndValue };
            }
            set
            {
                m_settingInterval = true;
                StartValue = ReferenceEquals(value, null) ? null : value.Start;
                EndValue = ReferenceEquals(value, null) ? null : value.End;
                m_settingInterval = false;
                // Raised after the flag is cleared, so it fires exactly once per assignment, even
                // when the value did not change.
                OnIntervalChanged();
            }
        }

        private void OnIntervalChanged()
        {
            // Suppressed during the Interval setter; with no subscribers nothing is raised.
            if (!m_settingInterval && !ReferenceEquals(IntervalChanged, null))
            {
                IntervalChanged(this, EventArgs.Empty);
            }
        }

        private void edit_EditValueChanged(object sender, EventArgs e)
        {
            OnIntervalChanged();
        }

        private void InitializeComponent()
        {
            this.labelCaption = new LabelControl();
            this.startEdit = new DateTimeEdit();
            this.labelDelimiter = new LabelControl();
            this.endEdit = new DateTimeEdit();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelCaption.Dock = DockStyle.Left;
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Padding = new Padding(0, 3, 0, 0);
            this.labelCaption.Size = new System.Drawing.Size(90, 22);
            // 
            // startEdit
            // 
            this.startEdit.Dock = DockStyle.Left;
            this.startEdit.Name = "startEdit";
            this.startEdit.Size = new System.Drawing.Size(120, 20);
            this.startEdit.EditValueChanged += new EventHandler(this.edit_EditValueChanged);
            // 
            // labelDelimiter
            // 
            this.labelDelimiter.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelDelimiter.Dock = DockStyle.Left;
            this.labelDelimiter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelDelimiter.Name = "labelDelimiter";
            this.labelDelimiter.Padding = new Padding(0, 3, 0, 0);
            this.labelDelimiter.Size = new System.Drawing.Size(28, 22);
            // 
            // endEdit
            // 
            this.endEdit.Dock = DockStyle.Left;
            this.endEdit.Name = "endEdit";
            this.endEdit.Size = new System.Drawing.Size(120, 20);
            this.endEdit.EditValueChanged += new EventHandler(this.edit_EditValueChanged);
            // 
            // SearchDateTimeEditor
            // 
            this.Controls.Add(this.endEdit);
            this.Controls.Add(this.labelDelimiter);
            this.Controls.Add(this.startEdit);
            this.Controls.Add(this.labelCaption);
            this.Name = "SearchDateTimeEditor";
            this.Size = new System.Drawing.Size(368, 22);
            this.ResumeLayout(false);
        }
    }
}
