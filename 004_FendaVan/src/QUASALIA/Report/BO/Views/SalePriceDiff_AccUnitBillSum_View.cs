/*
 * Totals account bill detail lines per bill, goods item and outbound bill, counting only bills in
 * state 已审核 or 已完毕. SalePriceDiff_Ralation_View uses it as its "accUnitDetail" source. The header
 * table is joined only to read BillState, and all output columns are appended as raw SQL after
 * Build.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.Report.BO.Views
{
    [MapToView]
    [DFClass]
    [LogicName("销售价格差异查询_帐单汇总_视图")]
    public class SalePriceDiff_AccUnitBillSum_View : ICreateView
    {
        /// <summary>
        /// These properties carry no LogicName. They bind to the view by matching the column
        /// aliases set in CreateView.
        /// </summary>
        public long AccountBill_ID { get; set; }
        public long? SaleOutStore_ID { get; set; }
        public long Goods_ID { get; set; }
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        public Money<decimal>? MainUnitNum { get; set; }
        public Money<decimal>? UnitNum { get; set; }
        public Money<decimal>? Price { get; set; }

        public ISqlDom CreateView()
        {
            // 帐单明细
            var accUnitDetail = new JoinAlias("accUnitDetail", typeof(AccountBill_Detail));
            // 帐单
            var accUnit = new JoinAlias(typeof(AccountBill));

            // The raw expressions below refer to the alias "accUnitDetail", so the alias string
            // above and these strings must stay in step.
            var dq = new DQueryDom(accUnitDetail);

            // Because this is an inner join, detail lines whose AccountBill_ID has no header row
            // are dropped.
            dq.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(accUnit), DQCondition.EQ(accUnit, "ID", accUnitDetail, "AccountBill_ID"));
            dq.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(accUnit, "BillState", 单据状态.已审核), DQCondition.EQ(accUnit, "BillState", 单据状态.已完毕)));

            dq.GroupBy.Expressions.Add(DQExpression.Field(accUnitDetail, "Goods_ID"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(accUnitDetail, "AccountBill_ID"));
            // Grouping by SaleOutStore_ID keeps the totals for one goods item apart when a bill
            // covers several outbound bills.
            dq.GroupBy.Expressions.Add(DQExpression.Field(accUnitDetail, "SaleOutStore_ID"));

            var dom = (SelectDom)dq.Build();

            dom.Columns.AddExpression("accUnitDetail.AccountBill_ID", "AccountBill_ID");
            dom.Columns.AddExpression("accUnitDetail.SaleOutStore_ID", "SaleOutStore_ID");
            dom.Columns.AddExpression("accUnitDetail.Goods_ID", "Goods_ID");
            dom.Columns.AddExpression("sum(accUnitDetail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            dom.Columns.AddExpression("sum(accUnitDetail.MainUnitNum)", "MainUnitNum");
            // Price is an unweighted average. For example, lines priced 4 and 6 give 5 whatever
            // their quantities.
            dom.Columns.AddExpression("avg(accUnitDetail.Price)", "Price");
            dom.Columns.AddExpression("sum(accUnitDetail.UnitNum)", "UnitNum");

            return dom;
        }
    }
}
