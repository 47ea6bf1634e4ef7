/*
 * Declares user profile business logic for UserProfile, adding a SafeLoad operation to the base
 * profile interface.
 */
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using QUASALIA.UseCar.BO;
using Forks.EnterpriseServices.BusinessInterfaces;

namespace QUASALIA.UseCar.BL
{
    [BusinessInterface(typeof(UserProfileBL))]
    public interface IUserProfileBL:IUserProfileBaseBL<UserProfile>
    {
        UserProfile SafeLoad();
    }
}
