/*
 * Dialog that shows a grid of mapping properties, each with one editable value, and closes with OK
 * or Cancel. The constructor binds a list of the dictionary's ModifyItem objects, and the grid
 * writes edits into their Value, so callers read results back through Items. The editor for the
 * target column is chosen per row from the supplied per-property editor map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Dialogs;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.UI.Mapping.Property
{
	internal sealed class ModifySelectedDialog : BaseDialogForm
	{
		/// <summary>
		/// Row object for the grid: Info is fixed, and Value has a setter so the column bound to
		/// "Value" can store edits.
		/// </summary>
		public sealed class ModifyItem
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly MappingPropertyInfo m_info;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)] private IPropertyValue m_value;



			public ModifyItem(MappingPropertyInfo info, IPropertyValue value)
			{
				m_info = info;
				m_value = value;
			}



			public MappingPropertyInfo Info { [DebuggerStepThrough] get { return m_info; } }
			public IPropertyValue Value { [DebuggerStepThrough] get { return m_value; } [DebuggerStepThrough] set { m_value = value; } }
		}



		private GridControl grid;
		private GridView gridView;
		private GridColumn colProperty;
		private GridColumn colTarget;
		private RepositoryItemPictureEdit repositoryItemPictureEdit;
		private RepositoryItemCheckEdit repositoryItemActiveEdit;
		private readonly Dictionary<MappingPropertyInfo, RepositoryItem> m_targetEditors;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly Dictionary<MappingPropertyInfo, ModifyItem> m_items;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifySelectedDialog));
			grid = new DevExpress.XtraGrid.GridControl();
			gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			colProperty = new DevExpress.XtraGrid.Columns.GridColumn();
			colTarget = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			repositoryItemActiveEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			((System.ComponentModel.ISupportInitialize)(grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemPictureEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemActiveEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			resources.ApplyResources(grid, "grid");
			// 
			// 
			// 
			grid.EmbeddedNavigator.Name = "";
			grid.MainView = gridView;
			grid.Name = "grid";
			grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit,
            this.repositoryItemActiveEdit});
			grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colProperty,
            this.colTarget});
			this.gridView.GridControl = this.grid;
			resources.ApplyResources(gridView, "gridView");
			this.gridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "", null, "({0})")});
			this.gridView.Name = "gridView";
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
			this.gridView.OptionsFilter.AllowFilterEditor = false;
			this.gridView.OptionsFilter.AllowMRUFilterList = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsSelection.MultiSelect = true;
			this.gridView.OptionsView.ShowDetailButtons = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomRowCellEdit);
			// 
			// colProperty
			// 
			resources.ApplyResources(colProperty, "colProperty");
			this.colProperty.FieldName = "Info";
			this.colProperty.Name = "colProperty";
			this.colProperty.OptionsColumn.AllowEdit = false;
			this.colProperty.OptionsColumn.AllowFocus = false;
			this.colProperty.OptionsColumn.ReadOnly = true;
			// 
			// colTarget
			// 
			resources.ApplyResources(colTarget, "colTarget");
			this.colTarget.FieldName = "Value";
			this.colTarget.Name = "colTarget";
			// 
			// repositoryItemPictureEdit
			// 
			this.repositoryItemPictureEdit.Name = "repositoryItemPictureEdit";
			this.repositoryItemPictureEdit.ReadOnly = true;
			this.repositoryItemPictureEdit.ShowMenu = false;
			// 
			// repositoryItemActiveEdit
			// 
			resources.ApplyResources(repositoryItemActiveEdit, "repositoryItemActiveEdit");
			this.repositoryItemActiveEdit.Name = "repositoryItemActiveEdit";
			// 
			// ModifySelectedDialog
			// 
			this.AcceptButton = null;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.grid);
			this.DialogButtonContent = DialogFormButtonContent.OkCancel;
			this.Name = "ModifySelectedDialog";
			this.Controls.SetChildIndex(this.grid, 0);
			((System.ComponentModel.ISupportInitialize)(grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemPictureEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(repositoryItemActiveEdit)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion Component Designer generated code



		#region Construction
		public ModifySelectedDialog(MappingUIService service, Dictionary<MappingPropertyInfo, RepositoryItem> targetEditors, Dictionary<MappingPropertyInfo, ModifyItem> items)
		{
			// Null and empty item sets are rejected before any control is built, so the dialog
			// never opens with an empty grid.
			if (ReferenceEquals(items, null))
				throw new ArgumentNullException("items");
			if (items.Count == 0)
				throw new ArgumentException("Must have non zero length!", "items");

			InitializeComponent();

			colProperty.ColumnEdit = DEColumnEditor.Create(grid.RepositoryItems, null, DEColumnEditorConfig.Basic, service.MappingPropertyFiller);

			m_targetEditors = targetEditors;
			m_items = items;
			// The new list holds the same ModifyItem instances as m_items, so values edited in the
			// grid are visible through Items.
			grid.DataSource = new List<ModifyItem>(m_items.Values);
		}
		#endregion Construction



		public Dictionary<MappingPropertyInfo, ModifyItem> Items { get { return m_items; } }



		private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// Negative handles are non-data rows such as group rows, and these keep the default
			// editor.
			if (e.RowHandle < 0)
			{
				return;
			}

			if (ReferenceEquals(e.Column, colTarget))
			{
				var modifyItem = (ModifyItem)gridView.GetRow(e.RowHandle);
				// The indexer throws KeyNotFoundException if targetEditors has no entry for the
				// row's Info, so the map must cover every item key.
				e.RepositoryItem = m_targetEditors[modifyItem.Info];
			}
		}
	}
}
