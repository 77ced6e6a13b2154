/*
 * A grid control that lists the targets of a comparison. TargetsViewerController lays out the
 * columns and binds the records; the focused row gives TargetIndex, and the check boxes edit each
 * record's Checked, which GetChecked reads back. InitializeGridController must run before
 * SetDataSource or Clear, because both go through the controller. While the code itself moves the
 * focus or swaps the data, m_settingIndex stops TargetIndexChanged from being raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
    /// <summary>
    /// Lists the targets of a comparison: a check box on each shows or hides that target (through the record's
    /// Checked), the focused one is the current target
    /// </summary>
    public class TargetsViewer : SchemaBaseControl
    {
        private readonly DEGridControl m_grid;
        private readonly GridView m_view;
        private TargetsViewerController m_controller;
        /// <summary>
        /// Kept alongside the grid's data so TargetIndex can map a target's Index to a row position
        /// and GetChecked needs no grid access.
        /// </summary>
        private List<TargetRecord> m_records = new List<TargetRecord>();
        /// <summary>
        /// True while the code itself changes the focus or the data source; the focus handler then
        /// raises no event.
        /// </summary>
        private bool m_settingIndex;

        public TargetsViewer()
        {
            m_view = new GridView();
            m_grid = new DEGridControl { Dock = DockStyle.Fill, GridView = m_view, MainView = m_view };
            m_view.GridControl = m_grid;
            m_view.OptionsBehavior.Editable = true;
            m_view.FocusedRowChanged += (sender, e) =>
            {
                // The event is also skipped when no row is focused (-1), so losing the focus is
                // not reported as a target change.
                if (!m_settingIndex && TargetIndex >= 0)
                {
                    OnTargetIndexChanged();
                }
            };
            Controls.Add(m_grid);
        }

        public event EventHandler TargetIndexChanged;

        /// <summary>
        /// Whether the targets can be checked and unchecked
        /// </summary>
        public bool EnableSelection
        {
            get { return m_view.OptionsBehavior.Editable; }
            set { m_view.OptionsBehavior.Editable = value; }
        }

        /// <summary>
        /// The index of the focused target; -1 when none
        /// </summary>
        public int TargetIndex
        {
            get
            {
                var record = m_view.GetFocusedRow() as TargetRecord;
                // Returns the record's own Index, not its row position.
                return ReferenceEquals(record, null) ? -1 : record.Index;
            }
            set
            {
                // Maps the target Index to a position in m_records: with records of Index 3, 5 and
                // 7, a value of 5 gives position 1, which GetRowHandle turns into the grid's
                // handle. An unknown index clears the focus.
                var position = m_records.FindIndex(r => r.Index == value);
                m_settingIndex = true;
                m_view.FocusedRowHandle = position < 0 ? DevExpress.XtraGrid.GridControl.InvalidRowHandle : m_view.GetRowHandle(position);
                m_settingIndex = false;
            }
        }

        public void InitializeGridController(TargetsViewerController controller)
        {
            m_controller = controller;
            m_controller.Initialize(m_view, null, null);
        }

        public void SetDataSource(List<TargetRecord> records)
        {
            var index = TargetIndex;
            m_settingIndex = true;
            // A null list becomes an empty one, so GetChecked and the TargetIndex lookup never see
            // null.
            m_records = records ?? new List<TargetRecord>();
            m_controller.SetDataSource(m_records);
            m_settingIndex = false;
            // Refocuses the previously focused target by its Index in the new list, not by row; if
            // that target is gone, the focus is cleared. The setter raises the flag itself, so no
            // event fires.
            TargetIndex = index;
        }

        public List<TargetRecord> GetChecked()
        {
            return m_records.Where(r => r.Checked).ToList();
        }

        public void Clear()
        {
            // Empties the list as well, so GetChecked and TargetIndex stop seeing the old targets.
            m_records = new List<TargetRecord>();
            m_controller.Clear();
        }

        private void OnTargetIndexChanged()
        {
            var handler = TargetIndexChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
