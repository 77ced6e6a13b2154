using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Changing;

namespace Quest.Schema.Common.UI.Messages
{
	public abstract partial class MessagesViewerControl<TControl, T> : SchemaBasePanelControl, Viewer.IMessagesViewer<T>
		where TControl : System.Windows.Forms.Control, Viewer.IMessagesFilteredViewer<T>, new()
	{

		//Control overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagesViewerControl<TControl, T>));
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.bar = new DevExpress.XtraBars.Bar();
			this.barButtonErrors = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonWarnings = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonMessages = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageCollectionMenu = new System.Windows.Forms.ImageList(this.components);
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)this.barManager).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.panelControl1).BeginInit();
			this.SuspendLayout();
			// 
			// barManager
			// 
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.bar });
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Images = this.imageCollectionMenu;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.barButtonErrors,
				this.barButtonWarnings,
				this.barButtonMessages
			});
			this.barManager.MainMenu = this.bar;
			this.barManager.MaxItemId = 4;
			// 
			// bar
			// 
			this.bar.BarName = "Main menu";
			this.bar.DockCol = 0;
			this.bar.DockRow = 0;
			this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonErrors),
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonWarnings),
				new DevExpress.XtraBars.LinkPersistInfo(this.barButtonMessages)
			});
			this.bar.OptionsBar.AllowQuickCustomization = false;
			this.bar.OptionsBar.DrawDragBorder = false;
			this.bar.OptionsBar.UseWholeRow = true;
			this.bar.Text = "Main menu";
			// 
			// barButtonErrors
			// 
			this.barButtonErrors.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.barButtonErrors.Caption = "Errors";
			this.barButtonErrors.Down = true;
			this.barButtonErrors.Id = 0;
			this.barButtonErrors.ImageIndex = 0;
			this.barButtonErrors.Name = "barButtonErrors";
			this.barButtonErrors.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonErrors.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonFilter_ItemClick);
			// 
			// barButtonWarnings
			// 
			this.barButtonWarnings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.barButtonWarnings.Caption = "Warnings";
			this.barButtonWarnings.Down = true;
			this.barButtonWarnings.Id = 1;
			this.barButtonWarnings.ImageIndex = 3;
			this.barButtonWarnings.Name = "barButtonWarnings";
			this.barButtonWarnings.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonWarnings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonFilter_ItemClick);
			// 
			// barButtonMessages
			// 
			this.barButtonMessages.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.barButtonMessages.Caption = "Messages";
			this.barButtonMessages.Down = true;
			this.barButtonMessages.Id = 2;
			this.barButtonMessages.ImageIndex = 1;
			this.barButtonMessages.Name = "barButtonMessages";
			this.barButtonMessages.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonMessages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonFilter_ItemClick);
			// 
			// imageCollectionMenu
			// 
			this.imageCollectionMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageCollectionMenu.ImageSize = new System.Drawing.Size(16, 16);
			this.imageCollectionMenu.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panelControl1
			// 
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(0, 26);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(502, 285);
			this.panelControl1.TabIndex = 4;
			// 
			// MessagesViewerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MessagesViewerControl";
			this.Size = new System.Drawing.Size(502, 311);
			((System.ComponentModel.ISupportInitialize)this.barManager).EndInit();
			((System.ComponentModel.ISupportInitialize)this.panelControl1).EndInit();
			this.ResumeLayout(false);

		}
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar bar;
		private DevExpress.XtraBars.BarButtonItem barButtonErrors;
		private DevExpress.XtraBars.BarButtonItem barButtonWarnings;
		private DevExpress.XtraBars.BarButtonItem barButtonMessages;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private System.Windows.Forms.ImageList imageCollectionMenu;
		private DevExpress.XtraEditors.PanelControl panelControl1;

		#region Event events

		public event EventHandler<Viewer.MessageSelectedEventArgs<T>> MessageSelected
		{
			add { m_messageViewer.MessageSelected += value; }
			remove { m_messageViewer.MessageSelected -= value; }
		}
		public event EventHandler FocusedMessageChanged
		{
			add { m_messageViewer.FocusedMessageChanged += value; }
			remove { m_messageViewer.FocusedMessageChanged -= value; }
		}

		#endregion

		private readonly TControl m_messageViewer;
		private readonly ChangeHolder<MessageRecord<T>> m_changeHolder;
		private ILocalizerWithNameAndIcon<MessageTypes> m_localizer;

		protected MessagesViewerControl()
			: base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			m_messageViewer = System.Activator.CreateInstance<TControl>();
			m_messageViewer.Dock = DockStyle.Fill;
			m_messageViewer.Size = new Size(334, 298);
			m_messageViewer.TabIndex = 0;

			m_messageViewer.FocusedMessageChanged += this.messageViewer_FocusedMessageChanged;
			this.panelControl1.Controls.Add(m_messageViewer);

			m_changeHolder = new ChangeHolder<MessageRecord<T>>();

			changeMessageTypeLocalizer(new Quest.Schema.Common.UI.Interfaces.Localization.Localizers.MessageType.MessageTypeLocalizer(new Quest.Schema.Common.Interfaces.Localization.MessageType.Name.MessageTypeResNameLocalizer()), null);
		}

		public IChangeHolder<MessageRecord<T>> ChangeHolder
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_changeHolder; }
		}

		public MessageRecord<T> FocusedRecord
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_messageViewer.FocusedRecord; }
		}

		[System.ComponentModel.Browsable(false)]
		public ILocalizerWithNameAndIcon<MessageTypes> MessageTypeLocalizer
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_localizer; }
		}

		public void Initialize(MessageRecordCollection<T> messages)
		{
			if (!object.ReferenceEquals(messages, null)) {
				System.Collections.Generic.SortedList<MessageTypes, int> overview;
				overview = messages.Overview;
				barButtonErrors.Caption = overview[MessageTypes.Error] + " Errors";
				barButtonWarnings.Caption = overview[MessageTypes.Warning] + " Warnings";
				barButtonMessages.Caption = overview[MessageTypes.Information] + " Messages";
			} else {
				barButtonErrors.Caption = "0 Errors";
				barButtonWarnings.Caption = "0 Warnings";
				barButtonMessages.Caption = "0 Messages";
			}
			m_messageViewer.Initialize(messages);
		}

		protected virtual void MessageTypeLocalizerChanged()
		{
		}

		private void changeMessageTypeLocalizer(ILocalizerWithNameAndIcon<MessageTypes> localizer, ILocalizerWithNameAndIcon<GridMessageTypes> gridLocalizer)
		{
			if (object.ReferenceEquals(localizer, null)) {
				return;
			}
			if (!localizer.CloneSupported) {
				throw (new System.ArgumentException("Must be clonable", "localizer"));
			}

			m_localizer = localizer.Clone();
			imageCollectionMenu.Images.Clear();
			((IImageFiller)this.m_localizer).FillAppend(imageCollectionMenu);
			barButtonErrors.ImageIndex = m_localizer.Localize(MessageTypes.Error).IcoIndex;
			barButtonWarnings.ImageIndex = m_localizer.Localize(MessageTypes.Warning).IcoIndex;
			barButtonMessages.ImageIndex = m_localizer.Localize(MessageTypes.Information).IcoIndex;
			this.m_messageViewer.ChangeMessageTypeLocalizer(gridLocalizer);
			MessageTypeLocalizerChanged();
		}

		private void refreshFilters()
		{
			System.Collections.Generic.List<MessageTypes> types;
			types = new System.Collections.Generic.List<MessageTypes>();
			if (barButtonErrors.Down) {
				types.Add(MessageTypes.Error);
			}
			if (barButtonWarnings.Down) {
				types.Add(MessageTypes.Warning);
			}
			if (barButtonMessages.Down) {
				types.Add(MessageTypes.Information);
			}

			m_messageViewer.RefreshTypeFilter(types);
		}

		private void barButtonFilter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			refreshFilters();
		}

		private void messageViewer_FocusedMessageChanged(object sender, EventArgs e)
		{
			m_changeHolder.SetValue(m_messageViewer.FocusedRecord);
		}
	}

	public sealed partial class ObjectMessagesViewerControl : MessagesViewerControl<Viewer.ObjectMessageRecordsViewer, SearchLevels<string>>
	{

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
