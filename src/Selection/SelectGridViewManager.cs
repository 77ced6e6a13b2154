/*
 * Pairs a SelectGridView with a grid controller whose records each wrap a value of type T and a
 * Checked flag. Data goes in through the controller, either as raw values wrapped by a
 * caller-supplied factory or as ready records. It comes out as the values of checked records, or
 * as the focused record read from the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quest.Common.Forms.DE;

namespace Quest.Schema.Common.UI.Selection
{
    public sealed class SelectGridViewManager<T, TRecord, TController>
    where TRecord : SelectGridViewRecord<T>
    where TController : GridViewController<TRecord>
    {
        private readonly SelectGridView m_view;
        private readonly TController m_controller;

        public SelectGridViewManager(SelectGridView view, TController controller)
        {
            m_view = view;
            m_controller = controller;

            // The view is bound to this controller once, here; both fields are readonly, so the
            // pairing never changes.
            m_view.InitializeGridController(m_controller);
        }

        public SelectGridView View
        {
            get { return m_view; }
        }

        public TController Controller
        {
            get { return m_controller; }
        }

        public List<T> Values
        {
            get
            {
                // Builds a new list on each call, in controller order: from records A (checked), B
                // and C (checked) it returns [A.Value, C.Value].
                return Records.Where(record => record.Checked).Select(record => record.Value).ToList();
            }
        }

        public TRecord FocusedRecord
        {
            // The cast throws if the view's focused record is of another record type.
            get { return (TRecord)m_view.FocusedRecord; }
            set { m_view.FocusedRecord = value; }
        }

        public IEnumerable<TRecord> Records
        {
            get { return m_controller.Values.Cast<TRecord>(); }
        }

        public void SetValues(List<T> values, Func<T, TRecord> createRecord)
        {
            // A null list empties the grid instead of failing; Select is lazy, so createRecord
            // runs only when the controller enumerates the sequence.
            if (values == null)
                m_controller.Clear();
            else
                m_controller.SetDataSource(values.Select(createRecord));
        }

        public void SetRecords(List<TRecord> records)
        {
            if (records == null)
                m_controller.Clear();
            else
                m_controller.SetDataSource(records);
        }

        public void Clear()
        {
            m_controller.Clear();
        }
    }
}
