namespace Quest.Schema.Common.UI.Messages.Viewer
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using DevExpress.XtraGrid.Columns;

    using Quest.Common.Forms.DE;
    using Quest.Schema.Common.Interfaces.Messaging;

    public partial class ActionMessageRecordsViewer
    {
        #region Fields

        private IContainer m_components = null;

        #endregion

        #region Events

        [Browsable(true)]
        public event EventHandler<MessageSelectedEventArgs<int>> MessageSelected = delegate { };

        [Browsable(true)]
        public event EventHandler FocusedMessageChanged = delegate { };

        #endregion

        #region Methods

        private void OnMessageSelected(MessageRecord<int> action)
        {
            MessageSelected(this, new MessageSelectedEventArgs<int>(action));
        }

        private void OnFocusedMessageChanged()
        {
            FocusedMessageChanged(this, EventArgs.Empty);
        }

        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ActionMessageRecordDecorator row = (ActionMessageRecordDecorator)gridView.GetRow(e.FocusedRowHandle);

            if (!object.ReferenceEquals(row, null))
            {
                this.FocusedRecord = row.Message;
                this.OnMessageSelected(this.FocusedRecord);
            }
            else
            {
                this.FocusedRecord = null;
            }
        }

        #endregion
        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && !object.ReferenceEquals(m_components, null))
            {
                m_components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_components = new System.ComponentModel.Container();
            this.gridControl = new Quest.Common.Forms.DE.DEGridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTypeForSort = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblInformation = new DevExpress.XtraEditors.LabelControl();
            this.imageListMessageTypes = new System.Windows.Forms.ImageList(this.m_components);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.DisableGroupColumn = true;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.GridView = this.gridView;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.PopupMenu = null;
            this.gridControl.Size = new System.Drawing.Size(357, 243);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colType,
            this.colNumber,
            this.colMessage,
            this.colTypeForSort});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView.OptionsFilter.AllowFilterEditor = false;
            this.gridView.OptionsFilter.AllowMRUFilterList = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsView.ShowDetailButtons = false;
            this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colNumber, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            // 
            // colType
            // 
            this.colType.Caption = "Severity";
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.OptionsColumn.AllowFocus = false;
            this.colType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colType.OptionsColumn.AllowMove = false;
            this.colType.OptionsColumn.AllowSize = false;
            this.colType.OptionsColumn.FixedWidth = true;
            this.colType.OptionsColumn.ReadOnly = true;
            this.colType.OptionsColumn.ShowCaption = false;
            this.colType.OptionsFilter.AllowAutoFilter = false;
            this.colType.OptionsFilter.AllowFilter = false;
            this.colType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colType.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colType.Visible = true;
            this.colType.VisibleIndex = 0;
            this.colType.Width = 20;
            // 
            // colNumber
            // 
            this.colNumber.Caption = "Number";
            this.colNumber.FieldName = "Number";
            this.colNumber.Name = "colNumber";
            this.colNumber.OptionsColumn.AllowEdit = false;
            this.colNumber.OptionsColumn.AllowFocus = false;
            this.colNumber.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colNumber.OptionsColumn.AllowSize = false;
            this.colNumber.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colNumber.OptionsColumn.FixedWidth = true;
            this.colNumber.OptionsColumn.ReadOnly = true;
            this.colNumber.OptionsFilter.AllowAutoFilter = false;
            this.colNumber.OptionsFilter.AllowFilter = false;
            this.colNumber.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colNumber.Visible = true;
            this.colNumber.VisibleIndex = 1;
            this.colNumber.Width = 60;
            // 
            // colMessage
            // 
            this.colMessage.AppearanceCell.Options.UseTextOptions = true;
            this.colMessage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colMessage.Caption = "Message";
            this.colMessage.FieldName = "Text";
            this.colMessage.Name = "colMessage";
            this.colMessage.OptionsColumn.AllowEdit = false;
            this.colMessage.OptionsColumn.AllowFocus = false;
            this.colMessage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colMessage.OptionsColumn.AllowMove = false;
            this.colMessage.OptionsFilter.AllowAutoFilter = false;
            this.colMessage.OptionsFilter.AllowFilter = false;
            this.colMessage.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colMessage.Visible = true;
            this.colMessage.VisibleIndex = 2;
            this.colMessage.Width = 234;
            // 
            // colTypeForSort
            // 
            this.colTypeForSort.Caption = "TypeForSort";
            this.colTypeForSort.FieldName = "TypeForSort";
            this.colTypeForSort.Name = "colTypeForSort";
            this.colTypeForSort.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colTypeForSort.OptionsColumn.FixedWidth = true;
            this.colTypeForSort.OptionsColumn.ReadOnly = true;
            this.colTypeForSort.OptionsColumn.ShowCaption = false;
            this.colTypeForSort.OptionsFilter.AllowAutoFilter = false;
            this.colTypeForSort.OptionsFilter.AllowFilter = false;
            // 
            // lblInformation
            // 
            this.lblInformation.AutoSize = true;
            this.lblInformation.Location = new System.Drawing.Point(20, 76);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(59, 13);
            this.lblInformation.TabIndex = 1;
            this.lblInformation.Text = "Information";
            this.lblInformation.Visible = false;
            // 
            // imageListMessageTypes
            // 
            this.imageListMessageTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageListMessageTypes.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListMessageTypes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ActionMessageRecordsViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lblInformation);
            this.Controls.Add(this.gridControl);
            this.Name = "ActionMessageRecordsViewer";
            this.Size = new System.Drawing.Size(357, 243);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DEGridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private GridColumn colType;
        private GridColumn colMessage;
        private GridColumn colNumber;
        private DevExpress.XtraEditors.LabelControl lblInformation;
        private ImageList imageListMessageTypes;
        private GridColumn colTypeForSort;

        #endregion
    }
}
