// Namespaces which the model viewers' files import and which hold no type yet.
namespace Quest.Schema.Common.UI.Viewers.Pair.PlainGrid
{
    /// <summary>
    /// Gives the namespace a type, so it is emitted into the assembly's metadata even though it
    /// holds nothing else; being static and internal, the class can't be instantiated or used
    /// outside this assembly.
    /// </summary>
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

namespace Quest.Schema.Common.UI.Tree.Viewer.Context
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.ModelViewers.Script
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.Interfaces.SchemaModel
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.ModelViewers.Controls
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.Interfaces.Dependence
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.Interfaces.Tree.Search
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.Trees
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Schema.Common.UI.ModelViewers.Interfaces.Multi
{
    /// <summary>
    /// The same marker name recurs in every namespace here without clashing, because each
    /// declaration is a distinct type in its own namespace.
    /// </summary>
    static class NamespaceMarker
    {
    }
}
