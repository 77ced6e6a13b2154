// Stand-in for Quest.Schema.Common.Interfaces.Tree.Search (the product's interface library): the path of
// an object, level by level from the outermost. Two paths are equal when their levels are: the same object
// found twice gives equal paths, which viewers compare and use as keys.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    public class SearchLevel<T> : IEquatable<SearchLevel<T>>
    {
        public SearchLevel(int typeIndex, T name)
        {
            TypeIndex = typeIndex;
            Name = name;
        }

        public int TypeIndex { get; private set; }

        public T Name { get; private set; }

        public bool Equals(SearchLevel<T> other)
        {
            return !ReferenceEquals(other, null) && TypeIndex == other.TypeIndex && Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SearchLevel<T>);
        }

        public override int GetHashCode()
        {
            return TypeIndex * 397 ^ (ReferenceEquals(Name, null) ? 0 : Name.GetHashCode());
        }
    }

    public class SearchLevels<T> : ReadOnlyCollection<SearchLevel<T>>, IEquatable<SearchLevels<T>>
    {
        public SearchLevels(params SearchLevel<T>[] levels)
            : base(levels)
        {
        }

        /// <summary>
        /// The type of the object itself.
        /// </summary>
        public int LastLevelTypeIndex
        {
            get { return this[Count - 1].TypeIndex; }
        }

        public SearchLevel<T> LastLevel
        {
            get { return this[Count - 1]; }
        }

        public bool Equals(SearchLevels<T> other)
        {
            return !ReferenceEquals(other, null) && this.SequenceEqual(other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SearchLevels<T>);
        }

        public override int GetHashCode()
        {
            return this.Aggregate(Count, (hash, level) => hash * 31 ^ level.GetHashCode());
        }

        /// <summary>
        /// The names of the levels joined by dots, as in dbo.Orders.
        /// </summary>
        public override string ToString()
        {
            return string.Join(".", this.Select(level => level.Name));
        }

        public static bool operator ==(SearchLevels<T> left, SearchLevels<T> right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(SearchLevels<T> left, SearchLevels<T> right)
        {
            return !(left == right);
        }
    }

    /// <summary>
    /// Something that stands for an object of the model, known by its path.
    /// </summary>
    public interface ISearchLevelsDecorator<T>
    {
        SearchLevels<T> Levels { get; }
    }
}
