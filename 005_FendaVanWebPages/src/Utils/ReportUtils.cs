/*
 * Turns a saved fixed-query condition set into a query expression: the XAML text is loaded with
 * DFXamlUtil, cast to ICondition, and the result of its Create is returned.
 */
using System.Web;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DataForm.Expressions;
using Forks.EnterpriseServices.DFXaml2;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;

namespace FendaVan.Web.Pages.Utils
{
    public static class ReportUtils
    {
        public static IDQExpression GetConditions(long setID)
        {
            // First fetches the set text by ID through IFixedQueriesSetBL, then follows the same
            // path as the string overload.
            var setBL = (IFixedQueriesSetBL)Forks.EnterpriseServices.BusinessInterfaces.BIFactory.Create<IFixedQueriesSetBL>();
            return ((ICondition)DFXamlUtil.Load(setBL.Load(setID).Set)).Create();
        }
        public static IDQExpression GetConditions(string set)
        {
            return ((ICondition)DFXamlUtil.Load(set)).Create();
        }
    }
}
