/*
 * Shows one object's properties in a read-only grid with state, name and value columns, and gives
 * the value column per-row editors. OnDIContainerActivated builds the editor context that
 * SetSource reads; Initialize stores the SinglePropertyViewerContext and sets whether the state
 * column shows; SetContent stores records and the object's type, then rebuilds. SetSource throws
 * until Initialize has received a non-null context, but the content is stored first, so Initialize
 * later shows it. Only records whose description is visible under the context's
 * PropertyVisibleTypes reach the grid.
 */
namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Single
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using DevExpress.XtraGrid.Columns;
    using Quest.Schema.Common.Interfaces.Types;
    using Quest.Schema.Common.Interfaces.Viewer;
    using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
    using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;
    using Quest.Schema.Common.UI.ObjectProperties.Viewers.Common;

    /// <summary>
    /// Shows the properties of one object: name, value and, where the context says so, state
    /// </summary>
    public class PropertiesViewer : SchemaBaseControl
    {
        #region Fields

        private IContainer components;
        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private GridColumn gridColumnStatus;
        private GridColumn gridPropertyName;
        private GridColumn gridPropertyValue;
        private System.Windows.Forms.ImageList imageList;
        private SinglePropertyViewerContext m_context;
        /// <summary>
        /// Kept so that Initialize can rebuild the rows when the context changes without SetContent
        /// being called again.
        /// </summary>
        private IEnumerable<PropertyViewRecord> m_properties;
        private TypeInfo m_typeInfo;
        private EditorDisplayContext m_editorContext;

        #endregion Fields

        #region Introducing methods

        protected override void Dispose( bool disposing )
        {
            if ( disposing && !ReferenceEquals( components, null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPropertyValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.imageList = new System.Windows.Forms.ImageList( this.components );
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView} );
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnStatus,
            this.gridPropertyName,
            this.gridPropertyValue} );
            this.gridView.GridControl = this.grid;
            this.gridView.Name = "gridView";
            this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler( this.gridView_CustomRowCellEdit );
            // 
            // gridColumnStatus
            // 
            this.gridColumnStatus.Caption = "State";
            this.gridColumnStatus.FieldName = "Status";
            this.gridColumnStatus.Name = "gridColumnStatus";
            this.gridColumnStatus.OptionsColumn.ReadOnly = true;
            this.gridColumnStatus.Visible = true;
            this.gridColumnStatus.VisibleIndex = 0;
            this.gridColumnStatus.Width = 80;
            // 
            // gridPropertyName
            // 
            this.gridPropertyName.Caption = "Name";
            this.gridPropertyName.FieldName = "Name";
            this.gridPropertyName.Name = "gridPropertyName";
            this.gridPropertyName.OptionsColumn.ReadOnly = true;
            this.gridPropertyName.Visible = true;
            this.gridPropertyName.VisibleIndex = 1;
            this.gridPropertyName.Width = 200;
            // 
            // gridPropertyValue
            // 
            this.gridPropertyValue.Caption = "Value";
            this.gridPropertyValue.FieldName = "Value";
            this.gridPropertyValue.Name = "gridPropertyValue";
            this.gridPropertyValue.OptionsColumn.ReadOnly = true;
            this.gridPropertyValue.Visible = true;
            this.gridPropertyValue.VisibleIndex = 2;
            this.gridPropertyValue.Width = 300;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList.ImageSize = new System.Drawing.Size( 16, 16 );
            // 
            // PropertiesViewer
            // 
            this.Controls.Add( this.grid );
            this.Name = "PropertiesViewer";
            this.Size = new System.Drawing.Size( 580, 233 );
            this.ResumeLayout( false );
        }

        #endregion Introducing methods

        #region .ctor

        public PropertiesViewer()
        {
            InitializeComponent();
        }

        #endregion .ctor

        #region Implementation of DIObject

        protected override void OnDIContainerActivated()
        {
            base.OnDIContainerActivated();

            // The viewer context shares this control's image list and the grid's repository items,
            // so editors created later are registered with this grid.
            var viewerContext = new ViewerContext( DIContainer, imageList, grid.RepositoryItems );
            // Editors built with this context treat mandatory properties as not allowing null and
            // show the resource text as the input error.
            m_editorContext = new EditorDisplayContext( NullDisplayTypes.Mandatory, Quest.Schema.Common.UI.Properties.Resources.PropertyEditorNullImputErrorText, viewerContext );
        }

        #endregion Implementation of DIObject

        #region Introducing property

        public bool IsInitialized
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return !ReferenceEquals( m_context, null ); }
        }

        public SinglePropertyViewerContext Context
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_context; }
        }

        #endregion Introducing property

        #region Introducing methods

        public void Initialize( SinglePropertyViewerContext context )
        {
            m_context = context;
            // A null context leaves the viewer uninitialized and the grid unchanged.
            if ( IsInitialized )
            {
                gridColumnStatus.Visible = m_context.SytemColumnsVisible;

                // With no content yet this binds null, so the grid starts empty.
                SetSource( m_properties, m_typeInfo );
            }
        }

        public void SetContent( IEnumerable<PropertyViewRecord> properties, TypeInfo objTypeInfo )
        {
            // Stored before SetSource runs, so if it throws because Initialize has not been
            // called, the content is still kept for Initialize to show.
            m_properties = properties;
            m_typeInfo = objTypeInfo;
            SetSource( m_properties, m_typeInfo );
        }

        public void Clear()
        {
            // Before Initialize there is nothing bound, so Clear returns instead of letting
            // SetSource throw.
            if ( !IsInitialized )
                return;

            m_properties = null;
            m_typeInfo = null;
            SetSource( m_properties, m_typeInfo );
        }

        /// <summary>
        /// Shows the properties whose description is visible in the context's visible types
        /// </summary>
        private void SetSource( IEnumerable<PropertyViewRecord> properties, TypeInfo objTypeInfo )
        {
            if ( !IsInitialized )
            {
                throw new System.ApplicationException( "Property viewer must be initialized before use" );
            }

            List<PropertyDisplayRecord> resultProperties = null;

            if ( !ReferenceEquals( properties, null ) )
            {
                // One display context serves all rows, and its holder indexes every record,
                // including the ones filtered out below.
                var displayContext = new PropertyDisplayContext( Context.Context, new PropertyViewRecordHolder( properties ), m_editorContext.ViewerContext );

                resultProperties = new List<PropertyDisplayRecord>();

                foreach ( PropertyViewRecord record in properties )
                {
                    PropertyDesc propertyDescription = Context.DescriptionSet.GetDescription( record.Info, objTypeInfo );
                    // Visibility is a flags test: a property shows when its description's Visible
                    // flags share at least one bit with the context's PropertyVisibleTypes.
                    if ( ( propertyDescription.Visible & Context.PropertyVisibleTypes ) != 0 )
                    {
                        resultProperties.Add( new PropertyDisplayRecord( record, propertyDescription, displayContext, m_editorContext ) );
                    }
                }
            }

            grid.BeginUpdate();
            // A null list, from null properties, empties the grid.
            grid.DataSource = resultProperties;
            grid.EndUpdate();
        }

        private void gridView_CustomRowCellEdit( object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e )
        {
            // Only the value column gets a custom editor; the state and name columns are read-only
            // and keep the default.
            if ( ReferenceEquals( e.Column, gridPropertyValue ) )
            {
                PropertyDisplayRecord record = (PropertyDisplayRecord)gridView.GetRow( e.RowHandle );

                // GetRow can give null for a handle that has no data row; records without an
                // editor also keep the default.
                if ( !ReferenceEquals( record, null ) && record.HasEditor )
                {
                    e.RepositoryItem = record.GenerateEditor( grid.RepositoryItems );
                }
            }
        }

        #endregion Introducing methods
    }
}
