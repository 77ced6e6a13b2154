/*
 * Fills the base dependency graph with one object and its direct neighbours. Initialize stores the
 * dependency manager and clears the graph. AddDependencies then adds the root, each object it
 * depends on with a link from the root, and each dependent with a link to the root. Names come
 * from the schema service of the current Platform, so Platform must be set before objects are
 * added.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.WPF.Dependencies;

namespace Quest.Schema.Common.UI.WPF.Dependencies
{
    /// <summary>
    /// Fills the dependency graph with an object, the objects it depends on and those depending on it,
    /// named by the platform's full-name localizer
    /// </summary>
    public class SchemaDependencyControlController : DependencyControlController
    {
        DependencyManager m_manager;

        public ProviderPlatforms Platform { get; set; }

        public void Initialize(DependencyManager manager)
        {
            m_manager = manager;
            Clear();
        }

        public void AddDependencies(SearchLevels<string> root)
        {
            // Before Initialize, or with no root, nothing is added and the graph stays as it is.
            if (ReferenceEquals(m_manager, null) || ReferenceEquals(root, null))
            {
                return;
            }
            AddObject(root);
            foreach (var levels in m_manager.GetDependencies(root))
            {
                AddObject(levels);
                AddLink(root, levels);
            }
            foreach (var levels in m_manager.GetDependents(root))
            {
                AddObject(levels);
                AddLink(levels, root);
            }
        }

        void AddObject(SearchLevels<string> levels)
        {
            AddNode(levels, GlobalServices.GetContainer(Platform).Get<SchemaService>().LevelsFullNameLocalizer.Localize(levels));
        }
    }
}
