/*
 * Builds a view that sums, for each account-bill goods detail line, the money, quantity and quoted
 * quantity already written off. It inner joins each write-off goods detail to its write-off bill,
 * keeps only audited or finished bills, and groups by AccountBill_Detail_ID.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using 单据状态 = FendaVan.WPFFrameworks.NameValueTemplate.单据状态;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>帐单存货明细已核销金额_视图：每行帐单存货明细在已审核、已完毕的核销单上已核销的金额和数量</summary>
    [DFClass, MapToView, LogicName("帐单存货明细已核销金额_视图")]
    public class CancelAccount_AlreadyCanceledMoney_GoodsDetail_View : ICreateView
    {
        [LogicName("帐单明细")] public long? AccountBill_Detail_ID { get; set; }
        [LogicName("已核销金额")] public Money<金额>? AlreadyCanceledMoney { get; set; }
        [LogicName("已核销数量")] public Money<decimal>? AlreadyCanceledNum { get; set; }
        [LogicName("已核销报价数量")] public Money<decimal>? AlreadyCanceledUnitNum { get; set; }

        public ISqlDom CreateView()
        {
            var detail = new JoinAlias("goodsDetail", typeof(CancelAccount_AccountBillGoodsDetail));
            var cancelAccount = new JoinAlias("cancelAccount", typeof(CancelAccount));
            var dom = new DQueryDom(detail);
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(cancelAccount), DQCondition.EQ(cancelAccount, "ID", detail, "CancelAccount_ID"));
            // A write-off in any other state adds nothing to the totals.
            dom.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(cancelAccount, "BillState", 单据状态.已审核), DQCondition.EQ(cancelAccount, "BillState", 单据状态.已完毕)));
            dom.Columns.Add(DQSelectColumn.Field("AccountBill_Detail_ID", detail));
            // Example: a detail line written off for 40 on an audited bill and 60 on a finished
            // bill gives AlreadyCanceledMoney of 100.
            dom.Columns.Add(DQSelectColumn.Sum(detail, "ThisTimeCanceledMoney", "AlreadyCanceledMoney"));
            dom.Columns.Add(DQSelectColumn.Sum(detail, "ThisTimeCanceledNum", "AlreadyCanceledNum"));
            dom.Columns.Add(DQSelectColumn.Sum(detail, "ThisTimeCanceledUnitNum", "AlreadyCanceledUnitNum"));
            // Grouping only on AccountBill_Detail_ID lets the three SUMs total across every
            // qualifying write-off, so each other output column has to stay an aggregate.
            dom.GroupBy.Expressions.Add(DQExpression.Field(detail, "AccountBill_Detail_ID"));
            return dom.Build();
        }
    }
}
