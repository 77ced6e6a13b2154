// Stand-in for Quest.Common.Forms.DE (the maker's forms library): the controller of a grid view, which the
// host writes to set up the view's columns, and the control whose tool tips it may set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Common.Forms.DE
{
    /// <summary>
    /// A control with a hint and a super tip, shown as the tool tip type says.
    /// </summary>
    public interface IToolTipSupportedControl
    {
        event EventHandler TypeChanged;

        string Hint { get; set; }

        SuperToolTip SuperTip { get; set; }
    }

    public interface IGridViewController
    {
        void Initialize(GridView view, ImageList images, IToolTipSupportedControl caption);

        IEnumerable Values { get; }

        void SetDataSource(IEnumerable dataSource);

        void AppendDataSource(IEnumerable dataSource, out IEnumerable newItems);

        void Clear();
    }

    /// <summary>
    /// Sets up a grid view's columns and gives it its rows, the values handed in.
    /// </summary>
    public abstract class GridViewController<T> : IGridViewController
    {
        List<T> m_values = new List<T>();
        IToolTipSupportedControl m_caption;

        protected GridView View { get; private set; }

        /// <summary>
        /// The values the view shows.
        /// </summary>
        public virtual IEnumerable Values
        {
            get { return m_values; }
        }

        /// <summary>
        /// The number of values.
        /// </summary>
        public virtual int Count
        {
            get { return m_values.Count; }
        }

        public void Initialize(GridView view, ImageList images, IToolTipSupportedControl caption)
        {
            View = view;
            m_caption = caption;
            InitializeView(view, images, view.GridControl.RepositoryItems);
        }

        /// <summary>
        /// Adds the view's columns, their editors to the repository and their icons to the images.
        /// </summary>
        protected abstract void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems);

        public void SetDataSource(IEnumerable dataSource)
        {
            View.GridControl.DataSource = GetDataSource(dataSource.Cast<T>());
            SetOverview();
        }

        /// <summary>
        /// The grid's data source for the values.
        /// </summary>
        protected virtual object GetDataSource(IEnumerable<T> dataSource)
        {
            m_values = dataSource.ToList();
            return m_values;
        }

        /// <summary>
        /// Adds the rows of the values after those the view shows, which stay as they are; newItems are the added rows.
        /// </summary>
        public void AppendDataSource(IEnumerable dataSource, out IEnumerable newItems)
        {
            View.GridControl.DataSource = GetAppendDataSource(dataSource.Cast<T>(), out newItems);
            SetOverview();
        }

        /// <summary>
        /// The grid's data source with the rows of the part after those the view shows, which stay as they are;
        /// appendData are the added rows.
        /// </summary>
        protected virtual object GetAppendDataSource(IEnumerable<T> part, out IEnumerable appendData)
        {
            var rows = (View.GridControl.DataSource as IEnumerable ?? Enumerable.Empty<object>()).Cast<object>().ToList();
            var values = m_values;
            var added = ((IEnumerable)GetDataSource(part)).Cast<object>().ToList();
            m_values = values.Concat(m_values).ToList();
            rows.AddRange(added);
            appendData = added;
            return rows;
        }

        /// <summary>
        /// Puts the overview of the values on the caption: its hint and super tip.
        /// </summary>
        protected void SetOverview()
        {
            if (m_caption != null)
            {
                m_caption.Hint = GetOverviewHint(Values);
                m_caption.SuperTip = GetOverviewSuperTip(Values);
            }
        }

        /// <summary>
        /// The caption's hint telling what the data holds; none here.
        /// </summary>
        protected virtual string GetOverviewHint(IEnumerable data)
        {
            return null;
        }

        /// <summary>
        /// The caption's super tip telling what the data holds; none here.
        /// </summary>
        protected virtual SuperToolTip GetOverviewSuperTip(IEnumerable data)
        {
            return null;
        }

        public virtual void Clear()
        {
            SetDataSource(Enumerable.Empty<T>());
        }

        /// <summary>
        /// The columns a report binds to another field than the one they show, with that field; none here.
        /// </summary>
        public virtual Dictionary<GridColumn, string> GetReportBindingList()
        {
            return new Dictionary<GridColumn, string>();
        }
    }
}
