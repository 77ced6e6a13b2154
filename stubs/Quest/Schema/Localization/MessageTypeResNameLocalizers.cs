// Stand-in for Quest.Schema.Common.Interfaces.Localization (the product's interface library): the names of
// the message severities.
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.MessageType.Name
{
    public class MessageTypeResNameLocalizer : Localizer<MessageTypes, string>
    {
        public override string Localize(MessageTypes value)
        {
            return value.ToString();
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Localization.GridMessageType
{
    public class GridMessageTypeResNameLocalizer : Localizer<GridMessageTypes, string>
    {
        public override string Localize(GridMessageTypes value)
        {
            return value.ToString();
        }
    }
}
