/*
 * Chooses the overview control type for an action record, then initializes a created control with
 * that record.
 */
using Quest.Schema.Common.Interfaces.Actions.Records;
using System;

namespace Quest.Schema.Common.UI.Actions
{
    public interface IActionOverviewController
    {
        Type GetOverviewControl(ActionRecord record);
        void InitializeControl(IActionRecordOverviewControl control, ActionRecord record);
    }
}
