/*
 * Plain-view record for one node of a pair model that exposes the node content's compare status
 * and sync status. Status and StatusGroup both return Content.Status, and TypeGroup returns the
 * base StrongTypeIndex, so grouping and display read the same values. Ordering and the IPairItem
 * content both come from the base record.
 */
namespace Quest.Schema.Common.UI.ModelViewers.Pair.Single
{
    public class SinglePairRecord : PlainViewRecord<Quest.Schema.Common.Interfaces.Model.Pair.PairModelTreeViewNodeContent>, System.IComparable<SinglePairRecord>, Quest.Schema.Common.UI.ModelViewers.Pair.IPairRecord, Quest.Schema.Common.Interfaces.Compare.IPairItem, Quest.Schema.Common.Interfaces.Compare.IPairOverviewItem
    {
        public SinglePairRecord(string name, Quest.Schema.Common.Interfaces.Viewer.TreeViewNode<string> node, bool defaultCheck, Quest.Schema.Common.Interfaces.Model.Pair.PairModelTreeViewNodeContent content)
            : base(name, node, defaultCheck, content)
        {
        }

        public int TypeGroup
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.StrongTypeIndex;
            }
        }

        public Quest.Schema.Common.Interfaces.Compare.CompareStatuses Status
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.Content.Status;
            }
        }

        public Quest.Schema.Common.Interfaces.Compare.CompareStatuses StatusGroup
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.Content.Status;
            }
        }

        public Quest.Schema.Common.Interfaces.SyncObjects.SyncStatuses SyncStatus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.Content.SyncStatus;
            }
        }

        /// <summary>
        /// Casts this to the base record's IComparable and delegates to it, so sorting
        /// SinglePairRecords gives the same order as the base comparison.
        /// </summary>
        public int CompareTo(Quest.Schema.Common.UI.ModelViewers.Pair.Single.SinglePairRecord other)
        {
            return ((System.IComparable<PlainViewRecord<Quest.Schema.Common.Interfaces.Model.Pair.PairModelTreeViewNodeContent>>)this).CompareTo(other);
        }

        /// <summary>
        /// Explicit implementation that returns the typed content as the base ViewNodeContent when
        /// the record is used through IPairItem.
        /// </summary>
        Quest.Schema.Common.Interfaces.Viewer.ViewNodeContent Quest.Schema.Common.Interfaces.Compare.IPairItem.Content
        {
            get
            {
                return this.Content;
            }
        }
    }
}
