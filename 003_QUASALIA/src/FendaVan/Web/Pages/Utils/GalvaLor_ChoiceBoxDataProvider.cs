/*
 * Holds query helpers for business-specific choice boxes; the one helper shown narrows a query to
 * records whose Available field is true.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;

namespace FendaVan.Web.Pages.Utils
{
    /// <summary>
    /// 专用选择框-和业务类型相关的选择框
    /// </summary>
    public static class GalvaLor_ChoiceBoxDataProvider
    {
        /// <summary>
        /// Changes the passed dom in place and returns nothing, so the caller's own query object
        /// carries the added condition.
        /// </summary>
        private static void AddOnlyAvailableConditon(DQueryDom dom)
        {
            dom.Where.Conditions.Add(DQCondition.EQ("Available", true));
        }
    }
}
