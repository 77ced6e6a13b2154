// Stand-in for DevExpress.XtraGrid (DevExpress WinForms): the grid control, which shows the rows of its
// main view in a DataGridView.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText,
        Custom
    }

    public enum ColumnFilterMode
    {
        Value,
        DisplayText
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        /// <summary>
        /// The handle of no row.
        /// </summary>
        public const int InvalidRowHandle = int.MinValue;

        readonly DataGridView m_table;
        readonly ItemCollection<BaseView> m_viewCollection = new ItemCollection<BaseView>();
        readonly RepositoryItemCollection m_repositoryItems = new RepositoryItemCollection();
        BaseView m_mainView;
        object m_dataSource;
        readonly GridControlNavigator m_embeddedNavigator = new GridControlNavigator();

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; private set; }

        public GridControl()
        {
            LookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this);
            m_table = new GridTable();
            m_table.KeyUp += (sender, e) => OnKeyUp(e);
            Controls.Add(m_table);
        }

        internal DataGridView Table
        {
            get { return m_table; }
        }

        public ItemCollection<BaseView> ViewCollection
        {
            get { return m_viewCollection; }
        }

        public RepositoryItemCollection RepositoryItems
        {
            get { return m_repositoryItems; }
        }

        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                m_mainView = value;
                if (m_mainView != null)
                {
                    m_mainView.GridControl = this;
                    m_mainView.RefreshData();
                }
            }
        }

        /// <summary>
        /// The list whose items are the rows; the view reads their properties by the columns' field names.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                if (m_mainView != null)
                {
                    m_mainView.RefreshData();
                }
            }
        }

        public GridControlNavigator EmbeddedNavigator
        {
            get { return m_embeddedNavigator; }
        }

        /// <summary>
        /// Reads the rows of the data source again, after their values changed.
        /// </summary>
        public void RefreshDataSource()
        {
            if (m_mainView != null)
            {
                m_mainView.RefreshData();
            }
        }

        public void BeginUpdate()
        {
            if (m_mainView != null)
            {
                m_mainView.BeginUpdate();
            }
        }

        public void EndUpdate()
        {
            if (m_mainView != null)
            {
                m_mainView.EndUpdate();
            }
        }

        /// <summary>
        /// This does nothing here, whereas DevExpress's GridControl defers its initialization from
        /// BeginInit until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
