/*
 * Supplies this plugin's user profile logic by reusing the framework base class over the plugin's
 * own UserProfile type, and it reports the constant plugin name "GalvaLor".
 */
using QUASALIA.GalvaLor.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;

namespace QUASALIA.GalvaLor.BL
{
    /// <summary>
    /// UserProfileBL类用来表示当前插件的个性化操作，在每个插件中必须存在（因为框架不会判断该类是否存在，所以缺少该类将会导致运行时抛错）。
    /// </summary>
    public class UserProfileBL : UserProfileBaseBL<QUASALIA.GalvaLor.BO.UserProfile>, IUserProfileBL
    {
        /// <summary>
        /// 获取插件名字
        /// </summary>
        public override string PluginName
        {
            get
            {
                return "GalvaLor";
            }
        }
    }
}
