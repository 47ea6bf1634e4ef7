/*
 * Builds the average-price curve by reusing the sales curve report and replacing only its line
 * column. For each preset query set it divides the Money sum, times 1000, by the MainUnitNum sum,
 * counting only rows that match both the date expression and the set's conditions. The parent
 * report divides MainUnitNum by 1000 for its volume line, so scaling Money by 1000 here puts the
 * price on the same unit.
 */
using System.Collections.Generic;
using System.Linq;

using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;
using FendaVan.WPFFrameworks.ReportStk;

namespace FendaVan.Web.Pages.ChartReport.AvgPriceReport_
{
    [ChartReportAttribute()]
    class AvgPriceReport : FendaVan.Web.Pages.ChartReport.SaleChartReport_.SaleChartReport
    {
		public override string ReportName
		{
			get { return "均价曲线"; }
		}
		public override string LineText
		{
			get { return "均价(元/吨)"; }
		}

        protected override List<IDQSelectColumn> GetLineColumns(FendaVan.WPFFrameworks.FixedQueriesSet set, IDQExpression dateExp, DQueryDom dom)
        {
            List<IDQSelectColumn> columns = new List<IDQSelectColumn>();
            var conditions = ReportUtils.GetConditions(set.Set);
            // Example: in one period Money sums to 5,000 and MainUnitNum to 2,000, giving 5,000 *
            // 1000 / 2,000 = 2,500. NullIfZero turns a zero quantity sum into NULL, so a period
            // with no quantity yields NULL instead of a division by zero.
            columns.Add(DQSelectColumn.Create(DQExpression.Divide
                                    (DQExpression.Multiply(DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(dateExp, conditions),
                                        DQExpression.Field("Money"),
                                        DQExpression.NULL)), DQExpression.Value(1000)),
                                    DQExpression.NullIfZero(
                                    DQExpression.Sum(
                                        DQExpression.LogicCase(
                                                DQCondition.And(dateExp, conditions),
                                                DQExpression.Field("MainUnitNum")
                                        )))
                                    
                                    ), set.Name));
            return columns;
        }
    }
}
