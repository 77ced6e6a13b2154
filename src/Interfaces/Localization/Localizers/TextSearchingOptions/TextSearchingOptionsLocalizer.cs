/*
 * Turns each SearchingOption into a "Search in ..." caption through the nested
 * OptionNameLocalizer. That localizer goes to the base class with the prefix "SearchingOption_",
 * and the base class supplies the name and icon pair. Clone makes a new instance with its own name
 * localizer.
 */
using System;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.TextSearchingOptions
{
    /// <summary>
    /// Localizes where the search text is looked for to its name and icon.
    /// </summary>
    public sealed class TextSearchingOptionsLocalizer : EnumNameAndIconLocalizer<SearchingOption>
    {
        public TextSearchingOptionsLocalizer()
            : base(new OptionNameLocalizer(), "SearchingOption_")
        {
        }

        public override ILocalizerWithNameAndIcon<SearchingOption> Clone()
        {
            return new TextSearchingOptionsLocalizer();
        }

        private sealed class OptionNameLocalizer : Localizer<SearchingOption, string>
        {
            public override string Localize(SearchingOption value)
            {
                switch (value)
                {
                    case SearchingOption.Name:
                        return "Search in names";
                    case SearchingOption.Body:
                        return "Search in bodies";
                    case SearchingOption.Ddl:
                        return "Search in DDL";
                    default:
                        // Only Name, Body and Ddl have captions; any other value throws
                        // ApplicationException, so each new option needs its own case here.
                        throw new ApplicationException("Wrong logical branch.");
                }
            }
        }
    }
}
