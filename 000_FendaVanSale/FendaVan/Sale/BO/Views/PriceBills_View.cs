/*
 * Builds the view that pairs each price bill's buyers with its goods, giving one distinct row per
 * buyer, goods and bill. A lookup by buyer and goods therefore finds the price bills that cover
 * both.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>价格单_视图：价格单适用的购货客户与价格单上的存货</summary>
    [DFClass, MapToView, LogicName("价格单_视图")]
    public class PriceBills_View : ICreateView
    {
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("促销单ID")] public long? PriceBill_ID { get; set; }

        public ISqlDom CreateView()
        {
            var buyer = new JoinAlias("buyer", typeof(PriceBill_Buyer));
            var goods = new JoinAlias("goods", typeof(PriceBill_Goods));
            var dom = new DQueryDom(buyer);
            // Inner join on PriceBill_ID. A bill with 3 buyers and 4 goods gives 12 rows, and a
            // bill lacking either gives none.
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(goods), DQCondition.EQ(goods, "PriceBill_ID", buyer, "PriceBill_ID"));
            dom.Columns.Add(DQSelectColumn.Field("Buyer_ID", buyer));
            dom.Columns.Add(DQSelectColumn.Field("Goods_ID", goods));
            dom.Columns.Add(DQSelectColumn.Field("PriceBill_ID", buyer));
            // Removes repeated triples, such as goods entered twice on one bill.
            dom.Distinct = true;
            return dom.Build();
        }
    }
}
