/*
 * Shows the rows of a MappingTable<string> in a DevExpress grid grouped by the Required flag, so
 * the user can switch rows on or off and pick target values. Initialize wraps each table row in a
 * MappingGridRow, optionally keeping only active ones. It then rebuilds one source and one target
 * editor per property, binds the rows and updates the attached MappingToolBar. The toolbar's
 * ClearAll, ClearSelected, CheckSelected and ModifySelected events change the rows' Active flag
 * and MappingValue, then refresh the grid. OnDIContainerActivated must run before Initialize,
 * because building editors and rows uses the services it resolves.
 */
#region Using Directives

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.DE.Editors.DES;
using Quest.Common.Forms.Localization;
using Quest.Common.Forms.Localization.Localizers;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.MappingRowState;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.MappingRowStatus;
using Quest.Shared.Utils;

#endregion

namespace Quest.Schema.Common.UI.Mapping.Property
{
	#region MappingDetails

	public class MappingDetails : SchemaBaseControl
	{
		#region Fields

		/// <summary>
		/// One static instance shared by every control; CustomRowCellEdit gives it to the Active
		/// cell of required rows in place of repositoryItemActiveEdit.
		/// </summary>
		private static readonly RepositoryItem EmptyRepositoryItem = new RepositoryItem();

		/// <summary>
		/// One editor per entry of the table's SourcePropertyValues. Each editor also sits in
		/// grid.RepositoryItems, so RemoveEditors must take it out before the dictionary is
		/// replaced.
		/// </summary>
		private Dictionary<MappingPropertyInfo, RepositoryItem> m_sourceEditors;
		/// <summary>
		/// Same as m_sourceEditors, built from TargetPropertyValues; ModifySelectedDialog receives
		/// this dictionary too.
		/// </summary>
		private Dictionary<MappingPropertyInfo, RepositoryItem> m_targetEditors;

		private MappingTable<string> m_mappingTable;
		private MappingToolBar m_toolBar;
		private SchemaService m_schemaService;

		private MappingUIService m_service;

		#endregion

		#region Constructors

		public MappingDetails()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Attaches lookup editors to the read-only columns. The Required filler localizes the
		/// values true and false, and the ObjectType filler covers every index returned by
		/// SchemaService.Types.GetAllIndexes.
		/// </summary>
		protected override void OnDIContainerActivated()
		{
			m_schemaService = DIContainer.Get<SchemaService>();
			m_service = DIContainer.Get<MappingUIService>();

			colRequired.ColumnEdit = DEColumnEditor.CreateWithFillImages(grid.RepositoryItems, imageListRequiredStatuses.ToHost(),
				DEColumnEditorConfig.AdvancedFiltering, new RepositoryItemsLocalizeFiller<bool>(new MappingRowStatusLocalizer(), true, false));

			colProperty.ColumnEdit = DEColumnEditor.Create(grid.RepositoryItems, null, DEColumnEditorConfig.ValueColumn, m_service.MappingPropertyFiller);

			colState.ColumnEdit = DEColumnEditor.CreateWithFillImages(grid.RepositoryItems, imageListStates.ToHost(),
				DEColumnEditorConfig.Filtering, new RepositoryItemsLocalizeFiller<MappingRowStates>(new MappingRowStateResLocalizer(), EnumHelper.GetValues<MappingRowStates>()));

			colObjectType.ColumnEdit = DEColumnEditor.CreateWithFillImages(grid.RepositoryItems, imageListTypes.ToHost(),
				DEColumnEditorConfig.AdvancedFiltering,
				new RepositoryItemsLocalizeFiller<int>(DIContainer.Get<SchemaUIService>().GetTypeLocalizer(), m_schemaService.Types.GetAllIndexes()));
		}

		#endregion

		#region Public properties

		public MappingTable<string> MappingTable
		{
			get { return m_mappingTable; }
		}

		/// <summary>
		/// Reads the grid's selection afresh on each enumeration and yields rows in the order
		/// GetSelectedRows returns them. Negative handles, which are group rows, are skipped.
		/// </summary>
		public IEnumerable<MappingGridRow> SelectedRows
		{
			get
			{
				int[] _rowHandles = gridView.GetSelectedRows();
				foreach (int _handle in _rowHandles)
				{
					if (_handle >= 0)
					{
						yield return (MappingGridRow)gridView.GetRow(_handle);
					}
				}
			}
		}

		/// <summary>
		/// Walks the selected handles from last to first, skips group rows, and stops at the first
		/// required row it meets. For handles [optional A, required B, optional C] it yields only
		/// C, because A is never reached.
		/// </summary>
		public IEnumerable<MappingGridRow> SelectedCustomRows
		{
			get
			{
				int[] _rowHandles = gridView.GetSelectedRows();
				for (int i = _rowHandles.Length - 1; i >= 0; i--)
				{
					int _handle = _rowHandles[i];
					if (_handle >= 0)
					{
						MappingGridRow _row = (MappingGridRow)gridView.GetRow(_handle);
						if (_row.Required)
						{
							break;
						}

						yield return _row;
					}
				}
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Detaches the old toolbar's handlers before attaching to the new one, so a replaced
		/// toolbar no longer drives this control. Passing null just detaches.
		/// </summary>
		public void SetToolBar(MappingToolBar toolBar)
		{
			UnboundToolBar();
			m_toolBar = toolBar;
			BoundToolBar();
		}

		public virtual void Initialize(MappingTable<string> mt)
		{
			Initialize(mt, false);
		}

		/// <summary>
		/// With a null table the grid is emptied but the previous editors stay in the repository.
		/// Editors are rebuilt before DataSource is set, because CustomRowCellEdit looks up each
		/// displayed row's property in them.
		/// </summary>
		public void Initialize(MappingTable<string> mt, bool onlyActive)
		{
			m_mappingTable = mt;

			if (ReferenceEquals(m_mappingTable, null))
			{
				grid.DataSource = null;
				RefreshToolBar();
				return;
			}

			// The capacity is the full row count even when onlyActive filters rows out.
			List<MappingGridRow> _mappingRows = new List<MappingGridRow>(m_mappingTable.Rows.Count);
			if (onlyActive)
			{
				foreach (MappingRow<string> _mappingRow in m_mappingTable.Rows)
				{
					if (_mappingRow.Active)
					{
						_mappingRows.Add(new MappingGridRow(_mappingRow, SchemaService));
					}
				}
			}
			else
			{
				foreach (MappingRow<string> _mappingRow in m_mappingTable.Rows)
				{
					_mappingRows.Add(new MappingGridRow(_mappingRow, SchemaService));
				}
			}

			// Without these removals, every call to Initialize would leave another set of editors
			// in grid.RepositoryItems.
			RemoveEditors(m_sourceEditors);
			RemoveEditors(m_targetEditors);
			m_sourceEditors = GetEditors(mt.SourcePropertyValues, grid.RepositoryItems);
			m_targetEditors = GetEditors(mt.TargetPropertyValues, grid.RepositoryItems);

			grid.DataSource = _mappingRows;
			// The view groups by one column (GroupCount = 1, with colRequired first in SortInfo);
			// expanding the groups makes every data row visible.
			gridView.ExpandAllGroups();
			RefreshToolBar();
		}
		#endregion

		#region Private methods

		private void BoundToolBar()
		{
			if (!ReferenceEquals(m_toolBar, null))
			{
				m_toolBar.ClearAll += ToolBar_ClearAll;
				m_toolBar.ClearSelected += ToolBar_ClearSelected;
				m_toolBar.CheckSelected += ToolBar_CheckSelected;
				m_toolBar.ModifySelected += ToolBar_ModifySelected;
			}
		}

		private void UnboundToolBar()
		{
			if (!ReferenceEquals(m_toolBar, null))
			{
				m_toolBar.ClearAll -= ToolBar_ClearAll;
				m_toolBar.ClearSelected -= ToolBar_ClearSelected;
				m_toolBar.CheckSelected -= ToolBar_CheckSelected;
				m_toolBar.ModifySelected -= ToolBar_ModifySelected;
			}
			// Cleared even when it was already null, so SetToolBar always starts from no toolbar.
			m_toolBar = null;
		}

		/// <summary>
		/// Only takes the editors out of the grid's repository; the caller replaces the dictionary
		/// itself.
		/// </summary>
		private void RemoveEditors(Dictionary<MappingPropertyInfo, RepositoryItem> editors)
		{
			if (ReferenceEquals(editors, null))
			{
				return;
			}

			foreach (RepositoryItem _item in editors.Values)
			{
				grid.RepositoryItems.Remove(_item);
			}
		}

		/// <summary>
		/// The single ValueFiller is re-initialized for each property just before that property's
		/// editor is created. Dictionary.Add throws if the same property appears twice in values.
		/// </summary>
		private Dictionary<MappingPropertyInfo, RepositoryItem> GetEditors(IEnumerable<KeyValuePair<MappingPropertyInfo, MappingValues>> values, DevExpress.XtraEditors.Repository.RepositoryItemCollection collection)
		{
			Dictionary<MappingPropertyInfo, RepositoryItem> _result = new Dictionary<MappingPropertyInfo, RepositoryItem>();

			// Value images are loaded before any editor is created; every editor receives this
			// same image list.
			m_service.FillValueImages(imageListValues.ToHost());
			ValueFiller _valueFiller = m_service.GetValueFiller();

			DEColumnEditor _editor;
			foreach (KeyValuePair<MappingPropertyInfo, MappingValues> _pair in values)
			{
				// Each value must be a MappingValuesList, otherwise the cast throws.
				_valueFiller.Initialize(_pair.Key, (MappingValuesList)_pair.Value);

				_editor = DEColumnEditor.Create(collection, imageListValues.ToHost(), DEColumnEditorConfig.AdvancedFiltering, _valueFiller);
				// Typing is disabled, so a value can only be picked from the editor's list.
				_editor.TextEditStyle = TextEditStyles.DisableTextEditor;

				_result.Add(_pair.Key, _editor);
			}

			return _result;
		}

		/// <summary>
		/// Looks only at the last handle in the selection array. If that handle is a group row
		/// (negative), Modify and Used are disabled; Used also stays off for a required row. Clear
		/// All depends only on whether a data source is bound.
		/// </summary>
		private void RefreshToolBar()
		{
			int[] _rows = gridView.GetSelectedRows();
			int _rowHandle = -1;
			if (_rows.Length > 0)
			{
				_rowHandle = _rows[_rows.Length - 1];
			}

			if (!ReferenceEquals(m_toolBar, null))
			{
				m_toolBar.SelectedModifyEnabled = _rowHandle >= 0;
				m_toolBar.SelectedUsedEnabled = _rowHandle >= 0 &&
				                            !((MappingGridRow) gridView.GetRow(_rowHandle)).Required;
				m_toolBar.ClearAllEnabled = !ReferenceEquals(grid.DataSource, null);
			}
		}

		#endregion

		#region Properties

		private SchemaService SchemaService
		{
			get { return m_schemaService; }
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Works on the table's rows rather than the grid's, so it also covers rows left out by
		/// onlyActive. Required rows keep their Active value, and RefreshDataSource makes the grid
		/// re-read the changed flags.
		/// </summary>
		private void ToolBar_ClearAll(object sender, System.EventArgs e)
		{
			foreach (MappingRow<string> _mappingRow in m_mappingTable.Rows)
			{
				if (!_mappingRow.Required)
				{
					_mappingRow.Active = false;
				}
			}

			grid.RefreshDataSource();
		}

		/// <summary>
		/// Uses SelectedCustomRows, so required rows are never deactivated here.
		/// </summary>
		private void ToolBar_ClearSelected(object sender, System.EventArgs e)
		{
			foreach (MappingGridRow _row in SelectedCustomRows)
			{
				_row.Active = false;
			}
			grid.RefreshDataSource();
		}

		/// <summary>
		/// Like ClearSelected, this is limited to SelectedCustomRows.
		/// </summary>
		private void ToolBar_CheckSelected(object sender, System.EventArgs e)
		{
			foreach (MappingGridRow _row in SelectedCustomRows)
			{
				_row.Active = true;
			}

			grid.RefreshDataSource();
		}

		/// <summary>
		/// Builds one ModifyItem per distinct property among the selected rows, seeded with the
		/// target values' DefaultValue. The scan stops once the number of items equals the number
		/// of source editors, since by then every property has been seen.
		/// </summary>
		private void ToolBar_ModifySelected(object sender, System.EventArgs e)
		{
			Dictionary<MappingPropertyInfo, ModifySelectedDialog.ModifyItem> _dictionary = new Dictionary<MappingPropertyInfo, ModifySelectedDialog.ModifyItem>();
			MappingPropertyInfo _propertyInfo;

			foreach (MappingGridRow _row in SelectedRows)
			{
				_propertyInfo = _row.MappingRow.PropertyInfo;
				if (!_dictionary.ContainsKey(_propertyInfo))
				{
					_dictionary.Add(_row.MappingRow.PropertyInfo, new ModifySelectedDialog.ModifyItem(_propertyInfo, m_mappingTable.GetTargetPropertyValues(_propertyInfo).DefaultValue));
					if (m_sourceEditors.Count == _dictionary.Count)
					{
						break;
					}
				}
			}


			using (ModifySelectedDialog _dialog = new ModifySelectedDialog(m_service, m_targetEditors, _dictionary))
			{
				if (_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// On OK every selected row is activated and given the dialog's value for its
					// property, required rows included.
					foreach (MappingGridRow _row in SelectedRows)
					{
						_row.Active = true;
						_row.MappingValue = _dialog.Items[_row.Info].Value;
					}

					grid.RefreshDataSource();
				}
			}
		}

		/// <summary>
		/// Group rows keep the column's default editor. The Source and Target cells take their
		/// property's editor from the dictionaries, so a row whose property has no entry throws
		/// KeyNotFoundException.
		/// </summary>
		private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (e.RowHandle < 0)
			{
				return;
			}
			else if (ReferenceEquals(e.Column, colTarget))
			{
				MappingGridRow _row = (MappingGridRow)gridView.GetRow(e.RowHandle);
				e.RepositoryItem = m_targetEditors[_row.MappingRow.PropertyInfo];
			}
			else if (ReferenceEquals(e.Column, colSource))
			{
				MappingGridRow _row = (MappingGridRow)gridView.GetRow(e.RowHandle);
				e.RepositoryItem = m_sourceEditors[_row.MappingRow.PropertyInfo];
			}
			else if (ReferenceEquals(e.Column, colActive))
			{
				MappingGridRow _row = (MappingGridRow)gridView.GetRow(e.RowHandle);
				if (_row.MappingRow.Required)
				{
					e.RepositoryItem = EmptyRepositoryItem;
				}
			}
		}

		private void gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			RefreshToolBar();
		}

		/// <summary>
		/// Nothing happens when no toolbar is attached; otherwise the toolbar's popup menu opens
		/// only for a right-click that hits a row.
		/// </summary>
		private void gridView_MouseUp(object sender, MouseEventArgs e)
		{
			if (ReferenceEquals(m_toolBar, null))
			{
				return;
			}

			if (e.Button == MouseButtons.Right)
			{
				Point _point = new Point(e.X, e.Y);
				GridHitInfo _hitInfo = gridView.CalcHitInfo(_point);
				if (_hitInfo.InRow)
				{
					m_toolBar.Menu.ShowPopup(PointToScreen(_point));
				}
			}
		}

		/// <summary>
		/// Changing a row's target value switches the row on, so an edited value does not stay in
		/// an inactive row.
		/// </summary>
		private void gridView_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (ReferenceEquals(e.Column, colTarget))
			{
				MappingGridRow _row = (MappingGridRow)gridView.GetRow(e.RowHandle);
				if (!_row.Active)
				{
					_row.Active = true;
				}
			}
		}

		#endregion

		#region Overriden methods

		/// <summary>
		/// The toolbar is detached only when disposing and components is non-null.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && !ReferenceEquals(components, null))
			{
				components.Dispose();
				UnboundToolBar();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingDetails));
			this.grid = new DevExpress.XtraGrid.GridControl();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colActive = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemActiveEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.colState = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colProperty = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSource = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTarget = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colRequired = new DevExpress.XtraGrid.Columns.GridColumn();
			this.imageListValues = new System.Windows.Forms.ImageList(this.components);
			this.imageListRequiredStatuses = new System.Windows.Forms.ImageList(this.components);
			this.imageListStates = new System.Windows.Forms.ImageList(this.components);
			this.imageListTypes = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemActiveEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			resources.ApplyResources(this.grid, "grid");
			this.grid.MainView = this.gridView;
			this.grid.Name = "grid";
			this.grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemActiveEdit});
			this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView});
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colActive,
			this.colState,
			this.colObjectName,
			this.colObjectType,
			this.colProperty,
			this.colSource,
			this.colTarget,
			this.colRequired});
			this.gridView.GridControl = this.grid;
			this.gridView.GroupCount = 1;
			resources.ApplyResources(this.gridView, "gridView");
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
			this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
			new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRequired, DevExpress.Data.ColumnSortOrder.Descending),
			new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colObjectName, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView_SelectionChanged);
			this.gridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanging);
			this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomRowCellEdit);
			this.gridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseUp);
			// 
			// colActive
			// 
			resources.ApplyResources(this.colActive, "colActive");
			this.colActive.ColumnEdit = this.repositoryItemActiveEdit;
			this.colActive.FieldName = "Active";
			this.colActive.MinWidth = 40;
			this.colActive.Name = "colActive";
			this.colActive.OptionsColumn.AllowMove = false;
			this.colActive.OptionsColumn.AllowSize = false;
			this.colActive.OptionsColumn.FixedWidth = true;
			// 
			// repositoryItemActiveEdit
			// 
			this.repositoryItemActiveEdit.AutoHeight = false;
			this.repositoryItemActiveEdit.Name = "repositoryItemActiveEdit";
			this.repositoryItemActiveEdit.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			// 
			// colState
			// 
			resources.ApplyResources(this.colState, "colState");
			this.colState.FieldName = "State";
			this.colState.Name = "colState";
			this.colState.OptionsColumn.AllowEdit = false;
			this.colState.OptionsColumn.AllowFocus = false;
			this.colState.OptionsColumn.AllowSize = false;
			this.colState.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colState.OptionsColumn.FixedWidth = true;
			this.colState.OptionsColumn.ReadOnly = true;
			this.colState.OptionsColumn.ShowCaption = false;
			// 
			// colObjectName
			// 
			resources.ApplyResources(this.colObjectName, "colObjectName");
			this.colObjectName.FieldName = "ObjectName";
			this.colObjectName.Name = "colObjectName";
			this.colObjectName.OptionsColumn.AllowEdit = false;
			this.colObjectName.OptionsColumn.AllowFocus = false;
			this.colObjectName.OptionsColumn.ReadOnly = true;
			this.colObjectName.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			// 
			// colObjectType
			// 
			resources.ApplyResources(this.colObjectType, "colObjectType");
			this.colObjectType.FieldName = "ObjectStrongType";
			this.colObjectType.Name = "colObjectType";
			this.colObjectType.OptionsColumn.AllowEdit = false;
			this.colObjectType.OptionsColumn.AllowFocus = false;
			this.colObjectType.OptionsColumn.ReadOnly = true;
			// 
			// colProperty
			// 
			resources.ApplyResources(this.colProperty, "colProperty");
			this.colProperty.FieldName = "Info";
			this.colProperty.Name = "colProperty";
			this.colProperty.OptionsColumn.AllowEdit = false;
			this.colProperty.OptionsColumn.AllowFocus = false;
			this.colProperty.OptionsColumn.ReadOnly = true;
			// 
			// colSource
			// 
			resources.ApplyResources(this.colSource, "colSource");
			this.colSource.FieldName = "SourceValue";
			this.colSource.Name = "colSource";
			this.colSource.OptionsColumn.AllowEdit = false;
			this.colSource.OptionsColumn.AllowFocus = false;
			this.colSource.OptionsColumn.ReadOnly = true;
			// 
			// colTarget
			// 
			resources.ApplyResources(this.colTarget, "colTarget");
			this.colTarget.FieldName = "MappingValue";
			this.colTarget.Name = "colTarget";
			// 
			// colRequired
			// 
			resources.ApplyResources(this.colRequired, "colRequired");
			this.colRequired.ColumnEdit = this.repositoryItemActiveEdit;
			this.colRequired.FieldName = "Required";
			this.colRequired.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
			this.colRequired.Name = "colRequired";
			this.colRequired.OptionsColumn.AllowEdit = false;
			this.colRequired.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.colRequired.OptionsColumn.FixedWidth = true;
			this.colRequired.OptionsColumn.ReadOnly = true;
			this.colRequired.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// imageListValues
			// 
			this.imageListValues.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			resources.ApplyResources(this.imageListValues, "imageListValues");
			this.imageListValues.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListRequiredStatuses
			// 
			this.imageListRequiredStatuses.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			resources.ApplyResources(this.imageListRequiredStatuses, "imageListRequiredStatuses");
			this.imageListRequiredStatuses.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListStates
			// 
			this.imageListStates.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			resources.ApplyResources(this.imageListStates, "imageListStates");
			this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListTypes
			// 
			this.imageListTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			resources.ApplyResources(this.imageListTypes, "imageListTypes");
			this.imageListTypes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MappingDetails
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grid);
			this.Name = "MappingDetails";
			this.Load += new System.EventHandler(this.MappingDetails_Load);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemActiveEdit)).EndInit();
			this.ResumeLayout(false);
	
		}

		#endregion

		/// <summary>
		/// Moves focus to the grid when the control loads.
		/// </summary>
		private void MappingDetails_Load(object sender, System.EventArgs e)
		{
			grid.Focus();
		}

		#region Private fields

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemActiveEdit;
		private System.Windows.Forms.ImageList imageListValues;
		protected ImageList imageListRequiredStatuses;
		private System.Windows.Forms.ImageList imageListStates;
		private System.Windows.Forms.ImageList imageListTypes;
		protected DevExpress.XtraGrid.GridControl grid;
		protected DevExpress.XtraGrid.Views.Grid.GridView gridView;
		protected DevExpress.XtraGrid.Columns.GridColumn colState;
		protected DevExpress.XtraGrid.Columns.GridColumn colObjectName;
		protected DevExpress.XtraGrid.Columns.GridColumn colObjectType;
		protected DevExpress.XtraGrid.Columns.GridColumn colProperty;
		protected DevExpress.XtraGrid.Columns.GridColumn colSource;
		protected DevExpress.XtraGrid.Columns.GridColumn colActive;
		protected DevExpress.XtraGrid.Columns.GridColumn colRequired;
		protected DevExpress.XtraGrid.Columns.GridColumn colTarget;
		#endregion
	}

	#endregion
}
