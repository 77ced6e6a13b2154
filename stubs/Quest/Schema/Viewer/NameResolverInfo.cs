// Stand-in for Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver (the product's interface library):
// the way a template names objects, handed to the plain grid's controller and chosen in a template.
using System;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver
{
    /// <summary>
    /// A way of naming the objects of a tree, known by its name.
    /// </summary>
    public class NameResolverInfo
    {
        readonly Func<SearchLevels<string>, string> m_resolve;

        /// <summary>
        /// A way that names an object by its own name, its last level's.
        /// </summary>
        public NameResolverInfo(string name)
            : this(name, levels => levels.LastLevel.Name)
        {
        }

        /// <summary>
        /// A way that names an object by the host's function of its levels.
        /// </summary>
        public NameResolverInfo(string name, Func<SearchLevels<string>, string> resolve)
        {
            Name = name;
            m_resolve = resolve;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The name of the object with the levels.
        /// </summary>
        public string Resolve(SearchLevels<string> levels)
        {
            return m_resolve(levels);
        }
    }
}
