/*
 * This control lists records in a DevExpress grid with a leading checkbox column, and lets the
 * user mark records through cell clicks, the Space key, a click on the column header, a context
 * menu and the caption buttons. Loading data and setting up columns is left to an
 * IGridViewController passed to InitializeGridController, and that call must come before
 * SetDataSource or Clear. Each checking path writes the Checked flag of records directly, skips
 * records whose CanCheck is false, and refreshes the rows it touched. It then raises
 * SelectionChanged with the records it wrote. Focus changes are mirrored into a change holder that
 * callers can watch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Scripter;
using Quest.Schema.Common.UI.Common;
using Quest.Shared;
using Changing = Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.Selection
{
    public sealed class SelectGridView : UserControl
    {
        /// <summary>
        /// Plain editor swapped into the check column for rows whose record has CanCheck false, so
        /// those cells do not get the checkbox editor.
        /// </summary>
        private readonly RepositoryItem m_noCheckEditor;
        /// <summary>
        /// Null until InitializeGridController runs; SetDataSource and Clear dereference it without
        /// a check.
        /// </summary>
        private IGridViewController m_viewController;
        /// <summary>
        /// Starts out holding null, is updated on every focused-row change, and is reset to null by
        /// Clear.
        /// </summary>
        private readonly Changing.ChangeHolder<SelectGridViewRecord> m_focusedObjectHolder;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name = "disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectGridView));
            this.gridControl = new Quest.Common.Forms.DE.DEGridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.clmnChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.editorCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.imageCollectionViewHeaders = new DevExpress.Utils.ImageCollection(this.components);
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
            this.imageCollectionBarManager = new DevExpress.Utils.ImageCollection(this.components);
            this.m_images = new System.Windows.Forms.ImageList(this.components);
            this.caption = new Quest.Schema.Common.UI.Common.CaptionWithCheckButtons();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionViewHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionBarManager)).BeginInit();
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
            this.gridControl.RepositoryItems.AddRange(new RepositoryItem[] {
            this.editorCheck});
            this.gridControl.Size = new System.Drawing.Size(614, 469);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new GridColumn[] {
            this.clmnChecked});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "", null, "({0})")});
            this.gridView.Images = this.imageCollectionViewHeaders;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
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
            this.gridView.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.gridView.OptionsView.ShowDetailButtons = false;
            this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.gridView.RowCellClick += new RowCellClickEventHandler(this.gridView_RowCellClick);
            this.gridView.CustomRowCellEdit += new CustomRowCellEditEventHandler(this.gridView_CustomDrawCell);
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanged);
            this.gridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyUp);
            this.gridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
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
            this.editorCheck.Caption = "Check";
            this.editorCheck.Name = "editorCheck";
            this.editorCheck.EditValueChanged += new System.EventHandler(this.editorCheck_EditValueChanged);
            // 
            // imageCollectionViewHeaders
            // 
            this.imageCollectionViewHeaders.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionViewHeaders.ImageStream")));
            this.imageCollectionViewHeaders.Images.SetKeyName(0, "UnCheckAll.ico");
            this.imageCollectionViewHeaders.Images.SetKeyName(1, "CheckAll.ico");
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
            this.barDockControlTop.Size = new System.Drawing.Size(614, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 500);
            this.barDockControlBottom.Size = new System.Drawing.Size(614, 0);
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
            this.barDockControlRight.Location = new System.Drawing.Point(614, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 500);
            // 
            // imageCollectionBarManager
            // 
            this.imageCollectionBarManager.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionBarManager.ImageStream")));
            this.imageCollectionBarManager.Images.SetKeyName(0, "UnCheckAll.ico");
            this.imageCollectionBarManager.Images.SetKeyName(1, "CheckAll.ico");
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
            this.caption.Size = new System.Drawing.Size(614, 31);
            this.caption.SuperTip = null;
            this.caption.TabIndex = 5;
            this.caption.Text = " ";
            this.caption.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.caption.CheckAllClicked += new System.EventHandler(this.caption_CheckAllClicked);
            this.caption.ClearAllClicked += new System.EventHandler(this.caption_ClearAllClicked);
            // 
            // SelectGridView
            // 
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.caption);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SelectGridView";
            this.Size = new System.Drawing.Size(614, 500);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionViewHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionBarManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Owns the image collections, the popup menu and the bar manager created in
        /// InitializeComponent, so disposing it releases them together.
        /// </summary>
        private IContainer components;

        private Quest.Common.Forms.DE.DEGridControl gridControl;
        private GridView gridView;
        private GridColumn clmnChecked;
        private RepositoryItemCheckEdit editorCheck;
        private ImageList m_images;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonCheckAll;
        private DevExpress.XtraBars.BarButtonItem barButtonClearAll;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollectionBarManager;
        private CaptionWithCheckButtons caption;

        private DevExpress.XtraBars.BarButtonItem barButtonCheckSelected;
        private DevExpress.XtraBars.BarButtonItem barButtonClearSelected;
        private DevExpress.Utils.ImageCollection imageCollectionViewHeaders;

        #region SelectionChanged Event

        /// <summary>
        /// The event args list every record whose Checked flag was written, including records that
        /// already had the value written to them, so it is not a list of net changes.
        /// </summary>
        public event EventHandler<SelectChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Raised even when the list is empty, for example when a "selected" action runs with no
        /// selected rows.
        /// </summary>
        private void OnSelectionChanged(List<SelectGridViewRecord> records)
        {
            // The handler is copied into a local first, so an unsubscribe between the null test
            // and the call cannot leave a null delegate to invoke.
            EventHandler<SelectChangedEventArgs> handler = this.SelectionChanged;

            if (null != handler)
            {
                handler(this, new SelectChangedEventArgs(records.ToArray()));
            }
        }

        #endregion

        #region Constructor

        public SelectGridView()
        {
            InitializeComponent();

            this.m_noCheckEditor = new RepositoryItem();
            // The holder starts at null because no row is focused before data is bound.
            this.m_focusedObjectHolder = new Changing.ChangeHolder<SelectGridViewRecord>(null);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Always false for this control.
        /// </summary>
        public bool IsFake
        {
            [DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// The text is stored on the caption strip, not on the UserControl; the attributes bring
        /// the property back into the designer so it is serialized.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
         Browsable(true)]
        public override string Text
        {
            [DebuggerStepThrough]
            get
            {
                return this.caption.Text;
            }
            [DebuggerStepThrough]
            set
            {
                this.caption.Text = value;
            }
        }

        public bool CaptionVisible
        {
            [DebuggerStepThrough]
            get
            {
                return this.caption.Visible;
            }
            [DebuggerStepThrough]
            set
            {
                this.caption.Visible = value;
            }
        }

        /// <summary>
        /// Hiding the check column only removes the UI; the Checked flags on records and the
        /// programmatic check methods still work.
        /// </summary>
        public bool EnableSelection
        {
            [DebuggerStepThrough]
            get
            {
                return this.clmnChecked.Visible;
            }
            [DebuggerStepThrough]
            set
            {
                this.clmnChecked.Visible = value;
            }
        }

        public SelectGridViewRecord FocusedRecord
        {
            get
            {
                SelectGridViewRecord record = null;
                // Group rows and the "no focus" state have negative handles, so for those the
                // getter returns null.
                if (this.gridView.FocusedRowHandle >= 0)
                {
                    record = (SelectGridViewRecord)this.gridView.GetRow(this.gridView.FocusedRowHandle);
                }
                return object.ReferenceEquals(record, null) ? null : record;
            }
            set
            {
                // With no data source there is nothing to search, so the assignment is silently
                // ignored.
                if (object.ReferenceEquals(this.gridControl.DataSource, null))
                {
                    return;
                }
                if (object.ReferenceEquals(value, null))
                {
                    this.gridControl.GridView.FocusedRowHandle = -1;
                    return;
                }
                // The index counts positions in the data source, and GetRowHandle turns that into
                // the grid's handle, which accounts for sorting. For example, a match at the third
                // item gives rowIndex 2, then GetRowHandle(2). If nothing matches by
                // object.Equals, focus stays where it was.
                int rowIndex = 0;
                foreach (SelectGridViewRecord selectGridViewRecord in (IEnumerable)this.gridControl.DataSource)
                {
                    if (object.Equals(selectGridViewRecord, value))
                    {
                        this.gridView.FocusedRowHandle = this.gridView.GetRowHandle(rowIndex);
                        // Clearing before selecting makes the newly focused row the only selected
                        // row, even though the view allows multi-select.
                        this.gridView.ClearSelection();
                        this.gridView.SelectRow(this.gridView.FocusedRowHandle);
                        break;
                    }
                    rowIndex++;
                }
            }
        }

        public IGridViewController GridViewController
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_viewController;
            }
        }

        /// <summary>
        /// Exposed read-only so callers can observe focus changes; only this control sets its
        /// value.
        /// </summary>
        public Changing.IChangeHolder<SelectGridViewRecord> FocusedObjectHolder
        {
            get
            {
                return this.m_focusedObjectHolder;
            }
        }

        public bool SupportFilters
        {
            get { return true; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Layout is suspended while the controller replaces the data. ApplyColumnsFilter then
        /// re-applies the active column filters so they also act on the new rows.
        /// </summary>
        public void SetDataSource(IEnumerable dataSource)
        {
            this.gridControl.SuspendLayout();
            this.m_viewController.SetDataSource(dataSource);
            this.gridView.ApplyColumnsFilter();
            this.gridControl.ResumeLayout(false);

        }

        /// <summary>
        /// The controller is stored before Initialize is called, so it is already in place if
        /// Initialize calls back into this control.
        /// </summary>
        public void InitializeGridController(IGridViewController controller)
        {
            if (object.ReferenceEquals(controller, null))
            {
                throw new ArgumentNullException("controller");
            }
            this.m_viewController = controller;
            // The controller gets the view, the image list and the caption so it can set up
            // columns, images and caption content itself.
            controller.Initialize(this.gridView, this.m_images, this.caption);
        }

        /// <summary>
        /// Clears through the controller and also resets the focused-object holder, because no
        /// FocusedRowChanged notification is relied on here.
        /// </summary>
        public void Clear()
        {
            this.m_viewController.Clear();
            this.m_focusedObjectHolder.SetValue(null);
        }

        public void OpenSearchPanel()
        {
            this.gridView.ShowFindPanel();
        }

        /// <summary>
        /// Handle 0 is only assigned when the view reports at least one row, so an empty grid keeps
        /// its focus state.
        /// </summary>
        public void SetFocusOnFirstRow()
        {
            if (this.gridView.RowCount > 0)
            {
                this.gridView.FocusedRowHandle = 0;
            }
        }
        
        /// <summary>
        /// Space toggles the selected rows as a group: if any selected checkable row is checked,
        /// all of them are unchecked, otherwise all are checked. For example, with two rows
        /// selected and one checked, both become unchecked. Right expands the focused group row.
        /// Left collapses the parent group and moves focus and selection to it.
        /// </summary>
        private void OnViewKeyUp(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                    {
                        changeStatusSelectedItems(!isAnySelectedChecked());
                        break;
                    }

                case Keys.Right:
                    {
                        this.gridView.ExpandGroupRow(gridView.FocusedRowHandle);
                        break;
                    }
                case Keys.Left:
                    {
                        int parentRowHandle = this.gridView.GetParentRowHandle(gridView.FocusedRowHandle);
                        // A top-level row has no parent and returns InvalidRowHandle, so Left does
                        // nothing on it.
                        if (parentRowHandle != GridControl.InvalidRowHandle)
                        {
                            this.gridView.CollapseGroupRow(parentRowHandle);
                            this.gridView.FocusedRowHandle = parentRowHandle;
                            this.gridView.ClearSelection();
                            this.gridView.SelectRow(parentRowHandle);
                        }
                        break;
                    }
                case Keys.Up:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// With allItems true, this scans the whole data source, including rows hidden by a filter.
        /// With false, it scans only the handles DEGridHelper returns for the view. A record counts
        /// only when it is both checkable and checked.
        /// </summary>
        bool isAnyChecked(bool allItems)
        {

            ((DevExpress.XtraGrid.Views.Base.ColumnView)this.gridView).CloseEditor();
            // CloseEditor above posts any value still held in an open check editor, so the flags
            // read here are current.
            if(allItems)
            {
                foreach (SelectGridViewRecord dataRecord in (IEnumerable)((DevExpress.XtraGrid.GridControl)this.gridControl).DataSource)
                {
                    if (dataRecord.CanCheck & dataRecord.Checked) return true;
                }
            }
            else
            {
                foreach (int dataHandle in DEGridHelper.GetDataHandles(this.gridView))
                {
                    SelectGridViewRecord dataRecord = (SelectGridViewRecord)((DevExpress.XtraGrid.Views.Base.ColumnView)this.gridView).GetRow(dataHandle);
                    // Handles with no row object behind them yield null and are skipped.
                    if (dataRecord != null && dataRecord.CanCheck && dataRecord.Checked) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same test as isAnyChecked, limited to the data handles behind the currently selected
        /// rows.
        /// </summary>
        bool isAnySelectedChecked()
        {
            ((DevExpress.XtraGrid.Views.Base.ColumnView)this.gridView).CloseEditor();
            foreach (int dataHandle in DEGridHelper.GetDataHandles(this.gridView, ((DevExpress.XtraGrid.Views.Base.ColumnView)this.gridView).GetSelectedRows()))
            {
                SelectGridViewRecord dataRecord = (SelectGridViewRecord)((DevExpress.XtraGrid.Views.Base.ColumnView)this.gridView).GetRow(dataHandle);
                if (dataRecord != null && dataRecord.CanCheck && dataRecord.Checked) return true;
            }
            return false;
        }
        /// <summary>
        /// The first pass writes and refreshes each checkable row the view exposes. When allItems
        /// is set, a second pass over the raw data source reaches records the view does not show
        /// and skips those already written. Example: with 5 checkable records and a filter showing
        /// 3, the first pass writes 3, the second adds 2, and the event carries 5.
        /// </summary>
        void setCheckForAll(bool allItems, bool check)
        {

            Cursor cursor = this.gridControl.Cursor;
            // The previous cursor is saved so the finally block can restore it, even after the
            // early return or an exception.
            this.gridControl.Cursor = Cursors.WaitCursor;
            List<SelectGridViewRecord> changesitems = new List<SelectGridViewRecord>();
            try
            {
                // An unbound grid returns before any record is touched, and no SelectionChanged is
                // raised.
                if (object.ReferenceEquals(this.gridControl.DataSource, null))
                {
                    return;
                }
                SelectGridViewRecord dataRecord;
                foreach (int dataHandle in DEGridHelper.GetDataHandles(this.gridView))
                {
                    dataRecord = (SelectGridViewRecord)this.gridView.GetRow(dataHandle);
                    if(dataRecord.CanCheck)
                    {
                        dataRecord.Checked = check;
                        changesitems.Add(dataRecord);
                        this.gridView.RefreshRow(dataHandle);
                    }
                }
                if (allItems)
                {
                    foreach (SelectGridViewRecord item in (IEnumerable)((DevExpress.XtraGrid.GridControl)this.gridControl).DataSource)
                    {
                        if (!changesitems.Contains(item)) 
                            if (item.CanCheck)
                            {
                                item.Checked = check;
                                changesitems.Add(item);
                            }
                    }
                    // Records changed outside the view pass were not refreshed one by one, so
                    // every row that is not hidden is refreshed here.
                    RefreshData();
                }
                OnSelectionChanged(changesitems);
            }
            finally
            {
                this.gridControl.Cursor = cursor;
            }
        }


        /// <summary>
        /// Only rows whose visibility state is not Hidden are redrawn; hidden rows show their new
        /// values when they next appear.
        /// </summary>
        void RefreshData()
        {
            foreach (int dataHandle in DEGridHelper.GetDataHandles(this.gridView))
            {
                if(this.gridView.IsRowVisible(dataHandle) != DevExpress.XtraGrid.Views.Grid.RowVisibleState.Hidden)
                    this.gridView.RefreshRow(dataHandle);
            }
        }

        /// <summary>
        /// Acts on the data handles behind the selected rows. Every selected checkable record is
        /// written with the given status and reported, whatever its previous value.
        /// </summary>
        private void changeStatusSelectedItems(bool checkedStatus)
        {
            List<SelectGridViewRecord> changesitems = new List<SelectGridViewRecord>();
            foreach (int dataHandle in DEGridHelper.GetDataHandles(this.gridView, gridControl.GridView.GetSelectedRows()))
            {
                SelectGridViewRecord dataRecord = (SelectGridViewRecord)gridControl.GridView.GetRow(dataHandle);
                if (dataRecord.CanCheck)
                {
                    dataRecord.Checked = checkedStatus;
                    this.gridView.RefreshRow(dataHandle);
                    changesitems.Add(dataRecord);
                }
            }
            OnSelectionChanged(changesitems);

        }

        /// <summary>
        /// Unchecks all items if any item is checked, otherwise checks all items.
        /// Affects all records - independent of visibility.
        /// </summary>
        public void CheckUncheckAll()
        {
            // The target state comes from the whole data source: one checked record anywhere makes
            // this call uncheck everything.
            this.setCheckForAll(true, !isAnyChecked(true));
        }

        /// <summary>
        /// Checks all items.
        /// Affects all records - independent of visibility.
        /// </summary>
        public void CheckAllItems()
        {
            this.setCheckForAll(true, true);
        }

        /// <summary>
        /// Unchecks all items.
        /// Affects all records - independent of visibility.
        /// </summary>
        public void UncheckAllItems()
        {
            setCheckForAll(true, false);
        }

        /// <summary>
        /// Checks items those pass predicate filter.
        /// Affects all records - independent of visibility.
        /// </summary>
        /// <param name="predicate">the condition expression.</param>
        /// <param name="uncheckExcluded">uncheck previously checked item if it does not pass the condition. </param>
        public void CheckItems(Predicate<SelectGridViewRecord> predicate, bool uncheckExcluded)
        {
            // Records with CanCheck false are never evaluated or changed.
            if (object.ReferenceEquals(predicate, null))
            {
                throw new ArgumentNullException("predicate");
            }

            List<SelectGridViewRecord> changesitems = new List<SelectGridViewRecord>();
            foreach (SelectGridViewRecord dataRecord in (IEnumerable)((DevExpress.XtraGrid.GridControl)this.gridControl).DataSource)
            {
                if (dataRecord.CanCheck)
                {
                    if (predicate(dataRecord))
                    {
                        dataRecord.Checked = true;
                        changesitems.Add(dataRecord);
                    }
                    else if (uncheckExcluded)
                    {
                        dataRecord.Checked = false;
                        changesitems.Add(dataRecord);
                    }
                }
            }
            // Rows are refreshed once after all writes instead of per record.
            RefreshData();
            OnSelectionChanged(changesitems);
        }

        /// <summary>
        /// Checks items those are filtered.
        /// Affects all records - independent of visibility.
        /// </summary>
        /// <param name="filterSelected">the filter.</param>
        /// <param name="uncheckExcluded">uncheck previously checked item if it does not pass the condition. </param>
        public void CheckItems(Func<IEnumerable, IEnumerable> filterSelected, bool uncheckExcluded)
        {
            if (object.ReferenceEquals(filterSelected, null))
            {
                throw new ArgumentNullException("filterSelected");
            }
            // The filter only ever sees checkable records, and every record it yields is checked
            // and reported.
            List<SelectGridViewRecord> changesitems = new List<SelectGridViewRecord>();
            // check selected
            foreach (SelectGridViewRecord item in filterSelected(((IEnumerable)this.gridControl.DataSource).Cast<SelectGridViewRecord>().Where(record => record.CanCheck)))
            {
                item.Checked = true;
                changesitems.Add(item);
            }
            // The Contains test skips records the filter just checked, so they are not unchecked
            // again.
            if (uncheckExcluded)
            {
                // uncheck not selected
                foreach (SelectGridViewRecord item in (IEnumerable)((DevExpress.XtraGrid.GridControl)this.gridControl).DataSource)
                {
                    if (item.CanCheck && !changesitems.Contains(item))
                    {
                        item.Checked = false;
                        changesitems.Add(item);
                    }
                }
            }
            RefreshData();
            OnSelectionChanged(changesitems);
        }

        /// <summary>
        /// Checks or unchecks all items in the current view.
        /// </summary>
        /// <remarks>
        /// Generally checks all items.
        /// If any item is checked then method unchecks them.
        /// </remarks>
        public void CheckUncheckItemsInCurrentView()
        {
            // Unlike CheckUncheckAll, both the decision and the writes are limited to what the
            // view exposes.
            setCheckForAll(false, !isAnyChecked(false));
        }

        /// <summary>
        /// Checks all items in the current view.
        /// </summary>
        public void CheckItemsInCurrentView()
        {
            setCheckForAll(false, true);
        }

        /// <summary>
        /// Unchecks all items in the current view.
        /// </summary>
        public void UncheckItemsInCurrentView()
        {
            setCheckForAll(false, false);
        }
     
        #endregion

        #region Overrides

        /// <summary>
        /// Resizing can push the focused row out of view; when a row is focused but not fully
        /// visible, the grid scrolls back to it. gridView can still be null if a resize happens
        /// before InitializeComponent has assigned it.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!object.ReferenceEquals(this.gridView, null))
            {
                object focusedRow = this.gridView.GetFocusedRow();
                if (!object.ReferenceEquals(focusedRow, null) && this.gridView.IsRowVisible(this.gridView.FocusedRowHandle) != DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible)
                {
                    this.gridView.MakeRowVisible(this.gridView.FocusedRowHandle);
                }
            }
        }

        #endregion

        #region Event Handling

        private void gridView_KeyUp(object sender, KeyEventArgs e)
        {
            OnViewKeyUp(e);
        }

        /// <summary>
        /// Pushes the new focused record, or null for a group row or no focus, to observers of
        /// FocusedObjectHolder.
        /// </summary>
        void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            this.m_focusedObjectHolder.SetValue(this.FocusedRecord);
        }

        /// <summary>
        /// For the check column only, a record that cannot be checked gets the plain editor instead
        /// of the checkbox.
        /// </summary>
        void gridView_CustomDrawCell(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == this.clmnChecked)
            {
                SelectGridViewRecord dataRecord = (SelectGridViewRecord)this.gridControl.GridView.GetRow(e.RowHandle);
                if (!dataRecord.CanCheck)
                {
                    e.RepositoryItem = m_noCheckEditor;
                }
            }
        }

        /// <summary>
        /// The view is not editable and the check column cannot take focus, so checkboxes are
        /// toggled here. SetRowCellValue raises CellValueChanged, which reports the change.
        /// </summary>
        private void gridView_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Column == this.clmnChecked)
            {
                SelectGridViewRecord dataRecord = (SelectGridViewRecord)this.gridView.GetRow(e.RowHandle);
                if (dataRecord.CanCheck)
                {
                    this.gridView.SetRowCellValue(e.RowHandle, e.Column, !(bool)e.CellValue);
                }
            }
        }

        /// <summary>
        /// A left click on the check column's header toggles the rows in the current view, using
        /// the same rule as CheckUncheckItemsInCurrentView.
        /// </summary>
        void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                GridHitInfo hitInfo = this.gridView.CalcHitInfo(new Point(e.X, e.Y));
                if (hitInfo.InColumn && hitInfo.InColumnPanel && hitInfo.Column == this.clmnChecked)
                {
                    CheckUncheckItemsInCurrentView();
                }
            }
        }

        /// <summary>
        /// Reports the single record whose check cell changed, whether the change came from a click
        /// or from an editor post.
        /// </summary>
        void gridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column == this.clmnChecked)
            {
                OnSelectionChanged(new List<SelectGridViewRecord>() { (SelectGridViewRecord)this.gridView.GetRow(e.RowHandle) });
            }
        }

        /// <summary>
        /// Posting at once writes the checkbox value to the record without waiting for the editor
        /// to close.
        /// </summary>
        private void editorCheck_EditValueChanged(object sender, EventArgs e)
        {
            this.gridView.PostEditor();
        }

        /// <summary>
        /// The context menu's Check All and Clear All act on every record, including rows hidden by
        /// a filter.
        /// </summary>
        private void barButtonClearAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UncheckAllItems();
        }

        private void barButtonCheckAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckAllItems();
        }

        /// <summary>
        /// The menu's selected-row actions share the Space key's path but force the status instead
        /// of toggling it.
        /// </summary>
        private void barButtonCheckSelected_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.changeStatusSelectedItems(true);
        }

        private void barButtonClearSelected_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.changeStatusSelectedItems(false);
        }

        /// <summary>
        /// The caption's Check All button acts only on rows in the current view, unlike the menu
        /// item of the same name.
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
