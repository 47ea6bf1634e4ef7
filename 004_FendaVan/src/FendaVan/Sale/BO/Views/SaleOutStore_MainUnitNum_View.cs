/*
 * Builds the SQL for a view that totals sales outbound detail lines per sales order, goods item
 * and present flag. Only lines whose outbound bill is in state 已审核 or 已完毕 are counted. CreateView
 * joins detail lines to their header for Order_ID and BillState, groups, and then appends sum and
 * average columns as raw SQL.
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

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售出库单_出库数量_视图
    /// </summary>
    [MapToView, DFClass]
    [LogicName("销售出库单_出库数量_视图")]
    public class SaleOutStore_MainUnitNum_View : ICreateView
    {
        /// <summary>
        /// Returns one row per distinct (Order_ID, Goods_ID, IsPresent) among qualifying lines.
        /// </summary>
        public ISqlDom CreateView()
        {
            //创建表明名

            var detail = new JoinAlias("SaleOutStore_Detail", typeof(SaleOutStore_Detail));
            var star = new JoinAlias("SaleOutStore", typeof(SaleOutStore));

            var dq = new DQueryDom(detail);
            // The inner join drops detail lines that have no matching header.
            dq.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(star), DQCondition.EQ(detail, "SaleOutStore_ID", star, "ID"));

            // Order_ID comes from the header, not the detail line, so it is read through the
            // "SaleOutStore" alias.
            dq.Columns.Add(DQSelectColumn.Field("Order_ID", star, "Order_ID"));
            dq.Columns.Add(DQSelectColumn.Field("Goods_ID", detail));
            // IsPresent is both selected and grouped. A present and a normal line of the same
            // goods on the same order therefore yield two rows. For example, goods G with 5 normal
            // units and 1 present unit gives a row with 5 and a row with 1.
            dq.Columns.Add(DQSelectColumn.Field("IsPresent", detail));
            dq.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(star, "BillState", 单据状态.已审核), DQCondition.EQ(star, "BillState", 单据状态.已完毕)));

            // Each selected plain column must also appear in GROUP BY for the aggregate query to
            // be valid. That is why all three keys are listed here.
            dq.GroupBy.Expressions.Add(DQExpression.Field(star, "Order_ID"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(detail, "Goods_ID"));


            dq.GroupBy.Expressions.Add(DQExpression.Field(detail, "IsPresent"));

            // The raw expressions below use the alias names given above, so those names and these
            // strings must change together.
            var result = (SelectDom)dq.Build();

            // For example, two qualifying bills for the same order each shipping 5 normal units of
            // goods G give one row with UnitNum 10.
            result.Columns.AddExpression("Sum(SaleOutStore_Detail.UnitNum)", "UnitNum");
            result.Columns.AddExpression("Sum(SaleOutStore_Detail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            // This is an unweighted average of line prices across every line in the group.
            result.Columns.AddExpression("AVG(SaleOutStore_Detail.Price)", "Price");
            result.Columns.AddExpression("Sum(SaleOutStore_Detail.Money)", "Money");

            return result;
        }

        #region Prop

        /// <summary>
        /// 销售订单ID
        /// </summary>
        [LogicName("销售订单ID")]
        public long? Order_ID { get; set; }

        /// <summary>
        /// 存货ID
        /// </summary>
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// 出库报价数量
        /// </summary>
        [LogicName("出库报价数量")]
        public Money<decimal>? UnitNum { get; set; }


        /// <summary>
        /// 出库价格
        /// </summary>
        [LogicName("出库价格")]
        public Money<decimal>? Price { get; set; }

        /// <summary>
        /// 出库金额
        /// </summary>
        [LogicName("出库金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// 赠品
        /// </summary>
        [LogicName("赠品")]
        public bool? IsPresent { get; set; }
        #endregion
    }
}
