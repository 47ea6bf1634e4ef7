using FendaVan.Web.Pages.Reports;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebPluginFramework;

namespace QUASALIA.Report.Web
{
    /// <summary>
    /// The main class of this plugin.
    /// </summary>
    public class PluginClass : IPluginClass
    {
        /// <summary>
        /// 被框架调用，初始化此插件
        /// </summary>
        public void OnInit()
        {
            // The lists must be registered before any report page asks for them.
            Report_ChoiceBoxDataProvider.Register();
            // Registers the hook for the stock-flow summary report; it is built with null.
            new StoreFlowSumReportWatch(null).Register();
        }
    }
}
