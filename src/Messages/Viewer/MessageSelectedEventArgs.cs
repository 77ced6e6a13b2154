/*
 * Event data that hands one MessageRecord<T> to handlers of a message-selection event; the record
 * is stored as given, null included, and is read-only.
 */
using System;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.UI.Messages.Viewer
{
    public sealed class MessageSelectedEventArgs<T> : EventArgs
    {
        private readonly MessageRecord<T> m_message;
        public MessageSelectedEventArgs(MessageRecord<T> message)
        {
            m_message = message;
        }
        public MessageRecord<T> Message
        {
            get { return m_message; }
        }
    }
}
