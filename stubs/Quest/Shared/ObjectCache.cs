// Stand-in for Quest.Shared.Memorizing (the maker's shared library): values made once per key.
using System;
using System.Collections.Generic;

namespace Quest.Shared.Memorizing
{
    /// <summary>
    /// Makes the value of a key with the factory the first time it is asked for, and keeps it
    /// </summary>
    public class ObjectCache<TKey, TValue>
    {
        readonly Func<TKey, TValue> m_factory;
        readonly Dictionary<TKey, TValue> m_values = new Dictionary<TKey, TValue>();

        public ObjectCache(Func<TKey, TValue> factory)
        {
            m_factory = factory;
        }

        public TValue GetValue(TKey key)
        {
            lock (m_values)
            {
                TValue value;
                if (!m_values.TryGetValue(key, out value))
                {
                    value = m_factory(key);
                    m_values.Add(key, value);
                }
                return value;
            }
        }
    }
}
