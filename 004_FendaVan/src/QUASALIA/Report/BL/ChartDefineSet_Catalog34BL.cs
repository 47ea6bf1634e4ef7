using QUASALIA.Report.BO;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;

namespace  QUASALIA.Report.BL
{
    #region 类 ChartDefineSet_Catalog34BL
    /// <summary>
    /// 编码34表业务逻辑类
    /// </summary>
    public class ChartDefineSet_Catalog34BL : BaseBL<ChartDefineSet_Catalog34>, IChartDefineSet_Catalog34BL
    {
      
    }
    #endregion

      
}
