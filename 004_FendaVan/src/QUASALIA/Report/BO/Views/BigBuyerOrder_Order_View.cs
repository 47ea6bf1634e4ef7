/*
 * Builds a view that totals order lines for each combination of big-buyer forecast, order and
 * goods. Only orders in the 已审核 or 已完毕 state are included. Order lines are joined to their orders
 * to read the forecast ID and state. Quantities and money are then summed and the price averaged
 * per group. The three plain columns are exactly the three group keys.
 */
using System.Linq;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices;
using FendaVan.WebPluginFramework;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 大客户销售预报与订单存在对应关系，该视图用来统计大客户销售预报对应的订单存在多少
    /// </summary>
    [LogicName("销售预报_订单_视图")]
    [DFClass]
    [MapToView]
    public class BigBuyerOrder_Order_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            var orderDetail = new JoinAlias("Order_Detail", typeof(Order_Detail));
            var order = new JoinAlias("Order", typeof(Order));
            DQueryDom dqueryDom = new DQueryDom(orderDetail);
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(order), DQCondition.EQ(orderDetail, "Order_ID", order, "ID"));

            // BigBuyerPreOrder_ID comes from the order header, not the line. There is no IsNotNull
            // filter here, so orders without a forecast form groups with a null
            // BigBuyerPreOrder_ID.
            dqueryDom.Columns.Add(DQSelectColumn.Field("BigBuyerPreOrder_ID", order));
            dqueryDom.Columns.Add(DQSelectColumn.Field("Order_ID", orderDetail));
            dqueryDom.Columns.Add(DQSelectColumn.Field("Goods_ID", orderDetail));

            dqueryDom.Columns.Add(DQSelectColumn.Sum(orderDetail, "UnitNum", "UnitNum"));
            dqueryDom.Columns.Add(DQSelectColumn.Sum(orderDetail, "SecondaryUnit1Num", "SecondaryUnit1Num"));
            // Price is averaged without weighting by quantity.
            dqueryDom.Columns.Add(DQSelectColumn.Avg(orderDetail, "Price", "Price"));
            dqueryDom.Columns.Add(DQSelectColumn.Sum(orderDetail, "Money", "Money"));
            ((DQGroupCondition)dqueryDom.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(order, "BillState", 单据状态.已审核), 
                                                                              DQCondition.EQ(order, "BillState", 单据状态.已完毕)));

            // One row results per goods within each order. For example, two lines of the same
            // goods on one order collapse into one row with their UnitNum added together.
            dqueryDom.GroupBy.Expressions.Add(DQExpression.Field(order, "BigBuyerPreOrder_ID"));
            dqueryDom.GroupBy.Expressions.Add(DQExpression.Field(orderDetail, "Goods_ID"));
            dqueryDom.GroupBy.Expressions.Add(DQExpression.Field(orderDetail, "Order_ID"));

            return (SelectDom)dqueryDom.Build();
        }

        /// <summary>
        /// Order_ID is the inner-join key, so a surviving row always carries a value for it.
        /// </summary>
        public long Order_ID { get; set; }
        public long Goods_ID { get; set; }

        [LogicName("大客户销售预报ID")]
        public long? BigBuyerPreOrder_ID { get; set; }

        [LogicName("订单报价数量")]
        public Forks.Utils.Money<decimal>? UnitNum { get; set; }

        [LogicName("订单辅单位数量")]
        public Forks.Utils.Money<decimal>? SecondaryUnit1Num { get; set; }

        [LogicName("订单价格")]
        public Forks.Utils.Money<decimal>? Price { get; set; }

        [LogicName("订单金额")]
        public Forks.Utils.Money<金额>? Money { get; set; }
    }
}
