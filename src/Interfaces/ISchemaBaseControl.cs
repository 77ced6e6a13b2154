using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI.Interfaces
{
    /// <summary>
    /// A control that takes its services from the container of its platform
    /// </summary>
    public interface ISchemaBaseControl
    {
        ProviderPlatforms Platform { get; set; }
    }
}
