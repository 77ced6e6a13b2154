// Namespaces which the model viewers' files import and which hold no type yet.
namespace Quest.Schema.Common.UI.ModelViewers.Pair.Keys
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.Viewers.Pair.PlainGrid
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.ModelViewers.Interfaces.Filters
{
    static class NamespaceMarker
    {
    }
}
