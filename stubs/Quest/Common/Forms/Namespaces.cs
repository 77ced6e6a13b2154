// Stand-in for Quest.Common.Forms (the maker's forms library): only namespaces, which compiled files import.
namespace Quest.Common.Forms.DE.Editors.DES
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Forms.Localization.Localizers
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Collections
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Exceptions
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Forms.Base
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Forms.ComponentModel
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Forms.Data.Grid
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Forms.Forms.Splash
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Common.Forms.Helpers
{
    static class NamespaceMarker
    {
    }
}
