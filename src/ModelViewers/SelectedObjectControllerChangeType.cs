namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// What changed in the selected objects.
    /// </summary>
    public enum SelectedObjectControllerChangeType
    {
        /// <summary>
        /// Objects were selected; the event gives them.
        /// </summary>
        Added,

        /// <summary>
        /// Objects were cleared; the event gives them.
        /// </summary>
        Removed,

        /// <summary>
        /// The objects were set anew; the event gives them all.
        /// </summary>
        Refresh
    }
}
