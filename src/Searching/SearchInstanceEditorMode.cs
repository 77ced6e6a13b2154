/*
 * Editor mode: simple search or advanced search.
 */
namespace Quest.Schema.Common.UI.Searching
{
    public enum SearchInstanceEditorMode
    {
        SimpleSearch,
        AdvancedSearch
    }
}
