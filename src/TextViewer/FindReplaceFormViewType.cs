/*
 * Layout of the find form: full find and replace, or find only.
 */
namespace Quest.Schema.Common.UI.TextViewer
{
    public enum FindReplaceFormViewType
    {
        FindAndReplace,
        OnlyFind
    }
}
