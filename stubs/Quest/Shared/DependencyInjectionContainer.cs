// Stand-in for Quest.Shared.DependencyInjection (the maker's shared library): a service registry.
using System;
using System.Collections.Generic;

namespace Quest.Shared.DependencyInjection
{
    public class DependencyInjectionContainer
    {
        readonly List<object> m_services = new List<object>();

        /// <summary>
        /// Registers a service; a later registration of the same type comes first.
        /// </summary>
        public void Register(object service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            lock (m_services)
            {
                m_services.Insert(0, service);
            }
        }

        /// <summary>
        /// Returns the service registered for <typeparamref name="T"/> (its own type or a subclass).
        /// </summary>
        public T Get<T>() where T : class
        {
            lock (m_services)
            {
                foreach (var service in m_services)
                {
                    var result = service as T;
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            throw new InvalidOperationException("The service " + typeof(T).FullName + " is not registered.");
        }
    }

    public interface IDependencyInjectionHolder
    {
        DependencyInjectionContainer DIContainer { get; }

        bool DIContainerInitialized { get; }
    }
}
