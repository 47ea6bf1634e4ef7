/*
 * Defines a database view with one row per bill. The row holds the highest cancellation record ID
 * linked to that bill and that record's time. CreateView groups approved or finished cancellation
 * records, left-joined to their bill goods detail rows, by bill ID and returns the built select;
 * CancelAccount_Time is then read through the join on CancelAccount_ID.
 */
using System;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks.NameValueTemplate;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    [DFClass]
    [LogicName("帐单最后核销时间_视图")]
    [MapToView]
    public class AccountBill_CancelDateView : ICreateView
    {
        [LogicName("帐单号")]
        public long AccountBill_ID
        {
            get;
            set;
        }

        public long CancelAccount_ID
        {
            get;
            set;
        }

        /// <summary>
        /// The time comes from the record chosen by maximum ID, not from a maximum over times.
        /// </summary>
        [LogicName("核销时间")]
        [ReferenceTo(typeof(CancelAccount), "CancelAccount_Time")]
        [Join("CancelAccount_ID", "ID")]
        public DateTime CancelAccount_Time
        {
            get;
            set;
        }

        public ISqlDom CreateView()
        {
            #region 【查询帐单最后一次核销时间】
            JoinAlias cancelAccount = new JoinAlias("cancelAccount", typeof(CancelAccount));
            JoinAlias cancelAccount_goodsDetail = new JoinAlias("cancelAccount_goodsDetail", typeof(CancelAccount_AccountBillGoodsDetail));
            //帐单最后核销时间
            DQueryDom cancelAccountState = new DQueryDom(cancelAccount);
            // The left join keeps records that have no detail rows; they fall into a group with a
            // null bill ID.
            cancelAccountState.From.AddJoin(JoinType.Left, new DQDmoSource(cancelAccount_goodsDetail), DQCondition.EQ(cancelAccount, "ID", cancelAccount_goodsDetail, "CancelAccount_ID"));

            cancelAccountState.Columns.Add(DQSelectColumn.Field("AccountBill_ID", cancelAccount_goodsDetail, "AccountBill_ID"));
            // The alias matches the CancelAccount_ID property, so the column maps onto it; a bill
            // with records 5 and 9 yields 9.
            cancelAccountState.Columns.Add(DQSelectColumn.Max(cancelAccount, "ID", "CancelAccount_ID"));
            ((DQGroupCondition)cancelAccountState.Where).Conditions.Add(
                DQCondition.Or(
                DQCondition.EQ(cancelAccount, "BillState", NameValueTemplate.单据状态.已审核),
                DQCondition.EQ(cancelAccount, "BillState", NameValueTemplate.单据状态.已完毕)
                ));
            cancelAccountState.GroupBy.Expressions.Add(DQExpression.Field(cancelAccount_goodsDetail, "AccountBill_ID"));

            // The query is built for Oracle.
            SelectDom SelectLastDateDom = (SelectDom)cancelAccountState.Build(Forks.Utils.Data.DbProviderType.Irony, Forks.Utils.Data.DbmsType.Oracle);
            #endregion
            return SelectLastDateDom;
        }
    }
}
