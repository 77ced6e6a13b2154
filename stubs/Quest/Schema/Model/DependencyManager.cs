// Stand-in for Quest.Schema.Common.Interfaces.Model (the product's interface library): the dependencies
// between the objects of a model, which the host's model gives.
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Model
{
    public abstract class DependencyManager
    {
        /// <summary>
        /// The objects the object depends on.
        /// </summary>
        public abstract IEnumerable<SearchLevels<string>> GetDependencies(SearchLevels<string> levels);

        /// <summary>
        /// The objects that depend on the object.
        /// </summary>
        public abstract IEnumerable<SearchLevels<string>> GetDependents(SearchLevels<string> levels);
    }
}
