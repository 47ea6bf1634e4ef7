/*
 * Defines four named byte values, 1 to 4, each for one report cache or view, with no value
 * repeated.
 */
namespace QUASALIA.Report
{
    internal static class DmoTypeIDOffset
    {
        public const byte UnitSaleReportCache = 1;
        public const byte ProfitCostPrice = 2; //毛利的进价获取缓存
        public const byte StoreProfitCostPrice = 3; //门店毛利的进价获取缓存
        public const byte AccountBill_Detail_Analyse_View = 4; //账簿(明细式)
    }
}
