/*
 * Shows a comparison's source infos in a grid, with one row per decorator generated from a
 * SourceInfoCollection, check boxes that mark each entry as source or target, and the Delete key
 * to remove an entry. Initialize binds the collection and must run before any deletion, because
 * the key handler edits that collection and then regenerates the grid's data source from it. Focus
 * changes in the grid view flow into FocusedSourceInfo, whose setter raises
 * FocusedSourceInfoChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.UI.SourceInfo.Localization;
using Quest.Shared;
using Quest.Shared.Utils;

using EventHandler=System.EventHandler;
using HostItemsFiller=Quest.Common.Forms.Localization.RepositoryItemsLocalizeFiller<Quest.Schema.Common.Interfaces.Sources.SourceInfoTypes>;
using IHostItemsFiller=Quest.Common.Forms.Localization.RepositoryItemsFiller;
using SourceInfoCollection=Quest.Schema.Common.Interfaces.Sources.SourceInfoCollection;
using SourceInfoTypes=Quest.Schema.Common.Interfaces.Sources.SourceInfoTypes;

namespace Quest.Schema.Common.UI.SourceInfo
{
	public class SourceInfoViewer:XtraUserControl
	{
		#region Event handlers

		EventHandler m_focusedSourceInfoChanged;

		[Browsable(true)]
		public event EventHandler FocusedSourceInfoChanged
		{
			add
			{
				EventHandler handler;
				EventHandler original;

				handler = m_focusedSourceInfoChanged;

				// Lock-free subscribe: combine the handler with the delegate just read, then
				// publish only if the field still holds that delegate. If another thread replaced
				// it meanwhile, CompareExchange returns the newer delegate, which differs from
				// original, so the loop retries on top of it and no subscriber is lost.
				do
				{
					original = handler;
					EventHandler toCmp = (EventHandler)Delegate.Combine(original, value);

					handler = Interlocked.CompareExchange(ref m_focusedSourceInfoChanged, toCmp, original);
				}while(!ReferenceEquals(handler, original));
			}
			remove
			{
				EventHandler handler;
				EventHandler original;

				handler = m_focusedSourceInfoChanged;

				// Same retry loop, using Delegate.Remove. Removing a handler that was never added
				// returns the delegate unchanged, so the exchange succeeds on the first pass.
				do
				{
					original = handler;
					EventHandler toCmp = (EventHandler)Delegate.Remove(original, value);

					handler = Interlocked.CompareExchange(ref m_focusedSourceInfoChanged, toCmp, original);
				}while(!ReferenceEquals(handler, original));
			}
		}

		void OnFocusedSourceInfoChanged()
		{
			if(!ReferenceEquals(m_focusedSourceInfoChanged, null))
			{
				m_focusedSourceInfoChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Data

		SourceInfoCollection m_collection;

		SourceInfoDecorator m_focused;

		#endregion

		public SourceInfoViewer()
		{
			InitializeComponent();

			// Must follow InitializeComponent, which creates the column, repository and image
			// list. It swaps the Type column's editor for one that draws only an image per
			// SourceInfoTypes value, with localized names for every value of the enum.
			gridColumnType.ColumnEdit = (RepositoryItem)DEColumnEditor.CreateWithFillImages(this.gridControl.RepositoryItems,
				typesImageList.ToHost(),
				DEColumnEditorConfig.CustomImageOnly,
				new HostItemsFiller(new SourceInfoTypeLocalizer(new SourceInfoRawNameLocalizer()),
									EnumHelper.GetValues<SourceInfoTypes>()));
		}

		#region Properties

		[Browsable(false)]
		public SourceInfoDecorator FocusedSourceInfo
		{
			[DebuggerStepThrough]
			get
			{
				return m_focused;
			}
			[DebuggerStepThrough]
			private set
			{
				// Raises the event on every assignment, even when the new value is the same as the
				// old one.
				m_focused = value;
				OnFocusedSourceInfoChanged();
			}
		}

		#endregion

		public void Initialize(SourceInfoCollection collection)
		{
			m_collection = collection;

			// The grid shows generated decorators, not the collection itself, so later collection
			// changes appear only when this data source is generated again.
			this.gridControl.DataSource = SourceInfoDecorator.Generate(m_collection);
		}

		#region Event handlers

		private void gridControl_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				int[] selectedIndices = this.gridView.GetSelectedRows();

				if(selectedIndices.Length == 0)
				{
					return;
				}

				// Only the first selected row is removed, even when several are selected. Its
				// Index is the entry's position in the collection.
				SourceInfoDecorator focusedRow = (SourceInfoDecorator)this.gridView.GetRow(selectedIndices[0]);

				m_collection.RemoveAt(focusedRow.Index);
				// Regenerating after RemoveAt realigns each row's Index with the collection. With
				// three entries, deleting index 1 moves the last entry from 2 to 1, while its old
				// decorator would still say 2.
				this.gridControl.DataSource = SourceInfoDecorator.Generate(m_collection);
			}
		}

		private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			FocusedSourceInfo = (SourceInfoDecorator)this.gridView.GetRow(e.FocusedRowHandle);
		}

		private void editor_EditValueChanged(object sender, EventArgs e)
		{
			// checkEdit serves both the IsSource and IsTarget columns. Posting commits a toggled
			// box to its row at once rather than when the cell loses focus, and the refresh
			// redraws the rows with the new value.
			this.gridView.PostEditor();
			this.gridView.RefreshData();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if(disposing && !ReferenceEquals(components, null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.gridControl = new Quest.Common.Forms.DE.DEGridControl();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnIsSource = new DevExpress.XtraGrid.Columns.GridColumn();
			this.checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumnIsTarget = new DevExpress.XtraGrid.Columns.GridColumn();
			this.typesImageList = new System.Windows.Forms.ImageList(this.components);
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit)).BeginInit();
			this.SuspendLayout();
			
			this.gridControl.DisableGroupColumn = true;
			this.gridControl.Dock = ((System.Windows.Forms.DockStyle)(System.Windows.Forms.DockStyle.Fill));
			this.gridControl.GridView = this.gridView;
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.PopupMenu = ((DevExpress.XtraBars.PopupMenu)(null));
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																			  this.checkEdit});
			this.gridControl.Size = new System.Drawing.Size(319, 279);
			this.gridControl.TabIndex = 0;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																		this.gridView});
			this.gridControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyUp);
			
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																	this.gridColumnType,
																	this.gridColumnName,
																	this.gridColumnIsSource,
																	this.gridColumnIsTarget});
			this.gridView.GridControl = this.gridControl;
			this.gridView.Name = "gridView";
			this.gridView.OptionsCustomization.AllowColumnMoving = false;
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsCustomization.AllowGroup = false;
			this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
			this.gridView.OptionsFilter.AllowFilterEditor = false;
			this.gridView.OptionsFilter.AllowMRUFilterList = false;
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
			
			this.gridColumnType.Caption = "Type";
			this.gridColumnType.FieldName = "Type";
			this.gridColumnType.Name = "gridColumnType";
			this.gridColumnType.OptionsColumn.AllowEdit = false;
			this.gridColumnType.OptionsColumn.AllowFocus = false;
			this.gridColumnType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnType.OptionsColumn.FixedWidth = true;
			this.gridColumnType.OptionsColumn.ReadOnly = true;
			this.gridColumnType.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnType.OptionsFilter.AllowFilter = false;
			this.gridColumnType.Visible = true;
			this.gridColumnType.VisibleIndex = 2;
			this.gridColumnType.Width = 50;
			
			this.gridColumnName.Caption = "Name";
			this.gridColumnName.FieldName = "FriendlyName";
			this.gridColumnName.Name = "gridColumnName";
			this.gridColumnName.OptionsColumn.AllowEdit = false;
			this.gridColumnName.OptionsColumn.AllowFocus = false;
			this.gridColumnName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnName.OptionsColumn.ReadOnly = true;
			this.gridColumnName.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnName.OptionsFilter.AllowFilter = false;
			this.gridColumnName.Visible = true;
			this.gridColumnName.VisibleIndex = 3;
			this.gridColumnName.Width = 104;
			
			this.gridColumnIsSource.Caption = "S";
			this.gridColumnIsSource.ColumnEdit = this.checkEdit;
			this.gridColumnIsSource.FieldName = "IsSource";
			this.gridColumnIsSource.Name = "gridColumnIsSource";
			this.gridColumnIsSource.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnIsSource.OptionsColumn.FixedWidth = true;
			this.gridColumnIsSource.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnIsSource.OptionsFilter.AllowFilter = false;
			this.gridColumnIsSource.ToolTip = "Source info is source";
			this.gridColumnIsSource.Visible = true;
			this.gridColumnIsSource.VisibleIndex = 0;
			this.gridColumnIsSource.Width = 25;
			
			this.checkEdit.AutoHeight = false;
			this.checkEdit.Name = "checkEdit";
			this.checkEdit.EditValueChanged += new System.EventHandler(this.editor_EditValueChanged);
			
			this.gridColumnIsTarget.Caption = "T";
			this.gridColumnIsTarget.ColumnEdit = this.checkEdit;
			this.gridColumnIsTarget.FieldName = "IsTarget";
			this.gridColumnIsTarget.Name = "gridColumnIsTarget";
			this.gridColumnIsTarget.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnIsTarget.OptionsColumn.FixedWidth = true;
			this.gridColumnIsTarget.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnIsTarget.OptionsFilter.AllowFilter = false;
			this.gridColumnIsTarget.ToolTip = "Source info is target";
			this.gridColumnIsTarget.Visible = true;
			this.gridColumnIsTarget.VisibleIndex = 1;
			this.gridColumnIsTarget.Width = 25;
			
			this.typesImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.typesImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.typesImageList.TransparentColor = System.Drawing.Color.Transparent;
			
			this.openFileDialog.DefaultExt = "cds";
			this.openFileDialog.Filter = "Snapshot files|*.cds|All files|*.*";
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridControl);
			this.Name = "SourceInfoViewer";
			this.Size = new System.Drawing.Size(319, 279);
			
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private Quest.Common.Forms.DE.DEGridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIsTarget;
		private System.Windows.Forms.ImageList typesImageList;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIsSource;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
	}
}
