// Stand-in for Quest.Schema.Common.Interfaces (the product's interface library): the synchronization status
// of a pair of objects.
namespace Quest.Schema.Common.Interfaces.SyncObjects
{
    public enum SyncStatuses
    {
        NotSynchronized,
        Synchronized
    }
}
