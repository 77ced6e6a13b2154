/*
 * Windows Forms control that builds a search screen from three child parts: a search instance
 * selector, a plain results grid and a selected-objects grid, placed in two nested split
 * containers. Most public properties and Initialize methods only pass through to one child. The
 * search input is enabled only after both a search controller and a progress controller have been
 * set, in either order. Search clicks go to search. Result parts go to session_PartCompleted,
 * which appends them to the results grid on the UI thread and ticks records already in the shared
 * selection. A search held while DisableSearch is set runs again once DisableSearch is cleared.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.SplitPanel;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.UI.ModelViewers;

namespace Quest.Schema.Common.UI.Searching
{
    public partial class SearchingControl : SchemaBaseControl
    {
        #region Inner events

        /// <summary>
        /// Raised again from the selector's ModeChanged, with this control as the sender.
        /// </summary>
        public event EventHandler ModeChanged;

        private void OnModeChanged(object sender, EventArgs e)
        {
            if (!ReferenceEquals(this.ModeChanged, null))
            {
                this.ModeChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Lock held while resumeSuspendedSearch reads and runs the held search.
        /// </summary>
        private readonly object m_syncObj = new object();

        private SearchControllerBase m_searchController;
        private IProgressController m_progressController;

        /// <summary>
        /// One instance is shared by both viewers, so ticks in the results and entries in the
        /// selected list refer to the same collection.
        /// </summary>
        private readonly SelectedObjectController m_selectedController;
        private bool m_isBusy;
        /// <summary>
        /// Search request held for later; resumeSuspendedSearch runs it when DisableSearch is set
        /// back to false.
        /// </summary>
        private SearchClickedEventArgs m_suspendedSearch;

        private bool m_disableSearch;

        private IContainer components;
        private ImageList images;
        private SplitContainerAdv splitContainer;
        private SplitContainerAdv splitContainerSearch;
        private SelectedObjectsViewer selectedObjectsViewer;
        private SearchInstanceSelectorControl searchInstanceSelector;
        private ObjectsPlainViewer objectsViewer;

        #endregion

        #region Constructor


        public SearchingControl()
        {
            // Must come first, because the child viewers and the selector it creates are used in
            // the lines below.
            this.InitializeComponent();
            this.m_selectedController = new SelectedObjectController();
            this.objectsViewer.SetSelectedController(this.m_selectedController);
            this.selectedObjectsViewer.SetSelectedController(this.m_selectedController);
			// Passing null leaves the selector disabled until both controllers are supplied.
			this.InitializeSearchController(null);
            this.searchInstanceSelector.SearchClicked += this.searchInstanceSelector_SearchClicked;
            this.searchInstanceSelector.ModeChanged += this.OnModeChanged;
            this.searchInstanceSelector.NeedGrowHeight += this.searchInstanceSelector_NeedGrowHeight;
        }

        #endregion

        #region Public properties

        public bool SelectedBufferEnabled
        {
            get
            {
                return !this.splitContainer.Panel2Hidden;
            }
            set
            {
                // Returns early when nothing changes, so a repeated value does not sync again.
                if(this.splitContainer.Panel2Hidden == !value) return;
                this.splitContainer.Panel2Hidden = !value;
                if(!value)
                {
                    // When the buffer panel is hidden, the results viewer syncs its selected
                    // objects.
                    this.objectsViewer.SyncSelectedObjects();
                }
            }
        }

        /// <summary>
        /// Also sets the minimum size of the buffer panel: 80 when horizontal, 160 when vertical,
        /// which matches the designer default.
        /// </summary>
        public Orientation SelectedBufferOrientation
        {
            get
            {
                return this.splitContainer.Orientation;
            }
            set
            {
                this.splitContainer.Orientation = value;
                switch(value)
                {
                    case Orientation.Horizontal:
                        this.splitContainer.Panel2.MinSize = 80;
                        break;
                    case Orientation.Vertical:
                        this.splitContainer.Panel2.MinSize = 160;
                        break;
                    default:
                        // Reached only by a value cast from outside the two Orientation members.
                        throw new System.ApplicationException("Wrong logical branch.");
                }
            }
        }

        public bool HistoryButtonVisible
        {
            get { return this.searchInstanceSelector.HistoryButtonVisible; }
            set
            {
                this.searchInstanceSelector.HistoryButtonVisible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisableSearch
        {
            get
            {
                return this.m_disableSearch;
            }
            set
            {
                this.m_disableSearch = value;
                // Setting true only blocks searches; setting false also runs any search that was
                // held.
                if(!this.m_disableSearch)
                {
                    this.resumeSuspendedSearch();
                }
            }
        }

        public SearchInstanceEditorMode Mode
        {
            get { return this.searchInstanceSelector.Mode; }
            set
            {
                this.searchInstanceSelector.Mode = value;
            }
        }

        public SearchInstanceEditorConfig Config
        {
            get
            {
                return this.searchInstanceSelector.Config;
            }
            set
            {
                this.searchInstanceSelector.Config = value;
            }
        }

        public bool CaptionsVisible
        {
            get
            {
                return this.searchInstanceSelector.CaptionsVisible;
            }
            set
            {
                this.searchInstanceSelector.CaptionsVisible = value;
                this.selectedObjectsViewer.CaptionVisible = value;
                this.objectsViewer.CaptionVisible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AutoSearch
        {
            get
            {
                return this.searchInstanceSelector.AutoSearch;
            }
            set
            {
                this.searchInstanceSelector.AutoSearch = value;
            }
        }

        public ActiproSoftware.SyntaxEditor.SyntaxLanguage TextLanguage
        {
            get
            {
                return this.searchInstanceSelector.TextLanguage;
            }
            set
            {
                this.searchInstanceSelector.TextLanguage = value;
            }
        }

        public ActiproSoftware.SyntaxEditor.SyntaxLanguage BodyLanguage
        {
            get
            {
                return this.searchInstanceSelector.BodyLanguage;
            }
            set
            {
                this.searchInstanceSelector.BodyLanguage = value;
            }
        }

        public bool EnableSelection
        {
            get
            {
                return this.objectsViewer.EnableSelection;
            }
            set
            {
                this.objectsViewer.EnableSelection = value;
                // Unlike SelectedBufferEnabled, this collapses the layout to Panel1 through
                // PanelVisibility instead of Panel2Hidden.
                this.splitContainer.PanelVisibility = value ? SplitPanelVisibility.Both : SplitPanelVisibility.Panel1;
            }
        }

        
        public SelectedObjectController SelectedController
        {
            get
            {
                return this.m_selectedController;
            }
        }

        public GridViewController<SelectedObject> SelectedObjectsGridViewController
        {
            get
            {
                return this.selectedObjectsViewer.GridViewController;
            }
        }

        public SearchedObjectsGridController SearchedObjectsGridViewController
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the viewer holds a different
                // kind of grid controller.
                return (SearchedObjectsGridController) this.objectsViewer.GridViewController;
            }
        }

        public int RecentInstancesCount
        {
            get
            {
                return this.searchInstanceSelector.RecentInstancesCount;
            }
            set
            {
                this.searchInstanceSelector.RecentInstancesCount = value;
            }
        }

        #endregion

        #region Public methods

        public void SetInstance(Quest.Schema.Common.Interfaces.Searching.SearchInstance instance)
        {
            this.searchInstanceSelector.SetInstance(instance);
        }

        public void InitializeHistoryPath(string value, bool restoreLast)
        {
            this.searchInstanceSelector.InitializeHistoryPath(value, restoreLast);
        }

        public bool RestoreLastRecent()
        {
            return this.searchInstanceSelector.RestoreLastRecent();
        }

        public void InitializeSearchedObjectsGridViewController(SearchedObjectsGridController controller)
        {
            this.objectsViewer.InitializeGridController(controller);
        }
        public void InitializeSelectedObjectsGridViewController(GridViewController<SelectedObject> controller)
        {
            this.selectedObjectsViewer.InitializeGridController(controller);
        }

        public void InitializeObjTypeFilterDescLocalizer(Shared.Localization.ILocalizer<SearchObjType, string> localizer)
        {
            this.searchInstanceSelector.InitializeObjTypeFilterDescLocalizer(localizer);
        }

        public void InitializeTargetController(ITargetsController controller)
        {
            this.InitializeTargetController(controller, false);
        }

        /// <summary>
        /// The same object is also handed to the selector as its object type visibility controller.
        /// </summary>
        public void InitializeTargetController(ITargetsController controller, bool ignoreRightArea)
        {
            this.searchInstanceSelector.InitializeTargetController(controller, ignoreRightArea);
            this.searchInstanceSelector.InitializeObjTypeVisibilityController(controller);
        }

        public void InitializeSearchController(SearchControllerBase controller)
        {
            this.m_searchController = controller;
            // Recomputed here and in InitializeProgressController, so the selector is enabled only
            // once both controllers are non-null.
            this.searchInstanceSelector.Enabled = !ReferenceEquals(this.m_searchController, null) && !ReferenceEquals(this.m_progressController, null);
        }

        public void InitializeProgressController(IProgressController controller)
        {
            this.m_progressController = controller;
            this.searchInstanceSelector.Enabled = !ReferenceEquals(this.m_searchController, null) && !ReferenceEquals(this.m_progressController, null);
        }

        public void InitializeSetController(IObjTypeSetController controller)
        {
            this.searchInstanceSelector.InitializeSetController(controller);
        }

        public void ClearSearchList()
        {
	        this.objectsViewer.Clear();
        }

        #endregion

        #region Private methods

        private void resumeSuspendedSearch()
        {
            lock(this.m_syncObj)
            {
                if(!ReferenceEquals(this.m_suspendedSearch, null))
                {
			        // Runs the held request through the same search path as a click.
			        this.search(this.m_suspendedSearch);
                }
            }
        }
        #endregion

        #region Events' handlers

        /// <summary>
        /// Moves the splitter by the height the selector asks for. Example: ShiftHeight 20 moves
        /// SplitterPosition by +20 when Panel1 is fixed and by -20 when Panel2 is fixed.
        /// </summary>
        void searchInstanceSelector_NeedGrowHeight(object sender, SearchInstanceEditor.GrowEventArgs e)
        {
            int val = e.ShiftHeight;
            if(this.splitContainerSearch.FixedPanel == SplitFixedPanel.Panel2)
            {
                val = -val;
            }
            this.splitContainerSearch.SplitterPosition += val;
        }

        void searchInstanceSelector_SearchClicked(object sender, SearchClickedEventArgs e)
        {
            this.search(e);
        }

        private void session_PartCompleted(object sender, PartCompletedEventArgs e)
        {
			// Copies the part into a list before the lambda runs, possibly on another thread, so
			// the lambda works on its own list.
			var _searchedObjects = new System.Collections.Generic.List<SearchResult>(e.SearchedPart);
			Action act = () =>
			{
				IEnumerable newItems;
				// AppendDataSource reports only the records it has just added, so earlier rows
				// keep whatever tick state the user set.
				this.objectsViewer.GridViewController.AppendDataSource(_searchedObjects, out newItems);
				foreach(ObjRecord record in newItems)
				{
					// Ticks a new record only if it can be checked and its Levels are already in
					// the shared selection. This keeps the results in line with the selected
					// buffer.
					if(record.CanCheck &&
                       this.SelectedController.Collection.Contains(record.Levels))
					{
						record.Checked = true;
					}
				}
			};
            if (objectsViewer.InvokeRequired)
            {
                // Invoke is synchronous, so the part is appended before this handler returns.
                objectsViewer.Invoke(act);
            }
            else
            {
                act();
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the components container, which owns the image list, and then lets the base
        /// class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: splitContainer Panel1 holds splitContainerSearch, with the selector on top and
        /// the results below. Panel2, which is fixed, holds the selected-objects viewer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.images = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer = new Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv();
            this.splitContainerSearch = new Quest.Common.Forms.DE.SplitPanel.SplitContainerAdv();
            this.searchInstanceSelector = new Quest.Schema.Common.UI.Searching.SearchInstanceSelectorControl();
            this.objectsViewer = new Quest.Schema.Common.UI.ModelViewers.ObjectsPlainViewer();
            this.selectedObjectsViewer = new Quest.Schema.Common.UI.ModelViewers.SelectedObjectsViewer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSearch)).BeginInit();
            this.splitContainerSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // images
            // 
            this.images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.images.ImageSize = new System.Drawing.Size(16, 16);
            this.images.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainer.Location = new System.Drawing.Point(5, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.splitContainer.Panel1.Controls.Add(this.splitContainerSearch);
            this.splitContainer.Panel1.Text = "Panel1";
            this.splitContainer.Panel1Hidden = false;
            this.splitContainer.Panel2.Controls.Add(this.selectedObjectsViewer);
            this.splitContainer.Panel2.MinSize = 160;
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Panel2Hidden = false;
            this.splitContainer.Ratio = 0.8141696F;
            this.splitContainer.SaveLayoutMode = Quest.Common.Forms.Layouts.SaveModes.None;
            this.splitContainer.SaveLayoutVersion = 0;
            this.splitContainer.Size = new System.Drawing.Size(861, 534);
            this.splitContainer.SplitterPosition = 160;
            this.splitContainer.TabIndex = 0;
            this.splitContainer.Text = "splitContainerControl1";
            // 
            // splitContainerSearch
            // 
            this.splitContainerSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSearch.Horizontal = false;
            this.splitContainerSearch.Location = new System.Drawing.Point(0, 0);
            this.splitContainerSearch.Name = "splitContainerSearch";
            this.splitContainerSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerSearch.Panel1.Controls.Add(this.searchInstanceSelector);
            this.splitContainerSearch.Panel1.MinSize = 100;
            this.splitContainerSearch.Panel1.Text = "Panel1";
            this.splitContainerSearch.Panel1Hidden = false;
            this.splitContainerSearch.Panel2.Controls.Add(this.objectsViewer);
            this.splitContainerSearch.Panel2.MinSize = 80;
            this.splitContainerSearch.Panel2.Text = "Panel2";
            this.splitContainerSearch.Panel2Hidden = false;
            this.splitContainerSearch.Ratio = 0.2228464F;
            this.splitContainerSearch.SaveLayoutMode = Quest.Common.Forms.Layouts.SaveModes.None;
            this.splitContainerSearch.SaveLayoutVersion = 0;
            this.splitContainerSearch.Size = new System.Drawing.Size(696, 534);
            this.splitContainerSearch.SplitterPosition = 119;
            this.splitContainerSearch.TabIndex = 0;
            this.splitContainerSearch.Text = "splitContainerControl1";
            // 
            // searchInstanceSelector
            // 
            this.searchInstanceSelector.CaptionsVisible = true;
            this.searchInstanceSelector.Config = Quest.Schema.Common.UI.Searching.SearchInstanceEditorConfig.None;
            this.searchInstanceSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchInstanceSelector.HistoryButtonVisible = false;
            this.searchInstanceSelector.Location = new System.Drawing.Point(0, 0);
            this.searchInstanceSelector.Mode = Quest.Schema.Common.UI.Searching.SearchInstanceEditorMode.SimpleSearch;
            this.searchInstanceSelector.Name = "searchInstanceSelector";
            this.searchInstanceSelector.RecentInstancesCount = 8;
            this.searchInstanceSelector.Size = new System.Drawing.Size(696, 119);
            this.searchInstanceSelector.TabIndex = 0;
            // 
            // objectsViewer
            // 
            this.objectsViewer.CaptionVisible = true;
            this.objectsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectsViewer.EnableSelection = true;
            this.objectsViewer.FocusedObject = null;
            this.objectsViewer.Location = new System.Drawing.Point(0, 0);
            this.objectsViewer.Name = "objectsViewer";
            this.objectsViewer.SelectedByDependHighlightColor = System.Drawing.Color.Empty;
            this.objectsViewer.Size = new System.Drawing.Size(696, 410);
            this.objectsViewer.TabIndex = 0;
            this.objectsViewer.Text = "Search Results";
            // 
            // selectedObjectsViewer
            // 
            this.selectedObjectsViewer.CaptionVisible = true;
            this.selectedObjectsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedObjectsViewer.Editable = true;
            this.selectedObjectsViewer.Location = new System.Drawing.Point(0, 0);
            this.selectedObjectsViewer.Name = "selectedObjectsViewer";
            this.selectedObjectsViewer.Size = new System.Drawing.Size(160, 534);
            this.selectedObjectsViewer.TabIndex = 0;
            this.selectedObjectsViewer.Text = "Selected Objects";
            // 
            // SearchingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "SearchingControl";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Size = new System.Drawing.Size(871, 534);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSearch)).EndInit();
            this.splitContainerSearch.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
