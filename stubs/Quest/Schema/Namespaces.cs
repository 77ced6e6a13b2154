// Stand-in for Quest.Schema.Common.Interfaces (the product's interface library): only namespaces, which
// compiled files import.
namespace Quest.Schema.Common.Interfaces.ExtendedValues
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Search
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Base
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.SyncObjects
{
    static class NamespaceMarker
    {
    }
}
