/*
 * Builds a view comparing billed prices with outbound prices, pairing each account bill detail
 * line with the sales outbound detail lines that share its outbound bill and goods item.
 * CreateView groups by bill, goods, unit and outbound bill. It then appends quantity columns
 * divided by the count of matched outbound lines, the average prices on each side, their
 * difference, and that difference multiplied by the quantity. No bill-state condition is added, so
 * bills in any state take part.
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
    /// <summary>
    /// The framework maps this class to a view built by CreateView. Each property is bound to the
    /// column alias of the same name.
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("销售价格差异查询_视图")]
    public class AccountBillDetail_SaleOutStoreDetail_View : ICreateView
    {
        /// <summary>
        /// All output columns are added as raw SQL after Build. The table prefixes in them must
        /// match the alias strings "AccountBill_Detail" and "SaleOutStore_Detail".
        /// </summary>
        public ISqlDom CreateView()
        {
            // 帐单
            var accUnitDetail = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
            // 帐单关联出库单
            var outStoreDetail = new JoinAlias("SaleOutStore_Detail", typeof(SaleOutStore_Detail));

            var dq = new DQueryDom(accUnitDetail);

            // One bill line joins every outbound line with the same bill and item, so a bill line
            // matched by 3 outbound lines appears 3 times; the sums below divide that count back out.
            dq.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStoreDetail), DQCondition.And(DQCondition.EQ(accUnitDetail, "SaleOutStore_ID", outStoreDetail, "SaleOutStore_ID"), DQCondition.EQ(accUnitDetail, "Goods_ID", outStoreDetail, "Goods_ID")));
            // Unit is a grouping key, so lines of the same goods billed in different units give
            // separate rows.
            dq.GroupBy.Expressions.Add(DQExpression.Field(accUnitDetail, "Goods_ID"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(accUnitDetail, "AccountBill_ID"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(accUnitDetail, "Unit"));
            // The join makes this equal to the bill line's SaleOutStore_ID, so it does not split
            // groups further. It is grouped only so that it can be selected.
            dq.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail, "SaleOutStore_ID"));

            var dom = (SelectDom)dq.Build();
            dom.Columns.AddExpression("AccountBill_Detail.AccountBill_ID", "AccountBill_ID");
            dom.Columns.AddExpression("AccountBill_Detail.Goods_ID", "Goods_ID");
            dom.Columns.AddExpression("SaleOutStore_Detail.SaleOutStore_ID", "SaleOutStore_ID");
            // If a bill has two lines for the same goods, each matched by 3 outbound lines, the
            // group holds 6 rows. Dividing the sum by 3 then yields the two lines' total once.
            dom.Columns.AddExpression("sum(AccountBill_Detail.SecondaryUnit1Num)/count(distinct SaleOutStore_Detail.ID)", "SecondaryUnit1Num");
            dom.Columns.AddExpression("sum(AccountBill_Detail.MainUnitNum)/count(distinct SaleOutStore_Detail.ID)", "MainUnitNum");
            // The billed price is averaged over the duplicated rows. Every bill line appears as
            // often as the others in its group, so the duplication does not change the average.
            dom.Columns.AddExpression("avg(AccountBill_Detail.Price)", "AccountBill_Price");
            dom.Columns.AddExpression("avg(SaleOutStore_Detail.Price)", "SaleOutStore_Price");
            // For example, a billed price of 5 and outbound lines priced 6 and 8 give an outbound
            // average of 7 and a PriceDiff of 2.
            dom.Columns.AddExpression("avg(SaleOutStore_Detail.Price)-avg(AccountBill_Detail.price)", "PriceDiff");
            // Continuing the example with MainUnitNum 10 on the bill line, the sum over 2 joined
            // rows is 20. That gives (7-5)*20/2 = 20, evaluated left to right as 40/2.
            dom.Columns.AddExpression("(avg(SaleOutStore_Detail.Price)-avg(AccountBill_Detail.price))*sum(AccountBill_Detail.MainUnitNum)/count(distinct SaleOutStore_Detail.ID)", "MoneyDiff");
            dom.Columns.AddExpression("sum(AccountBill_Detail.UnitNum)/count(distinct SaleOutStore_Detail.ID)", "UnitNum");
            dom.Columns.AddExpression("AccountBill_Detail.Unit", "Unit");

            return dom;
        }

        #region Prop

        /// <summary>
        /// 帐单号
        /// </summary>
        [LogicName("帐单号")]
        public long? AccountBill_ID { get; set; }

        /// <summary>
        /// 销售出库单号
        /// </summary>
        [LogicName("销售出库单号")]
        public long? SaleOutStore_ID { get; set; }

        /// <summary>
        /// 存货ID
        /// </summary>
        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// 辅单位数量
        /// </summary>
        [LogicName("辅单位数量")]
        [DFPrompt("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// 主单位数量
        /// </summary>
        [LogicName("主单位数量")]
        [DFPrompt("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 报价数量
        /// </summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        [LogicName("报价单位")] 
        public string Unit { get; set; }
        /// <summary>
        /// 入帐单价
        /// </summary>
        [LogicName("入帐单价")]
        public Money<decimal>? AccountBill_Price { get; set; }
        /// <summary>
        /// 出库单价
        /// </summary>

        [LogicName("出库单价")]
        public Money<decimal>? SaleOutStore_Price
        {
            get;
            set;
        }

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

        #endregion
    }
}
