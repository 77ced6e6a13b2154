/*
 * Collects a name, a description and which parts of the current search should be saved as a
 * history item. OK stays disabled until a name is typed, and UseOptions folds the three check
 * boxes into a flag set.
 */
namespace Quest.Schema.Common.UI.Searching
{
    using Quest.Schema.Common.Interfaces.Searching;

    /// <summary>
    /// Represents control of searching instance settings.
    /// </summary>
    public class HistorySearchInstanceControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Designer-owned container; Dispose frees it along with whatever it holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit editName;
        private DevExpress.XtraEditors.LabelControl labelName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit editDesc;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        /// <summary>
        /// The three check boxes start checked and together map to flags in UseOptions.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkSearchStringWithOptions;
        private DevExpress.XtraEditors.CheckEdit checkObjectFilterWithOptions;
        private DevExpress.XtraEditors.CheckEdit checkDatesOptions;

        #region Public Methods and Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="HistorySearchInstanceControl"/> class. 
        /// </summary>
        public HistorySearchInstanceControl()
        {
            this.InitializeComponent();
            // Starts disabled because the name is empty, and only the name's changing event turns
            // it on.
            this.buttonOK.Enabled = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets new item name.
        /// </summary>
        public string ItemName
        {
            get
            {
                // EditValue is null until something is typed, so callers can get null instead of
                // an empty string.
                return (string)this.editName.EditValue;
            }
        }

        /// <summary>
        /// Gets new item description.
        /// </summary>
        public string ItemDescription
        {
            get
            {
                return (string)this.editDesc.EditValue;
            }
        }

        /// <summary>
        /// Gets use options.
        /// </summary>
        public SearchInstanceUseOption UseOptions
        {
            get
            {
                // Builds the flags one check box at a time; with only the first and third checked
                // the result is UseSearchStringOptions | UseDatesConditionOptions.
                SearchInstanceUseOption options = SearchInstanceUseOption.Nothing;
                if (this.checkSearchStringWithOptions.Checked)
                {
                    options |= SearchInstanceUseOption.UseSearchStringOptions;
                }

                if (this.checkObjectFilterWithOptions.Checked)
                {
                    options |= SearchInstanceUseOption.UseObjectTreeIncludeExclude;
                }

                if (this.checkDatesOptions.Checked)
                {
                    options |= SearchInstanceUseOption.UseDatesConditionOptions;
                }

                // Clearing every check box gives All, never Nothing.
                if (options == SearchInstanceUseOption.Nothing)
                {
                    options |= SearchInstanceUseOption.All;
                }

                return options;
            }
        }

        #endregion
        #region Methods
        private void editName_EditValueChanging(
            object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Uses NewValue because EditValue still holds the old text while the changing event
            // runs; a name of only spaces still enables OK.
            this.buttonOK.Enabled = !string.IsNullOrEmpty((string)e.NewValue);
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are freed only on an explicit Dispose, not on finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.editName = new DevExpress.XtraEditors.TextEdit();
            this.labelName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.editDesc = new DevExpress.XtraEditors.TextEdit();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.checkSearchStringWithOptions = new DevExpress.XtraEditors.CheckEdit();
            this.checkObjectFilterWithOptions = new DevExpress.XtraEditors.CheckEdit();
            this.checkDatesOptions = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDesc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSearchStringWithOptions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkObjectFilterWithOptions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDatesOptions.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editName
            // 
            this.editName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editName.Location = new System.Drawing.Point(77, 10);
            this.editName.Name = "editName";
            this.editName.Size = new System.Drawing.Size(207, 20);
            this.editName.TabIndex = 0;
            this.editName.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.editName_EditValueChanging);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(14, 13);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(31, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Name:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(14, 42);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(57, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Description:";
            // 
            // editDesc
            // 
            this.editDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editDesc.Location = new System.Drawing.Point(77, 39);
            this.editDesc.Name = "editDesc";
            this.editDesc.Size = new System.Drawing.Size(207, 20);
            this.editDesc.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(210, 148);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(129, 148);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            // 
            // checkSearchStringWithOptions
            // 
            this.checkSearchStringWithOptions.EditValue = true;
            this.checkSearchStringWithOptions.Location = new System.Drawing.Point(75, 71);
            this.checkSearchStringWithOptions.Name = "checkSearchStringWithOptions";
            this.checkSearchStringWithOptions.Properties.Caption = "Save search string with options";
            this.checkSearchStringWithOptions.Size = new System.Drawing.Size(209, 19);
            this.checkSearchStringWithOptions.TabIndex = 6;
            // 
            // checkObjectFilterWithOptions
            // 
            this.checkObjectFilterWithOptions.EditValue = true;
            this.checkObjectFilterWithOptions.Location = new System.Drawing.Point(75, 96);
            this.checkObjectFilterWithOptions.Name = "checkObjectFilterWithOptions";
            this.checkObjectFilterWithOptions.Properties.Caption = "Save object filter with options";
            this.checkObjectFilterWithOptions.Size = new System.Drawing.Size(209, 19);
            this.checkObjectFilterWithOptions.TabIndex = 7;
            // 
            // checkDatesOptions
            // 
            this.checkDatesOptions.EditValue = true;
            this.checkDatesOptions.Location = new System.Drawing.Point(75, 121);
            this.checkDatesOptions.Name = "checkDatesOptions";
            this.checkDatesOptions.Properties.Caption = "Save date criterias options";
            this.checkDatesOptions.Size = new System.Drawing.Size(209, 19);
            this.checkDatesOptions.TabIndex = 8;
            // 
            // HistorySearchInstanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkDatesOptions);
            this.Controls.Add(this.checkObjectFilterWithOptions);
            this.Controls.Add(this.checkSearchStringWithOptions);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.editDesc);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.editName);
            this.Name = "HistorySearchInstanceControl";
            this.Size = new System.Drawing.Size(297, 183);
            ((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDesc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSearchStringWithOptions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkObjectFilterWithOptions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDatesOptions.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
