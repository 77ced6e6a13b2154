// Stand-in for Quest.Schema.Common.Interfaces and Quest.Schema.Common.Infrastructure (the product's interface library): only namespaces, which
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

namespace Quest.Schema.Common.Interfaces.TraceabilityTree.Model
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Activation.Change.ObjectProperties
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Single.Script
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Options
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Dependencies
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Interfaces.Tree.Search.Nodes
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.Infrastructure.Compare
{
    static class NamespaceMarker
    {
    }
}
