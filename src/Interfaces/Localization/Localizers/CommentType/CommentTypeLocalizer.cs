/*
 * Gives each CommentTypes value its enum name as the caption and, through the shared enum
 * localizer, the icon stored under "CommentType_" plus that name.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.CommentType
{
    /// <summary>
    /// Localizes a comment type to its name and icon.
    /// </summary>
    public sealed class CommentTypeLocalizer : EnumNameAndIconLocalizer<CommentTypes>
    {
        public CommentTypeLocalizer()
            : base(new NameLocalizer(), "CommentType_")
        {
        }

        /// <summary>
        /// Returns a fresh instance with its own icon offset, so the clone can be appended to a
        /// different image list without disturbing this one.
        /// </summary>
        public override ILocalizerWithNameAndIcon<CommentTypes> Clone()
        {
            return new CommentTypeLocalizer();
        }

        private sealed class NameLocalizer : Localizer<CommentTypes, string>
        {
            public override string Localize(CommentTypes value)
            {
                return value.ToString();
            }
        }
    }
}
