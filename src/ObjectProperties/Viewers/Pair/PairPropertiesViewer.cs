/*
 * Shows a grid that compares one object's properties side by side, with a status icon, the name,
 * the source value, the target value and the mapping on each row. OnDIContainerActivated must run
 * first to build the status editor and the editor context. Initialize then supplies a viewer
 * context, and SetContent or Clear hand records to SetSource, which turns them into display rows
 * through a PairPropertyManager. Content stored before Initialize is shown once Initialize runs.
 * While the grid draws, gridView_CustomRowCellEdit asks each row for the editors of its three
 * value columns.
 */
namespace Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using Quest.Common.Forms.DE.Editors;
    using Quest.Common.Forms.Localization;
    using Quest.Schema.Common.Interfaces.Compare;
    using Quest.Schema.Common.Interfaces.ObjectProperties;
    using Quest.Schema.Common.Interfaces.Types;
    using Quest.Schema.Common.Interfaces.Viewer;
    using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
    using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
    using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Editors;
    using Quest.Shared.Utils;

    public class PairPropertiesViewer : SchemaBaseControl
    {
        #region Fields

        private IContainer components;
        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private GridColumn gridPropertyName;
        private GridColumn gridPropertySourceValue;
        private GridColumn gridPropertyTargetValue;
        private GridColumn gridColumnIconStatus;
        private GridColumn gridPropertyMappingValue;
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Null until Initialize receives a non-null context; IsInitialized depends only on this
        /// field.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
        private PairPropertyViewerContext m_context = null;
        /// <summary>
        /// The last records passed to SetContent, kept so that Initialize can rebuild the grid;
        /// null after Clear.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
        private List<SinglePairPropertyViewRecord> m_properties = null;
        private TypeInfo m_typeInfo = null;
        /// <summary>
        /// Created on DI activation and added back to the grid's repository after each clear in
        /// SetSource.
        /// </summary>
        private DEColumnEditor m_statusEditor;
        private EditorDisplayContext m_editorContext;

        #endregion Fields

        #region Introducing methods

        protected override void Dispose( bool disposing  )
        {
            if ( disposing && !ReferenceEquals( components, null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// The two format conditions colour and embolden the whole row when a value equals the
        /// literal text "&lt;NULL&gt;" or "&lt;NULL VALUE&gt;".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatConditionAbstract = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatConditionNullValues = new DevExpress.XtraGrid.StyleFormatCondition();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnIconStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPropertySourceValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPropertyTargetValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPropertyMappingValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.imageList = new System.Windows.Forms.ImageList( this.components );
            ( (System.ComponentModel.ISupportInitialize)( this.grid ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.gridView ) ).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point( 0, 0 );
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size( 672, 233 );
            this.grid.TabIndex = 1;
            this.grid.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView} );
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnIconStatus,
            this.gridPropertyName,
            this.gridPropertySourceValue,
            this.gridPropertyTargetValue,
            this.gridPropertyMappingValue} );
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            styleFormatConditionAbstract.Appearance.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 192 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
            styleFormatConditionAbstract.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            styleFormatConditionAbstract.Appearance.Options.UseBackColor = true;
            styleFormatConditionAbstract.Appearance.Options.UseFont = true;
            styleFormatConditionAbstract.ApplyToRow = true;
            styleFormatConditionAbstract.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatConditionAbstract.Value1 = "<NULL>";
            styleFormatConditionNullValues.Appearance.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
            styleFormatConditionNullValues.Appearance.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold );
            styleFormatConditionNullValues.Appearance.ForeColor = System.Drawing.Color.Maroon;
            styleFormatConditionNullValues.Appearance.Options.UseBackColor = true;
            styleFormatConditionNullValues.Appearance.Options.UseFont = true;
            styleFormatConditionNullValues.Appearance.Options.UseForeColor = true;
            styleFormatConditionNullValues.ApplyToRow = true;
            styleFormatConditionNullValues.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatConditionNullValues.Value1 = "<NULL VALUE>";
            this.gridView.FormatConditions.AddRange( new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatConditionAbstract,
            styleFormatConditionNullValues} );
            this.gridView.GridControl = this.grid;
            this.gridView.Name = "gridView";
            this.gridView.OptionsPrint.AutoWidth = false;
            this.gridView.OptionsView.RowAutoHeight = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler( this.gridView_CustomRowCellEdit );
            // 
            // gridColumnIconStatus
            // 
            this.gridColumnIconStatus.Caption = "Status";
            this.gridColumnIconStatus.FieldName = "Status";
            this.gridColumnIconStatus.Name = "gridColumnIconStatus";
            this.gridColumnIconStatus.OptionsColumn.AllowFocus = false;
            this.gridColumnIconStatus.OptionsColumn.AllowMove = false;
            this.gridColumnIconStatus.OptionsColumn.AllowSize = false;
            this.gridColumnIconStatus.OptionsColumn.FixedWidth = true;
            this.gridColumnIconStatus.OptionsColumn.ReadOnly = true;
            this.gridColumnIconStatus.OptionsColumn.ShowCaption = false;
            this.gridColumnIconStatus.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnIconStatus.OptionsFilter.AllowFilter = false;
            this.gridColumnIconStatus.Visible = true;
            this.gridColumnIconStatus.VisibleIndex = 0;
            this.gridColumnIconStatus.Width = 20;
            // 
            // gridPropertyName
            // 
            this.gridPropertyName.Caption = "Name";
            this.gridPropertyName.FieldName = "Name";
            this.gridPropertyName.Name = "gridPropertyName";
            this.gridPropertyName.OptionsColumn.AllowEdit = false;
            this.gridPropertyName.OptionsColumn.AllowFocus = false;
            this.gridPropertyName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridPropertyName.OptionsColumn.ReadOnly = true;
            this.gridPropertyName.OptionsFilter.AllowAutoFilter = false;
            this.gridPropertyName.OptionsFilter.AllowFilter = false;
            this.gridPropertyName.Visible = true;
            this.gridPropertyName.VisibleIndex = 1;
            this.gridPropertyName.Width = 161;
            // 
            // gridPropertySourceValue
            // 
            this.gridPropertySourceValue.Caption = "Source Value";
            this.gridPropertySourceValue.FieldName = "SourceValue";
            this.gridPropertySourceValue.Name = "gridPropertySourceValue";
            this.gridPropertySourceValue.OptionsColumn.AllowFocus = false;
            this.gridPropertySourceValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridPropertySourceValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridPropertySourceValue.OptionsColumn.ReadOnly = true;
            this.gridPropertySourceValue.OptionsFilter.AllowAutoFilter = false;
            this.gridPropertySourceValue.OptionsFilter.AllowFilter = false;
            this.gridPropertySourceValue.Visible = true;
            this.gridPropertySourceValue.VisibleIndex = 2;
            this.gridPropertySourceValue.Width = 161;
            // 
            // gridPropertyTargetValue
            // 
            this.gridPropertyTargetValue.Caption = "Target Value";
            this.gridPropertyTargetValue.FieldName = "TargetValue";
            this.gridPropertyTargetValue.Name = "gridPropertyTargetValue";
            this.gridPropertyTargetValue.OptionsColumn.AllowFocus = false;
            this.gridPropertyTargetValue.OptionsColumn.ReadOnly = true;
            this.gridPropertyTargetValue.OptionsFilter.AllowAutoFilter = false;
            this.gridPropertyTargetValue.OptionsFilter.AllowFilter = false;
            this.gridPropertyTargetValue.Visible = true;
            this.gridPropertyTargetValue.VisibleIndex = 3;
            this.gridPropertyTargetValue.Width = 161;
            // 
            // gridPropertyMappingValue
            // 
            this.gridPropertyMappingValue.Caption = "Mapping";
            this.gridPropertyMappingValue.FieldName = "MappingValue";
            this.gridPropertyMappingValue.Name = "gridPropertyMappingValue";
            this.gridPropertyMappingValue.OptionsColumn.AllowFocus = false;
            this.gridPropertyMappingValue.OptionsColumn.ReadOnly = true;
            this.gridPropertyMappingValue.OptionsFilter.AllowAutoFilter = false;
            this.gridPropertyMappingValue.OptionsFilter.AllowFilter = false;
            this.gridPropertyMappingValue.Visible = true;
            this.gridPropertyMappingValue.VisibleIndex = 4;
            this.gridPropertyMappingValue.Width = 165;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList.ImageSize = new System.Drawing.Size( 16, 16 );
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PairPropertiesViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.grid );
            this.Name = "PairPropertiesViewer";
            this.Size = new System.Drawing.Size( 672, 233 );
            ( (System.ComponentModel.ISupportInitialize)( this.grid ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.gridView ) ).EndInit();
            this.ResumeLayout( false );

        }

        #endregion Introducing methods

        #region .ctor

        public PairPropertiesViewer()
        {
            InitializeComponent();
        }

        #endregion .ctor

        #region Implementation of DIObject

        /// <summary>
        /// Uses DIContainer to get the status localizer, so this setup cannot run in the
        /// constructor; SetSource and the cell editors rely on m_statusEditor and m_editorContext
        /// being set here.
        /// </summary>
        protected override void OnDIContainerActivated()
        {
            base.OnDIContainerActivated();

            m_statusEditor = DEColumnEditor.CreateWithFillImages( grid.RepositoryItems, imageList.ToHost(), DEColumnEditorConfig.SortedNoConfig, new RepositoryItemsLocalizeFiller<CompareStatuses>( DIContainer.Get<SchemaUIService>().GetCompareStatusLocalizer(), EnumHelper.GetValues<CompareStatuses>() ) );
            // Hides the first button of the status editor in the status cells.
            m_statusEditor.Buttons[0].Visible = false;

            gridColumnIconStatus.ColumnEdit = m_statusEditor;

            var viewerContext = new Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common.ViewerContext(DIContainer, imageList, grid.RepositoryItems);
            m_editorContext = new EditorDisplayContext(NullDisplayTypes.Mandatory, Quest.Schema.Common.UI.Properties.Resources.PropertyEditorNullImputErrorText, viewerContext); //Show Null is mandatory field!!
        }

        #endregion Implementation of DIObject
        //****************************************************************************
        #region Introducing property

        public bool IsInitialized
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return !ReferenceEquals( m_context, null );
            }

        }

        public PairPropertyViewerContext Context
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_context;
            }
        }

        #endregion Introducing property
        //****************************************************************************
        #region Introducing methods

        public void Initialize( PairPropertyViewerContext context )
        {
            m_context = context;
            // Assigning a null context makes the viewer uninitialized again and skips the redraw.
            if ( IsInitialized )
            {
                gridPropertyMappingValue.Visible = m_context.MappingColumnVisible;

                // Redraws from the stored content with the new context: records set before
                // Initialize appear now, and with none stored the grid is empty.
                SetSource( m_properties, m_typeInfo );
            }
        }

        public void SetContent( List<SinglePairPropertyViewRecord> properties, TypeInfo objTypeInfo )
        {
            // The fields are stored before SetSource runs. If the viewer is not yet initialized,
            // SetSource throws, but the content stays for Initialize to show.
            m_properties = properties;
            m_typeInfo = objTypeInfo;
            SetSource( m_properties, m_typeInfo );
        }

        public void Clear()
        {
            // Before Initialize nothing has been drawn, and SetSource would throw.
            if ( !IsInitialized )
                return;

            m_properties = null;
            m_typeInfo = null;
            SetSource( m_properties, m_typeInfo );
        }

        private void SetSource( ICollection<SinglePairPropertyViewRecord> properties, TypeInfo objTypeInfo )
        {
            if ( !IsInitialized )
            {
                throw new System.ApplicationException( "Property viewer must be initialized before use" );
            }

            List<PairPropertyDisplayRecord> resultProperties = null;

            if ( !ReferenceEquals( properties, null ) )
            {
                // The manager is built from the input records, the context's inner Context and the
                // editor context. Rows come from its Values, so their order and membership follow
                // the manager, not the input list.
                PairPropertyManager properyManager = new PairPropertyManager(properties, this.Context.Context, m_editorContext);

                resultProperties = new List<PairPropertyDisplayRecord>( properyManager.Count );

                foreach ( SinglePairPropertyViewRecord record in properyManager.Values )
                {
                    PropertyDesc propertyDescription = Context.DescriptionSet.GetDescription( record.Info, objTypeInfo );
                    // Every display record shares the same manager instance.
                    resultProperties.Add( new PairPropertyDisplayRecord( record, propertyDescription, properyManager ));
                }

            }

            grid.BeginUpdate();
            // Clearing drops every editor that earlier rows generated for their cells, and it also
            // removes the status editor. The status editor must therefore be added back and
            // attached again, or the status column loses it.
            grid.RepositoryItems.Clear();
            grid.RepositoryItems.Add( m_statusEditor );

            gridColumnIconStatus.ColumnEdit = m_statusEditor;

            // A null list, which comes from null records, leaves the grid empty.
            grid.DataSource = resultProperties;
            grid.EndUpdate();

        }

        /// <summary>
        /// Runs for each cell. Only the source, target and mapping columns take an editor from the
        /// row, and only when the record reports HasEditor; otherwise the column's default editor
        /// stays. Each generated editor is added to grid.RepositoryItems and stays there until the
        /// next SetSource clears it.
        /// </summary>
        private void gridView_CustomRowCellEdit( object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e )
        {
            if ( ReferenceEquals( e.Column, gridPropertySourceValue ) )
            {
                // The null check covers row handles that have no data row.
                PairPropertyDisplayRecord record = (PairPropertyDisplayRecord)gridView.GetRow( e.RowHandle );

                if ( !ReferenceEquals( record, null ) && record.HasEditor )
                {
                    e.RepositoryItem = record.GenerateSourceEditor(grid.RepositoryItems);
                }
            }

            if ( ReferenceEquals( e.Column, gridPropertyTargetValue ) )
            {
                PairPropertyDisplayRecord record = (PairPropertyDisplayRecord)gridView.GetRow( e.RowHandle );

                if ( !ReferenceEquals( record, null ) && record.HasEditor )
                {
                    e.RepositoryItem = record.GenerateTargetEditor(grid.RepositoryItems);
                }
            }

            if ( ReferenceEquals( e.Column, gridPropertyMappingValue ) )
            {
                PairPropertyDisplayRecord record = (PairPropertyDisplayRecord)gridView.GetRow( e.RowHandle );

                if ( !ReferenceEquals( record, null ) && record.HasEditor )
                {
                    e.RepositoryItem = record.GenerateMappingEditor(grid.RepositoryItems);
                }
            }
        }



        #endregion Introducing methods
    }
}
