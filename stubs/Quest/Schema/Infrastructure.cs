// Stand-in for Quest.Schema.Common.Interfaces.Infrastructure (the product's interfaces): only the namespace,
// which compiled files import.
namespace Quest.Schema.Common.Interfaces.Infrastructure
{
    static class NamespaceMarker
    {
    }
}
