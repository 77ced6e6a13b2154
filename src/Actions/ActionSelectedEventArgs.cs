/*
 * Event data that carries the ActionRecord picked by a selection. The record is fixed at
 * construction and read back through Action, and its backing field is hidden from debugger views.
 */
using System;
using Quest.Schema.Common.Interfaces.Actions.Records;

namespace Quest.Schema.Common.UI.Actions
{
  public sealed class ActionSelectedEventArgs : EventArgs
  {
    public ActionSelectedEventArgs(ActionRecord action)
    {
      m_action = action;
    }
    public ActionRecord Action
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_action; }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ActionRecord m_action;

  }
}
