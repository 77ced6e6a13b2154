// Stand-in for Quest.Shared and Quest.Shared.Collections (the maker's shared library): ordered combinations
// of groups and a comparer of sequences; Quest.Shared.Dictionary, a namespace compiled files import.
using System.Collections.Generic;
using System.Linq;

namespace Quest.Shared
{
    public static class CombinationHelper
    {
        /// <summary>
        /// Every ordered choice of one or more distinct items: the single items first, then the pairs in
        /// each order, and so on.
        /// </summary>
        public static IEnumerable<List<T>> GetAllVariants<T>(IEnumerable<T> items)
        {
            var all = items.ToList();
            var level = new List<List<int>> { new List<int>() };
            for (var size = 1; size <= all.Count; size++)
            {
                level = level.SelectMany(prefix => Enumerable.Range(0, all.Count).Where(i => !prefix.Contains(i))
                    .Select(i => new List<int>(prefix) { i })).ToList();
                foreach (var variant in level)
                {
                    yield return variant.Select(i => all[i]).ToList();
                }
            }
        }
    }
}

namespace Quest.Shared.Collections
{
    public static class CollectionHelper
    {
        /// <summary>
        /// A comparer of collections item by item, in order; null items comparer takes the default one.
        /// </summary>
        public static IEqualityComparer<TCollection> GetComparer<TCollection, T>(IEqualityComparer<T> itemComparer) where TCollection : IEnumerable<T>
        {
            return new SequenceComparer<TCollection, T>(itemComparer ?? EqualityComparer<T>.Default);
        }

        sealed class SequenceComparer<TCollection, T> : IEqualityComparer<TCollection> where TCollection : IEnumerable<T>
        {
            readonly IEqualityComparer<T> m_itemComparer;

            public SequenceComparer(IEqualityComparer<T> itemComparer)
            {
                m_itemComparer = itemComparer;
            }

            public bool Equals(TCollection x, TCollection y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x == null || y == null)
                {
                    return false;
                }
                return x.SequenceEqual(y, m_itemComparer);
            }

            public int GetHashCode(TCollection obj)
            {
                return obj == null ? 0 : obj.Aggregate(17, (hash, item) => hash * 31 + (item == null ? 0 : m_itemComparer.GetHashCode(item)));
            }
        }
    }
}

namespace Quest.Shared.Dictionary
{
    static class NamespaceMarker
    {
    }
}
