/*
 * Panes a tree viewer shows: both, tree only or properties only.
 */
namespace Quest.Schema.Common.UI.ModelViewers
{
    public enum TreeViewerViews
    {
        Both,
        Tree,
        Properties
    }
}
