// Stand-in for Quest.Schema.Common.Interfaces.Messaging (the product's interface library): messages, their
// severities and collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    public enum MessageTypes
    {
        Error = 1,
        Warning = 2,
        Information = 3
    }

    /// <summary>
    /// How a message shows in a grid; Description marks a row that is no message.
    /// </summary>
    public enum GridMessageTypes
    {
        Description,
        Error,
        Warning,
        Information
    }

    /// <summary>
    /// What a message says: its severity and code; the text comes from a message localizer.
    /// </summary>
    public sealed class MessageInfo
    {
        public MessageInfo(MessageTypes type, int code)
        {
            Type = type;
            Code = code;
        }

        public MessageTypes Type { get; private set; }

        public int Code { get; private set; }
    }

    public class MessageRecord<T>
    {
        readonly object[] m_args;

        public MessageRecord(T key, MessageInfo info, params object[] args)
        {
            Key = key;
            Info = info;
            m_args = args;
        }

        /// <summary>
        /// What the message is about.
        /// </summary>
        public T Key { get; private set; }

        public MessageInfo Info { get; private set; }

        public MessageTypes Type
        {
            get { return Info.Type; }
        }

        public string Text { get; private set; }

        public bool Localized { get; private set; }

        internal void Localize(ILocalizer<MessageInfo, string> localizer)
        {
            Text = string.Format(localizer.Localize(Info), m_args);
            Localized = true;
        }
    }

    public class MessageRecordCollection<T> : Collection<MessageRecord<T>>
    {
        ILocalizer<MessageInfo, string> m_localizer;

        /// <summary>
        /// The localizer of the texts; setting it localizes every record.
        /// </summary>
        public ILocalizer<MessageInfo, string> Localizer
        {
            get { return m_localizer; }
            set
            {
                m_localizer = value;
                foreach (var record in this)
                {
                    record.Localize(value);
                }
            }
        }

        /// <summary>
        /// The number of records of each severity, every severity included.
        /// </summary>
        public SortedList<MessageTypes, int> Overview
        {
            get
            {
                var overview = new SortedList<MessageTypes, int>();
                foreach (MessageTypes type in Enum.GetValues(typeof(MessageTypes)))
                {
                    overview.Add(type, 0);
                }
                foreach (var record in this)
                {
                    overview[record.Type]++;
                }
                return overview;
            }
        }
    }
}
