/*
 * Shows a list of ActionRecord objects in a DevExpress tree list. Records are first filtered by
 * the ignored action types, then wrapped and bound as the data source, with Id and ParentId
 * forming the tree. Focus changes in the tree update FocusedRecord and raise FocusedActionChanged
 * and ActionSelected. When ShowGroupLines is on, a custom cell draw marks where action groups
 * begin and end. The ignored types are applied only when a list is loaded, so
 * InitializeIgnoredActionList must come before Initialize to have an effect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Quest.Common.Forms;
using Quest.Common.Forms.Controls;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.UI.Actions
{
    /// <summary>
    /// This usercontrol is a thin wrapper class for DevExpress TreeList control for ActionRecord type
    /// It provides the ActionRecord binding and exposes all the required UI 
    /// </summary>
    public class ActionRecordsViewer : ThreadSafeUserControl
    {
         /// <summary>
         /// The pen is owned by this control and disposed in Dispose; ActionGroupColor changes its
         /// color in place.
         /// </summary>
         private readonly Pen m_groupPen;
        private ActionRecord m_focusedRecord;
        /// <summary>
        /// Null means no filtering. The caller's list is kept by reference, so changes the caller
        /// makes to it affect the next load.
        /// </summary>
        private IList<int> m_ignoredActionTypesList;
        private bool m_showGroupLines;

        private IContainer components;
        private Quest.Common.Forms.DE.DETreeList treeList;
        private TreeListColumn colOrderNumber;
        private TreeListColumn colAction;
        private TreeListColumn colObjectType;
        private TreeListColumn colName;
        private ImageList imageListActionTypes;
        private ImageList imageListObjectTypes;

        /// <summary>
        /// Ctor
        /// </summary>
        public ActionRecordsViewer() {
            InitializeComponent();
            m_groupPen = new Pen( Color.DimGray );
        }

        #region Events

        [Browsable( true )]
        public event EventHandler<ActionSelectedEventArgs> ActionSelected;

        [Browsable( true )]
        public event EventHandler FocusedActionChanged;

        /// <summary>
        /// Raised only from the tree's focus handlers, and only when the focused node is not null.
        /// </summary>
        private void OnActionSelected( ActionRecord action ) {
            if( !ReferenceEquals( ActionSelected, null ) ) {
                ActionSelected( this, new ActionSelectedEventArgs( action ) );
            }
        }

        private void OnFocusedActionChanged() {
            if( !ReferenceEquals( FocusedActionChanged, null ) ) {
                FocusedActionChanged( this, EventArgs.Empty );
            }
        }

        #endregion

        #region Public props

        /// <summary>
        /// Currently focused action record
        /// </summary>
        [Browsable( false )]
        public ActionRecord FocusedRecord {
            [DebuggerStepThrough]
            get { return m_focusedRecord; }
            [DebuggerStepThrough]
            private set {
                // Every assignment raises FocusedActionChanged, including null or an unchanged
                // record.
                m_focusedRecord = value;
                OnFocusedActionChanged();
            }
        }

        /// <summary>
        /// Color of the group box drawn to allow highlighting the composed actions in the action flow
        /// </summary>
        public Color ActionGroupColor {
            [DebuggerStepThrough]
            get { return m_groupPen.Color; }
            [DebuggerStepThrough]
            set {
                m_groupPen.Color = value;
                // Repaints so lines that are already drawn take the new color.
                Refresh();
            }
        }

        /// <summary>
        /// If true, the composite actions will be indicated with group boundary lines
        /// </summary>
        [Browsable( true )]
        public bool ShowGroupLines {
            [DebuggerStepThrough]
            get { return m_showGroupLines; }
            set
            {
                // Repaints only on an actual change.
                if (m_showGroupLines != value) {
                    m_showGroupLines = value;
                    Refresh();
                }
            }
        }
 
        #endregion

        #region Private/protected helpers

        /// <summary>
        /// With no ignore list the same list instance comes back; otherwise a filtered copy does,
        /// and the input is never changed. Example: types [1, 2, 3] with ignored [2] gives [1, 3].
        /// </summary>
        private IList<ActionRecord> FilterOutUnneededActionTypes( IList<ActionRecord> src ) {
            if( ReferenceEquals( m_ignoredActionTypesList, null ) ) {
                return src;
            }
            var resultList = new List<ActionRecord>( src );
            resultList.RemoveAll( record => m_ignoredActionTypesList.Contains( record.Type ) );
            return resultList;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Sets one or more external localizing controls not part of list
        /// </summary>
        /// <param name="actionItemsFiller">and action column repository item localizer</param>
        /// <param name="objectTypeItemsFiller">object type icon host list</param>
        public void InitializeLocalizers( RepositoryItemsLocalizeFiller<int>  actionItemsFiller, RepositoryItemsLocalizeFiller<int> objectTypeItemsFiller) {
            // The repository is cleared first so that calling this again does not add a second set
            // of editors next to the old ones.
            treeList.RepositoryItems.Clear();
            colAction.ColumnEdit = Quest.Common.Forms.DE.Editors.DEColumnEditor.CreateWithFillImages(treeList.RepositoryItems, imageListActionTypes.ToHost(), Quest.Common.Forms.DE.Editors.DEColumnEditorConfig.Images | Quest.Common.Forms.DE.Editors.DEColumnEditorConfig.DisplayText, actionItemsFiller);
            colObjectType.ColumnEdit = Quest.Common.Forms.DE.Editors.DEColumnEditor.CreateWithFillImages(treeList.RepositoryItems, imageListObjectTypes.ToHost(), Quest.Common.Forms.DE.Editors.DEColumnEditorConfig.Images | Quest.Common.Forms.DE.Editors.DEColumnEditorConfig.DisplayText, objectTypeItemsFiller);
        }

        /// <summary>
        /// Sets ignored action types - values assign after initializing the action grid
        /// </summary>
        /// <param name="ignoredActionTypesList">ignored action types</param>
        public void InitializeIgnoredActionList(IList<int> ignoredActionTypesList) {
            // Affects only later Initialize calls; the list already shown is not filtered again.
            m_ignoredActionTypesList = ignoredActionTypesList;
        }

        /// <summary>
        /// Delete ignored action types - values assign after initializing the action grid
        /// </summary>
        public void ClearIgnoredActionList() {
            m_ignoredActionTypesList = null;
        }

        /// <summary>
        /// To be called from designer
        /// </summary>
        /// <param name="actionRecords"></param>
        public void Initialize( IList<ActionRecord> actionRecords ) {
            // A null list empties the data source without BeginUpdate or clearing the nodes.
            if( ReferenceEquals( actionRecords, null ) ) {
                SetTreeSource( null );
                return;
            }

            var loadActions = FilterOutUnneededActionTypes( actionRecords );
            // The batched update keeps the tree from repainting while the old nodes are cleared
            // and the new source is bound.
            BeginUpdate();
            Clear();
            SetTreeSource(loadActions);      
            EndUpdate();
        }

        /// <summary>
        /// To be called from XScripter
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="args"></param>
        public void Initialize( ICallBack callback, params object[] args ) {
            // args[0] must exist and be an IList<ActionRecord>, or the indexing or the cast
            // throws.
            var actionRecords = (IList<ActionRecord>)args[0];
            if( ReferenceEquals( actionRecords, null ) ) {
                // With no arguments SetTreeSource receives an empty array, finds no list and just
                // empties the tree.
                MethodSafeRun( SetTreeSource );
                return;
            }

            var loadActions = FilterOutUnneededActionTypes( actionRecords );
            CallBack.InitCallBack( ref callback );

            // Abort is checked only once, before loading starts.
            if( callback.IsAborted ) {
                return;
            }
            
            BeginUpdate();
            Clear();

            var curRow = 0;
            var countRows = loadActions.Count;
            // The lambda captures this copy, so it keeps reporting to the callback as it stood
            // after the first InitCallBack, even though the callback variable is set again below.
            var localCallback = callback;
            // Progress is reported only when a control is added to the tree list during binding.
            // Example: with 4 rows, successive events report 0, 25, 50 and 75.
            ControlEventHandler event_ = ( o, eventArgs ) => localCallback.SendPercentCallBack( curRow++ * 100 / countRows );
            CallBack.InitCallBack( ref callback );
            treeList.ControlAdded += event_;
            MethodSafeRun( SetTreeSource, loadActions );
            // The handler is detached so that later control additions report no progress.
            treeList.ControlAdded -= event_;
            EndUpdate();
            callback.EndProcess();
        }

        /// <summary>
        /// The data source is reset before the new one is assigned. If args is null or empty, or
        /// args[0] is not an action list, the tree is left empty.
        /// </summary>
        private void SetTreeSource( params object[] args ) {
            // reset source so that even in the case of an aborted initialization to avoid nasty exception messages   
            var actions = ( !ReferenceEquals( args, null ) && args.Length > 0 ) ? args[0] as IList<ActionRecord> : null;
            treeList.DataSource = null;
            if( ReferenceEquals( actions, null ) ) {
                return;
            }
            var itemList = ActionRecordWrapperList.FromActionRecords(actions);
            treeList.DataSource = itemList;
        }

        /// <summary>
        /// FindNodeByKeyID and focus node
        /// </summary>
        public bool FocusAction( int id ) {
            // When the id has no node, the returned node is null and focus is cleared, so the
            // method returns false.
            var node = treeList.FindNodeByKeyID( Convert.ToInt32( id ) );
            treeList.FocusedNode = node;
            return !ReferenceEquals( node, null );
        }

        public void Clear() {
            if( treeList.Nodes.Count != 0 ) {
                // ClearNodes is marshalled to the UI thread when called from another thread, and
                // skipped when the tree is already empty.
                if( InvokeRequired ) {
                    MethodInvoker mi = () => treeList.ClearNodes();
                    Invoke( mi );
                } else {
                    treeList.ClearNodes();
                }
            }
        }

        #endregion

        #region TreeList events

        /// <summary>
        /// The node's data record must be an ActionRecordWrapper, which holds while the source
        /// comes from SetTreeSource.
        /// </summary>
        private void treeList_FocusedNodeChanged( object sender, FocusedNodeChangedEventArgs e ) {
            if( !ReferenceEquals( e.Node, null ) ) {
                FocusedRecord = ( (ActionRecordWrapper)e.Node.TreeList.GetDataRecordByNode( e.Node ) ).ActionRecord;
                OnActionSelected( FocusedRecord );
            } else {
                FocusedRecord = null;
            }
        }

        /// <summary>
        /// Does the same as the FocusedNodeChanged handler, so one focus change can set
        /// FocusedRecord and raise ActionSelected twice.
        /// </summary>
        private void treeList_AfterFocusNode( object sender, NodeEventArgs e ) {
            if( !ReferenceEquals( e.Node, null ) ) {
                FocusedRecord = ( (ActionRecordWrapper)e.Node.TreeList.GetDataRecordByNode( e.Node ) ).ActionRecord;
                OnActionSelected( FocusedRecord );
            } else {
                FocusedRecord = null;
           }
        }

        /// <summary>
        /// A one-pixel line goes across the top of the cell when the record begins a group or the
        /// previous node's record ends one, and across the bottom when the record ends a group.
        /// Without a previous record, only the record's own flags count.
        /// </summary>
        private void treeList_CustomDrawNodeCell( object sender, CustomDrawNodeCellEventArgs e ) {
            if( ShowGroupLines ) {
                var previousNode = (ActionRecordWrapper)e.Node.TreeList.GetDataRecordByNode( e.Node.PrevNode );
                ActionRecord previousNodeRecord = null;
                if( !ReferenceEquals( previousNode, null ) ) {
                    previousNodeRecord = previousNode.ActionRecord;
                }
                var record = ((ActionRecordWrapper) e.Node.TreeList.GetDataRecordByNode(e.Node)).ActionRecord;
                if (record.BeginGroup || (previousNodeRecord != null && previousNodeRecord.EndGroup))
                {
                    e.Graphics.DrawRectangle(m_groupPen, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, 1);
                }
                if (record.EndGroup)
                {
                    e.Graphics.DrawRectangle(m_groupPen, e.Bounds.X, e.Bounds.Bottom, e.Bounds.Width, 1);
                }
            }
        }
        #endregion

        #region Thtread safe abstract implementations

        /// <summary>
        /// These overrides route the base class's update batching to the tree list.
        /// </summary>
        protected override void InternalBeginUpdate() {
            treeList.BeginUpdate();
        }

        protected override void InternalEndUpdate() {
            treeList.EndUpdate();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Releases the designer components and the group pen when disposing.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && !ReferenceEquals( components, null ) ) {
                components.Dispose();
            }
            if( disposing && !ReferenceEquals( m_groupPen, null ) ) {
                m_groupPen.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// All four columns are read-only and bound by name to the wrapper's OrderNumber, Type,
        /// ObjectType and ObjectName properties.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.treeList = new Quest.Common.Forms.DE.DETreeList( this.components );
            this.colOrderNumber = new TreeListColumn();
            this.colAction = new TreeListColumn();
            this.colObjectType = new TreeListColumn();
            this.colName = new TreeListColumn();
            this.imageListActionTypes = new ImageList( this.components );
            this.imageListObjectTypes = new ImageList( this.components );
            ( (ISupportInitialize)this.treeList ).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Appearance.GroupButton.BackColor = Color.White;
            this.treeList.Appearance.GroupButton.Options.UseBackColor = true;
            this.treeList.Columns.AddRange( new TreeListColumn[] {
                this.colOrderNumber,
                this.colAction,
                this.colObjectType,
                this.colName } );
            this.treeList.Dock = DockStyle.Fill;
            this.treeList.KeyFieldName = "Id";
            this.treeList.Location = new Point( 0, 0 );
            this.treeList.Name = "treeList";
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.ParentFieldName = "ParentId";
            this.treeList.Size = new Size( 301, 354 );
            this.treeList.TabIndex = 0;
            this.treeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler( this.treeList_CustomDrawNodeCell );
            this.treeList.AfterFocusNode += new NodeEventHandler( this.treeList_AfterFocusNode );
            this.treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler( this.treeList_FocusedNodeChanged );
            // 
            // colOrderNumber
            // 
            this.colOrderNumber.Caption = "No";
            this.colOrderNumber.FieldName = "OrderNumber";
            this.colOrderNumber.MinWidth = 40;
            this.colOrderNumber.Name = "colOrderNumber";
            this.colOrderNumber.OptionsColumn.AllowEdit = false;
            this.colOrderNumber.OptionsColumn.AllowFocus = false;
            this.colOrderNumber.OptionsColumn.AllowMove = false;
            this.colOrderNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colOrderNumber.OptionsColumn.FixedWidth = true;
            this.colOrderNumber.OptionsColumn.ReadOnly = true;
            this.colOrderNumber.Visible = true;
            this.colOrderNumber.VisibleIndex = 0;
            this.colOrderNumber.Width = 40;
            // 
            // colAction
            // 
            this.colAction.Caption = "Action";
            this.colAction.FieldName = "Type";
            this.colAction.MinWidth = 27;
            this.colAction.Name = "colAction";
            this.colAction.OptionsColumn.AllowEdit = false;
            this.colAction.OptionsColumn.AllowFocus = false;
            this.colAction.OptionsColumn.AllowMove = false;
            this.colAction.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colAction.OptionsColumn.ReadOnly = true;
            this.colAction.Visible = true;
            this.colAction.VisibleIndex = 1;
            this.colAction.Width = 80;
            // 
            // colObjectType
            // 
            this.colObjectType.Caption = "Object";
            this.colObjectType.FieldName = "ObjectType";
            this.colObjectType.Name = "colObjectType";
            this.colObjectType.OptionsColumn.AllowEdit = false;
            this.colObjectType.OptionsColumn.AllowFocus = false;
            this.colObjectType.OptionsColumn.ReadOnly = true;
            this.colObjectType.Visible = true;
            this.colObjectType.VisibleIndex = 2;
            this.colObjectType.Width = 79;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "ObjectName";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 3;
            // 
            // imageListActionTypes
            // 
            this.imageListActionTypes.ColorDepth = ColorDepth.Depth24Bit;
            this.imageListActionTypes.ImageSize = new Size( 16, 16 );
            this.imageListActionTypes.TransparentColor = Color.Transparent;
            // 
            // imageListObjectTypes
            // 
            this.imageListObjectTypes.ColorDepth = ColorDepth.Depth24Bit;
            this.imageListObjectTypes.ImageSize = new Size( 16, 16 );
            this.imageListObjectTypes.TransparentColor = Color.Transparent;
            // 
            // ActionRecordsViewer
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add( this.treeList );
            this.Name = "ActionRecordsViewer";
            this.Size = new Size( 301, 354 );
            ( (ISupportInitialize)this.treeList ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion
    }
}
