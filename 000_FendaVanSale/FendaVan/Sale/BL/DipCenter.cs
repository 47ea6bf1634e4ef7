using System;
using System.Collections.Generic;
using System.Linq;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BL
{
    /// <summary>The hook implementations (DIPs) the loaded plug-ins provide.</summary>
    public static partial class DipCenter
    {
        /// <summary>One instance of every concrete class of the plug-ins that implements T.</summary>
        public static IEnumerable<T> Get<T>() where T : class
        {
            return PluginManager.Current.Types
                .Where(t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (T)Activator.CreateInstance(t))
                .ToList();
        }
    }
}
