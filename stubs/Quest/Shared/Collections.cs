// Stand-in for Quest.Shared.Collections (the maker's shared library): the shared empty list and the
// conversion of a sequence.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quest.Shared.Collections
{
    /// <summary>
    /// The shared empty, read-only list
    /// </summary>
    public static class NullList<T>
    {
        public static readonly IList<T> Instance = new ReadOnlyCollection<T>(new T[0]);
    }

    public static class EnumerableExtensions
    {
        public static IEnumerable<TResult> Convert<T, TResult>(this IEnumerable<T> source, Func<T, TResult> convert)
        {
            return source.Select(convert);
        }
    }
}

namespace Quest.Shared.Extenders
{
    static class NamespaceMarker
    {
    }
}

namespace Quest.Shared.Collections.Comparison
{
    static class NamespaceMarker
    {
    }
}
