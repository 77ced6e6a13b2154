/*
 * Names where folders stand relative to the items, and takes each icon from the resource named
 * "FolderPosition_" plus the value's enum name.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.FolderPosition
{
    /// <summary>
    /// Localizes where folders stand among the items to a name and icon.
    /// </summary>
    public sealed class FolderPositionLocalizer : EnumNameAndIconLocalizer<FolderPositions>
    {
        public FolderPositionLocalizer()
            : base(new Names(), "FolderPosition_")
        {
        }

        /// <summary>
        /// Returns a fresh instance with its own icon offset, so it can fill a different image
        /// list.
        /// </summary>
        public override ILocalizerWithNameAndIcon<FolderPositions> Clone()
        {
            return new FolderPositionLocalizer();
        }

        private sealed class Names : Localizer<FolderPositions, string>
        {
            public override string Localize(FolderPositions value)
            {
                switch (value)
                {
                    case FolderPositions.First:
                        return "Before items";
                    case FolderPositions.Last:
                        return "After items";
                    // Every value other than First and Last reads "Among items".
                    default:
                        return "Among items";
                }
            }
        }
    }
}
