/*
 * Builds a view that totals order lines per sale forecast detail. Lines are taken only from orders
 * in the 已审核 or 已完毕 state. The view joins order lines to their orders and groups them by
 * BigBuyerPreOrder_Detail_ID. For each group it sums the quantities and money and averages the
 * price. Each property receives the aggregate column with the same name.
 */
using System.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售预报与销售预报明细之间存在一对多的关系，该视图计算一个销售预报明细对应的订单存在多少数量，金额
    /// </summary>
    [LogicName("销售预报_订货数量_视图")]
    [DFClass]
    [MapToView]
    public class BigBuyerPreOrder_OrderNum_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            var orderDetail = new JoinAlias("Order_Detail", typeof(Order_Detail));
            var order = new JoinAlias("Order", typeof(Order));
            DQueryDom dqueryDom = new DQueryDom(orderDetail);
            // The order header is joined only so its BillState can be tested. None of its fields
            // are selected.
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(order), DQCondition.EQ(orderDetail, "Order_ID", order, "ID"));

            dqueryDom.Columns.Add(DQSelectColumn.Field("BigBuyerPreOrder_Detail_ID", orderDetail));
            dqueryDom.Columns.Add(DQSelectColumn.Sum(orderDetail, "UnitNum", "UnitNum"));
            dqueryDom.Columns.Add(DQSelectColumn.Sum(orderDetail, "SecondaryUnit1Num", "SecondaryUnit1Num"));
            // Price is a plain average of the line prices, not weighted by quantity. Lines priced
            // 10 (qty 1) and 20 (qty 9) average to 15.
            dqueryDom.Columns.Add(DQSelectColumn.Avg(orderDetail, "Price", "Price"));
            dqueryDom.Columns.Add(DQSelectColumn.Sum(orderDetail, "Money", "Money"));
            ((DQGroupCondition)dqueryDom.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(order, "BillState", 单据状态.已审核),
                                                                              DQCondition.EQ(order, "BillState", 单据状态.已完毕)));

            // The group key is the only non-aggregate column. Adding another plain column would
            // also require adding it here.
            dqueryDom.GroupBy.Expressions.Add(DQExpression.Field(orderDetail, "BigBuyerPreOrder_Detail_ID"));
            ((DQGroupCondition)dqueryDom.Where).Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(orderDetail, "BigBuyerPreOrder_Detail_ID")));


            return (SelectDom)dqueryDom.Build();
        }
        public long? BigBuyerPreOrder_Detail_ID { get; set; }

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
