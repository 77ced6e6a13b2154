// Stand-in for Quest.Schema.Common.Interfaces.Model and .Model.Pair.Multi (the product's interface library):
// the index of a storage (a target of a comparison) and an object's content against many targets.
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model
{
    public struct StorageIndex
    {
        public StorageIndex(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }

        public static implicit operator StorageIndex(int value)
        {
            return new StorageIndex(value);
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    /// <summary>
    /// An object of the source compared with many targets: its status against the current target and against each
    /// target by the target's index.
    /// </summary>
    public class MultiPairModelTreeViewNodeContent : PairModelTreeViewNodeContent
    {
        public MultiPairModelTreeViewNodeContent(string nodeName, int typeIndex, bool canCheck, CompareStatuses status, IList<CompareStatuses> targetStatuses)
            : base(nodeName, typeIndex, canCheck, status)
        {
            TargetStatuses = targetStatuses;
        }

        public IList<CompareStatuses> TargetStatuses { get; private set; }
    }
}
