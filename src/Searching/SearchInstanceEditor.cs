/*
 * Turns the editors on this control into a SearchInstance and raises SearchClicked with it, either
 * from the buttons, the Enter key or, in simple mode with AutoSearch on, from any filter or option
 * change. The Mode and Config properties drive changeLayout, which moves the options panel between
 * the simple and advanced panels and swaps which of the two fills the control. SetInstance does
 * the reverse, loading an instance back into the editors, and sets m_ignoreRaiseFilterChanges
 * while it does so, so the change events it causes end in one search rather than many. An optional
 * history control, hosted in a popup, receives recent searches and hands saved ones back through
 * SetInstance.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Searching.History;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.SearchingTextNameModifiers;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.TextSearchingOptions;
using Quest.Schema.Common.UI.Searching.History;
using Quest.Shared.Localization;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.UI.Searching
{
    public partial class SearchInstanceEditor 
        : XtraUserControl, ISearchInstanceControl, SearchHistoryViewer.ISearchInstanceHolder
    {
        /// <summary>
        /// Null until InitializeHistory supplies a control; every history save is skipped while it
        /// is null.
        /// </summary>
        private ISearchHistory m_history;
        private SearchInstanceEditorMode m_mode;
        private SearchInstanceEditorConfig m_config;
        /// <summary>
        /// True only inside SetInstance, so that loading each editor does not start its own
        /// auto-search.
        /// </summary>
        private bool m_ignoreRaiseFilterChanges;
        /// <summary>
        /// Language given to the single-line search document; m_bodyLanguage is used instead when
        /// the editor is multiline for a body search.
        /// </summary>
        private SyntaxLanguage m_textLanguage;
        private SyntaxLanguage m_bodyLanguage;
        /// <summary>
        /// When true and the mode is simple, RaiseSimpleSearch runs a search on every filter
        /// change, and on option changes when options are shown in simple mode.
        /// </summary>
        private bool m_autoSearch;

        #region events

        /// <summary>
        /// The append flag is true only when the Append button raises it.
        /// </summary>
        public event EventHandler<SearchClickedEventArgs> SearchClicked;

        public event EventHandler ModeChanged;

        public event EventHandler ObjectFilterChanged;

        /// <summary>
        /// Raised only from a Mode change, with a positive shift when the control grows and a
        /// negative one when it shrinks.
        /// </summary>
        public event EventHandler<GrowEventArgs> NeedGrowHeight;
        
        protected 
        void OnSearchClicked(List<SearchInstance> instances, bool append)
        {
            if (!ReferenceEquals(SearchClicked, null))
            {
                SearchClicked(this, new SearchClickedEventArgs(instances, append));
            }
        }

        protected
        void OnObjectFilterChanged()
        {
            if (!ReferenceEquals(ObjectFilterChanged, null))
            {
                ObjectFilterChanged(this, EventArgs.Empty);
            }
        }

        private 
        void OnModeChanged()
        {
            if (!ReferenceEquals(ModeChanged, null))
            {
                ModeChanged(this, EventArgs.Empty);
            }
        }

        private 
        void OnNeedGrowHeight(int shift)
        {
            if (!ReferenceEquals(NeedGrowHeight, null))
            {
                NeedGrowHeight(this, new GrowEventArgs(shift));
            }
        }

        #endregion // events

        #region constructor / destructor

        /// <summary>
        /// The defaults are set after InitializeComponent has wired
        /// textOptionEdit_EditValueChanged, so assigning textOptionEdit.EditValue may already run
        /// changeLayout before the explicit call at the end.
        /// </summary>
        public SearchInstanceEditor()
        {
            this.InitializeComponent();
            
            m_textLanguage = SyntaxLanguage.PlainText;
            m_bodyLanguage = SyntaxLanguage.PlainText;

            var texNameModifiersFiller = new RepositoryItemsLocalizeFiller<SearchingTextNameModifier>(
                new SearchingTextNameModifiersLocalizer(), EnumHelper.GetValues<SearchingTextNameModifier>(default(SearchingTextNameModifier)));
            // Both fillers put their images into the same imageList, which textOptionEdit uses as
            // its SmallImages.
            texNameModifiersFiller.FillImages(imageList);
            texNameModifiersFiller.FillItems(textModifierEdit.Properties.Items, DEColumnEditorConfig.BaseInfoWithImages,
                SortOrder.Ascending);
            // Contains is the default name modifier, and Ddl the default text option, until
            // SetInstance loads other values.
            textModifierEdit.EditValue = SearchingTextNameModifier.Contains;

            var textOptionFiller = new RepositoryItemsLocalizeFiller<SearchingOption>(
                new TextSearchingOptionsLocalizer(), SearchingOption.Ddl, SearchingOption.Name, SearchingOption.Body);
            textOptionFiller.FillImages(imageList);
            textOptionFiller.FillItems(textOptionEdit.Properties.Items, DEColumnEditorConfig.All_Image);
            textOptionEdit.EditValue = SearchingOption.Ddl;

            // The object filter and the four option editors all lead to handlers that may start an
            // auto-search.
            objectTypeFilter.Changed += objectTypeFilter_Changed;
            includeParentCheck.CheckedChanged += options_Changed;
            includeSystemCheck.CheckedChanged += options_Changed;
            creationDateEditor.IntervalChanged += options_Changed;
            lastModifiedDateEditor.IntervalChanged += options_Changed;

            // Initial layout, with no NeedGrowHeight event.
            changeLayout(false);
        }

        #endregion // constructor / destructor

        #region properties

        public bool HistoryButtonVisible
        {
            get { return buttonHistory.Visible; }
            set { buttonHistory.Visible = value; }
        }

        /// <summary>
        /// Setting this runs RaiseSimpleSearch at once, so turning it on in simple mode starts a
        /// search straight away.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AutoSearch
        {
            get { return m_autoSearch; }
            set
            {
                m_autoSearch = value;
                RaiseSimpleSearch();
            }
        }
        
        /// <summary>
        /// Relayout applies the new language to the document when no body search is active.
        /// </summary>
        public SyntaxLanguage TextLanguage
        {
            get { return m_textLanguage; }
            set
            {
                m_textLanguage = value;
                changeLayout(false);
            }
        }

        public SyntaxLanguage BodyLanguage
        {
            get { return m_bodyLanguage; }
            set
            {
                m_bodyLanguage = value;
                changeLayout(false);
            }
        }

        /// <summary>
        /// Assigning the current value does nothing; a real change relayouts with a height shift,
        /// raises ModeChanged, then tries an auto-search, which returns early in advanced mode.
        /// </summary>
        public SearchInstanceEditorMode Mode
        {
            get { return m_mode; }
            set
            {
                if (m_mode != value)
                {
                    m_mode = value;
                    changeLayout(true);
                    OnModeChanged();
                    RaiseSimpleSearch();
                }
            }
        }

        /// <summary>
        /// Flags tested by HideIncludeSystem, ShowOptionsInSimpleSearch and ShowEscapeCharacters;
        /// every assignment relayouts.
        /// </summary>
        public SearchInstanceEditorConfig Config
        {
            get { return m_config; }
            set
            {
                m_config = value;
                changeLayout(false);
            }
        }

        /// <summary>
        /// Also changes PanelAdvancedSearchMinHeight, but it does not relayout, so the new height
        /// takes effect at the next changeLayout.
        /// </summary>
        public bool CaptionsVisible
        {
            get { return objectTypeFilter.CaptionVisible; }
            set 
            { 
                objectTypeFilter.CaptionVisible = value;
                labelSearchText.Visible = value;
            }
        }

        public bool ButtonsEnabled
        {
            get { return buttonSearch.Enabled; }
            set
            {
                buttonSearch.Enabled = value;
                buttonAppend.Enabled = value;
            }
        }

        public bool ButtonsVisible 
        {
            get { return buttonSearch.Visible; }
            set
            {
                buttonSearch.Visible = value;
                buttonAppend.Visible = value;
            }
        }

        public bool ObjectFilterHasCheckedItems
        {
            get { return objectTypeFilter.HasChecked; }
        }

        /// <summary>
        /// Unboxes EditValue as SearchingOption, so textOptionEdit must hold one, as the
        /// constructor ensures.
        /// </summary>
        private bool IsSearchInBody
        {
            get
            {
                return ((SearchingOption) textOptionEdit.EditValue & SearchingOption.Body) == SearchingOption.Body;
            }
        }

        private bool HideIncludeSystem
        {
            get { return ((Config & SearchInstanceEditorConfig.HideIncludeSystem) == SearchInstanceEditorConfig.HideIncludeSystem); }
        }

        private bool ShowOptionsInSimpleSearch
        {
            get { return ((Config & SearchInstanceEditorConfig.ShowOptionsInSimpleSearch) == SearchInstanceEditorConfig.ShowOptionsInSimpleSearch); }
        }

        private bool ShowEscapeCharacters
        {
            get { return ((Config & SearchInstanceEditorConfig.ShowEscapeCharacters) == SearchInstanceEditorConfig.ShowEscapeCharacters);}
        }

        private int PanelSimpleSearchMinHeight
        {
            get { return PanelSimpleSearchWithCaptionsMinHeight; }
        }

        /// <summary>
        /// With captions visible this is 53; with captions hidden and a 22-pixel label it would be
        /// 53 - 22 = 31.
        /// </summary>
        private int PanelAdvancedSearchMinHeight
        {
            get
            {
                return PanelAdvancedSearchWithCaptionsMinHeight - (CaptionsVisible ? 0 : labelSearchText.Height);
            }
        }


        #endregion // properties

        #region interface implementation

        #region methods
        
        public void SetInstance(SearchInstance instance)
        {
            SetInstance(instance, SearchInstanceUseOption.None);
        }

        /// <summary>
        /// None is treated as All. Each flag group is applied on its own, and one auto-search
        /// follows once loading ends.
        /// </summary>
        public
        void SetInstance(SearchInstance instance, SearchInstanceUseOption useOption)
        {
            if (ReferenceEquals(instance, null))
            {
                throw new ArgumentNullException("instance");
            }

            m_ignoreRaiseFilterChanges = true;

            if (useOption == SearchInstanceUseOption.None)
            {
                useOption = SearchInstanceUseOption.All;
            }

            if ((useOption & SearchInstanceUseOption.UseSearchText) == SearchInstanceUseOption.UseSearchText)
            {
                searchStringEditor.Document.Text = instance.SearchText;
            }
            if ((useOption & SearchInstanceUseOption.UseAdvancedOptions) == SearchInstanceUseOption.UseAdvancedOptions)
            {
                textModifierEdit.EditValue = instance.Options.TextNameModifier;
                matchCaseCheck.Checked = instance.Options.MatchCase;
                // Setting the text option runs changeLayout through its handler, so restoring a
                // body search can switch the editor to multiline.
                textOptionEdit.EditValue = instance.Options.SearchTextOption;
            }
            if ((useOption & SearchInstanceUseOption.UseOptions) == SearchInstanceUseOption.UseOptions)
            {
                setOptions(instance.Options);
            }
            if ((useOption & SearchInstanceUseOption.UseObjectsFilter) == SearchInstanceUseOption.UseObjectsFilter)
            {
                objectTypeFilter.SelectItems(instance.ObjectsFilter);
            }
            if ((useOption & SearchInstanceUseOption.UseDateOptions) == SearchInstanceUseOption.UseDateOptions)
            {
                creationDateEditor.Interval = instance.Options.CreationDateCriteria;
                lastModifiedDateEditor.Interval = instance.Options.LastModifiedDateCriteria;
            }

            m_ignoreRaiseFilterChanges = false;

            RaiseSimpleSearch();
        }

        /// <summary>
        /// A previous history control is unhooked and removed from the popup before the new one is
        /// attached. The popup size is taken from the control's size before it is docked to fill.
        /// Passing null hides the History button.
        /// </summary>
        public
        void InitializeHistory<T>(T historyControl)
            where T : Control, ISearchHistory
        {
            if (!ReferenceEquals(m_history, null))
            {
                m_history.RestoreInstanceClicked -= history_RestoreInstanceClicked;
                historyContainer.Controls.Clear();
            }

            m_history = historyControl;
            buttonHistory.Visible = !ReferenceEquals(m_history, null);
            
            if (!ReferenceEquals(m_history, null))
            {
                m_history.RestoreInstanceClicked += history_RestoreInstanceClicked;
                historyContainer.PopupContainerProperties.PopupFormSize = historyControl.Size;
                historyControl.Dock = DockStyle.Fill;
                historyContainer.Controls.Add(historyControl);
            }
        }

        public
        void InitializeObjTypeFilterDescLocalizer(ILocalizer<SearchObjType, string> localizer)
        {
            objectTypeFilter.InitializeDescLocalizer(localizer);
        }

        public
        void InitializeSetController(IObjTypeSetController controller)
        {
            objectTypeFilter.InitializeSetController(controller);
        }

        public
        void InitializeObjTypeVisibilityController(IObjTypeVisibilityController controller)
        {
            objectTypeFilter.InitializeVisibilityController(controller);
        }

        #endregion // methods

        #region ISearchInstanceControl Members

        /// <summary>
        /// Holds exactly one newly built instance.
        /// </summary>
        public List<SearchInstance> GetInstances()
        {
            return new List<SearchInstance> { GetInstance() };
        }

        /// <summary>
        /// The object filter is always read. Dates and include options are read in advanced mode,
        /// or in simple mode when options are shown there; otherwise they keep the SearchInstance
        /// defaults. Text fields are read only in advanced mode. In simple mode the text is null
        /// and the option is Name, so a simple search is a search by name over the chosen object
        /// types.
        /// </summary>
        public
        SearchInstance GetInstance()
        {
            SearchInstance instance = new SearchInstance();
            instance.ObjectsFilter = objectTypeFilter.GetSelectedItems();
            if (Mode == SearchInstanceEditorMode.AdvancedSearch ||
                Mode == SearchInstanceEditorMode.SimpleSearch && ShowOptionsInSimpleSearch)
            {
                instance.Options.CreationDateCriteria = creationDateEditor.Interval;
                instance.Options.LastModifiedDateCriteria = lastModifiedDateEditor.Interval;
                fillOptions(instance.Options);
            }
            if (Mode == SearchInstanceEditorMode.AdvancedSearch)
            {
                instance.SearchText = searchStringEditor.Document.Text;
                instance.Options.TextNameModifier = (SearchingTextNameModifier)textModifierEdit.EditValue;
                instance.Options.MatchCase = matchCaseCheck.Checked;
                instance.Options.SearchTextOption = (SearchingOption)textOptionEdit.EditValue;
            }
            else
            {
                instance.SearchText = null;
                instance.Options.SearchTextOption = SearchingOption.Name;
            }
            return instance;
        }

        #endregion // ISearchInstanceControl Members

        #endregion // interface implementation

        /// <summary>
        /// Returns unless AutoSearch is on and the mode is simple. The history entry is named by
        /// formatting a resource string with the selected type names joined by ", ". The instance
        /// saved to history and the one raised come from separate GetInstance calls.
        /// </summary>
        internal void RaiseSimpleSearch()
        {
            if (!m_autoSearch || Mode == SearchInstanceEditorMode.AdvancedSearch)
            {
                return;
            }

            var recentItem = new HistorySearchInstance { Instance = GetInstance() };
            recentItem.Name = string.Format(Properties.Resources.AutoSearch_RecentInstanceName, StringHelper.CombineWithDelimiter(", ", objectTypeFilter.GetSelectedItemsNames()));
            if (!ReferenceEquals(m_history, null))
            {
                m_history.SaveRecent(recentItem);
            }
            OnSearchClicked(GetInstances(), false);
        }

        /// <summary>
        /// Order matters here. The options panel is re-parented first, then the two mode panels are
        /// arranged, then the document is set up, and the height event is raised last, all inside
        /// one suspended layout.
        /// </summary>
        private
        void changeLayout(bool needGrowHeight)
        {
            this.SuspendLayout();
            includeSystemCheck.Visible = !HideIncludeSystem;
            if (ShowOptionsInSimpleSearch)
            {
                // Detaching and reattaching the fill control around the move changes its position
                // in the parent's control collection, which WinForms docking uses to order the
                // layout.
                if (!ReferenceEquals(panelOptions.Parent, panelSimpleSearch))
                {
                    objectTypeFilter.Parent = null;
                    panelOptions.Parent = panelSimpleSearch;
                    panelOptions.Dock = DockStyle.Bottom;
                    objectTypeFilter.Parent = panelSimpleSearch;
                }
            }
            else if (!ReferenceEquals(panelOptions.Parent, panelAdvancedSearch))
            {
                panelText.Parent = null;
                panelOptions.Parent = panelAdvancedSearch;
                panelOptions.Dock = DockStyle.Top;
                panelText.Parent = panelAdvancedSearch;
            }

            
            // The chained assignment sets all three whitespace markers to the same config flag.
            searchStringEditor.WhitespaceLineEndsVisible =
                searchStringEditor.WhitespaceSpacesVisible =
                    searchStringEditor.WhitespaceTabsVisible = ShowEscapeCharacters;
            
            
            // Only the two modes are handled; any other value throws.
            switch (Mode)
            {
                case SearchInstanceEditorMode.SimpleSearch:
                    buttonShowHideAdvSearch.Image = Properties.Resources.ShowCircleArrow;
                    panelAdvancedSearch.Visible = false;
                    break;
                case SearchInstanceEditorMode.AdvancedSearch:
                    buttonShowHideAdvSearch.Image = Properties.Resources.HideCircleArrow;
                    panelAdvancedSearch.Visible = true;
                    break;
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
            
            // For a body search in advanced mode, the simple panel shrinks to a fixed height and
            // the advanced panel takes the rest, e.g. 110 + 60 = 170 when the 60-pixel options
            // panel sits in the simple panel.
            if (Mode == SearchInstanceEditorMode.AdvancedSearch && IsSearchInBody)
            {
                var simpleSearchHeight = PanelSimpleSearchMinHeight;
                if (ShowOptionsInSimpleSearch)
                {
                    simpleSearchHeight += panelOptions.Height;
                }
                panelSimpleSearch.Height = simpleSearchHeight;
                // The Dock check makes the swap happen only when the other layout is active, and
                // re-adding the panels in this order sets their docking order.
                if (panelAdvancedSearch.Dock != DockStyle.Fill)
                {
                    panelSimpleSearch.Parent = null;
                    panelAdvancedSearch.Parent = null;
                    panelAdvancedSearch.Parent = this;
                    panelSimpleSearch.Parent = this;
                    panelSimpleSearch.Dock = DockStyle.Top;
                    panelAdvancedSearch.Dock = DockStyle.Fill;
                }

                searchStringEditor.Document.Multiline = true;
                searchStringEditor.Document.Language = m_bodyLanguage;
            }
            else
            {
                // Otherwise the advanced panel gets its minimum height, plus the options panel
                // when it lives there, e.g. 53 + 60 = 113 with captions visible, and the simple
                // panel fills the rest.
                var advancedSearchHeight = PanelAdvancedSearchMinHeight;
                if (!ShowOptionsInSimpleSearch)
                {
                    advancedSearchHeight += panelOptions.Height;
                }
                panelAdvancedSearch.Height = advancedSearchHeight;
                if (panelSimpleSearch.Dock != DockStyle.Fill)
                {
                    panelSimpleSearch.Parent = null;
                    panelAdvancedSearch.Parent = null;
                    panelSimpleSearch.Parent = this;
                    panelAdvancedSearch.Parent = this;
                    panelAdvancedSearch.Dock = DockStyle.Bottom;
                    panelSimpleSearch.Dock = DockStyle.Fill;
                }
                
                searchStringEditor.Document.Multiline = false;
                searchStringEditor.Document.Language = m_textLanguage;
            }
            // The shift always uses the non-body advanced height: with options in the advanced
            // panel and captions visible, entering advanced mode asks for +113 and leaving it asks
            // for -113.
            if (needGrowHeight)
            {
                var shiftHeight = PanelAdvancedSearchMinHeight;
                if (!ShowOptionsInSimpleSearch)
                {
                    shiftHeight += panelOptions.Height;
                }
                if (Mode == SearchInstanceEditorMode.SimpleSearch)
                {
                    shiftHeight = -shiftHeight;
                }
                OnNeedGrowHeight(shiftHeight);
            }
            this.ResumeLayout(true);
        }

        /// <summary>
        /// The entry is named by the search text, which is null for instances built outside
        /// advanced mode.
        /// </summary>
        private
        void saveRecent(SearchInstance value)
        {
            if (ReferenceEquals(m_history, null))
            {
                return;
            }

            var recentItem = new HistorySearchInstance();
            recentItem.Instance = value;
            recentItem.Name = value.SearchText;
            m_history.SaveRecent(recentItem);
        }

        /// <summary>
        /// Only the include flags are copied; a null options object is ignored, and dates are
        /// loaded separately by SetInstance.
        /// </summary>
        private
        void setOptions(SearchingOptions options)
        {
            if (ReferenceEquals(options, null))
            {
                return;
            }

            includeParentCheck.Checked = options.IncludeParent;
            includeSystemCheck.Checked = options.IncludeSystem;
        }

        /// <summary>
        /// Mirror of setOptions: writes the two include flags into the given options, ignoring
        /// null.
        /// </summary>
        private
        void fillOptions(SearchingOptions options)
        {
            if (ReferenceEquals(options, null))
            {
                return;
            }

            options.IncludeParent = includeParentCheck.Checked;
            options.IncludeSystem = includeSystemCheck.Checked;
        }

        #region controls event handlers

        /// <summary>
        /// ObjectFilterChanged is raised even while SetInstance is loading; only the auto-search is
        /// suppressed.
        /// </summary>
        private void objectTypeFilter_Changed(object sender, EventArgs e)
        {
            OnObjectFilterChanged();

            if (m_ignoreRaiseFilterChanges)
            {
                return;
            }

            RaiseSimpleSearch();
        }

        /// <summary>
        /// Option changes start an auto-search only when the options panel is shown in simple mode.
        /// </summary>
        private void options_Changed(object sender, EventArgs e)
        {
            if (!ShowOptionsInSimpleSearch || m_ignoreRaiseFilterChanges)
            {
                return;
            }
            RaiseSimpleSearch();
        }

        /// <summary>
        /// Switching to or from a body option can move between the single-line and the multiline
        /// body layout.
        /// </summary>
        private void textOptionEdit_EditValueChanged(object sender, EventArgs e)
        {
            changeLayout(false);
        }

        /// <summary>
        /// Applies only the parts the history entry selects through its UseOptions, then closes the
        /// popup.
        /// </summary>
        private void history_RestoreInstanceClicked(object sender, HistorySearchInstanceEventArgs e)
        {
            SetInstance(e.Instance.Instance, e.Instance.UseOptions);
            buttonHistory.ClosePopup();
        }
        
        /// <summary>
        /// The search is raised before the history save, and each uses its own GetInstance result.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            OnSearchClicked(GetInstances(), false);
            saveRecent(GetInstance());
        }

        private void buttonAppend_Click(object sender, EventArgs e)
        {
            OnSearchClicked(GetInstances(), true);
            saveRecent(GetInstance());
        }

        private void buttonShowHideAdvSearch_Click(object sender, EventArgs e)
        {
            if (Mode == SearchInstanceEditorMode.SimpleSearch)
            {
                Mode = SearchInstanceEditorMode.AdvancedSearch;
            }
            else
            {
                Mode = SearchInstanceEditorMode.SimpleSearch;
            }
        }

        /// <summary>
        /// Only a plain Enter searches; it is marked handled so the editor does not act on it
        /// further. Unlike the buttons, this search is not saved to history.
        /// </summary>
        private void searchStringEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && e.Modifiers == Keys.None)
            {
                OnSearchClicked(GetInstances(), false);
                e.Handled = true;
            }
        }

        #endregion // controls event handlers

        #region ISearchInstanceHolder Members

        /// <summary>
        /// Builds a fresh instance from the current editor state on each read.
        /// </summary>
        SearchInstance SearchHistoryViewer.ISearchInstanceHolder.Instance
        {
            get { return GetInstance(); }
        }

        #endregion
        #region nested types

        /// <summary>
        /// Carries the signed height change computed in changeLayout.
        /// </summary>
        public sealed class GrowEventArgs : EventArgs
        {
            private readonly int m_shiftHeight;

            public GrowEventArgs(int shiftHeight)
            {
                m_shiftHeight = shiftHeight;
            }

            public int ShiftHeight
            {
                get { return m_shiftHeight; }
            }
        }

        #endregion // nested types
    }
}
