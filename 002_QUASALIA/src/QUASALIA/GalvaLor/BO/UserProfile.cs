using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework.Profiles;

namespace QUASALIA.GalvaLor.BO
{
    /// <summary>
    /// 个性化设置类，用来记录用户对插件所占控件（如DataGrid）的设置，
    /// 该类要求必须存在，且以 UserProfile 作为类名。
    /// UserProfile必须继承UserProfileBase
    /// </summary>
    [Serializable, DFClass, LogicName("个性设置")]
    public class UserProfile : UserProfileBase
    {
    }
}
