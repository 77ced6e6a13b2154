/*
 * Contract for a viewer of typed message records. It is loaded through Initialize, exposes the
 * focused record and raises events when a message is selected or focus moves.
 */
using System;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.UI.Messages.Viewer
{
    public interface IMessagesViewer<T>
    {
        event EventHandler<MessageSelectedEventArgs<T>> MessageSelected;
        event EventHandler FocusedMessageChanged;
        MessageRecord<T> FocusedRecord { get; }

        void Initialize(MessageRecordCollection<T> messages);
    }
}
