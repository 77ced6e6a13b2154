/*
 * Extends the message viewer with a replaceable localizer for grid message types and a way to
 * refresh the message types its type filter uses.
 */
using Quest.Common.Forms.Localization;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.UI.Messages.Viewer;
using System.Collections.Generic;

namespace Quest.Schema.Common.UI.Messages.Viewer
{
    public interface IMessagesFilteredViewer<T>: IMessagesViewer<T>
    {
        void ChangeMessageTypeLocalizer(ILocalizerWithNameAndIcon<GridMessageTypes> localizer);

        void RefreshTypeFilter(IEnumerable<MessageTypes> filter);
    }
}
