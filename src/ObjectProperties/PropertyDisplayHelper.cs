/*
 * Builds the context objects that property viewers need from the schema and UI services. Every
 * path ends in the same DisplayContext constructor, which combines the UI service's default
 * controller set, a date formatter, a level-name localizer and the two null-value resource
 * strings. The shorter overloads fill in the schema service's full-name localizer and the default
 * date formatter. The viewer factories then wrap such a display context together with the UI
 * service's properties controller set and the fixed visibility, status-column and enabled-state
 * choices for each kind of viewer.
 */
namespace Quest.Schema.Common.UI.ObjectProperties
{
    using System;

    using Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common;
    using Quest.Schema.Common.UI.Interfaces.DependencyInjection;
    using Quest.Schema.Common.UI.ObjectProperties.Viewers.Single;
    using Quest.Schema.Common.UI.ObjectProperties.Viewers.Pair;
    using Quest.Schema.Common.UI.Properties;

    using Quest.Schema.Common.Interfaces.Tree.Search;
    using Quest.Schema.Common.Interfaces.ObjectProperties;
    using Quest.Schema.Common.Interfaces;

    using Quest.Shared.Localization;

    public class PropertyDisplayHelper
    {
        #region Public Methods

        /// <summary>
        /// Uses DateTime.ToString, which formats with the general pattern of the current thread's
        /// culture.
        /// </summary>
        public static string DefaultDateTimeFormatter(DateTime datetime)
        {
            return datetime.ToString();
        }

        /// <summary>
        /// The overloads form a chain: this one supplies the schema service's full-name localizer,
        /// and the next one supplies the default date formatter.
        /// </summary>
        public static DisplayContext GetDisplayContext(SchemaService schemaService, SchemaUIService uiService)
        {
            return GetDisplayContext(schemaService, uiService, schemaService.LevelsFullNameLocalizer);
        }

        public static DisplayContext GetDisplayContext(SchemaService schemaService, SchemaUIService uiService,
            ILocalizer<SearchLevels<string>, string> nameConverter)
        {
            return GetDisplayContext(schemaService, uiService, DefaultDateTimeFormatter, nameConverter);
        }

        public static DisplayContext GetDisplayContext(SchemaService schemaService, SchemaUIService uiService,
            Func<DateTime, string> dateTimeFormatter,
            ILocalizer<SearchLevels<string>, string> nameConverter)
        {
            // Takes the default controller set, unlike the viewer contexts below, which take
            // PropertiesControllerSet; the two NULL resource strings are passed as the texts for
            // the two null cases.
            return new DisplayContext(
                uiService.PropertiesContextDefaultControllerSet,
                dateTimeFormatter,
                nameConverter,
                Resources.PropertyValue_Property_NULL,
                Resources.PropertyValue_Property_NULL_VALUE);
        }

        /// <summary>
        /// Builds a new display context from the given formatter and localizer and then wraps it;
        /// the next overload is for when a display context already exists.
        /// </summary>
        public static SinglePropertyViewerContext GetPropertyViewerContext(SchemaService schemaService, SchemaUIService uiService,
            ILocalizer<SearchLevels<string>, string> nameConverter, Func<DateTime, string> datetimeFormatter, VisibleTypes propertyVisibleTypes,
            bool statusColumnVisible, PropertyContextStates enabledPropertyContextStates)
        {
            var displayConext = GetDisplayContext(schemaService, uiService, datetimeFormatter, nameConverter);
            return new SinglePropertyViewerContext(uiService.PropertiesControllerSet, displayConext, propertyVisibleTypes, statusColumnVisible, enabledPropertyContextStates);
        }

        public static SinglePropertyViewerContext GetPropertyViewerContext(SchemaUIService uiService, DisplayContext context,
            VisibleTypes propertyVisibleTypes, bool statusColumnVisible, PropertyContextStates enabledPropertyContextStates)
        {
            return new SinglePropertyViewerContext(uiService.PropertiesControllerSet, context, propertyVisibleTypes, statusColumnVisible, enabledPropertyContextStates);
        }

        /// <summary>
        /// The system viewer passes Visible or VisibleInProperties as the visible types, shows the
        /// status column and passes AllDiscarded and AllAdded as the enabled states.
        /// </summary>
        public static SinglePropertyViewerContext GetSystemPropertyViewerContext(SchemaService schemaService, SchemaUIService uiService)
        {
            return GetSystemPropertyViewerContext(schemaService, uiService, schemaService.LevelsFullNameLocalizer);
        }

        public static SinglePropertyViewerContext GetSystemPropertyViewerContext(SchemaService schemaService, SchemaUIService uiService,
            ILocalizer<SearchLevels<string>, string> nameConverter)
        {
            return new SinglePropertyViewerContext(uiService.PropertiesControllerSet,
                GetDisplayContext(schemaService, uiService, nameConverter),
                VisibleTypes.Visible | VisibleTypes.VisibleInProperties,
                true,
                PropertyContextStates.AllDiscarded | PropertyContextStates.AllAdded);
        }

        /// <summary>
        /// The system and user pair contexts differ only in the final flag, which is true here and
        /// false in the user variant; both use the default localizer and date formatter.
        /// </summary>
        public static PairPropertyViewerContext GetSystemPairPropertyViewerContext(SchemaService schemaService, SchemaUIService uiService)
        {
            return new PairPropertyViewerContext(uiService.PropertiesControllerSet,
                GetDisplayContext(schemaService, uiService), true);
        }

        public static PairPropertyViewerContext GetUserPairPropertyViewerContext(SchemaService schemaService, SchemaUIService uiService)
        {
            return new PairPropertyViewerContext(uiService.PropertiesControllerSet,
                GetDisplayContext(schemaService, uiService), false);
        }

        /// <summary>
        /// The action viewer passes the same enabled states as the system viewer, but passes
        /// VisibleTypes.None and hides the status column.
        /// </summary>
        public static SinglePropertyViewerContext GetActionPropertyViewerContext(SchemaService schemaService, SchemaUIService uiService)
        {
            return GetActionPropertyViewerContext(schemaService, uiService, schemaService.LevelsFullNameLocalizer);
        }

        public static SinglePropertyViewerContext GetActionPropertyViewerContext(SchemaService schemaService, SchemaUIService uiService,
            ILocalizer<SearchLevels<string>, string> nameConverter)
        {
            return new SinglePropertyViewerContext(uiService.PropertiesControllerSet,
                GetDisplayContext(schemaService, uiService, nameConverter),
                VisibleTypes.None, false, PropertyContextStates.AllAdded | PropertyContextStates.AllDiscarded);
        }

        #endregion Public Methods
    }
}
