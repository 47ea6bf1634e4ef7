using QUASALIA.Report.BO;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.BusinessInterfaces;

namespace QUASALIA.Report.BL
{
    /// <summary>
    /// 编码34表业务逻辑接口: the chart presets, as the preset editor obtains them through BIFactory.
    /// </summary>
    [BusinessInterface(typeof(ChartDefineSet_Catalog34BL))]
    public interface IChartDefineSet_Catalog34BL : IBaseBL<ChartDefineSet_Catalog34>
    {
    }
}
