// Stand-in for Quest.Shared (the maker's shared library): the two-part key.
namespace Quest.Shared
{
    /// <summary>
    /// A key of two parts, ordered by the first part, then by the second.
    /// </summary>
    public struct PairKey<TFirst, TSecond> : System.IComparable<PairKey<TFirst, TSecond>>, System.IComparable
    {
        public PairKey(TFirst first, TSecond second)
            : this()
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; private set; }

        public TSecond Second { get; private set; }

        public int CompareTo(PairKey<TFirst, TSecond> other)
        {
            int result = System.Collections.Generic.Comparer<TFirst>.Default.Compare(First, other.First);
            return result != 0 ? result : System.Collections.Generic.Comparer<TSecond>.Default.Compare(Second, other.Second);
        }

        int System.IComparable.CompareTo(object obj)
        {
            return CompareTo((PairKey<TFirst, TSecond>)obj);
        }
    }
}
