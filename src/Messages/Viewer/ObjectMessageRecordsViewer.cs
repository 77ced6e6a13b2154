/*
 * Shows object messages in a DevExpress grid and reports the focused message to listeners.
 * Initialize wraps each record in an ObjectMessageRecordDecorator with a generated object name and
 * grid message type, then SetDataSource binds the list. An empty list becomes a single Empty row
 * with the object columns and headers hidden, and m_emptyViewer then makes RefreshTypeFilter do
 * nothing. Focus changes in the grid update FocusedRecord and raise the events.
 * OnDIContainerActivated must run before Initialize is given messages, because it sets the
 * services Initialize uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Quest.Common.Forms;
using Quest.Common.Forms.DE;
using Quest.Common.Forms.DE.Editors;
using Quest.Common.Forms.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Localization.GridMessageType;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.GridMessageType;
using Quest.Shared;
using Quest.Shared.Localization;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.UI.Messages.Viewer
{
	public sealed partial class ObjectMessageRecordsViewer : SchemaBaseControl, IMessagesFilteredViewer<SearchLevels<string>>
	{
		#region Fields
		/// <summary>
		/// True while the grid shows only the placeholder row; it starts true because the
		/// constructor binds an empty list.
		/// </summary>
		private bool m_emptyViewer = true;
		private MessageRecord<SearchLevels<string>> m_focusedRecord;
		private SchemaService m_schemaService;
		private SchemaUIService m_uiService;
		#endregion

		#region Delegates
		private delegate void SetDataSourceDelegate(List<ObjectMessageRecordDecorator> messages);
		#endregion

		#region Events
		[Browsable(true)]
		public event EventHandler<MessageSelectedEventArgs<SearchLevels<string>>> MessageSelected;
		[Browsable(true)]
		public event EventHandler FocusedMessageChanged;
		#endregion

		#region Class events
		private void OnMessageSelected(MessageRecord<SearchLevels<string>> action)
		{
			if (!ReferenceEquals(MessageSelected, null))
				MessageSelected(this, new MessageSelectedEventArgs<SearchLevels<string>>(action));
		}

		private void OnFocusedMessageChanged()
		{
			if (!ReferenceEquals(FocusedMessageChanged, null))
				FocusedMessageChanged(this, EventArgs.Empty);
		}
		#endregion

		#region Ctor
		public ObjectMessageRecordsViewer()
		{
			InitializeComponent();
			SetDataSource(null);
		}
		#endregion

		#region Container events
		protected override void OnDIContainerActivated()
		{
			base.OnDIContainerActivated();
			m_schemaService = DIContainer.Get<SchemaService>();
			m_uiService = DIContainer.Get<SchemaUIService>();
			ChangeMessageTypeLocalizer(new GridMessageTypeLocalizer(new GridMessageTypeResNameLocalizer()));
			// The object-type column shows type indexes as localized text with images, filled from
			// every index the schema's Types report.
			colObjType.ColumnEdit = DEColumnEditor.CreateWithFillImages(gridControl.RepositoryItems, imageList.ToHost(), DEColumnEditorConfig.TextEditor,
			                                                            new RepositoryItemsLocalizeFiller<int>(m_uiService.GetTypeLocalizer(), m_schemaService.Types.GetAllIndexes()));
		}
		#endregion

		#region IMessagesFilteredViewer members
		public bool EnablePrintMessages
		{
			get
			{
				// With exactly one row, printing follows that row's AllowPrint, which covers the
				// placeholder row of an empty viewer; any other row count allows printing.
				if (gridView.RowCount == 1)
				{
					ObjectMessageRecordDecorator row = (ObjectMessageRecordDecorator)gridView.GetRow(0);
					return row.AllowPrint;
				}
				return true;
			}
		}

		[Browsable(false)]
		public DEGridControl Grid
		{
			[DebuggerStepThrough]
			get { return gridControl; }
		}

		[Browsable(false)]
		public MessageRecord<SearchLevels<string>> FocusedRecord
		{
			[DebuggerStepThrough]
			get { return m_focusedRecord; }
			[DebuggerStepThrough]
			private set
			{
				// FocusedMessageChanged is raised on every assignment, even when the same record
				// is set again.
				m_focusedRecord = value;
				OnFocusedMessageChanged();
			}
		}

		/// <summary>Initialize data</summary>
		/// <param name="messages">Data for initialize</param>
		public void Initialize(MessageRecordCollection<SearchLevels<string>> messages)
		{
			List<ObjectMessageRecordDecorator> list;
			if (ReferenceEquals(messages, null))
				list = new List<ObjectMessageRecordDecorator>();
			else
			{
				messages.Localizer = m_schemaService.GetMessageLocalizer();
				Localizer<MessageInfo, GridMessageTypes> converter = m_schemaService.MessageInfoToGridMessageTypeConverter;
				list = new List<ObjectMessageRecordDecorator>(messages.Count);
				String objResName;
				foreach (MessageRecord<SearchLevels<string>> record in messages)
				{
					// The name is generated from the whole key by passing its full level count;
					// the decorator constructor throws if the name is null or empty.
					objResName = m_schemaService.NameGenerator.GetByCount(record.Key, record.Key.Count);
					list.Add(new ObjectMessageRecordDecorator(objResName, record, converter.Localize(record.Info)));
				}
			}
			MethodSafeRun(() =>
			              	{
			              		SetDataSource(list);
			              	});
		}

		public void RefreshTypeFilter(IEnumerable<MessageTypes> filter)
		{
			// The placeholder row has no real type, so no filter is built; SetDataSource already
			// clears the filter when the viewer becomes empty.
			if (m_emptyViewer) return;
			gridView.BeginUpdate();
			colTypeForSort.ClearFilter();
			List<int> values = new List<int>();

			// The filter on the hidden TypeForSort column matches the integer values of the
			// requested message types.
			foreach (MessageTypes filterValue in filter)
				values.Add((int)filterValue);

			colTypeForSort.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DEGridHelper.CreateFilter(colTypeForSort, values));
			gridView.EndUpdate();
		}

		public void ChangeMessageTypeLocalizer(ILocalizerWithNameAndIcon<GridMessageTypes> localizer)
		{
			if (ReferenceEquals(localizer, null))
				return;
			// The editor receives a clone of the localizer rather than the caller's instance, so a
			// localizer that cannot clone is rejected before Clone is called.
			if (!localizer.CloneSupported)
				throw new ArgumentException("Must be clonable", "localizer");
			var col = colType;
			col.ColumnEdit = DEColumnEditor.CreateWithFillImages(gridControl.RepositoryItems, imageList.ToHost(),
			                                                     DEColumnEditorConfig.IconEditor,
			                                                     new RepositoryItemsLocalizeFiller<GridMessageTypes>(
			                                                     	localizer.Clone(), EnumHelper.GetValues<GridMessageTypes>(default(GridMessageTypes))));
		}
		#endregion

		#region View events
		private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// The placeholder row is also a decorator, so focusing it sets FocusedRecord to its
			// null Message and still raises MessageSelected; only when no decorator is returned is
			// the record cleared without that event.
			ObjectMessageRecordDecorator row = (ObjectMessageRecordDecorator)gridView.GetRow(e.FocusedRowHandle);
			if (!ReferenceEquals(row, null))
			{
				FocusedRecord = row.Message;
				OnMessageSelected(FocusedRecord);
				return;
			}
			FocusedRecord = null;
		}
		#endregion

		#region Support methods
		private void SetDataSourceInternal(List<ObjectMessageRecordDecorator> messages)
		{
			gridControl.DataSource = messages;
		}

		private void SetDataSource(List<ObjectMessageRecordDecorator> messages)
		{
			if (ReferenceEquals(messages, null))
				messages = new List<ObjectMessageRecordDecorator>();

			// Example: a null or empty list gives a count of 0, so the object columns and headers
			// are hidden and the Empty row is added, leaving one row; with three messages nothing
			// is added and all columns show.
			m_emptyViewer = messages.Count == 0;

			colType.Visible = !m_emptyViewer;
			colObj.Visible = !m_emptyViewer;
			colObjType.Visible = !m_emptyViewer;
			gridView.OptionsView.ShowColumnHeaders = !m_emptyViewer;
			if (m_emptyViewer)
			{
				messages.Add(ObjectMessageRecordDecorator.Empty);
				colTypeForSort.ClearFilter();
			}

			// Only the DataSource assignment is marshalled; Invoke waits until the grid's thread
			// has bound the list.
			if (gridControl.InvokeRequired)
			{
				SetDataSourceDelegate del = new SetDataSourceDelegate(SetDataSourceInternal);
				gridControl.Invoke(del, new object[] { messages });
				return;
			}
			SetDataSourceInternal(messages);
		}
		#endregion

		#region Overrides of UserControl
		protected override void InternalBeginUpdate()
		{
			gridControl.BeginUpdate();
		}

		protected override void InternalEndUpdate()
		{
			gridControl.EndUpdate();
		}
		#endregion
	}
}
