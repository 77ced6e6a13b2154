/*
 * View style choice: a plain list view or a tree view.
 */
namespace Quest.Schema.Common.UI.ModelViewers
{
    public enum ViewTypes
    {
        PlainView,
        TreeView
    }
}
