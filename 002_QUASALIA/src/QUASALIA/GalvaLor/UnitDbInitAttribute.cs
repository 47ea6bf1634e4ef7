using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using QUASALIA.GalvaLor.BO.Views;
using QUASALIA.GalvaLor;

namespace QUASALIA.GalvaLor
{
    /// <summary>
    /// 该特性在插件第一次加载时被执行
    /// </summary>
    class UnitDbInitAttribute : WpfUnitDbInitAttribute
    {
        /// <summary>
        /// 插件的第一次加载时需要的初始操作动作
        /// </summary>
        /// <param name="sessionContext"></param>
        public override void Init(TransactionContext sessionContext)
        {
        }
    }
}
