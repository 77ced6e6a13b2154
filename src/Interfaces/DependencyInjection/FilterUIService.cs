using System.Collections.Generic;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.UI.Interfaces.Filters;

namespace Quest.Schema.Common.UI.Interfaces.DependencyInjection
{
    /// <summary>
    /// The names, icons and values of the filters of a platform, which the host implements and registers
    /// </summary>
    public abstract class FilterUIService : GlobalService
    {
        /// <summary>
        /// Returns a localizer of the filters to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<FilterInfo> GetFilterInfoLocalizer();

        /// <summary>
        /// Returns a localizer of the values of the filter to their names and icons
        /// </summary>
        public abstract ILocalizerWithNameAndIcon<object> GetFilterLocalizer(FilterInfo info);

        /// <summary>
        /// Returns the values the filter offers in the context (which is null before a context is given)
        /// </summary>
        public abstract IList<object> GetFilterValues(FilterInfo info, FilterValuesContext context);

        /// <summary>
        /// Returns the values of the filter that are offered but disabled in the context
        /// </summary>
        public abstract IList<object> GetFilterDisabledValues(FilterInfo info, FilterValuesContext context);
    }
}
