/*
 * Rebuilds Report_UnitSaleReportCache from Report_UnitSaleAnalyse_View by emptying the table and
 * reinserting aggregated rows, so the cache holds only what the view yields at update time.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using QUASALIA.Report.BO;

namespace FendaVan.Web.Pages.Reports.SaleAnalyseSimpleReport_
{
    [LogicName("销售分析多级报表缓存更新任务")]
    public class UpdateUnitSaleSimpleReportCache : SimpleReportUpdateTask
    {
        protected override void Update(IDmoContext context)
        {
            // Style 23 renders EntryTime as yyyy-mm-dd, and its first seven characters give
            // yyyy-mm; Avg(IsNull(Price, 0)) counts a missing price as zero.
            context.Session.ExecuteSqlNonQuery(@"
truncate table Report_UnitSaleReportCache
Insert into Report_UnitSaleReportCache(
AccountingUnit_ID
,EntryTime
,DayOfEntryTime
,MonthOfEntryTime
,Buyer_ID
,Dept_ID
,Staff_ID
,Goods_ID
,Num
,Price
,Money
,NoTaxMoney
)
select 
AccountingUnit_ID
,EntryTime 
,Convert(nvarchar(10),EntryTime, 23)
,Left(Convert(nvarchar(10),EntryTime, 23),7)
,Buyer_ID
,Dept_ID
,Staff_ID
,Goods_ID
,IsNull(Sum(UnitNum), 0)
,Avg(IsNull(Price, 0))
,IsNull(Sum(RebatedMoney), 0)
,IsNull(Sum(NotInclude_TaxMoney), 0)
from Report_UnitSaleAnalyse_View
group by AccountingUnit_ID, EntryTime, Buyer_ID, Dept_ID, Staff_ID, Goods_ID
			");
        }
    }
}
