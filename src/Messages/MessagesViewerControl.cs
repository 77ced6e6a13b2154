/*
 * Declares the generic messages panel and its concrete variant for object messages. The variant's
 * constructor runs the base setup first, which builds the hosted viewer, the toggle buttons and
 * the default message-type localizer, and only then does its own designer initialization.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.UI.Messages.Viewer;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.UI.Interfaces.Localization.Localizers.MessageType;

namespace Quest.Schema.Common.UI.Messages
{
	public abstract partial class MessagesViewerControl<TControl, T> : SchemaBasePanelControl, IMessagesViewer<T>
		where TControl : Control, IMessagesFilteredViewer<T>, new()
	{
	}

	public sealed partial class ObjectMessagesViewerControl : MessagesViewerControl<ObjectMessageRecordsViewer, SearchLevels<string>>
	{
		/// <summary>
		/// The base constructor has already run here, so the viewer and its localizer exist before
		/// this InitializeComponent sets autoscaling.
		/// </summary>
		public ObjectMessagesViewerControl()
			: base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}
	}
}
