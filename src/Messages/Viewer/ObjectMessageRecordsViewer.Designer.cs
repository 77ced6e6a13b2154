namespace Quest.Schema.Common.UI.Messages.Viewer
{
	partial class ObjectMessageRecordsViewer
	{
		private System.ComponentModel.IContainer components;
		private Quest.Common.Forms.DE.DEGridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraGrid.Columns.GridColumn colType;
		private DevExpress.XtraGrid.Columns.GridColumn colMessage;
		private DevExpress.XtraGrid.Columns.GridColumn colObj;
		private System.Windows.Forms.ImageList imageList;
		private DevExpress.XtraGrid.Columns.GridColumn colObjType;
		private DevExpress.XtraGrid.Columns.GridColumn colTypeForSort;

		protected override void Dispose(bool disposing)
		{
			if (disposing && !ReferenceEquals(components, null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			gridControl = new Quest.Common.Forms.DE.DEGridControl();
			gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			colType = new DevExpress.XtraGrid.Columns.GridColumn();
			colObjType = new DevExpress.XtraGrid.Columns.GridColumn();
			colObj = new DevExpress.XtraGrid.Columns.GridColumn();
			colMessage = new DevExpress.XtraGrid.Columns.GridColumn();
			colTypeForSort = new DevExpress.XtraGrid.Columns.GridColumn();
			imageList = new System.Windows.Forms.ImageList(components);
			((System.ComponentModel.ISupportInitialize)(gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridView)).BeginInit();
			SuspendLayout();
			// 
			// gridControl
			// 
			gridControl.DisableGroupColumn = true;
			gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			gridControl.GridView = gridView;
			gridControl.Location = new System.Drawing.Point(0, 0);
			gridControl.MainView = gridView;
			gridControl.Name = "gridControl";
			gridControl.PopupMenu = null;
			gridControl.Size = new System.Drawing.Size(542, 243);
			gridControl.TabIndex = 0;
			gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			gridView});
			// 
			// gridView
			// 
			gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			colType,
			colObjType,
			colObj,
			colMessage,
			colTypeForSort});
			gridView.GridControl = gridControl;
			gridView.Name = "gridView";
			gridView.OptionsCustomization.AllowColumnMoving = false;
			gridView.OptionsCustomization.AllowFilter = false;
			gridView.OptionsCustomization.AllowGroup = false;
			gridView.OptionsFilter.AllowColumnMRUFilterList = false;
			gridView.OptionsFilter.AllowFilterEditor = false;
			gridView.OptionsFilter.AllowMRUFilterList = false;
			gridView.OptionsMenu.EnableColumnMenu = false;
			gridView.OptionsView.ShowDetailButtons = false;
			gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			gridView.OptionsView.ShowGroupPanel = false;
			gridView.OptionsView.ShowIndicator = false;
			gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
			// 
			// colType
			// 
			colType.Caption = "Severity";
			colType.FieldName = "Type";
			colType.Name = "colType";
			colType.OptionsColumn.AllowEdit = false;
			colType.OptionsColumn.AllowFocus = false;
			colType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			colType.OptionsColumn.AllowMove = false;
			colType.OptionsColumn.AllowSize = false;
			colType.OptionsColumn.FixedWidth = true;
			colType.OptionsColumn.ReadOnly = true;
			colType.OptionsColumn.ShowCaption = false;
			colType.OptionsFilter.AllowAutoFilter = false;
			colType.OptionsFilter.AllowFilter = false;
			colType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			colType.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			colType.Visible = true;
			colType.VisibleIndex = 0;
			colType.Width = 20;
			// 
			// colObjType
			// 
			colObjType.Caption = "Object type";
			colObjType.FieldName = "ObjectType";
			colObjType.Name = "colObjType";
			colObjType.OptionsColumn.AllowEdit = false;
			colObjType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			colObjType.OptionsColumn.ReadOnly = true;
			colObjType.OptionsFilter.AllowAutoFilter = false;
			colObjType.OptionsFilter.AllowFilter = false;
			colObjType.Visible = true;
			colObjType.VisibleIndex = 1;
			// 
			// colObj
			// 
			colObj.Caption = "Object";
			colObj.FieldName = "Obj";
			colObj.Name = "colObj";
			colObj.OptionsColumn.AllowEdit = false;
			colObj.OptionsColumn.AllowFocus = false;
			colObj.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			colObj.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colObj.OptionsColumn.ReadOnly = true;
			colObj.OptionsFilter.AllowAutoFilter = false;
			colObj.OptionsFilter.AllowFilter = false;
			colObj.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			colObj.Visible = true;
			colObj.VisibleIndex = 2;
			colObj.Width = 60;
			// 
			// colMessage
			// 
			colMessage.AppearanceCell.Options.UseTextOptions = true;
			colMessage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			colMessage.Caption = "Message";
			colMessage.FieldName = "Text";
			colMessage.Name = "colMessage";
			colMessage.OptionsColumn.AllowEdit = false;
			colMessage.OptionsColumn.AllowFocus = false;
			colMessage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			colMessage.OptionsColumn.AllowMove = false;
			colMessage.OptionsFilter.AllowAutoFilter = false;
			colMessage.OptionsFilter.AllowFilter = false;
			colMessage.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			colMessage.Visible = true;
			colMessage.VisibleIndex = 3;
			colMessage.Width = 234;
			// 
			// colTypeForSort
			// 
			colTypeForSort.FieldName = "TypeForSort";
			colTypeForSort.Name = "colTypeForSort";
			colTypeForSort.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			colTypeForSort.OptionsColumn.ReadOnly = true;
			colTypeForSort.OptionsColumn.ShowCaption = false;
			colTypeForSort.OptionsColumn.ShowInCustomizationForm = false;
			colTypeForSort.OptionsFilter.AllowAutoFilter = false;
			colTypeForSort.OptionsFilter.AllowFilter = false;
			// 
			// imageList
			// 
			imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			imageList.ImageSize = new System.Drawing.Size(16, 16);
			imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ObjectMessageRecordsViewer
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			Controls.Add(gridControl);
			Name = "ObjectMessageRecordsViewer";
			Size = new System.Drawing.Size(542, 243);
			((System.ComponentModel.ISupportInitialize)(gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridView)).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
