/*
 * Wraps a message record with a row number so it can be shown in a message grid. The shared Empty
 * instance is built without a message record and carries the number -1.
 */
namespace Quest.Schema.Common.UI.Messages.Viewer
{
    using System.Diagnostics;

    using Quest.Schema.Common.Interfaces.Messaging;

    public sealed class ActionMessageRecordDecorator : MessageRecordDecorator<int>
    {
        #region Constants

        /// <summary>
        /// This is a single shared placeholder row, and the records viewer adds it to the list it
        /// binds when it has no messages.
        /// </summary>
        public static readonly ActionMessageRecordDecorator Empty = new ActionMessageRecordDecorator();

        #endregion

        #region Fields

        private readonly int m_number;

        #endregion

        #region .ctor



        private ActionMessageRecordDecorator()
        {
            m_number = -1;
        }

        public ActionMessageRecordDecorator(int number, MessageRecord<int> message, GridMessageTypes gridMessageType)
            : base(message, gridMessageType)
        {
            m_number = number;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The value is exposed as long although it is stored as int, which widens without loss.
        /// </summary>
        public long Number
        {
            [DebuggerStepThrough]
            get { return m_number; }
        }

        #endregion
    }
}
