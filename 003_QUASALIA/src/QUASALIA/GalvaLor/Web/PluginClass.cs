/*
 * Plugin entry class whose OnInit hook is empty, so loading runs no setup.
 */
using System.Resources;
using FendaVan.WebPluginFramework;

namespace QUASALIA.GalvaLor.Web
{
    public class PluginClass : IPluginClass
    {
        #region IPluginClass 成员

        public void OnInit()
        {
        }

        #endregion
    }
}
