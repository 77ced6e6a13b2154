using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.ObjectProperties.Common
{
    /// <summary>
    /// How property values are turned into text: dates, object names and the texts of missing and unset values
    /// </summary>
    public sealed class DisplayContext
    {
        public DisplayContext(PropertyDescControllerSet controllerSet, Func<DateTime, string> dateTimeFormatter,
            ILocalizer<SearchLevels<string>, string> nameConverter, string nullText, string nullValueText)
        {
            ControllerSet = controllerSet;
            DateTimeFormatter = dateTimeFormatter;
            NameConverter = nameConverter;
            NullText = nullText;
            NullValueText = nullValueText;
        }

        public PropertyDescControllerSet ControllerSet { [DebuggerStepThrough] get; private set; }

        public Func<DateTime, string> DateTimeFormatter { [DebuggerStepThrough] get; private set; }

        public ILocalizer<SearchLevels<string>, string> NameConverter { [DebuggerStepThrough] get; private set; }

        /// <summary>
        /// Text of a property that the object does not have
        /// </summary>
        public string NullText { [DebuggerStepThrough] get; private set; }

        /// <summary>
        /// Text of a property whose value is not set
        /// </summary>
        public string NullValueText { [DebuggerStepThrough] get; private set; }
    }
}
