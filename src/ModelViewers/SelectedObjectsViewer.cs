/*
 * Lists the entries of a SelectedObjectController in a read-only multi-select grid and lets the
 * user remove them with the Delete or Space key, the popup menu, or the caption's clear-all
 * button. Data appears only after both InitializeGridController has bound a GridViewController to
 * the grid, image list and caption, and SetSelectedController has given the source; either call
 * may come first, because both end in refreshData. Every CollectionChanged event also reloads the
 * whole list rather than applying the single change. Unchecking never edits the grid directly: it
 * asks the controller to ClearItems under InitiatorName, and the grid follows when the resulting
 * event triggers refreshData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Common;

namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// Panel which lists the selected objects of a <see cref="SelectedObjectController"/> and lets the user uncheck them.
    /// </summary>
    public class SelectedObjectsViewer : SchemaBasePanelControl
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Passing null unsubscribes from the controller's event, so the controller no
                // longer reaches this panel through the handler; it also clears the grid if a view
                // controller is set.
                SetSelectedController(null);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridControl = new Quest.Common.Forms.DE.DEGridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonClearSelected = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonClearAll = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_images = new System.Windows.Forms.ImageList(this.components);
            this.caption = new Quest.Schema.Common.UI.Common.CaptionWithCheckButtons();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.GridView = this.gridView;
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.PopupMenu = this.popupMenu;
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyUp);
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonClearSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonClearAll, true)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // barButtonClearSelected
            // 
            this.barButtonClearSelected.Caption = "Uncheck Selected";
            this.barButtonClearSelected.Id = 0;
            this.barButtonClearSelected.Name = "barButtonClearSelected";
            this.barButtonClearSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonClearSelected_ItemClick);
            // 
            // barButtonClearAll
            // 
            this.barButtonClearAll.Caption = "Uncheck All";
            this.barButtonClearAll.Id = 1;
            this.barButtonClearAll.Name = "barButtonClearAll";
            this.barButtonClearAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonClearAll_ItemClick);
            // 
            // barManager
            // 
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonClearSelected,
            this.barButtonClearAll});
            this.barManager.MaxItemId = 2;
            // 
            // m_images
            // 
            this.m_images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_images.ImageSize = new System.Drawing.Size(16, 16);
            this.m_images.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // caption
            // 
            this.caption.ButtonClearAllText = "&Uncheck All";
            this.caption.ButtonClearAllToolTip = "Uncheck all objects";
            this.caption.Dock = System.Windows.Forms.DockStyle.Top;
            this.caption.Mode = Quest.Schema.Common.UI.Common.ShowCaptionMode.Caption | Quest.Schema.Common.UI.Common.ShowCaptionMode.ClearAll;
            this.caption.Name = "caption";
            this.caption.Size = new System.Drawing.Size(300, 31);
            this.caption.TabIndex = 1;
            this.caption.Text = "Selected Objects";
            this.caption.ClearAllClicked += new System.EventHandler(this.caption_ClearAllClicked);
            // 
            // SelectedObjectsViewer
            // 
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.caption);
            this.Name = "SelectedObjectsViewer";
            this.Size = new System.Drawing.Size(300, 400);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Quest.Common.Forms.DE.DEGridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonClearSelected;
        private DevExpress.XtraBars.BarButtonItem barButtonClearAll;
        private DevExpress.XtraBars.BarManager barManager;
        private System.Windows.Forms.ImageList m_images;
        private Quest.Schema.Common.UI.Common.CaptionWithCheckButtons caption;

        public SelectedObjectsViewer()
        {
            InitializeComponent();
        }

        private SelectedObjectController m_selectedObjController;
        private GridViewController<SelectedObject> m_viewController;
        /// <summary>
        /// Starts true to match the designer, which shows the caption with its clear-all button and
        /// attaches the popup menu.
        /// </summary>
        private bool m_editable = true;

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
        /// Whether the user may uncheck the objects here.
        /// </summary>
        public bool Editable
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_editable; }
            set
            {
                m_editable = value;
                // When false, only the plain caption stays and the popup menu is detached; uncheck
                // also tests this flag, so Delete and Space do nothing either.
                caption.Mode = value ? ShowCaptionMode.Caption | ShowCaptionMode.ClearAll : ShowCaptionMode.Caption;
                gridControl.PopupMenu = value ? popupMenu : null;
            }
        }

        public GridViewController<SelectedObject> GridViewController
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_viewController; }
        }

        /// <summary>
        /// Passed to ClearItems to tag who removed the items; subclasses override it to report
        /// their own name.
        /// </summary>
        protected virtual string InitiatorName
        {
            get { return "SelectedObjectsViewer"; }
        }

        public void InitializeGridController(GridViewController<SelectedObject> controller)
        {
            if (ReferenceEquals(controller, null))
                throw new ArgumentNullException("controller");

            m_viewController = controller;
            // The view controller gets the grid view, image list and caption before the first
            // load, so refreshData can fill it at once.
            controller.Initialize(gridView, m_images, caption);
            refreshData();
        }

        public void SetSelectedController(SelectedObjectController controller)
        {
            // Unsubscribing from the old controller first means calling this twice with the same
            // controller still leaves exactly one handler attached.
            if (!ReferenceEquals(m_selectedObjController, null))
                m_selectedObjController.CollectionChanged -= selectedObjController_CollectionChanged;

            m_selectedObjController = controller;

            if (!ReferenceEquals(m_selectedObjController, null))
                m_selectedObjController.CollectionChanged += selectedObjController_CollectionChanged;
            refreshData();
        }

        private void refreshData()
        {
            // Without a view controller there is nowhere to show data; the load happens later when
            // InitializeGridController runs.
            if (ReferenceEquals(m_viewController, null))
                return;

            if (ReferenceEquals(m_selectedObjController, null))
                m_viewController.Clear();
            else
                m_viewController.SetDataSource(m_selectedObjController.ToList());
        }

        private void uncheck(IEnumerable<SelectedObject> items)
        {
            if (!m_editable || ReferenceEquals(m_selectedObjController, null))
                return;

            SearchLevels<string>[] levels = items.Select(item => item.Levels).ToArray();  // a copy: the collection changes
            // An empty selection sends no ClearItems call, for example when Delete is pressed with
            // no row selected.
            if (levels.Length != 0)
                m_selectedObjController.ClearItems(InitiatorName, levels);
        }

        private IEnumerable<SelectedObject> getSelectedItems()
        {
            // OfType drops rows whose object is null or not a SelectedObject, and ToList fixes the
            // set before uncheck causes the grid to reload.
            return gridView.GetDataHandles(gridView.GetSelectedRows()).Select(handle => gridView.GetRow(handle)).OfType<SelectedObject>().ToList();
        }

        private void selectedObjController_CollectionChanged(object sender, SelectedObjectCollectionChangedEventArgs e)
        {
            refreshData();
        }

        private void gridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Only these two keys uncheck; other keys pass through untouched.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Space)
                uncheck(getSelectedItems());
        }

        private void barButtonClearSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            uncheck(getSelectedItems());
        }

        private void barButtonClearAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The controller itself serves as the list of all items; uncheck copies their levels
            // before ClearItems empties it.
            uncheck(m_selectedObjController);
        }

        private void caption_ClearAllClicked(object sender, EventArgs e)
        {
            uncheck(m_selectedObjController);
        }
    }
}
