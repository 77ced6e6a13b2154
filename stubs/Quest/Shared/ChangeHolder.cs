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
        /// Sets the value and raises <see cref="Changed"/> when it differs from the one held.
        /// </summary>
        public void SetValue(T value)
        {
            if (EqualityComparer<T>.Default.Equals(Value, value))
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
