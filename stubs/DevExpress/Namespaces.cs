// Stand-in for DevExpress WinForms (XtraGrid, XtraTreeList, XtraLayout): only namespaces, which compiled files
// import.
namespace DevExpress.XtraGrid.Custom
{
    /// <summary>
    /// Only an empty class, so that importing files find the namespace.
    /// </summary>
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraTreeList.Custom
{
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraTreeList.Drawing
{
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraTreeList.Handler
{
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraTreeList.Painter
{
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraLayout
{
    static class NamespaceMarker
    {
    }
}
