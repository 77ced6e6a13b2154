// Stand-in for Quest.Schema.Common.Interfaces.Tree.Search (the product's interface library): the path of
// an object, level by level from the outermost.
using System.Collections.ObjectModel;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    public class SearchLevel<T>
    {
        public SearchLevel(int typeIndex, T name)
        {
            TypeIndex = typeIndex;
            Name = name;
        }

        public int TypeIndex { get; private set; }

        public T Name { get; private set; }
    }

    public class SearchLevels<T> : ReadOnlyCollection<SearchLevel<T>>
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
    }
}
