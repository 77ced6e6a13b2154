// Stand-in for Quest.Schema.Common.Interfaces.Viewer (the product's interface library): the kinds of model
// viewer. Each kind goes by the names its users give it: a single model (the system view), a single pair
// (source against target) and a multi pair (one source against many targets).
namespace Quest.Schema.Common.Interfaces.Viewer
{
    public enum ModelViewerType
    {
        None = 0,
        Single = 1,
        Simple = 1,
        SystemView = 1,
        SinglePair = 2,
        ObjectPair = 2,
        Source = 2,
        MultiPair = 3,
        ObjectsPair = 3,
        MultiPairModel = 3,
        Target = 3
    }
}
