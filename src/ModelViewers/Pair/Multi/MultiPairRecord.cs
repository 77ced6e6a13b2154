/*
 * A row in the multi-pair comparison view. It reads the overall compare status, the sync status
 * and the per-target statuses from its content, and it sorts exactly as its base does: by masked
 * type index, then by ordinal name.
 */
using System;
using System.Diagnostics;

using Quest.Schema.Common.Infrastructure.Compare;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Infrastructure;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.UI.ModelViewers;

namespace Quest.Schema.Common.UI.ModelViewers.Pair.Multi
{
  public class MultiPairRecord
    : PlainViewRecord<MultiPairModelTreeViewNodeContent>,
      IComparable<MultiPairRecord>,
      IPairRecord
  {
    /// <summary>
    /// Groups by the masked type index, so types that differ only in the low 14 bits share a group.
    /// </summary>
    public int TypeGroup
    {
      [DebuggerStepThrough]
      get { return StrongTypeIndex; }
    }

    public CompareStatuses Status
		{
			[DebuggerStepThrough]
			get { return this.Content.Status; }
		}
    /// <summary>
    /// Returns the same value as Status.
    /// </summary>
    public CompareStatuses StatusGroup
    {
      [DebuggerStepThrough]
      get { return this.Content.Status; }
    }

    public SyncStatuses SyncStatus
		{
			[DebuggerStepThrough]
			get { return this.Content.SyncStatus; }
		}

		public CompareStatuses GetTargetCompareStatus(int target)
		{
			// target indexes the content's per-target status collection directly, with no range
			// check here.
			return Content.TargetStatuses[target];
		}

    public MultiPairRecord(string name, TreeViewNode<string> node, bool defaultCheck, MultiPairModelTreeViewNodeContent content)
			: base(name, node, defaultCheck, content)
    {
    }

    public int CompareTo(MultiPairRecord other)
    {
      return base.CompareTo(other);
    }

    #region IPairItem Members

    /// <summary>
    /// Exposes the typed content as plain ViewNodeContent for pair-item consumers.
    /// </summary>
    ViewNodeContent IPairItem.Content
    {
      get { return Content; }
    }

    #endregion
  }
}
