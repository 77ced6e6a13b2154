// Stand-in for DevExpress.XtraBars.Alerter (DevExpress WinForms): only the namespace, which a compiled file imports.
namespace DevExpress.XtraBars.Alerter
{
    static class NamespaceMarker
    {
    }
}
