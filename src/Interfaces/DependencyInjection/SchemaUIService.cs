using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.UI.Interfaces.DependencyInjection
{
    /// <summary>
    /// The user-interface services of a platform, which the host implements and registers
    /// </summary>
    public abstract class SchemaUIService : GlobalService
    {
        /// <summary>
        /// Returns a localizer of object type indexes to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<int> GetTypeLocalizer();
    }
}
