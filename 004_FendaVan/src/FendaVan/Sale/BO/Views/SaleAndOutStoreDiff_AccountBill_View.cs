/*
 * Defines a report row shape for differences between sales and outbound stock, plus one child view
 * that fills it from account bills. The union class names its child view types through
 * GetChildViewType. The child builds its own SQL in CreateView, with column aliases that match the
 * union class's property names. The account-bill child takes only approved or finished bills and
 * keeps only lines tied to an outbound record through the linker table. It groups those lines by
 * linked outbound record, goods and batch, and sums their quantities and amounts.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using DomainObjects2 = Forks.EnterpriseServices.DomainObjects2;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售与出库差异_合并_视图(DFView)
    /// 报表，用于显示销售与出库差异的视图。
    /// </summary>
    [DFClass]
    [MapToView]
    [LogicName("销售与出库差异_合并_视图")]
    public class SaleAndOutStoreDiff_Union_View : ICreateUnionView
    {
        /// <summary>
        /// Returns a new array on each call, naming the single child view type that supplies rows
        /// to this union.
        /// </summary>
        public virtual Type[] GetChildViewType()
        {
            return new Type[]
                   {
                       typeof (SaleAndOutStoreDiff_AccountBill_View)
                   };
        }

        [LogicName("单据类型")]
        public string BillType { get; set; } //BillType

        [LogicName("往来会计单位ID")]
        [DFPrompt("往来会计单位")]
        public long? OtherAccountingUnit_ID { get; set; } //OtherAccountingUnit_ID

        [LogicName("出库单号")]
        public long? SaleOutStore_ID { get; set; } //SaleOutStore_ID

        [LogicName("存货ID")]
        public long? Goods_ID { get; set; } //Goods_ID

        /// <summary>
        /// BatchNo_ID is part of the child's grouping key, so each row covers one batch of one
        /// goods item for one linked outbound record.
        /// </summary>
        public long? BatchNo_ID { get; set; } //BatchNo_ID

        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; } //UnitNum

        public Money<decimal>? SecondaryUnit1Num { get; set; }//SecondaryUnit1Num

        /// <summary>
        /// In the account-bill child, Price is the plain average of line prices and is not weighted
        /// by quantity: lines priced 10 and 20 give 15 whatever their quantities.
        /// </summary>
        public Money<decimal>? Price { get; set; } //Price

        [LogicName("主单位数量")]
        public Money<decimal>? MainUnitNum { get; set; } //MainUnitNum

        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        [LogicName("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }

        public string Remark { get; set; }

    }

    /// <summary>
    /// 销售与出库差异_帐单_视图(DFView)
    /// 报表，用于显示销售与出库差异的视图。
    /// </summary>
    [DFClass]
    [LogicName("销售与出库差异_帐单_视图")]
    [MapToView]
    public class SaleAndOutStoreDiff_AccountBill_View : SaleAndOutStoreDiff_Union_View, ICreateView
    {
        /// <summary>
        /// Works in two stages: DQueryDom handles joins, filters and grouping, and the built
        /// SelectDom then gets raw SQL column expressions.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            JoinAlias accountBillDetail = new JoinAlias("accountBillDetail", typeof(AccountBill_Detail));
            // The alias strings "accountBillDetail" and "_link" reappear as literal text in the
            // column expressions below, so renaming an alias means changing those strings too.
            JoinAlias link = new JoinAlias("_link", typeof(AccountBillSaleOutStoreLinker));

            DomainObjects2.DQuery.DQueryDom dQueryDom = new DomainObjects2.DQuery.DQueryDom(accountBillDetail);
            dQueryDom.From.AddJoin(JoinType.Inner, new DomainObjects2.DQuery.DQDmoSource(accountBill), DomainObjects2.DQuery.DQCondition.EQ(accountBill, "ID", accountBillDetail, "AccountBill_ID"));
            // The inner join keeps only detail lines whose SaleOutStore_ID equals a linker
            // UniqueID; lines with no match are dropped.
            dQueryDom.From.AddJoin(JoinType.Inner, new DomainObjects2.DQuery.DQDmoSource(link), DomainObjects2.DQuery.DQCondition.EQ(accountBillDetail, "SaleOutStore_ID", link, "UniqueID"));
            ((DomainObjects2.DQuery.DQGroupCondition)dQueryDom.Where).Conditions.Add(
                DomainObjects2.DQuery.DQCondition.Or(
                    DomainObjects2.DQuery.DQCondition.EQ(accountBill, "BillState", 单据状态.已审核),
                    DomainObjects2.DQuery.DQCondition.EQ(accountBill, "BillState", 单据状态.已完毕)
                )
            );
            ((DomainObjects2.DQuery.DQGroupCondition)dQueryDom.Where).Conditions.Add(DomainObjects2.DQuery.DQCondition.IsNotNull(DomainObjects2.DQuery.DQExpression.Field(link, "UniqueID")));

            // Each non-aggregated, non-constant column selected below (UniqueID, Goods_ID,
            // BatchNo_ID) must appear in this grouping, or the grouped SQL is invalid.
            dQueryDom.GroupBy.Expressions.Add(DomainObjects2.DQuery.DQExpression.Field(link, "UniqueID"));
            dQueryDom.GroupBy.Expressions.Add(DomainObjects2.DQuery.DQExpression.Field(accountBillDetail, "Goods_ID"));
            dQueryDom.GroupBy.Expressions.Add(DomainObjects2.DQuery.DQExpression.Field(accountBillDetail, "BatchNo_ID"));

            // The cast to SelectDom is what lets raw column expressions be appended after the
            // query is built.
            SelectDom selectDom = (SelectDom)dQueryDom.Build();
            selectDom.Columns.AddExpression("'帐单'", "BillType");
            // This child sets OtherAccountingUnit_ID to null on every row, and Remark to an empty
            // string.
            selectDom.Columns.AddExpression("null", "OtherAccountingUnit_ID");
            selectDom.Columns.AddExpression("accountBillDetail.BatchNo_ID", "BatchNo_ID");
            // The linker's UniqueID is exposed as SaleOutStore_ID, which ties each row to its
            // matched outbound record.
            selectDom.Columns.AddExpression("_link.UniqueID", "SaleOutStore_ID");
            selectDom.Columns.AddExpression("accountBillDetail.Goods_ID", "Goods_ID");
            selectDom.Columns.AddExpression("sum(accountBillDetail.MainUnitNum)", "MainUnitNum");//主单位数量
            selectDom.Columns.AddExpression("sum(accountBillDetail.UnitNum)", "UnitNum");//报价数量
            selectDom.Columns.AddExpression("sum(accountBillDetail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            selectDom.Columns.AddExpression("avg(accountBillDetail.Price)", "Price");
            selectDom.Columns.AddExpression("sum(accountBillDetail.Money)", "Money");
            selectDom.Columns.AddExpression("''", "Remark");
            selectDom.Columns.AddExpression("sum(accountBillDetail.RebatedMoney)", "RebatedMoney");

            return selectDom;
        }
    }

}
