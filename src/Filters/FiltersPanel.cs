/*
 * Wraps a single TreeFiltersControlWithProfilesControl that fills the panel and forwards each call
 * to it: settings, options, filter setup, filling and reading filter items. The panel's only logic
 * is re-raising the inner control's Changed event as its own, so subscribers see this panel as the
 * sender. The panel holds no filter state of its own.
 */
namespace Quest.Schema.Common.UI.Filters
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Quest.Common.Forms.Settings;
    using Quest.Schema.Common.UI.Interfaces.Filters;
    using Quest.Shared.Options;
    using Quest.Shared.Resources;
    using Quest.Shared.Settings;
    using System.Collections.Generic;

    public class FiltersPanel : SchemaBasePanelControl
    {
        #region Fields

        private IContainer components;
        private TreeFiltersControlWithProfilesControl treeFilters;
        #endregion Fields

        public FiltersPanel()
        {
            InitializeComponent();
            
            // The inner event's arguments are dropped; subscribers always receive this panel and
            // EventArgs.Empty.
            treeFilters.Changed += (sender, args) =>
                                        {
                                            // With no subscriber the event field is null, and
                                            // invoking it would throw NullReferenceException.
                                            if (ReferenceEquals(Changed, null))
                                                return;

                                            Changed(this, EventArgs.Empty);
                                        };
        }

        #region Dispose

        /// <summary>
        /// components may be null, so it is checked first; the inner control is disposed by the
        /// base class as a child control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.treeFilters = new TreeFiltersControlWithProfilesControl();
            this.SuspendLayout();
            // 
            // treeFilters
            // 
            this.treeFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFilters.Location = new System.Drawing.Point( 0, 0 );
            this.treeFilters.Name = "treeFilters";
            this.treeFilters.Size = new System.Drawing.Size( 150, 150 );
            this.treeFilters.TabIndex = 0;
            // 
            // FiltersPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.treeFilters );
            this.Name = "FiltersPanel";
            this.ResumeLayout( false );

        }

        #endregion

        #region ISchemaBaseControl Members
        public SettingsController SettingsController
        {
            get
            {
                // Returns the inner control's own profile controller, not a separate settings
                // object.
                return treeFilters.ProfileController;
            }
        }

        public FiltersCollection GetFilterItems()
        {
            return treeFilters.GetFilterItems();
        }

        /// <summary>
        /// The three overloads differ only in where the options come from; each passes
        /// updateCurrentSettings through unchanged.
        /// </summary>
        public void InitializeOptions( ISettingsControllerPropertiesHolder holder, bool updateCurrentSettings )
        {
            treeFilters.InitializeOptions( holder, updateCurrentSettings );
        }

        public void InitializeOptions( IOptionsWorkerController<SettingsOptions> controller, bool updateCurrentSettings )
        {
            treeFilters.InitializeOptions( controller, updateCurrentSettings );
        }

        public void InitializeOptions<T>( OptionsWorker<T> worker, bool updateCurrentSettings )
            where T : SettingsOptions, new()
        {
            treeFilters.InitializeOptions<T>( worker, updateCurrentSettings );
        }

        /// <summary>
        /// The filters, the three extractors and the default profile go straight to the inner
        /// control; the panel keeps none of them.
        /// </summary>
        public void Initialize( IEnumerable<FilterInfo> filters, INamedStreamExtractor layoutExtractor, INamedStreamExtractor publicProfileExtractor, INamedStreamExtractor privateProfileExtractor, LayoutSettingsInfo defaultFilterProfile )
        {
            treeFilters.Initialize( filters, layoutExtractor, publicProfileExtractor, privateProfileExtractor, defaultFilterProfile );
        }

        public void FillFilters( FilterValuesContext context )
        {
            treeFilters.FillFilters( context );
        }

        #endregion ISchemaBaseControl Members

        #region Events

        /// <summary>
        /// Raised each time the inner filter tree reports a change.
        /// </summary>
        public event EventHandler Changed;

        #endregion Events

    }
}
