/*
 * Builds a view that totals sale outbound lines per sale forecast detail. Only outbound bills in
 * the 已审核 or 已完毕 state are included. Outbound lines reach a forecast detail through the order line
 * they reference. The query groups by that order line's BigBuyerPreOrder_Detail_ID. The sums and
 * the average are added as raw SQL after Build.
 */
using System.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售预报与销售预报明细之间存在一对多的关系，该视图计算一个销售预报明细对应的出库数量，金额
    /// </summary>
    [LogicName("销售预报_出库数量_视图")]
    [DFClass]
    [MapToView]
    public class BigBuyerPreOrder_OutStoreNum_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            var outStoreDetail = new JoinAlias("SaleOutStore_Detail", typeof(SaleOutStore_Detail));
            var outStore = new JoinAlias("SaleOutStore", typeof(SaleOutStore));
            var orderDetail = new JoinAlias("Order_Detail", typeof(Order_Detail));

            DQueryDom dqueryDom = new DQueryDom(outStoreDetail);
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStore), DQCondition.EQ(outStoreDetail, "SaleOutStore_ID", outStore, "ID"));
            // Outbound lines are dropped by this inner join when their Order_DetailID matches no
            // order line, so they never count toward a forecast detail.
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(orderDetail), DQCondition.EQ(outStoreDetail, "Order_DetailID", orderDetail, "ID"));

            // Only the group key is selected before Build. The aggregates are appended below.
            dqueryDom.Columns.Add(DQSelectColumn.Field("BigBuyerPreOrder_Detail_ID", orderDetail));

            ((DQGroupCondition)dqueryDom.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(outStore, "BillState", 单据状态.已审核),
                                                                              DQCondition.EQ(outStore, "BillState", 单据状态.已完毕)));
            dqueryDom.GroupBy.Expressions.Add(DQExpression.Field(orderDetail, "BigBuyerPreOrder_Detail_ID"));

            ((DQGroupCondition)dqueryDom.Where).Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(orderDetail, "BigBuyerPreOrder_Detail_ID")));


            // The appended aggregates are raw SQL. They depend on the GROUP BY set before Build
            // and on the alias "SaleOutStore_Detail", so renaming that JoinAlias breaks them.
            SelectDom selectDom = (SelectDom)dqueryDom.Build();
            selectDom.Columns.AddExpression("Sum(SaleOutStore_Detail.UnitNum)", "UnitNum");
            selectDom.Columns.AddExpression("Sum(SaleOutStore_Detail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            // This is an unweighted average of line prices. Lines priced 8 and 12 give 10,
            // whatever their quantities.
            selectDom.Columns.AddExpression("AVG(SaleOutStore_Detail.Price)", "Price");
            selectDom.Columns.AddExpression("Sum(SaleOutStore_Detail.Money)", "Money");
            return selectDom;
        }
        public long? BigBuyerPreOrder_Detail_ID { get; set; }

        [LogicName("出库报价数量")]
        public Forks.Utils.Money<decimal>? UnitNum { get; set; }

        [LogicName("出库价格")]
        public Forks.Utils.Money<decimal>? Price { get; set; }

        public Forks.Utils.Money<decimal>? SecondaryUnit1Num { get; set; }

        [LogicName("出库金额")]
        public Forks.Utils.Money<金额>? Money { get; set; }
    }
}
