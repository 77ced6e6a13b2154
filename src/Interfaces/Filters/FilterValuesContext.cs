namespace Quest.Schema.Common.UI.Interfaces.Filters
{
    /// <summary>
    /// What the values of the filters are asked for (such as the model a viewer shows); the host's
    /// <see cref="Quest.Schema.Common.UI.Interfaces.DependencyInjection.FilterUIService"/> reads it
    /// </summary>
    public abstract class FilterValuesContext
    {
    }
}
