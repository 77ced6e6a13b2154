/*
 * Wraps a single SearchInstanceEditorWithHistory that fills the control, passing its properties
 * and methods straight through. The editor's three events are re-raised with this control as the
 * sender. SearchClicked gets new args that keep the editor's Instances and Append but carry the
 * targets controller stored by InitializeTargetController. That controller is null until
 * InitializeTargetController is called, so searches raised before then carry null targets.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraEditors;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Searching
{
    /// <summary>
    /// The criteria part of the search panel: a search instance editor with its history, whose searches
    /// run on the targets handed in.
    /// </summary>
    public class SearchInstanceSelectorControl : XtraUserControl
    {
        private SearchInstanceEditorWithHistory instanceEditor;
        /// <summary>
        /// Kept here rather than in the editor, which never sees it; only the SearchClicked args
        /// carry it onward.
        /// </summary>
        private ITargetsController m_targetsController;

        public event EventHandler<SearchClickedEventArgs> SearchClicked;

        public event EventHandler ModeChanged;

        public event EventHandler<SearchInstanceEditor.GrowEventArgs> NeedGrowHeight;

        public SearchInstanceSelectorControl()
        {
            // The handlers are attached after InitializeComponent because that is where
            // instanceEditor is created.
            InitializeComponent();
            instanceEditor.SearchClicked += instanceEditor_SearchClicked;
            instanceEditor.ModeChanged += instanceEditor_ModeChanged;
            instanceEditor.NeedGrowHeight += instanceEditor_NeedGrowHeight;
        }

        #region Properties

        /// <summary>
        /// Each property below reads and writes the editor's own value; the selector stores none of
        /// them.
        /// </summary>
        public bool HistoryButtonVisible
        {
            get { return instanceEditor.HistoryButtonVisible; }
            set { instanceEditor.HistoryButtonVisible = value; }
        }

        public SearchInstanceEditorMode Mode
        {
            get { return instanceEditor.Mode; }
            set { instanceEditor.Mode = value; }
        }

        public SearchInstanceEditorConfig Config
        {
            get { return instanceEditor.Config; }
            set { instanceEditor.Config = value; }
        }

        public bool CaptionsVisible
        {
            get { return instanceEditor.CaptionsVisible; }
            set { instanceEditor.CaptionsVisible = value; }
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so this value is never
        /// written into designer code and is set only at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AutoSearch
        {
            get { return instanceEditor.AutoSearch; }
            set { instanceEditor.AutoSearch = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SyntaxLanguage TextLanguage
        {
            get { return instanceEditor.TextLanguage; }
            set { instanceEditor.TextLanguage = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SyntaxLanguage BodyLanguage
        {
            get { return instanceEditor.BodyLanguage; }
            set { instanceEditor.BodyLanguage = value; }
        }

        public int RecentInstancesCount
        {
            get { return instanceEditor.RecentInstancesCount; }
            set { instanceEditor.RecentInstancesCount = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Forwarded to the editor; the selector keeps no copy of the instance.
        /// </summary>
        public void SetInstance(SearchInstance instance)
        {
            instanceEditor.SetInstance(instance);
        }

        public void InitializeHistoryPath(string value, bool restoreLast)
        {
            instanceEditor.InitializeHistoryPath(value, restoreLast);
        }

        public bool RestoreLastRecent()
        {
            return instanceEditor.RestoreLastRecent();
        }

        public void InitializeObjTypeFilterDescLocalizer(ILocalizer<SearchObjType, string> localizer)
        {
            instanceEditor.InitializeObjTypeFilterDescLocalizer(localizer);
        }

        /// <summary>
        /// Sets the targets the searches run on. The selector shows no targets of its own, so it has no right
        /// area for <paramref name="ignoreRightArea"/> to leave out.
        /// </summary>
        public void InitializeTargetController(ITargetsController controller, bool ignoreRightArea)
        {
            // Only stored: a new controller affects the SearchClicked events raised after this
            // call.
            m_targetsController = controller;
        }

        public void InitializeObjTypeVisibilityController(IObjTypeVisibilityController controller)
        {
            instanceEditor.InitializeObjTypeVisibilityController(controller);
        }

        public void InitializeSetController(IObjTypeSetController controller)
        {
            instanceEditor.InitializeSetController(controller);
        }

        #endregion

        #region Event handlers

        private void instanceEditor_SearchClicked(object sender, SearchClickedEventArgs e)
        {
            // Raising an event with no subscribers would throw NullReferenceException, hence the
            // check; the other two handlers guard the same way.
            if (!ReferenceEquals(SearchClicked, null))
            {
                // Builds new args: the editor's own TargetsController is replaced with
                // m_targetsController, while Instances and Append pass through unchanged.
                SearchClicked(this, new SearchClickedEventArgs(m_targetsController, e.Instances, e.Append));
            }
        }

        private void instanceEditor_ModeChanged(object sender, EventArgs e)
        {
            if (!ReferenceEquals(ModeChanged, null))
            {
                // Passes on the editor's EventArgs object unchanged, with this control as the
                // sender.
                ModeChanged(this, e);
            }
        }

        private void instanceEditor_NeedGrowHeight(object sender, SearchInstanceEditor.GrowEventArgs e)
        {
            if (!ReferenceEquals(NeedGrowHeight, null))
            {
                // The editor's GrowEventArgs object itself is forwarded, not a copy, so handlers
                // see exactly what the editor raised.
                NeedGrowHeight(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Only the editor is added, docked Fill, so it takes up the whole control at any size.
        /// </summary>
        private void InitializeComponent()
        {
            this.instanceEditor = new SearchInstanceEditorWithHistory();
            this.SuspendLayout();
            // 
            // instanceEditor
            // 
            this.instanceEditor.Dock = DockStyle.Fill;
            this.instanceEditor.Name = "instanceEditor";
            this.instanceEditor.TabIndex = 0;
            // 
            // SearchInstanceSelectorControl
            // 
            this.Controls.Add(this.instanceEditor);
            this.Name = "SearchInstanceSelectorControl";
            this.Size = new System.Drawing.Size(696, 119);
            this.ResumeLayout(false);
        }
    }
}
