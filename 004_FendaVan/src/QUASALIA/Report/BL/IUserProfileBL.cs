using QUASALIA.Report.BO;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.BusinessInterfaces;

namespace QUASALIA.Report.BL
{
    /// <summary>
    /// The Report plugin's user profile (tree display depths), as pages obtain it through BIFactory.
    /// </summary>
    [BusinessInterface(typeof(UserProfileBL))]
    public interface IUserProfileBL : IUserProfileBaseBL<UserProfile>
    {
    }
}
