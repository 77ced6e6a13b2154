// Stand-in for Quest.Schema.Common.Interfaces.Model.Pair.Multi (the product's interface library): one target
// of a comparison of a source against many targets.
namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    public class StorageDescriptor
    {
        public StorageDescriptor(int index, FriendlyName friendlyName)
        {
            Index = index;
            FriendlyName = friendlyName;
        }

        public int Index { get; private set; }

        public FriendlyName FriendlyName { get; private set; }
    }
}
