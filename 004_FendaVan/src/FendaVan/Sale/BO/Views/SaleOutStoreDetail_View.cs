/*
 * Builds the SQL for a view with one row per SaleOutStore_Detail line, limited to bills whose
 * BillState is 单据状态.已完毕 or 单据状态.已审核. CreateView roots the query on SaleOutStore and joins its
 * detail lines, Order, Store and Buyer. It then builds the SelectDom and appends columns, so
 * bill-level fields repeat on every detail row of the same bill. The class declares no properties
 * itself and inherits its members from OrderSaleOutStoreDifference_Union_View.
 */
using System.Linq;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks;
using Forks.Utils.Data;
using System.Data.OleDb;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 出库单视图
    /// </summary>
    [LogicName("出库单视图")]
    [MapToView]
    [DFClass]
    public class SaleOutStoreDetail_View : OrderSaleOutStoreDifference_Union_View, FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// The BillState filter is added to the DQueryDom before Build so that it lands in the
        /// built select. Columns are appended only after Build.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias alias1 = new JoinAlias("SaleOutStore", typeof(SaleOutStore));
            // The Order source is aliased "_order", so column text must say "_order.BillState" and
            // not "Order.BillState".
            JoinAlias alias2 = new JoinAlias("_order", typeof(Order));
            JoinAlias alias3 = new JoinAlias("SaleOutStore_Detail", typeof(SaleOutStore_Detail));
            JoinAlias alias4 = new JoinAlias("Store", typeof(Store));
            JoinAlias alias5 = new JoinAlias("Buyer", typeof(Buyer));

            // SaleOutStore is the root, and every join condition below refers to it directly. The
            // joins can therefore be reordered without breaking their ON conditions.
            DQueryDom dqueryDom = new DQueryDom(alias1);

            //连接语句
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias3), DQCondition.EQ(alias1, "ID", alias3, "SaleOutStore_ID"));
            // Order is joined through SaleOutStore.Order_ID, so each row can show that order's
            // BillState as OrderBillState beside the bill's own columns.
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias2), DQCondition.EQ(alias1, "Order_ID", alias2, "ID"));
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias4), DQCondition.EQ(alias1, "Store_ID", alias4, "ID"));
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias5), DQCondition.EQ(alias1, "Buyer_ID", alias5, "ID"));

            //Where语句
            ((DQGroupCondition)dqueryDom.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(alias1, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕),
                DQCondition.EQ(alias1, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核)));
            


            // BillType is not read from any table. The type ID that DmoTypeIDAttribute returns for
            // SaleOutStore is pasted into the SQL text as a literal cast to smallint, so every row
            // carries the same value.
            SelectDom selectDom = (SelectDom)dqueryDom.Build();
            

            ////订单类型
            selectDom.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(SaleOutStore)) + " as smallint)", "BillType");
            //订单状态
            selectDom.Columns.AddExpression("_order.BillState", "OrderBillState");
            //到货日期
            selectDom.Columns.AddExpression("SaleOutStore.ArriveTime", "ArriveTime");
            //订货日期
            selectDom.Columns.AddExpression("SaleOutStore.OrderTime", "OrderTime");
            //装车日期
            selectDom.Columns.AddExpression("SaleOutStore.LoadTime", "LoadTime");
            //销售订单
            selectDom.Columns.AddExpression("SaleOutStore.Order_ID", "Order_ID");
            //运输方式
            selectDom.Columns.AddExpression("SaleOutStore.SystemSign_ID", "SystemSign_ID");
            //摘要
            selectDom.Columns.AddExpression("SaleOutStore.Summary", "Remark");
            //核算单位
            selectDom.Columns.AddExpression("Store.AccountingUnit_ID", "AccountingUnit_ID");
            //仓库
            selectDom.Columns.AddExpression("Store.ID", "Store_ID");
            //供应科室
            selectDom.Columns.AddExpression("SaleOutStore.HeadOffice_ID", "HeadOffice_ID");
            //客户
            selectDom.Columns.AddExpression("SaleOutStore.Buyer_ID", "Buyer_ID");
            //客户分类
            selectDom.Columns.AddExpression("Buyer.BuyerClass_ID", "BuyerClass_ID");
            ////客户地区
            selectDom.Columns.AddExpression("Buyer.Zone_ID", "Zone_ID");
            ////部门
            selectDom.Columns.AddExpression("SaleOutStore.Dept_ID", "Dept_ID");
             ////人员
            selectDom.Columns.AddExpression("SaleOutStore.Staff_ID", "Staff_ID");
            //存货
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Goods_ID", "Goods_ID");
            //主数量
            selectDom.Columns.AddExpression("SaleOutStore_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            //主单位
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Unit", "Unit");
             //数量
            selectDom.Columns.AddExpression("SaleOutStore_Detail.UnitNum", "UnitNum");
            //底数
            selectDom.Columns.AddExpression("SaleOutStore_Detail.MainUnitNum", "MainUnitNum");
            //送货类型
            selectDom.Columns.AddExpression("SaleOutStore.TakeGoods_Type", "TakeGoods_Type");
            //批次
            selectDom.Columns.AddExpression("SaleOutStore_Detail.BatchNo_ID", "BatchNo_ID");
            //返利后金额
            selectDom.Columns.AddExpression("SaleOutStore_Detail.RebatedMoney", "RebatedMoney");
            //返利前金额
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Money", "Money");
            //返利金额
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Rebate", "Rebate");
            
           
            // The customer comes from SaleOutStore.Buyer_ID, while BuyerClass_ID and Zone_ID come
            // from the joined Buyer row. The amounts Money, Rebate and RebatedMoney are copied
            // from the detail line as stored, with no arithmetic between them in the view.
            return selectDom;
        }
    }
}
