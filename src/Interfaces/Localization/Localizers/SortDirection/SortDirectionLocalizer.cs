/*
 * Gives each sort direction a fixed English name through the nested Names localizer, which the
 * base class receives with the prefix "SortDirection_". Clone returns a new instance with its own
 * Names.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.SortDirection
{
    /// <summary>
    /// Localizes a sort direction to a name and icon.
    /// </summary>
    public sealed class SortDirectionLocalizer : EnumNameAndIconLocalizer<SortDirections>
    {
        public SortDirectionLocalizer()
            : base(new Names(), "SortDirection_")
        {
        }

        public override ILocalizerWithNameAndIcon<SortDirections> Clone()
        {
            return new SortDirectionLocalizer();
        }

        private sealed class Names : Localizer<SortDirections, string>
        {
            public override string Localize(SortDirections value)
            {
                switch (value)
                {
                    case SortDirections.Ascending:
                        return "Ascending";
                    case SortDirections.Descending:
                        return "Descending";
                    default:
                        // Unlike the searching localizers, any value other than Ascending or
                        // Descending falls back to "Unsorted" instead of throwing.
                        return "Unsorted";
                }
            }
        }
    }
}
