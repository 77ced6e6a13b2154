/*
 * Maps each SearchingTextNameModifier to a fixed English caption through the nested
 * ModifierNameLocalizer. That localizer goes to the base class with the prefix
 * "SearchingTextNameModifier_", and the base class supplies the name and icon pair. Clone builds a
 * new instance with its own name localizer.
 */
using System;
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.SearchingTextNameModifiers
{
    /// <summary>
    /// Localizes how a name is matched against the search text to its name and icon.
    /// </summary>
    public sealed class SearchingTextNameModifiersLocalizer : EnumNameAndIconLocalizer<SearchingTextNameModifier>
    {
        public SearchingTextNameModifiersLocalizer()
            : base(new ModifierNameLocalizer(), "SearchingTextNameModifier_")
        {
        }

        public override ILocalizerWithNameAndIcon<SearchingTextNameModifier> Clone()
        {
            return new SearchingTextNameModifiersLocalizer();
        }

        private sealed class ModifierNameLocalizer : Localizer<SearchingTextNameModifier, string>
        {
            public override string Localize(SearchingTextNameModifier value)
            {
                switch (value)
                {
                    case SearchingTextNameModifier.None:
                        // None gets an empty caption, so choosing no modifier shows no name text.
                        return string.Empty;
                    case SearchingTextNameModifier.Contains:
                        return "Contains";
                    case SearchingTextNameModifier.StartsWith:
                        return "Starts with";
                    case SearchingTextNameModifier.EndsWith:
                        return "Ends with";
                    case SearchingTextNameModifier.Exactly:
                        return "Exactly";
                    default:
                        // Any value other than the five listed throws, so a member added to the
                        // enum needs a case here before it can be shown.
                        throw new ApplicationException("Wrong logical branch.");
                }
            }
        }
    }
}
