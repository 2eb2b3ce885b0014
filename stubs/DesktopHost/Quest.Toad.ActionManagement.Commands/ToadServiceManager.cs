// Stand-in for the desktop program's service registry (not here): one instance of each service, made on first use.
using System;
using System.Collections.Generic;

namespace Quest.Toad.ActionManagement.Commands
{
    public static partial class ToadServiceManager
    {
        private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>();

        public static T GetService<T>() where T : class, new()
        {
            lock (s_services)
            {
                object service;
                if (!s_services.TryGetValue(typeof(T), out service))
                    s_services[typeof(T)] = service = new T();
                return (T)service;
            }
        }
    }
}
