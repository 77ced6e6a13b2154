/*
 * Maps an action record to the Type of control that shows its overview, using the injected
 * localizer. It also fills such a control with overview content that the viewer looks up by the
 * record's Id. The two calls fit a sequence: get the control type, create a control of that type,
 * then pass it with the same record to InitializeControl.
 */
namespace Quest.Schema.Common.UI.Actions
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using Quest.Schema.Common.Interfaces.Actions;
    using Quest.Schema.Common.Interfaces.Actions.Records;
    using Quest.Schema.Common.UI.Interfaces.Actions;
    using Quest.Shared.Localization;
    using Quest.Shared.Utils;
    using Quest.Schema.Common.Interfaces;

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public sealed class ActionOverviewController : IActionOverviewController
	{
		#region Fields

		private readonly IActionContainerViewer m_viewer;
		private readonly ILocalizer<ActionRecord, Type> m_controlLocalizer;

		#endregion

		#region .ctor

        /// <summary>
        /// Only the localizer is checked for null. The viewer is stored as given and may be null, a
        /// case that GetOverviewControl tests for.
        /// </summary>
        public ActionOverviewController(ILocalizer<ActionRecord, Type> controlLocalizer, IActionContainerViewer viewer)
		{
			if (controlLocalizer == null)
			{
                throw new ArgumentNullException("controlLocalizer");
			}

			m_viewer = viewer;
			m_controlLocalizer = controlLocalizer;
		}

		#endregion

		#region IActionOverviewController Members

        /// <summary>
        /// Returns null when no viewer was supplied, so no overview control is offered. Otherwise
        /// the localizer turns the record into a control Type.
        /// </summary>
        public Type GetOverviewControl(ActionRecord record)
		{
			if (m_viewer == null)
			{
				return null;
			}

			return m_controlLocalizer.Localize(record);
		}

		public void InitializeControl(IActionRecordOverviewControl control, ActionRecord record)
		{
            // Content is fetched by the record's Id rather than by passing the record itself.
            ActionOverviewContent overviewContent = m_viewer.GetOverviewContent(record.Id);

            control.Initialize(record, overviewContent);
		}

		#endregion
	}
}
