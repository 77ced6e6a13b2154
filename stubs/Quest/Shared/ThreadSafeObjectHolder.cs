// Stand-in for Quest.Shared.Memorizing (the maker's shared library): a lazy, thread-safe value.
using System;

namespace Quest.Shared.Memorizing
{
    public class ThreadSafeObjectHolder<T>
    {
        readonly Lazy<T> m_value;

        public ThreadSafeObjectHolder(Func<T> factory)
        {
            m_value = new Lazy<T>(factory, true);
        }

        public T Value
        {
            get { return m_value.Value; }
        }

        public bool IsInitialized
        {
            get { return m_value.IsValueCreated; }
        }
    }
}
