/*
 * Derives from the DevExpress DateEdit; its constructor builds a separate date-edit repository
 * item that allows null input and Vista-style time editing, then sets EditValue to null.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Quest.Schema.Common.UI.Searching
{
	///<summary>
	///DateTimeEdit added to fix control buttons remove when null is inserted using delete key
	///</summary>
	public class DateTimeEdit : DateEdit
	{
		private RepositoryItemDateEdit editProperties;

		public DateTimeEdit()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.editProperties = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			((System.ComponentModel.ISupportInitialize)(this.editProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editProperties.VistaTimeProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// editProperties
			// 
			this.editProperties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.editProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																									 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.editProperties.Name = "editProperties";
			this.editProperties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.editProperties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
			this.editProperties.VistaTimeProperties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.editProperties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																															  new DevExpress.XtraEditors.Controls.EditorButton()});
			// 
			// DateTimeEdit
			// 
			this.EditValue = null;
			((System.ComponentModel.ISupportInitialize)(this.editProperties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editProperties)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
