/*
 * Builds the final sales price difference view from three other views. Each bill summary row is
 * paired with the outbound summary row for the same outbound bill and goods item, and with the
 * unit view row for the same bill and goods item. From these it derives the outbound price minus
 * the billed price, and that difference multiplied by the billed main quantity. Both summaries are
 * aggregated before joining, so quantities are taken as they stand with no division by match
 * count.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.Report.BO.Views
{
    [DFClass]
    [MapToView]
    [LogicName("销售价格差异查询_帐单汇总_视图")]
    public class SalePriceDiff_Ralation_View : ICreateView
    {
        /// <summary>
        /// 帐单号
        /// </summary>
        [LogicName("帐单号")]
        public long AccountBill_ID { get; set; }

        /// <summary>
        /// 销售出库单号
        /// </summary>
        [LogicName("销售出库单号")]
        public long? SaleOutStore_ID { get; set; }

        /// <summary>
        /// 存货ID
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public long Goods_ID { get; set; }

        /// <summary>
        /// 辅单位数量
        /// </summary>
        [LogicName("辅单位数量")]
        [DFPrompt("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// 主单位数量
        /// </summary>
        [DFPrompt("数量")]
        [LogicName("主单位数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 报价数量
        /// </summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        /// <summary>
        /// 入帐单价
        /// </summary>
        [LogicName("入帐单价")]
        public Money<decimal>? AccountBill_Price { get; set; }

        /// <summary>
        /// 出库单价
        /// </summary>
        [LogicName("出库单价")]
        public Money<decimal>? SaleOutStore_Price { get; set; }

        /// <summary>
        /// 差异价格
        /// </summary>
        [LogicName("差异价格")]
        public Money<decimal>? PriceDiff { get; set; }

        /// <summary>
        /// 差异金额
        /// </summary>
        [LogicName("差异金额")]
        public Money<decimal>? MoneyDiff { get; set; }

        /// <summary>
        /// Unit carries no LogicName. It is filled from the "_unit.Unit" column.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// The view is built over SalePriceDiff_AccUnitBillSum_View and
        /// SalePriceDiff_OutStoreSum_View, so those views must exist for this one to be created.
        /// </summary>
        public ISqlDom CreateView()
        {
            // 出库汇总
            var outStoreDetail = new JoinAlias("outStoreDetail", typeof(SalePriceDiff_OutStoreSum_View));
            // 帐单汇总
            var accUnitDetail = new JoinAlias("accUnitDetail", typeof(SalePriceDiff_AccUnitBillSum_View));
            // This alias reads SalePriceDiff_Unit_View, used here only to supply the Unit column.
            var _unit = new JoinAlias("_unit",typeof (SalePriceDiff_Unit_View));

            var dq = new DQueryDom(accUnitDetail);

            // Bill summary rows with no outbound summary row for the same outbound bill and goods
            // item are dropped by this inner join.
            dq.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStoreDetail), DQCondition.And(
                DQCondition.EQ(accUnitDetail, "SaleOutStore_ID", outStoreDetail, "SaleOutStore_ID"), 
                DQCondition.EQ(accUnitDetail, "Goods_ID", outStoreDetail, "Goods_ID")
                ));

            // Bill summary rows without a matching unit row are also dropped. Each matching unit
            // row yields its own output row.
            dq.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_unit), DQCondition.And(
                DQCondition.EQ(accUnitDetail, "AccountBill_ID", _unit, "AccountBill_ID"),
                DQCondition.EQ(accUnitDetail, "Goods_ID", _unit, "Goods_ID")
                ));

            var dom = (SelectDom)dq.Build();

            dom.Columns.AddExpression("accUnitDetail.AccountBill_ID", "AccountBill_ID");
            dom.Columns.AddExpression("accUnitDetail.Goods_ID", "Goods_ID");
            // These quantities are already totals per bill, goods item and outbound bill from the
            // bill summary view.
            dom.Columns.AddExpression("accUnitDetail.UnitNum", "UnitNum");
            dom.Columns.AddExpression("accUnitDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            dom.Columns.AddExpression("accUnitDetail.MainUnitNum", "MainUnitNum");
            dom.Columns.AddExpression("accUnitDetail.Price", "AccountBill_Price");
            dom.Columns.AddExpression("_unit.Unit", "Unit");
            dom.Columns.AddExpression("outStoreDetail.SaleOutStore_ID", "SaleOutStore_ID");
            dom.Columns.AddExpression("outStoreDetail.SaleOutStore_Price", "SaleOutStore_Price");
            // isnull treats a missing price as 0. For example, an outbound price of 12 with a null
            // billed price gives a PriceDiff of 12.
            dom.Columns.AddExpression("isnull(outStoreDetail.SaleOutStore_Price,0)-isnull(accUnitDetail.price,0)", "PriceDiff");
            // MainUnitNum is not wrapped in isnull, so a null quantity makes MoneyDiff null. For
            // example, an outbound price of 7, a billed price of 5 and MainUnitNum 10 give 20.
            dom.Columns.AddExpression("(isnull(outStoreDetail.SaleOutStore_Price,0)-isnull(accUnitDetail.price,0))*accUnitDetail.MainUnitNum", "MoneyDiff");

            return dom;
        }
    }
}
