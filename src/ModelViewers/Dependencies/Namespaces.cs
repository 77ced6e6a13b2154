// Namespaces which the dependency viewers' files import and which hold no type yet.
namespace Quest.Schema.Common.UI.ModelViewers.Dependencies.DependencyTree
{
    static class NamespaceMarker
    {
    }
}
