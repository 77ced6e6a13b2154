using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.UI.Properties;

namespace Quest.Schema.Common.UI.Messages.Viewer
{
    /// <summary>
    /// Represents decorator that can convert message to text area
    /// </summary>
    public abstract class MessageRecordDecorator<T>
    {
        /// <summary>
        /// Error mode that shows the <see cref="MessageRecord{T}"/> in <see cref="MessageGridView"/>
        /// </summary>
        private readonly GridMessageTypes m_gridMessageType;
        /// <summary>
        /// Message to display
        /// </summary>
        private readonly MessageRecord<T> m_message;
        #region Constructors

        /// <summary>
        /// Initialize
        /// </summary>
        protected MessageRecordDecorator()
        {
            m_gridMessageType = GridMessageTypes.Description;
        }
        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="gridMessageType">Error mode</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="message"/> is null</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="message"/> is not localized</exception>
        protected MessageRecordDecorator(MessageRecord<T> message, GridMessageTypes gridMessageType)
        {
            if (ReferenceEquals(message, null))
                throw new ArgumentNullException("message");
            if (!message.Localized)
                throw new ArgumentException("Message must be localized by message text localizer", "message");
            m_message = message;
            m_gridMessageType = gridMessageType;
        }
        #endregion

        #region Public properties

        public MessageRecord<T> Message
        {
            [DebuggerStepThrough]
            get
            {
                return m_message;
            }
        }
        
        /// <summary>
        /// Get type of error
        /// </summary>
        public GridMessageTypes Type
        {
            [DebuggerStepThrough]
            get
            {
                return m_gridMessageType;
            }
        }
        /// <summary>
        /// Type of a <see cref="MessageRecord{T}"/> used to sort records by
        /// </summary>
        public int TypeForSort
        {
            [DebuggerStepThrough]
            get
            {
                return !ReferenceEquals(m_message, null) ? (int) m_message.Type : 0;
            }
        }
        /// <summary>
        /// Get text of message or "No errors found"
        /// </summary>
        public string Text
        {
            [DebuggerStepThrough]
            get
            {
                return !ReferenceEquals(m_message, null) ? m_message.Text : Resources.Messages_NoErrorsFound;
            }
        }
        /// <summary>
        /// Whether print of this record is allowed or not
        /// </summary>
        public bool AllowPrint
        {
            [DebuggerStepThrough]
            get
            {
                return Type != GridMessageTypes.Description;
            }
        }
        #endregion
    }
}
