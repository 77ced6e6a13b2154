/*
 * Shows a list of ObjRecord rows in a grid with a leading checkbox column, and keeps each row's
 * Checked and ByDepend flags in step with a shared SelectedObjectController. Rows come in through
 * SetDataSource, which hands the data to an IPlainGridViewerController. That controller must be
 * set with InitializeGridController before data, filters or Clear are used. Local check changes go
 * out through changeStatus tagged with InitiatorName, and the CollectionChanged handler skips
 * events with that tag so its own edits are not re-applied. Changes from other initiators rewrite
 * the row flags. The focused row's Levels are published through a change holder whenever focus,
 * data or filters change.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Custom;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.ModelViewers.Interfaces;
using Quest.Schema.Common.UI.ModelViewers.Interfaces.Filters;
using Quest.Schema.Common.UI.Common;
using Quest.Schema.Common.UI.Filters;
using Quest.Shared;
using Quest.Shared.Changing;
using System.Drawing;


namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// View which displays the list of objects of current group with the checkboxes.
    /// </summary>
    public class ObjectsPlainViewer : SchemaBaseControl, IObjectSelectionViewer, IViewerControl
    {
        /// <summary>
        /// Hides the base event. Raised with Show on Enter or a left double-click on a row, and
        /// with Hide on the C key.
        /// </summary>
        public new event EventHandler<DetailsStateChangedEventArgs> DetailsStateChanged;
        private void OnShowDetailsClick(bool show)
        {
            // With no subscribers the request is dropped silently.
            if (!ReferenceEquals(DetailsStateChanged, null))
                DetailsStateChanged(this, show? DetailsStateChangedEventArgs.Show: DetailsStateChangedEventArgs.Hide);
        }

        /// <summary>
        /// The designer container owns the image collections, image list, popup menu and bar
        /// manager created with it, so disposing it releases them before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds a read-only, multi-select grid with one designer column: the unbound boolean
        /// "Checked" column. Check changes come from the cell-click, header-click, key and menu
        /// handlers wired here. Note that CustomRowCellEdit is bound to gridView_CustomDrawCell.
        /// The popup menu offers check or clear for selected rows and for all rows, and the caption
        /// buttons act on rows in the current view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectsPlainViewer));
            this.gridControl = new Quest.Common.Forms.DE.DEGridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.clmnChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.editorCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.imageCollectionBarManager = new DevExpress.Utils.ImageCollection(this.components);
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonCheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonClearSelected = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonClearAll = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_images = new System.Windows.Forms.ImageList(this.components);
            this.caption = new Quest.Schema.Common.UI.Common.CaptionWithCheckButtons();
            this.imageCollectionViewHeaders = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionViewHeaders)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.DisableGroupColumn = true;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.GridView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(0, 31);
            this.gridControl.LookAndFeel.SkinName = "Caramel";
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.PopupMenu = this.popupMenu;
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.editorCheck});
            this.gridControl.Size = new System.Drawing.Size(639, 469);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.clmnChecked});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "", null, "({0})")});
            this.gridView.Images = this.imageCollectionViewHeaders;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridView.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView.OptionsFilter.AllowFilterEditor = false;
            this.gridView.OptionsFilter.AllowMRUFilterList = false;
            this.gridView.OptionsLayout.Columns.AddNewColumns = false;
            this.gridView.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.NeverAnimate;
            this.gridView.OptionsView.ShowDetailButtons = false;
            this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.gridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView_RowClick);
            this.gridView.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridView_RowCellClick);
            this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomDrawCell);
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyUp);
            this.gridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
            this.gridView.Click += new System.EventHandler(this.gridView_Click);
            // 
            // clmnChecked
            // 
            this.clmnChecked.Caption = "Checked";
            this.clmnChecked.ColumnEdit = this.editorCheck;
            this.clmnChecked.FieldName = "Checked";
            this.clmnChecked.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.clmnChecked.ImageIndex = 1;
            this.clmnChecked.MaxWidth = 32;
            this.clmnChecked.MinWidth = 32;
            this.clmnChecked.Name = "clmnChecked";
            this.clmnChecked.OptionsColumn.AllowFocus = false;
            this.clmnChecked.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.clmnChecked.OptionsColumn.AllowShowHide = false;
            this.clmnChecked.OptionsColumn.AllowSize = false;
            this.clmnChecked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.clmnChecked.OptionsColumn.FixedWidth = true;
            this.clmnChecked.OptionsColumn.ShowCaption = false;
            this.clmnChecked.OptionsColumn.ShowInCustomizationForm = false;
            this.clmnChecked.OptionsFilter.AllowAutoFilter = false;
            this.clmnChecked.OptionsFilter.AllowFilter = false;
            this.clmnChecked.ToolTip = "Check/Uncheck All";
            this.clmnChecked.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.clmnChecked.Visible = true;
            this.clmnChecked.VisibleIndex = 0;
            this.clmnChecked.Width = 32;
            // 
            // editorCheck
            // 
            this.editorCheck.AutoHeight = false;
            this.editorCheck.Name = "editorCheck";
            this.editorCheck.EditValueChanged += new System.EventHandler(this.editorCheck_EditValueChanged);
            // 
            // imageCollectionBarManager
            // 
            this.imageCollectionBarManager.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionBarManager.ImageStream")));
            this.imageCollectionBarManager.Images.SetKeyName(0, "UnCheckAll.ico");
            this.imageCollectionBarManager.Images.SetKeyName(1, "CheckAll.ico");
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCheckSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonClearSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCheckAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonClearAll)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // barButtonCheckSelected
            // 
            this.barButtonCheckSelected.Caption = "Check Selected";
            this.barButtonCheckSelected.Id = 2;
            this.barButtonCheckSelected.ImageIndex = 1;
            this.barButtonCheckSelected.Name = "barButtonCheckSelected";
            this.barButtonCheckSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCheckSelected_ItemClick);
            // 
            // barButtonClearSelected
            // 
            this.barButtonClearSelected.Caption = "Clear Selected";
            this.barButtonClearSelected.Id = 3;
            this.barButtonClearSelected.ImageIndex = 0;
            this.barButtonClearSelected.Name = "barButtonClearSelected";
            this.barButtonClearSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonClearSelected_ItemClick);
            // 
            // barButtonCheckAll
            // 
            this.barButtonCheckAll.Caption = "Check All";
            this.barButtonCheckAll.Id = 0;
            this.barButtonCheckAll.ImageIndex = 1;
            this.barButtonCheckAll.Name = "barButtonCheckAll";
            this.barButtonCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCheckAll_ItemClick);
            // 
            // barButtonClearAll
            // 
            this.barButtonClearAll.Caption = "Clear All";
            this.barButtonClearAll.Id = 1;
            this.barButtonClearAll.ImageIndex = 0;
            this.barButtonClearAll.Name = "barButtonClearAll";
            this.barButtonClearAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonClearAll_ItemClick);
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageCollectionBarManager;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonCheckAll,
            this.barButtonClearAll,
            this.barButtonCheckSelected,
            this.barButtonClearSelected});
            this.barManager.MaxItemId = 4;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(639, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 500);
            this.barDockControlBottom.Size = new System.Drawing.Size(639, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 500);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(639, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 500);
            // 
            // m_images
            // 
            this.m_images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_images.ImageSize = new System.Drawing.Size(16, 16);
            this.m_images.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // caption
            // 
            this.caption.ButtonCheckAllText = "C&heck All";
            this.caption.ButtonCheckAllToolTip = "Check all objects";
            this.caption.ButtonClearAllText = "&Uncheck All";
            this.caption.ButtonClearAllToolTip = "Uncheck all objects";
            this.caption.Dock = System.Windows.Forms.DockStyle.Top;
            this.caption.Hint = "";
            this.caption.Location = new System.Drawing.Point(0, 0);
            this.caption.Mode = Quest.Schema.Common.UI.Common.ShowCaptionMode.All;
            this.caption.Name = "caption";
            this.caption.Size = new System.Drawing.Size(639, 31);
            this.caption.SuperTip = null;
            this.caption.TabIndex = 5;
            this.caption.Text = "Objects";
            this.caption.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.caption.CheckAllClicked += new System.EventHandler(this.caption_CheckAllClicked);
            this.caption.ClearAllClicked += new System.EventHandler(this.caption_ClearAllClicked);
            // 
            // imageCollectionViewHeaders
            // 
            this.imageCollectionViewHeaders.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionViewHeaders.ImageStream")));
            this.imageCollectionViewHeaders.Images.SetKeyName(0, "UnCheckAll.ico");
            this.imageCollectionViewHeaders.Images.SetKeyName(1, "CheckAll.ico");
            // 
            // ObjectsPlainViewer
            // 
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.caption);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ObjectsPlainViewer";
            this.Size = new System.Drawing.Size(639, 500);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionViewHeaders)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Owns the non-control components created in InitializeComponent; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Quest.Common.Forms.DE.DEGridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        /// <summary>
        /// Its Visible flag is what EnableSelection reads and writes.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn clmnChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit editorCheck;
        /// <summary>
        /// Image list handed to the view controller in InitializeGridController. It is not
        /// otherwise used here.
        /// </summary>
        private System.Windows.Forms.ImageList m_images;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonCheckAll;
        private DevExpress.XtraBars.BarButtonItem barButtonClearAll;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollectionBarManager;
        /// <summary>
        /// Header strip whose Text backs this control's Text; it is also passed to the view
        /// controller.
        /// </summary>
        private Quest.Schema.Common.UI.Common.CaptionWithCheckButtons caption;
        private DevExpress.XtraBars.BarButtonItem barButtonCheckSelected;
        private DevExpress.XtraBars.BarButtonItem barButtonClearSelected;
        private DevExpress.Utils.ImageCollection imageCollectionViewHeaders;

        /// <summary>
        /// InitializeComponent runs first so the grid exists before any other member touches it.
        /// The focus holder starts at null, meaning no focused object.
        /// </summary>
        public ObjectsPlainViewer()
        {
            InitializeComponent();
            // An empty RepositoryItem with no checkbox, swapped in for rows whose CanCheck is
            // false.
            m_noCheckEditor = new RepositoryItem();
            m_focusedObjectHolder = new ChangeHolder<SearchLevels<string>>(null);
        }

        private readonly RepositoryItem m_noCheckEditor;

        /// <summary>
        /// Shared selection store, set through SetSelectedController. The check methods call it
        /// without a null test, so it must be set before any row is checked.
        /// </summary>
        private SelectedObjectController m_selectedObjController;
        /// <summary>
        /// Stays null until InitializeGridController. It supplies the record collection (Values),
        /// filtering and grouping.
        /// </summary>
        private IPlainGridViewerController m_viewController;

        /// <summary>
        /// Readonly holder of the focused row's Levels. Consumers watch it through
        /// FocusedObjectHolder.
        /// </summary>
        private readonly ChangeHolder<SearchLevels<string>> m_focusedObjectHolder;

        #region IViewerControl Members

        /// <summary>
        /// This control always reports itself as a real viewer.
        /// </summary>
        public bool IsFake
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// Forwards to the caption strip. The attributes keep the property visible in the designer
        /// and serialized by it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return caption.Text; }

            [System.Diagnostics.DebuggerStepThrough]
            set { caption.Text = value; }
        }

        public bool CaptionVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return caption.Visible; }

            [System.Diagnostics.DebuggerStepThrough]
            set { caption.Visible = value; }
        }

        /// <summary>
        /// Only shows or hides the checkbox column; the rows' Checked values are left as they are.
        /// </summary>
        public bool EnableSelection
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return clmnChecked.Visible; }

            [System.Diagnostics.DebuggerStepThrough]
            set { clmnChecked.Visible = value; }
        }

        /// <summary>
        /// Works only when the view controller also implements IByDependStyleFormat. Otherwise,
        /// including before a controller is set, get returns Color.Empty and set does nothing.
        /// </summary>
        public Color SelectedByDependHighlightColor
        {
            get
            {
                var styleFormat = GridViewController as IByDependStyleFormat;
                if (ReferenceEquals(styleFormat, null))
                    return Color.Empty;
                return styleFormat.BackColor;
            }
            set
            {
                var styleFormat = GridViewController as IByDependStyleFormat;
                if (!ReferenceEquals(styleFormat, null))
                    styleFormat.BackColor = value;
            }
        }

        /// <summary>
        /// Get returns the focused data row's Levels, or null. Set searches the bound data source
        /// in order for the first record whose Levels == value. If none matches, focus stays where
        /// it was.
        /// </summary>
        public SearchLevels<string> FocusedObject
        {
            get
            {
				var record = FocusedRecord;
				return ReferenceEquals(record, null)? null: record.Levels;
            }
            set
            {
                // Without a data source there is nothing to search, so the request is ignored.
                if (ReferenceEquals(gridControl.DataSource, null))
                    return;

                if (ReferenceEquals(value, null))
                    gridControl.GridView.FocusedRowHandle = -1;
                else
                {
                    // i counts positions in the data source, not view rows. GetRowHandle turns it
                    // into a handle. For example, a match at the third record gives i = 2 and
                    // focuses GetRowHandle(2).
                    int i = 0;
                    foreach (ObjRecord rec in (IEnumerable)gridControl.DataSource)
                    {
                        if (rec.Levels == value)
                        {
                            gridView.FocusedRowHandle = gridView.GetRowHandle(i);
                            break;
                        }
                        ++i;
                    }
                }
            }
        }

        /// <summary>
        /// Group rows have negative handles, so this returns a record only when a data row is
        /// focused.
        /// </summary>
        public ObjRecord FocusedRecord
        {
            get
            {
                ObjRecord focusedObject = null;
                if (gridView.FocusedRowHandle >= 0)
                    focusedObject = (ObjRecord)gridView.GetRow(gridView.FocusedRowHandle);
                if (ReferenceEquals(focusedObject, null))
                    return null;
                return focusedObject;
            }
        }

        /// <summary>
        /// Null until InitializeGridController has run.
        /// </summary>
        public IPlainGridViewerController GridViewController
        {
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_viewController; }
        }

        /// <summary>
        /// Tag attached to every change sent to the selection controller. Incoming events with the
        /// same tag are ignored, so a subclass overriding it gets its own identity.
        /// </summary>
        protected virtual string InitiatorName
        {
            get { return "ObjectsPlainViewer"; }
        }

        #endregion

        #region IObjectSelectionViewer Members

        public IChangeHolder<SearchLevels<string>> FocusedObjectHolder
        {
            get { return m_focusedObjectHolder; }
        }

        public bool SupportFilters
        {
            get { return true; }
        }

        /// <summary>
        /// Order matters: the current selection is copied before the controller replaces its
        /// records. Afterwards each new record whose Levels were selected is checked again with its
        /// old ByDepend kept. Example: selection {A (by depend)}, new rows A, B: A becomes checked
        /// with ByDepend true, B unchecked. Nothing is sent to the selection controller.
        /// </summary>
        public void SetDataSource(IEnumerable<ISearchLevelsDecorator<string>> dataSource)
        {
			gridControl.SuspendLayout();

            Dictionary<SearchLevels<string>, SelectedObject> justSavedChecked = null;
            if (!ReferenceEquals(m_selectedObjController, null))
            {
                // Dictionary.Add requires each Levels to appear only once in the selection
                // collection.
                justSavedChecked = new Dictionary<SearchLevels<string>, SelectedObject>(m_selectedObjController.Count);
                foreach (SelectedObject rec in m_selectedObjController.Collection)
                {
                    justSavedChecked.Add(rec.Levels, rec);
                }
            }

            m_viewController.SetDataSource(dataSource);

			SelectedObject oldRec;
            foreach (ObjRecord rec in m_viewController.Values)
            {
				if (!ReferenceEquals(justSavedChecked, null) && justSavedChecked.TryGetValue(rec.Levels, out oldRec))
                {
                    rec.Checked = true;
                    rec.ByDepend = oldRec.ByDepend;
                }
                else if (rec.CanCheck)
                {
                    rec.Checked = false;
                    rec.ByDepend = false;
                }
            }
			// Re-applies the active column filter now that the check values have been set.
			gridView.ApplyColumnsFilter();

            // The new data can leave a different row, or none, focused, so the focused object is
            // published again.
            m_focusedObjectHolder.SetValue(FocusedObject);

			gridControl.ResumeLayout(false);
        }


        /// <summary>
        /// Must be called before SetDataSource, Clear, ApplyFilters or CheckItems with filters,
        /// since those use the controller without a null check.
        /// </summary>
        public virtual void InitializeGridController(IPlainGridViewerController controller)
        {
            if (ReferenceEquals(controller, null))
            	throw new ArgumentNullException("controller");

			m_viewController = controller;
			controller.Initialize(gridView, m_images, caption);
        }
        
        
        public void Clear()
        {
			m_viewController.Clear();
			m_focusedObjectHolder.SetValue(null);
        }

		/// <summary>
		/// Returns the whole bound data source, not the rows selected in the view. Subclasses may
		/// narrow it.
		/// </summary>
		public virtual System.Collections.IEnumerable GetSelectedRows()
		{
			return (System.Collections.IEnumerable)gridControl.DataSource;
		}

        public void OpenSearchPanel()
        {
            gridView.ShowFindPanel();
        }

        /// <summary>
        /// Does nothing when the view shows no rows.
        /// </summary>
        public void SetFocusOnFirstRow()
        {
            if (gridView.RowCount > 0)
                gridView.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Filtering can remove the focused row, so groups are collapsed and the focused object is
        /// published again.
        /// </summary>
        public void ApplyFilters(FiltersCollection filterItems)
        {
            GridViewController.ApplyFilters(filterItems);
			gridView.CollapseAllGroups();
			m_focusedObjectHolder.SetValue(FocusedObject);
        }
        #endregion


        public bool SupportGrouping
        {
            get { return true; }
        }

        public void ApplyGrouping(List<DataGroupInfo> grouping)
        {
            GridViewController.ApplyGrouping(grouping);
            gridView.CollapseAllGroups();
        }

        /// <summary>
        /// Rejects the call unless a subclass overrides it.
        /// </summary>
        public virtual void SetRootLevels(List<byte> rootLevels)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The base InternalInitialize throws, so this works only in a subclass that overrides it.
        /// Groups are collapsed after the subclass sets up.
        /// </summary>
        public void Initialize(IModelViewManager manager, params object[] args)
        {
            InternalInitialize(manager, args);
            gridView.CollapseAllGroups();
        }

        protected virtual void InternalInitialize(IModelViewManager manager, params object[] args)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Hook for subclasses, called on each grid click; empty here.
        /// </summary>
        protected virtual void OnViewClick(GridView view, EventArgs e)
		{ }
    	/// <summary>
    	/// Space toggles the selected rows as a group. If any selected checkable row is checked,
    	/// all of them are cleared; otherwise all are checked. For example, two selected rows with
    	/// one checked both become unchecked.
    	/// </summary>
    	protected virtual void OnViewKeyUp(KeyEventArgs e)
    	{
            switch (e.KeyCode)
            {
                case Keys.Space:
                    changeStatusSelectedItems(!isAnySelectedChecked());
                    break;
                case Keys.Enter:
                    OnShowDetailsClick(true);
                    break;
                case Keys.C: //Close
                    OnShowDetailsClick(false);
                    break;
                case Keys.Right:
                    // On a data row this expand call has no group to open.
                    gridView.ExpandGroupRow(gridView.FocusedRowHandle);
                    break;
                case Keys.Left:
                    // Top-level rows have no parent and return InvalidRowHandle, so Left does
                    // nothing for them. Otherwise the parent group is collapsed and becomes the
                    // only focused and selected row.
                    int parentHandle = gridView.GetParentRowHandle(gridView.FocusedRowHandle);
                    if (parentHandle != GridControl.InvalidRowHandle)
                    {
                        gridView.CollapseGroupRow(parentHandle);
                        gridView.FocusedRowHandle = parentHandle;
                        gridView.ClearSelection();
                        gridView.SelectRow(parentHandle);
                    }
                    break;
                case Keys.Up:
                    break;
            }
    	}

		/// <summary>
		/// Lets subclasses publish the focused object after changing focus themselves.
		/// </summary>
		protected void RaiseFocusedObjectChanged()
		{
			m_focusedObjectHolder.SetValue(FocusedObject);
		}



        

        /// <summary>
        /// Closes any open in-place editor before reading values. allItems scans the whole data
        /// source; otherwise it scans only the rows GetDataHandles returns. Only checkable rows
        /// count, so an empty or unbound grid yields false.
        /// </summary>
        private bool isAnyChecked(bool allItems)
        {
            gridView.CloseEditor();
			if (allItems)
			{
				if (ReferenceEquals(gridControl.DataSource, null))
					return false;
				foreach (ObjRecord r in (IEnumerable)gridControl.DataSource)
					if (r.CanCheck && r.Checked)
						return true;
			}
			else
			{
				foreach (int handle in gridView.GetDataHandles())
				{
					ObjRecord rec = (ObjRecord)gridView.GetRow(handle);
					if (!ReferenceEquals(rec, null) && rec.CanCheck && rec.Checked)
						return true;
				}
			}
            return false;
        }

        /// <summary>
        /// Same test as isAnyChecked, limited to the data rows behind the view's current selection.
        /// </summary>
        private bool isAnySelectedChecked()
        {
            gridView.CloseEditor();
			foreach (int handle in gridView.GetDataHandles(gridView.GetSelectedRows()))
            {
                ObjRecord rec = (ObjRecord)gridView.GetRow(handle);
                if (!ReferenceEquals(rec, null) && rec.CanCheck && rec.Checked)
                    return true;
            }
            return false;
        }



		/// <summary>
		/// The wait cursor is put back in finally, even on the early return for an unbound grid.
		/// Every touched row is reported to the selection controller in one changeStatus call at
		/// the end.
		/// </summary>
		private void setCheckForAll(bool allItems, bool check)
		{
            Cursor oldCursor = gridControl.Cursor;
            gridControl.Cursor = Cursors.WaitCursor;
			try
			{
				if (ReferenceEquals(gridControl.DataSource, null))
					return;

                var records = new List<ObjRecord>();    
				ObjRecord rec;
				if (allItems)
				{
					foreach (ObjRecord r in (IEnumerable)gridControl.DataSource)
					{
						if (r.CanCheck)
						{
                            r.Checked = check;
							records.Add(r);
						}
					}
					// The whole-source branch refreshes rows in one pass afterwards, while the
					// view branch refreshes each row as it changes.
					RefreshData();
				}
				else
				{
					foreach (int i in gridView.GetDataHandles())
					{
						rec = (ObjRecord)gridView.GetRow(i);
						if (rec.CanCheck)
						{
                            rec.Checked = check;
							records.Add(rec);
                            gridView.RefreshRow(i);
						}
					}
				}

                changeStatus(records);
			}
			finally
			{
				gridControl.Cursor = oldCursor;
			}
		}

		/// <summary>
		/// Repaints only rows whose visibility state is not Hidden, leaving rows in collapsed
		/// groups alone.
		/// </summary>
		private void RefreshData()
		{
			foreach (int i in gridView.GetDataHandles())
			{
				if (gridView.IsRowVisible(i) != RowVisibleState.Hidden)
					gridView.RefreshRow(i);
			}
		}

        /// <summary>
        /// Sends one row's state: checked rows are added as Selected with their Type, unchecked
        /// ones are cleared by Levels.
        /// </summary>
        private void changeStatus(ObjRecord record)
		{
			if (record.Checked)
				m_selectedObjController.SelectItems(InitiatorName, new SelectedObject(record.Levels, SelectTypes.Selected, record.Type));
			else
				m_selectedObjController.ClearItems(InitiatorName, record.Levels);
		}

        /// <summary>
        /// Splits the rows into a clear batch and a select batch. Clears are sent before selects,
        /// and an empty batch makes no call. Example: A checked, B unchecked gives
        /// ClearItems([B.Levels]), then SelectItems([A]).
        /// </summary>
        private void changeStatus(IEnumerable<ObjRecord> records)
		{
            var selectedToSave = new List<SelectedObject>();
            var selectedToUnSave = new List<SearchLevels<string>>();
            foreach (var record in records)
            {
                if (record.Checked)
                    selectedToSave.Add(new SelectedObject(record.Levels, SelectTypes.Selected, record.Type));
                else 
                    selectedToUnSave.Add(record.Levels);
            }
            if (selectedToUnSave.Count != 0)
			    m_selectedObjController.ClearItems(InitiatorName, selectedToUnSave.ToArray());
            if (selectedToSave.Count != 0)
                m_selectedObjController.SelectItems(InitiatorName, selectedToSave.ToArray());
		}

        /// <summary>
        /// Acts on the view's selected rows. Every checkable one is reported, even if its value did
        /// not change.
        /// </summary>
        private void changeStatusSelectedItems(bool checkedStatus)
        {

            var savedRecords = new List<ObjRecord>();
			foreach (int i in gridView.GetDataHandles(gridControl.GridView.GetSelectedRows()))
            {
                var rec = (ObjRecord)gridControl.GridView.GetRow(i);
                if (rec.CanCheck)
                {
                    rec.Checked = checkedStatus;
                    savedRecords.Add(rec);
                    gridView.RefreshRow(i);
                }
            }
            changeStatus(savedRecords);
        }

        

        /// <summary>
        /// Hands the selection controller the current records, or null when nothing is bound.
        /// </summary>
        public void SyncSelectedObjects()
        {
            if (ReferenceEquals(gridControl.DataSource, null))
                m_selectedObjController.SyncObjects(null);
            else
                m_selectedObjController.SyncObjects(((IEnumerable)gridControl.DataSource).Cast<ISearchLevelsDecorator<string>>());
        }


		/// <summary>
		/// Whole data source: if any checkable row is checked, all are cleared; otherwise all are
		/// checked.
		/// </summary>
		public void CheckUncheckAll()
		{
			setCheckForAll(true, !isAnyChecked(true));
		}

		public void CheckAllItems()
		{
			setCheckForAll(true, true);
		}
	
		public void UncheckAllItems()
		{
            setCheckForAll(true, false);
		}


        /// <summary>
        /// Only checkable rows are touched. Rows the predicate rejects are left alone unless
        /// uncheckExcluded is true, in which case they are cleared. Every touched row is reported,
        /// whether or not it changed.
        /// </summary>
        public void CheckItems(Predicate<ISearchLevelsDecorator<string>> predicate, bool uncheckExcluded)
        {
            if (ReferenceEquals(predicate, null))
                throw new ArgumentNullException("predicate");

            var records = new List<ObjRecord>();
            foreach (ObjRecord rec in (IEnumerable)gridControl.DataSource)
            {
                if (rec.CanCheck)
                {
                    if (predicate(rec))
                    {
                        rec.Checked = true;
                        records.Add(rec);
                    }
                    else if (uncheckExcluded)
                    {
                        rec.Checked = false;
                        records.Add(rec);
                    }
                }
            }

            changeStatus(records);
            RefreshData();
        }

        /// <summary>
        /// The callback receives only checkable rows and returns the ones to check. With
        /// uncheckExcluded, every other checkable row is cleared.
        /// </summary>
        public void CheckItems(Func<IEnumerable, IEnumerable> filterSelected, bool uncheckExcluded)
        {
            if (ReferenceEquals(filterSelected, null))
                throw new ArgumentNullException("filterSelected");

            var coveredItems = new List<ObjRecord>();
            foreach (ObjRecord rec in filterSelected(((IEnumerable)gridControl.DataSource).Cast<ObjRecord>().Where(rec => rec.CanCheck)))
            {
                rec.Checked = true;
                coveredItems.Add(rec);
            }

            if (uncheckExcluded)
            {
                foreach (ObjRecord rec in (IEnumerable)gridControl.DataSource)
                {
                    if (rec.CanCheck && !coveredItems.Contains(rec))
                    {
                        rec.Checked = false;
                        coveredItems.Add(rec);
                    }
                }
            }

            changeStatus(coveredItems);
            RefreshData();
        }

        /// <summary>
        /// Lets the view controller decide which checkable rows match the filter set.
        /// </summary>
        public void CheckItems(FiltersCollection filter, bool uncheckExcluded)
        {

            CheckItems(records => m_viewController.FilterRecords(records, filter), uncheckExcluded);
        }



        /// <summary>
        /// Same toggle rule as CheckUncheckAll, applied to the rows GetDataHandles returns.
        /// </summary>
        public void CheckUncheckItemsInCurrentView()
        {
            setCheckForAll(false, !isAnyChecked(false));
        }

        public void CheckItemsInCurrentView()
        {
            setCheckForAll(false, true);
        }

        public void UncheckItemsInCurrentView()
        {
            setCheckForAll(false, false);
        }



        /// <summary>
        /// Moves the CollectionChanged subscription from the old controller to the new one. If the
        /// new controller already holds items, a Refresh event with a null initiator is replayed. A
        /// null initiator never equals InitiatorName, so the rows are updated.
        /// </summary>
        public void SetSelectedController(SelectedObjectController controller)
        {
            if (!ReferenceEquals(m_selectedObjController, null))
                m_selectedObjController.CollectionChanged -= selectedObjController_CollectionChanged;

            m_selectedObjController = controller;

            if (!ReferenceEquals(m_selectedObjController, null))
            {
                m_selectedObjController.CollectionChanged += selectedObjController_CollectionChanged;
                if (m_selectedObjController.Count != 0)
                    selectedObjController_CollectionChanged(this, new SelectedObjectCollectionChangedEventArgs(null, new List<SelectedObject>(m_selectedObjController), SelectedObjectControllerChangeType.Refresh));
            }
        }

        #region Grid control events handlers

        /// <summary>
        /// After a resize, scrolls the focused row back into view if it is not fully visible. The
        /// null test covers calls made while the view has not been created yet.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!ReferenceEquals(gridView, null))
            {
                object focusedRow = gridView.GetFocusedRow();
                if (!ReferenceEquals(focusedRow, null) && gridView.IsRowVisible(gridView.FocusedRowHandle) != RowVisibleState.Visible)
                {
                    gridView.MakeRowVisible(gridView.FocusedRowHandle);
                }
            }
        }

        /// <summary>
        /// Ignores changes this viewer sent itself. Otherwise it rebuilds the flags of every
        /// checkable record from the whole selection collection, not from the event's change list.
        /// ByDepend is set only for SelectedByDepend entries.
        /// </summary>
        private void selectedObjController_CollectionChanged(object sender, SelectedObjectCollectionChangedEventArgs e)
        {
            if (InitiatorName.Equals(e.Initiator))
                return;

            IEnumerable records = m_viewController.Values;
            // Nothing to update until the view controller has records.
            if (ReferenceEquals(records, null))
                return;

			SelectedObject selObj;

            foreach (ObjRecord rec in records)
            {
                if (rec.CanCheck)
                {
                    if (m_selectedObjController.Collection.TryGetValue(rec.Levels, out selObj))
                    {
                        rec.Checked = true;
                        rec.ByDepend = selObj.SelectType == SelectTypes.SelectedByDepend;
                    }
                    else
                    {
                        rec.Checked = false;
                        rec.ByDepend = false;
                    }
                }
            }

            RefreshData();
        }
        #endregion

        #region Check events

        private void gridView_Click(object sender, EventArgs e)
        {
            OnViewClick(gridView, e);
        }

		/// <summary>
		/// Only a left-button double-click on an enabled control opens details; single clicks do
		/// nothing here.
		/// </summary>
		private void gridView_RowClick(object sender, RowClickEventArgs e)
		{
            if (e.Button == MouseButtons.Left && Enabled)
            {
                if (e.Clicks == 2)
                    OnShowDetailsClick(true);
            }
		}

    	private void gridView_KeyUp(object sender, KeyEventArgs e)
        {
            OnViewKeyUp(e);
        }

		/// <summary>
		/// Each focus move republishes the focused object, null when a group row or nothing is
		/// focused.
		/// </summary>
		private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			m_focusedObjectHolder.SetValue(FocusedObject);
		}

        /// <summary>
        /// Handles CustomRowCellEdit. Rows that cannot be checked get the empty editor, so no
        /// checkbox is shown for them.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, CustomRowCellEditEventArgs e)
        {
            if (ReferenceEquals(e.Column, clmnChecked))
            {
                var record = (ObjRecord) gridControl.GridView.GetRow(e.RowHandle);
                if (!record.CanCheck)
                    e.RepositoryItem = m_noCheckEditor;
            }
        }

        /// <summary>
        /// The view is not editable, so clicking a check cell is what toggles it. The new value is
        /// written through the view, then reported for that single row.
        /// </summary>
        private void gridView_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (ReferenceEquals(e.Column, clmnChecked))
            {
                var record = (ObjRecord) gridView.GetRow(e.RowHandle);
				if (record.CanCheck)
				{
					gridView.SetRowCellValue(e.RowHandle, e.Column, !(bool)e.CellValue);
					changeStatus(record);
				}
            }
        }

		/// <summary>
		/// A left click on the check column's header toggles the rows in the current view.
		/// </summary>
		private void gridView_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				GridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
				if (hitInfo.InColumn && hitInfo.InColumnPanel)
				{
					if (ReferenceEquals(hitInfo.Column, clmnChecked))
					{
						CheckUncheckItemsInCurrentView();
					}
				}
			}
		}

        /// <summary>
        /// PostEditor commits the edited value to the focused record before changeStatus reads its
        /// Checked flag.
        /// </summary>
        private void editorCheck_EditValueChanged(object sender, EventArgs e)
        {
            gridView.PostEditor();
            changeStatus(FocusedRecord);
        }

        private void barButtonClearAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            UncheckAllItems();
        }

        private void barButtonCheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            CheckAllItems();
        }

        /// <summary>
        /// Menu items act on selected rows; the Check All and Clear All items act on the whole data
        /// source.
        /// </summary>
        private void barButtonCheckSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            changeStatusSelectedItems(true);
        }

        private void barButtonClearSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            changeStatusSelectedItems(false);
        }

		/// <summary>
		/// Caption buttons act on the rows in the current view, unlike the menu's all-row items.
		/// </summary>
		private void caption_CheckAllClicked(object sender, EventArgs e)
		{
            CheckItemsInCurrentView();
        }

		private void caption_ClearAllClicked(object sender, EventArgs e)
		{
            UncheckItemsInCurrentView();
        }

        #endregion
    }
}
