using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.GridMessageType
{
    /// <summary>
    /// Localizes how a message shows in a grid to its name and icon.
    /// </summary>
    public sealed class GridMessageTypeLocalizer : EnumNameAndIconLocalizer<GridMessageTypes>
    {
        public GridMessageTypeLocalizer(ILocalizer<GridMessageTypes, string> nameLocalizer)
            : base(nameLocalizer, "GridMessageType_")
        {
        }

        public override ILocalizerWithNameAndIcon<GridMessageTypes> Clone()
        {
            return new GridMessageTypeLocalizer(NameLocalizer);
        }
    }
}
