/*
 * Shows message records in a DevExpress grid, one row per message, numbered from 1 in the order
 * they are given. Initialize wraps each record in an ActionMessageRecordDecorator whose grid
 * message type comes from a converter, then SetDataSource binds the list, marshalling to the
 * grid's thread when needed. An empty list is replaced by a single placeholder row, with the type
 * and number columns and the headers hidden. The m_emptyViewer flag set there makes
 * RefreshTypeFilter do nothing. PrepareForPrinting and PrepareForDisplay swap the order of the
 * number and severity columns.
 */
namespace Quest.Schema.Common.UI.Messages.Viewer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;

    using Quest.Common.Forms.DE;
    using Quest.Common.Forms.DE.Editors;
    using Quest.Common.Forms.Localization;
    using Quest.Common.Forms.Localization.Localizers;
    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.Interfaces.Localization.GridMessageType;
    using Quest.Schema.Common.Interfaces.Messaging;
    using Quest.Schema.Common.Interfaces.Viewer;
    using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.GridMessageType;
    using Quest.Shared.Localization;
    using Quest.Shared.Utils;

    using Messaging = Quest.Schema.Common.Interfaces.Messaging;

    public sealed partial class ActionMessageRecordsViewer : SchemaBaseControl, IMessagesFilteredViewer<int>, IMessagesViewer<int>
    {
        #region Constants

        /// <summary>
        /// Lets SetDataSourceInternal be passed to Control.Invoke together with its list argument.
        /// </summary>
        private delegate void SetDataSourceDelegate(List<ActionMessageRecordDecorator> messages);

        #endregion

        #region Fields

        /// <summary>
        /// Holds the width of the hidden information label as read after InitializeComponent,
        /// reused as the severity column width in both the print and display layouts.
        /// </summary>
        private readonly int m_icoPrintWidth;

        private MessageRecord<int> m_focusedRecord;

        /// <summary>
        /// Stays true until a non-empty list is bound. It starts true because the constructor binds
        /// an empty list.
        /// </summary>
        private bool m_emptyViewer = true;

        #endregion

        #region .ctor

        public ActionMessageRecordsViewer()
        {
            // Must run first, because lblInformation and the grid columns used below are created
            // here.
            this.InitializeComponent();

            m_icoPrintWidth = lblInformation.Width;

            // Installs the default severity localizer, which builds the image editor for the
            // severity column.
            this.ChangeMessageTypeLocalizer(new GridMessageTypeLocalizer(new GridMessageTypeResNameLocalizer()));

            // Binds an empty list so the grid starts out showing the placeholder row with its
            // headers hidden.
            this.SetDataSource(null);
        }

        #endregion

        #region Properties

        [Browsable(false)]
        public MessageRecord<int> FocusedRecord
        {
            [DebuggerStepThrough]
            get { return m_focusedRecord; }
            [DebuggerStepThrough]
            private set
            {
                m_focusedRecord = value;
                // Every assignment raises FocusedMessageChanged, even when the value is null or
                // unchanged.
                OnFocusedMessageChanged();
            }
        }

        #endregion

        #region IFilteredViewer<int> Members

        #region Methods

        /// <summary>
        /// Filters rows on the hidden TypeForSort column by the given message types, each cast to
        /// its int value. The old filter is cleared first, so the new types replace the old ones
        /// instead of adding to them. The method is skipped while the placeholder row is shown.
        /// </summary>
        public void RefreshTypeFilter(IEnumerable<MessageTypes> filter)
        {
            if (m_emptyViewer) return;

            gridView.BeginUpdate();

            colTypeForSort.ClearFilter();

            List<int> statuses = new List<int>();

            foreach (MessageTypes status in filter)
            {
                statuses.Add((int)status);
            }

            colTypeForSort.FilterInfo = new ColumnFilterInfo(DEGridHelper.CreateFilter(colTypeForSort, statuses));

            gridView.EndUpdate();
        }

        #endregion

        #endregion

        #region IMessagesLocalizableViewer<GridMessageTypes> Members

        /// <summary>
        /// A null localizer leaves the current editor in place. A non-cloneable one throws
        /// ArgumentException, because a clone, not the caller's instance, is handed to the filler
        /// built from every GridMessageTypes value.
        /// </summary>
        public void ChangeMessageTypeLocalizer(ILocalizerWithNameAndIcon<GridMessageTypes> localizer)
        {
            if (object.ReferenceEquals(localizer, null))
            {
                return;
            }

            if (!localizer.CloneSupported)
            {
                throw new ArgumentException("Must be clonable", "localizer");
            }

            this.colType.ColumnEdit = DEColumnEditor.CreateWithFillImages(this.gridControl.RepositoryItems,
                this.imageListMessageTypes.ToHost(), DEColumnEditorConfig.AllowFilters,
                new RepositoryItemsLocalizeFiller<GridMessageTypes>(localizer.Clone(), EnumHelper.GetValues<GridMessageTypes>(default(GridMessageTypes))));
        }

        #endregion

        #region IMessagesViewer<int> Members

        #region Methods


        /// <summary>
        /// Null input binds an empty list. Otherwise the collection's localizer is set from the
        /// schema service, and each message gets a 1-based number in enumeration order, so three
        /// messages become rows 1, 2 and 3. The ascending sort on the Number column then keeps that
        /// order.
        /// </summary>
        public void Initialize(MessageRecordCollection<int> messages)
        {
            List<ActionMessageRecordDecorator> cMessageList;

            if (messages == null)
            {
                cMessageList = new List<ActionMessageRecordDecorator>();
            }
            else
            {
                // The caller's collection keeps this localizer after the call returns.
                messages.Localizer = DIContainer.Get<SchemaService>().GetMessageLocalizer();

                var converter =
                    DIContainer.Get<SchemaService>().MessageInfoToGridMessageTypeConverter;

                cMessageList = new List<ActionMessageRecordDecorator>(messages.Count);

                int index = 1;

                foreach (MessageRecord<int> message in messages)
                {
                    cMessageList.Add(new ActionMessageRecordDecorator(index++, message,
                        converter.Localize(message.Info)));
                }
            }

            // The bind goes through MethodSafeRun, and SetDataSource separately checks
            // InvokeRequired before touching the grid.
            this.MethodSafeRun(new MethodInvoker(delegate { SetDataSource(cMessageList); }));
        }

        /// <summary>
        /// Moves Number to the first column and shows the severity caption. PrepareForDisplay
        /// reverses both changes.
        /// </summary>
        public void PrepareForPrinting()
        {
            colNumber.VisibleIndex = 0;

            colType.VisibleIndex = 1;
            colType.OptionsColumn.ShowCaption = true;
            colType.Width = this.m_icoPrintWidth;
        }

        public void PrepareForDisplay()
        {
            colType.Width = this.m_icoPrintWidth;
            colType.VisibleIndex = 0;
            colType.OptionsColumn.ShowCaption = false;

            colNumber.VisibleIndex = 1;
        }

        private void SetDataSourceInternal(List<ActionMessageRecordDecorator> messages)
        {
            gridControl.DataSource = messages;
        }

        /// <summary>
        /// Emptiness is decided before the placeholder is added. For example, an empty list gets
        /// the Empty row and its Count becomes 1, yet m_emptyViewer stays true.
        /// </summary>
        private void SetDataSource(List<ActionMessageRecordDecorator> messages)
        {
            if (messages == null)
            {
                messages = new List<ActionMessageRecordDecorator>();
            }

            m_emptyViewer = messages.Count == 0;

            colType.Visible = !m_emptyViewer;
            colNumber.Visible = !m_emptyViewer;
            gridView.OptionsView.ShowColumnHeaders = !m_emptyViewer;

            if (m_emptyViewer)
            {
                messages.Add(ActionMessageRecordDecorator.Empty);

                // Drops any severity filter so that it cannot hide the placeholder row.
                colTypeForSort.ClearFilter();
            }

            // Control.Invoke blocks until the UI thread has set DataSource, so the bind is
            // complete when this method returns.
            if (gridControl.InvokeRequired)
            {
                SetDataSourceDelegate method = new SetDataSourceDelegate(SetDataSourceInternal);

                gridControl.Invoke(method, messages);
            }
            else
            {
                SetDataSourceInternal(messages);
            }


        }

        #endregion

        #region Properties

        public DEGridControl Grid
        {
            [DebuggerStepThrough]
            get { return gridControl; }
        }

        /// <summary>
        /// A single row may be the placeholder, so that row's AllowPrint decides. Any other row
        /// count, including zero, allows printing.
        /// </summary>
        public bool EnablePrintMessages
        {
            get
            {
                if (gridView.RowCount == 1)
                {
                    ActionMessageRecordDecorator row = (ActionMessageRecordDecorator)gridView.GetRow(0);
                    return row.AllowPrint;
                }
                return true;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Batches changes at grid level for the base control's begin and end update pair.
        /// </summary>
        protected override void InternalBeginUpdate()
        {
            this.gridControl.BeginUpdate();
        }

        protected override void InternalEndUpdate()
        {
            this.gridControl.EndUpdate();
        }
    }
}
