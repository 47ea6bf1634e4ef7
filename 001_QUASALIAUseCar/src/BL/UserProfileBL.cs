/*
 * Loads the user profile for the "UseCar" plugin. SafeLoad blanks the profile's accounting unit
 * when the current user's organization authorization does not cover that unit's organization.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;

namespace QUASALIA.UseCar.BL
{
    public class UserProfileBL : UserProfileBaseBL<BO.UserProfile>, IUserProfileBL
    {
        public override string PluginName
        {
            get { return "UseCar"; }
        }

        public BO.UserProfile SafeLoad()
        {
            // Load runs before the check, so the check always works on the stored values.
            var dmo = Load();
            CheckOrganizationAuth(dmo);
            return dmo;
        }

        private void CheckOrganizationAuth(BO.UserProfile dmo)
        {
            var orgAuthList = BIFactory.Create<IOrganizationAuthorizedBL>(BCWrapClassType.SCRIPT, this).LoadByUserID(BLContext.User.ID);
            // The check uses the logged-in user's ID from BLContext, not an ID taken from the
            // profile.
            if (!orgAuthList.OrganizationIsInRole(dmo.AccountingUnit_Organization_ID))//是否为组织授权范围
            {
                // The ID and the name are both cleared, so no stale name is left showing. Only the
                // returned object changes; nothing is saved here.
                dmo.AccountingUnit_ID = default(Nullable<long>);
                dmo.AccountingUnit_Name = null;
            }
        }
    }
}
