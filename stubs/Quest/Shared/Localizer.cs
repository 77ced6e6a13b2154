// Stand-in for Quest.Shared.Localization (the maker's shared library): localizers, which turn a value into another.
using System.Collections.Generic;

namespace Quest.Shared.Localization
{
    public interface ILocalizer<TIn, TOut>
    {
        TOut Localize(TIn value);
    }

    public abstract class Localizer<TIn, TOut> : ILocalizer<TIn, TOut>
    {
        public abstract TOut Localize(TIn value);
    }

    /// <summary>
    /// Localizes each value once and gives the kept result after.
    /// </summary>
    public abstract class CachedLocalizer<TIn, TOut> : Localizer<TIn, TOut>
    {
        readonly Dictionary<TIn, TOut> m_cache = new Dictionary<TIn, TOut>();

        public override TOut Localize(TIn value)
        {
            TOut item;
            if (!m_cache.TryGetValue(value, out item))
            {
                item = GetLocalizedItem(value);
                m_cache.Add(value, item);
            }
            return item;
        }

        protected abstract TOut GetLocalizedItem(TIn value);
    }
}
