/*
 * Builds a database view over AccountBill that lists bills in state 已审核 or 已完毕 whose amount is not
 * fully cancelled. CreateView left-joins each bill's cancelled total and its invoiced sum from
 * OverDateDue_InvoiceDate_View, filters the rows, and then adds raw SQL column expressions to the
 * built statement. The properties below share those column aliases.
 */
using System;

using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using 单据状态 = FendaVan.WPFFrameworks.NameValueTemplate.单据状态;

namespace FendaVan.Sale.BO.Views
{
    [LogicName("超期应收_帐单_视图")]
    [MapToView]
    [DFClass]
    public class OverDateDue_AccountBill_View : ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// The column expressions further down are raw SQL text that name the aliases
        /// "AccountBill", "alreadyCanceledMoney" and "OverDateDue_InvoiceDate_View", so renaming a
        /// JoinAlias here without editing that text breaks the generated SQL.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias accountBill = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias invoiceDate = new JoinAlias("OverDateDue_InvoiceDate_View", typeof(OverDateDue_InvoiceDate_View));
            JoinAlias alreadyCancelMoney = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));

            DQueryDom query = new DQueryDom(accountBill);
            // Left outer join, so a bill with no cancellation row of type 196 stays with no cancelled amount.
            query.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(alreadyCancelMoney), DQCondition.And(DQCondition.EQ(alreadyCancelMoney, "BillID", accountBill, "ID"), DQCondition.EQ(alreadyCancelMoney, "TypeID", 196)));
            // Left outer join, so a bill with no row in OverDateDue_InvoiceDate_View stays with no
            // invoiced amount.
            query.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(invoiceDate), DQCondition.EQ(accountBill, "ID", invoiceDate, "AccountBill_ID"));

            // Bills in any other state are left out, even if they still have money outstanding.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(accountBill, "BillState", 单据状态.已审核), DQCondition.EQ(accountBill, "BillState", 单据状态.已完毕)));
            // Keeps only bills whose amount differs from the cancelled amount, with nulls read as
            // 0. For example, a bill of 1000 with 1000 cancelled is dropped, one with 400
            // cancelled is kept, and one with no cancellation row compares 1000 against 0 and is
            // kept.
            query.Where.Conditions.Add(DQExpression.InEQ(DQExpression.IfNull(DQExpression.Field("Money"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field(alreadyCancelMoney, "AlreadyCanceledMoney"), DQExpression.Value(0))));

            // Columns are added to the built SelectDom rather than to the DQueryDom, so the select
            // list is exactly the expressions that follow.
            SelectDom sdom = (SelectDom)query.Build();
            sdom.Columns.AddExpression("AccountBill.ID", "AccountBill_ID");
            sdom.Columns.AddExpression("AccountBill.SaleCreditPolicy_ID", "SaleCreditPolicy_ID");
            sdom.Columns.AddExpression("AccountBill.AccountingUnit_ID", "AccountingUnit_ID");
            sdom.Columns.AddExpression("AccountBill.Buyer_ID", "Buyer_ID");
            // Outstanding amount is the bill amount minus the cancelled amount, each null read as
            // 0. For example, 1000 - 400 gives 600, and a bill with no cancellation row keeps its
            // full 1000.
            sdom.Columns.AddExpression("IsNull(AccountBill.Money,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "Money");
            sdom.Columns.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");
            sdom.Columns.AddExpression("AccountBill.EntryTime", "EntryTime");
            // Null for any bill that has no row in the joined view.
            sdom.Columns.AddExpression("OverDateDue_InvoiceDate_View.AlreadyOpenInvoiceMoney", "AlreadyOpenInvoiceMoney");         

            return sdom;
        }

        #endregion

        #region 属性

        #region 信贷政策ID
        /// <summary>
        /// 信贷政策ID
        /// </summary>
        public long? SaleCreditPolicy_ID { get; set; }
        #endregion

        #region 结账信息ID
        /// <summary>
        /// 结账信息ID
        /// </summary>
        public long? AccountBill_ID 
        {
            get;
            set;
        }
        #endregion

        #region 往来客户ID
        /// <summary>
        /// 往来客户ID
        /// </summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID
        {
            get;
            set;
        }
        #endregion

        #region 应收款合计
        /// <summary>
        /// 应收款合计
        /// </summary>
        [LogicName("应收款合计")]
        public Money<金额>? Money
        {
            // Holds the remaining amount computed in CreateView, not the bill's raw amount.
            get;
            set;
        }
        #endregion

        #region 入帐时间
        /// <summary>
        /// 入帐时间
        /// </summary>
        [LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }
        #endregion

        #region 已开票金额
        /// <summary>
        /// 已开票金额
        /// </summary>
        [LogicName("已开票金额")]
        public Money<金额>? AlreadyOpenInvoiceMoney { get; set; }
        #endregion

        #region 会计单位ID
        /// <summary>
        /// 会计单位ID
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }
        #endregion

        #endregion
    }
}
