/*
 * Business logic for user profile records in the Report module: it reuses the generic user profile
 * base logic for UserProfile and only supplies "Report" as PluginName.
 */
using System.Data.SqlClient;
using Forks.EnterpriseServices.DataForm;
using QUASALIA.Report.BO;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices;
using Forks.Utils;

namespace QUASALIA.Report.BL
{
    #region 类 UserProfileBL
    /// <summary>
    ///单据编辑模板业务逻辑类
    /// </summary>
    public class UserProfileBL : UserProfileBaseBL<UserProfile>, IUserProfileBL
    {
        /// <summary>
        /// 模块名字
        /// </summary>
        public override string PluginName
        {
            get { return "Report"; }
        }
    }
    #endregion

}
