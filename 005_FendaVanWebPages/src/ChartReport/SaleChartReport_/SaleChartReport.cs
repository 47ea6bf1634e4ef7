/*
 * Defines the sales volume curve on top of ChartReportBase. Rows are read from the view whose type
 * ID DmoTypeID returns. For each preset query set, GetLineColumns adds one column named after that
 * set. AvgPriceReport derives from this class and keeps its DmoTypeID, so both curves read the
 * same view.
 */
using System.Collections.Generic;
using System.Linq;

using FendaVan.WPFFrameworks.ReportStk;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.ChartReport.SaleChartReport_
{
    [ChartReportAttribute()]
    class SaleChartReport : ChartReportBase
	{
		public override string ReportName
		{
			get { return "销量曲线"; }
		}

		public override string LineText
		{
			get { return "销量(吨)"; }
		}

        /// <summary>
        /// The ID is looked up from the SendMsgOutStore_View type, not hard-coded.
        /// </summary>
        public override short DmoTypeID
        {
            get
            {
                return Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(SendMsgOutStore_View));
            }
        }

        protected override List<IDQSelectColumn> GetLineColumns(FendaVan.WPFFrameworks.FixedQueriesSet set, IDQExpression dateExp, DQueryDom dom)
        {
            List<IDQSelectColumn> columns = new List<IDQSelectColumn>();
            var conditions = ReportUtils.GetConditions(set.Set);
            // Rows that fail the date or set conditions give NULL, which SUM skips. Matching rows
            // add MainUnitNum / 1000, so 2,500 becomes 2.5, in line with the unit named in
            // LineText.
            columns.Add(DQSelectColumn.Create(DQExpression.Sum(
                                    DQExpression.LogicCase(
                                        DQCondition.And(dateExp, conditions),
                                        DQExpression.Divide(DQExpression.Field("MainUnitNum"),
                                                            DQExpression.Value(1000)),
                                        DQExpression.NULL
                                    )), set.Name));
            return columns;
        }
    }
}
