// Stand-in for the Forks IoC container: objects registered under a key.
using System;
using System.Collections.Generic;

namespace Forks.EnterpriseServices.Ioc
{
    /// <summary>Creates the object registered under a key; default(T) (null) when nothing is registered.</summary>
    public static class IocFactory
    {
        private static readonly Dictionary<string, Func<object>> factories = new Dictionary<string, Func<object>>();

        public static void Register(string key, Func<object> factory) { lock (factories) factories[key] = factory; }

        public static T Create<T>(string key)
        {
            Func<object> f;
            lock (factories) if (!factories.TryGetValue(key, out f)) return default(T);
            return (T)f();
        }
    }
}
