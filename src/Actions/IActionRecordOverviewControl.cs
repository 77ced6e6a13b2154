/*
 * Contract for a control that shows an action record's overview content and exposes its Windows
 * Forms control for hosting.
 */
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Records;

namespace Quest.Schema.Common.UI.Actions
{
    public interface IActionRecordOverviewControl
    {
        void Initialize(ActionRecord action, ActionOverviewContent content);

        System.Windows.Forms.Control Control { get; }
    }
}
