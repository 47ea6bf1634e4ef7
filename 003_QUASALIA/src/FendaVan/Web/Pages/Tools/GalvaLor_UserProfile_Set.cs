/*
 * Builds the body of a user-profile edit page for UserProfile records with IUserProfileBL as its
 * business interface; the only body content is an empty table layout.
 */
using System.Web;
using System.Web.UI.WebControls;
using FendaVan.WebControls2;
using QUASALIA.GalvaLor.BO;
using QUASALIA.GalvaLor.BL;
using QUASALIA.GalvaLor.BO.Views;
using Forks.EnterpriseServices.DomainObjects2;
using System.Web.UI;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.Web.Pages.Tools
{
    /// <summary>
    /// GalvaLor_UserProfile_Set 的摘要说明。
    /// </summary>
    class GalvaLor_UserProfile_Set : UserProfileEditPage<UserProfile, IUserProfileBL>
    {
        protected override void BuildBody(VLayoutPanel vPanel)
        {
            // The table is created with 2 and 10 as its dimensions but gets no controls, so the
            // page body stays an empty grid.
            TableLayoutPanel tbl = new TableLayoutPanel(2, 10);
            vPanel.Add(tbl);
        }
    }
}
