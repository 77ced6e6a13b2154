// Stand-in for Quest.Shared.Changing (the maker's shared library): a value holder that tells of its changes, and
// an invoker that holds events back.
using System;
using System.Collections.Generic;

namespace Quest.Shared.Changing
{
    public interface IChangeHolder<T>
    {
        T Value { get; }

        event EventHandler Changed;
    }

    public class ChangeHolder<T> : IChangeHolder<T>
    {
        public ChangeHolder()
        {
        }

        public ChangeHolder(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }

        public event EventHandler Changed;

        /// <summary>
        /// Whether <see cref="SetValue"/> raises <see cref="Changed"/> only for a value that differs from the one
        /// held; by default it raises it for each value set.
        /// </summary>
        public bool RaiseOnlyUniqueValue { get; set; }

        /// <summary>
        /// Sets the value and raises <see cref="Changed"/> (only when it differs from the one held, if
        /// <see cref="RaiseOnlyUniqueValue"/>).
        /// </summary>
        public void SetValue(T value)
        {
            if (RaiseOnlyUniqueValue && EqualityComparer<T>.Default.Equals(Value, value))
            {
                return;
            }
            Value = value;
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The value before and after a change.
    /// </summary>
    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }

        public T NewValue { get; private set; }
    }

    /// <summary>
    /// Follows the value holders added to it: while enabled, hands each value set in one of them to its action;
    /// on being enabled, and on a holder's adding, it hands over the value held if that is not the one it
    /// handed over last.
    /// </summary>
    public class ChangeHolderController<T>
    {
        readonly Action<T> m_action;
        readonly List<IChangeHolder<T>> m_holders = new List<IChangeHolder<T>>();
        IChangeHolder<T> m_last;
        T m_lastValue;
        bool m_enabled = true;

        public ChangeHolderController(Action<T> action)
        {
            m_action = action;
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (value && m_last != null)
                {
                    Deliver(m_last);
                }
            }
        }

        public void Add(IChangeHolder<T> holder)
        {
            m_holders.Add(holder);
            holder.Changed += holder_Changed;
            m_last = holder;
            if (m_enabled)
            {
                Deliver(holder);
            }
        }

        public void Clear()
        {
            foreach (var holder in m_holders)
            {
                holder.Changed -= holder_Changed;
            }
            m_holders.Clear();
            m_last = null;
        }

        void holder_Changed(object sender, EventArgs e)
        {
            m_last = (IChangeHolder<T>)sender;
            if (m_enabled)
            {
                m_lastValue = m_last.Value;
                m_action(m_lastValue);
            }
        }

        void Deliver(IChangeHolder<T> holder)
        {
            var value = holder.Value;
            if (EqualityComparer<T>.Default.Equals(value, m_lastValue))
            {
                return;
            }
            m_lastValue = value;
            m_action(value);
        }
    }
}

namespace Quest.Shared.Changing
{
    /// <summary>
    /// Invokes a handler once a given time has passed since the last of a burst of events.
    /// </summary>
    public class TimeSuspendedEventInvoker<T> where T : EventArgs
    {
        readonly int m_interval;
        readonly EventHandler<T> m_handler;

        public TimeSuspendedEventInvoker(int interval, EventHandler<T> handler)
        {
            m_interval = interval;
            m_handler = handler;
        }
    }
}
