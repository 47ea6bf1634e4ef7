/*
 * Builds the SQL Server select that supplies order-side rows to the union view it inherits from.
 * Each order is inner-joined to its detail lines and its buyer, and only orders in state 已完毕 or
 * 已审核 are kept. Every column is then added as a raw expression and aliased to a property name of
 * the inherited union view. Each detail line gives one row, and the order header values repeat on
 * every line of that order.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Sale.BO.Views
{
    [LogicName("订单视图")]
    [MapToView]
    [DFClass]
    public class OrderSaleOutStoreDifference_OrderDetail_View : OrderSaleOutStoreDifference_Union_View, FendaVan.WebPluginFramework.ICreateView
    {
        public ISqlDom CreateView()
        {
            // The alias strings "_Order", "Order_Detail" and "Buyer" are also written literally in
            // the column expressions below, so renaming an alias means editing those strings too.
            JoinAlias order_Info = new JoinAlias("_Order", typeof(FendaVan.Sale.BO.Order));
            JoinAlias order_Detail = new JoinAlias("Order_Detail", typeof(FendaVan.Sale.BO.Order_Detail));
            JoinAlias buyer = new JoinAlias("Buyer", typeof(FendaVan.Sale.BO.Buyer));

            DQueryDom query = new DQueryDom(order_Info);

            // An inner join means an order with no detail lines gives no rows at all.
            query.From.AddJoin(JoinType.Inner,
                new DQDmoSource(order_Detail),
                DQCondition.EQ(order_Info, "ID", order_Detail, "Order_ID"));
            // The buyer join is also inner, so an order whose Buyer_ID matches no Buyer row is
            // left out.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(buyer), DQCondition.EQ(order_Info, "Buyer_ID", buyer, "ID"));
            query.Where.Conditions.Add(DQCondition.Or(new IDQExpression[]
			{
				DQCondition.EQ(order_Info, "BillState", 单据状态.已完毕),
                DQCondition.EQ(order_Info, "BillState", 单据状态.已审核)
			}));
            // The query is built for SQL Server before any columns are added, and the cast to
            // SelectDom lets raw column expressions be appended to it.
            SelectDom sel = (SelectDom)query.Build(DbProviderType.SQLServer, DbmsType.SQLServer);
            Int16 formatID = DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.Order));
            // BillType is the same on every row: the Order type ID, cast to smallint to match the
            // Int16 BillType property. This tags each union row that comes from this view as an
            // order row.
            sel.Columns.AddExpression("cast(" + formatID + " as smallint)", "BillType");
            sel.Columns.AddExpression("_Order.BillState", "OrderBillState");
            sel.Columns.AddExpression("_Order.ArriveTime", "ArriveTime");
            sel.Columns.AddExpression("_Order.OrderTime", "OrderTime");
            sel.Columns.AddExpression("_Order.LoadTime", "LoadTime");
            sel.Columns.AddExpression("_Order.ID", "Order_ID");
            sel.Columns.AddExpression("_Order.Remark", "Remark");
            sel.Columns.AddExpression("_Order.AccountingUnit_ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("_Order.HeadOffice_ID", "HeadOffice_ID");
            sel.Columns.AddExpression("_Order.SystemSign_ID", "SystemSign_ID");
            // The order's OutStore_ID is given the alias Store_ID, which is the name the union
            // view declares.
            sel.Columns.AddExpression("_Order.OutStore_ID", "Store_ID");
            sel.Columns.AddExpression("_Order.Buyer_ID", "Buyer_ID");
            // Buyer class and zone come from the joined Buyer row, not from the order header.
            sel.Columns.AddExpression("Buyer.BuyerClass_ID","BuyerClass_ID");
            sel.Columns.AddExpression("Buyer.Zone_ID", "Zone_ID");
            sel.Columns.AddExpression("_Order.Dept_ID", "Dept_ID");
            sel.Columns.AddExpression("_Order.Staff_ID", "Staff_ID");
            sel.Columns.AddExpression("Order_Detail.Goods_ID", "Goods_ID");
            sel.Columns.AddExpression("Order_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            sel.Columns.AddExpression("Order_Detail.Unit", "Unit");
            sel.Columns.AddExpression("Order_Detail.UnitNum", "UnitNum");
            sel.Columns.AddExpression("Order_Detail.MainUnitNum", "MainUnitNum");
            sel.Columns.AddExpression("_Order.TakeGoods_Type", "TakeGoods_Type");
            sel.Columns.AddExpression("Order_Detail.BatchNo_ID", "BatchNo_ID");

            // Money, rebate and rebated money are taken from the detail line, so each row carries
            // that line's amounts.
            sel.Columns.AddExpression("Order_Detail.RebatedMoney", "RebatedMoney");
            sel.Columns.AddExpression("Order_Detail.Money", "Money");
            sel.Columns.AddExpression("Order_Detail.Rebate", "Rebate");

            return sel;
        }
    }
}
