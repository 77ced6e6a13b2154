// Stand-in for Quest.Schema.Common.Interfaces (the product's interface library): platforms and the
// per-platform service registry that the host fills.
using System.Collections.Generic;
using Quest.Shared.DependencyInjection;

namespace Quest.Schema.Common.Interfaces
{
    public enum ProviderPlatforms
    {
        None,
        SqlServer,
        Oracle,
        MySql
    }

    public interface IProviderPlatformHolder
    {
        ProviderPlatforms Platform { get; }
    }

    /// <summary>
    /// A service of one platform; it reaches the other services of its platform through <see cref="Get{T}"/>.
    /// </summary>
    public abstract class GlobalService
    {
        internal DependencyInjectionContainer Container { get; set; }

        public T Get<T>() where T : class
        {
            return Container.Get<T>();
        }
    }

    public static class GlobalServices
    {
        static readonly Dictionary<ProviderPlatforms, DependencyInjectionContainer> s_containers = new Dictionary<ProviderPlatforms, DependencyInjectionContainer>();

        public static DependencyInjectionContainer GetContainer(ProviderPlatforms platform)
        {
            lock (s_containers)
            {
                DependencyInjectionContainer container;
                if (!s_containers.TryGetValue(platform, out container))
                {
                    container = new DependencyInjectionContainer();
                    s_containers.Add(platform, container);
                }
                return container;
            }
        }

        /// <summary>
        /// Registers a service of the platform; a <see cref="GlobalService"/> is joined to the platform's container.
        /// </summary>
        public static void Register(ProviderPlatforms platform, object service)
        {
            var container = GetContainer(platform);
            var globalService = service as GlobalService;
            if (globalService != null)
            {
                globalService.Container = container;
            }
            container.Register(service);
        }
    }
}
