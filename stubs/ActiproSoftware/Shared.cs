// Stand-in for ActiproSoftware.Shared (Actipro WinForms): only the namespace, which a compiled file imports.
namespace ActiproSoftware.Shared
{
    static class NamespaceMarker
    {
    }
}
