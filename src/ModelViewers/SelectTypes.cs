namespace Quest.Schema.Common.UI.ModelViewers
{
    /// <summary>
    /// How an object came into the selected objects.
    /// </summary>
    public enum SelectTypes
    {
        /// <summary>
        /// The user checked it.
        /// </summary>
        Selected,

        /// <summary>
        /// A selected object depends on it.
        /// </summary>
        SelectedByDepend
    }
}
