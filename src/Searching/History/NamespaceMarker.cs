namespace Quest.Schema.Common.UI.Searching.History
{
    /// <summary>
    /// The search history's namespace, which SearchInstanceEditor imports; no type of it is left.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
