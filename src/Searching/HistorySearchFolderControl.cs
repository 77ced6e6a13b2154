/*
 * Collects the name and description of a new history folder. OK stays disabled until a name is
 * typed.
 */
namespace Quest.Schema.Common.UI.Searching
{
    /// <summary>
    /// Represents control of search history folder settings.
    /// </summary>
    public class HistorySearchFolderControl : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraEditors.TextEdit editName;
        private DevExpress.XtraEditors.LabelControl labelName;
        private DevExpress.XtraEditors.LabelControl labelDesc;
        private DevExpress.XtraEditors.TextEdit editDesc;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.SimpleButton buttonOK;

        public HistorySearchFolderControl()
        {
            this.InitializeComponent();
            // The name box starts empty, so OK starts disabled as well.
            this.buttonOK.Enabled = false;
        }

        /// <summary>
        /// Gets new folder name.
        /// </summary>
        public string ItemName
        {
            // Reads the editor's value cast to string; the OK and Cancel buttons carry
            // DialogResult values, so a host form reads this after the dialog closes.
            get { return (string)this.editName.EditValue; }
        }

        /// <summary>
        /// Gets new folder description.
        /// </summary>
        public string ItemDescription
        {
            get { return (string)this.editDesc.EditValue; }
        }

        private void editName_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // NewValue is read because EditValue still holds the old text while the change is
            // pending; deleting the last character gives an empty string and disables OK, while a
            // name made only of spaces still enables it.
            this.buttonOK.Enabled = !string.IsNullOrEmpty((string)e.NewValue);
        }

        private void InitializeComponent()
        {
            this.editName = new DevExpress.XtraEditors.TextEdit();
            this.labelName = new DevExpress.XtraEditors.LabelControl();
            this.labelDesc = new DevExpress.XtraEditors.LabelControl();
            this.editDesc = new DevExpress.XtraEditors.TextEdit();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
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
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Name:";
            // 
            // labelDesc
            // 
            this.labelDesc.Location = new System.Drawing.Point(14, 42);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.TabIndex = 3;
            this.labelDesc.Text = "Description:";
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
            this.buttonCancel.Location = new System.Drawing.Point(210, 72);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(129, 72);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            // 
            // HistorySearchFolderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.editDesc);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.editName);
            this.Name = "HistorySearchFolderControl";
            this.Size = new System.Drawing.Size(297, 107);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
