using FendaVan.WebPluginFramework;
using QUASALIA.GalvaLor.BO;
using Forks.EnterpriseServices.BusinessInterfaces;

namespace QUASALIA.GalvaLor.BL
{
    /// <summary>
    /// The GalvaLor plugin's user profile, as pages obtain it through BIFactory.
    /// </summary>
    [BusinessInterface(typeof(UserProfileBL))]
    public interface IUserProfileBL : IUserProfileBaseBL<UserProfile>
    {
    }
}
