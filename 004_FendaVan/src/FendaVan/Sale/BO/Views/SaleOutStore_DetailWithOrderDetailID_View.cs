/*
 * Builds the SQL for a database view that totals sales outbound detail lines per sales order
 * detail line, counting only lines whose outbound bill is in state 已审核 or 已完毕. CreateView joins
 * each detail line to its header bill, groups by Order_DetailID, and then appends aggregate
 * columns to the built select as raw SQL. The properties are filled from the view columns of the
 * same names.
 */
using System;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils.Data;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售出库单_出库数量(带订单明细ID)_视图
    /// </summary>
    [MapToView, DFClass]
    [LogicName("销售出库单_出库数量(带订单明细ID)_视图")]
    public class SaleOutStore_DetailWithOrderDetailID_View : ICreateView
    {
        /// <summary>
        /// Produces the view's SELECT. The header join supplies both BillState for the filter and
        /// LoadTime for the Max column.
        /// </summary>
        public ISqlDom CreateView()
        {
            //创建表明名
            var detail = new JoinAlias("SaleOutStore_Detail", typeof(SaleOutStore_Detail));
            // The alias strings "SaleOutStore" and "SaleOutStore_Detail" must match the table
            // prefixes in the raw expressions below. Renaming an alias alone would leave those
            // expressions pointing at a name the query no longer has.
            var star = new JoinAlias("SaleOutStore", typeof(SaleOutStore));

            var dq = new DQueryDom(detail);

            // This is an inner join, so a detail line whose SaleOutStore_ID has no header row is
            // left out of every total.
            dq.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(star), DQCondition.EQ(detail, "SaleOutStore_ID", star, "ID"));

            dq.Columns.Add(DQSelectColumn.Field("Order_DetailID", detail));

            // Bills in any other state contribute nothing. An order detail line whose outbound
            // bills are all in other states gets no row at all.
            dq.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(star, "BillState", 单据状态.已审核), DQCondition.EQ(star, "BillState", 单据状态.已完毕)));

            // Order_DetailID is the only grouping key, so each order detail line gets one row no
            // matter how many outbound bills touched it. Under SQL grouping, detail lines with a
            // null Order_DetailID fall together into one row.
            dq.GroupBy.Expressions.Add(DQExpression.Field(detail, "Order_DetailID"));

            // The aggregates are added after Build as raw expressions rather than as DQuery
            // columns. They therefore sit outside the DQuery column list and rely only on the
            // alias names.
            var result = (SelectDom)dq.Build();

            // LoadTime is the latest load time among the grouped bills. For example, two bills
            // loaded on different days give the later one.
            result.Columns.AddExpression("Max(SaleOutStore.LoadTime)", "LoadTime");
            result.Columns.AddExpression("Sum(SaleOutStore_Detail.UnitNum)", "UnitNum");
            result.Columns.AddExpression("Sum(SaleOutStore_Detail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            // Price is a plain average of the line prices, not weighted by quantity. For example,
            // a line at 10 with qty 1 and a line at 20 with qty 9 give 15.
            result.Columns.AddExpression("AVG(SaleOutStore_Detail.Price)", "Price");
            result.Columns.AddExpression("Sum(SaleOutStore_Detail.Money)", "Money");
            result.Columns.AddExpression("Sum(SaleOutStore_Detail.MainUnitNum)", "MainUnitNum");

            return result;
        }

        #region Prop

        /// <summary>
        /// 销售订单明细ID
        /// </summary>
        [LogicName("销售订单明细ID")]
        public long? Order_DetailID { get; set; }

        /// <summary>
        /// 出库报价数量
        /// </summary>
        [LogicName("出库报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        /// <summary>
        /// 出库辅数量
        /// </summary>
        [LogicName("出库辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// 出库数量
        /// </summary>
        [LogicName("出库数量")]
        public Money<decimal>? MainUnitNum { get; set; }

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
        /// 单据载入时间（销售单单据最晚日期）
        /// </summary>
        public DateTime? LoadTime { get; set; }
        #endregion
    }
}
