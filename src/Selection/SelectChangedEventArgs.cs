/*
 * Event data carrying the grid records whose selection changed.
 */
using System;
using System.Diagnostics;

namespace Quest.Schema.Common.UI.Selection
{
  public sealed class SelectChangedEventArgs : EventArgs
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly SelectGridViewRecord[] m_records;

    public SelectChangedEventArgs(params SelectGridViewRecord[] records)
    {
      // The params array is kept as given, not copied; a call with no records yields an empty
      // array.
      m_records = records;
    }

    public SelectGridViewRecord[] Records
    {
      [DebuggerStepThrough]
      get { return m_records; }
    }
  }
}
