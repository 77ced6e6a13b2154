/*
 * Gives each message severity its name from the injected name localizer and passes that localizer
 * to the base class with the prefix "MessageType_", which supplies the name and icon pair.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.UI.Interfaces.Localization.Localizers.MessageType
{
    /// <summary>
    /// Localizes a message severity to its name and icon.
    /// </summary>
    public sealed class MessageTypeLocalizer : EnumNameAndIconLocalizer<MessageTypes>
    {
        public MessageTypeLocalizer(ILocalizer<MessageTypes, string> nameLocalizer)
            : base(nameLocalizer, "MessageType_")
        {
        }

        public override ILocalizerWithNameAndIcon<MessageTypes> Clone()
        {
            // The clone reuses the same name localizer instance instead of building a new one.
            return new MessageTypeLocalizer(NameLocalizer);
        }
    }
}
