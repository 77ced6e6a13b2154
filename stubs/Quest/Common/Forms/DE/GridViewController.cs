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

        void Clear();
    }

    /// <summary>
    /// Sets up a grid view's columns and gives it its rows, the values handed in.
    /// </summary>
    public abstract class GridViewController<T> : IGridViewController
    {
        List<T> m_values = new List<T>();

        protected GridView View { get; private set; }

        /// <summary>
        /// The values the view shows.
        /// </summary>
        public virtual IEnumerable Values
        {
            get { return m_values; }
        }

        public void Initialize(GridView view, ImageList images, IToolTipSupportedControl caption)
        {
            View = view;
            InitializeView(view, images, view.GridControl.RepositoryItems);
        }

        /// <summary>
        /// Adds the view's columns, their editors to the repository and their icons to the images.
        /// </summary>
        protected abstract void InitializeView(GridView view, ImageList images, RepositoryItemCollection repositoryItems);

        public void SetDataSource(IEnumerable dataSource)
        {
            View.GridControl.DataSource = GetDataSource(dataSource.Cast<T>());
        }

        /// <summary>
        /// The grid's data source for the values.
        /// </summary>
        protected virtual object GetDataSource(IEnumerable<T> dataSource)
        {
            m_values = dataSource.ToList();
            return m_values;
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
