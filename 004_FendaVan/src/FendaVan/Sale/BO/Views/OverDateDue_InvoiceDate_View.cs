/*
 * Builds a database view giving one row per approved AccountBill with the sum of invoiced money
 * from its approved invoices. Detail rows link bills to invoices. Inner joins through those rows
 * drop bills that have no linked invoice. OverDateDue_AccountBill_View joins this view on
 * AccountBill_ID.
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
    [MapToView]
    [LogicName("超期应收_已开票帐单金额")]
    [DFClass]
    public class OverDateDue_InvoiceDate_View : ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Because both joins are inner joins, a bill appears only if it has at least one
        /// Invoice_AccountBill_Detail row that points to an existing Invoice.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias invoice_AccountBill = new JoinAlias("Invoice_AccountBill", typeof(Invoice_AccountBill_Detail));
            JoinAlias invoice = new JoinAlias("Invoice", typeof(Invoice));
            JoinAlias accountBill = new JoinAlias("AccountBill", typeof(AccountBill));

            DQueryDom query = new DQueryDom(accountBill);
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(invoice_AccountBill), DQCondition.EQ(invoice_AccountBill, "AccountBill_ID", accountBill, "ID"));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(invoice), DQCondition.EQ(invoice_AccountBill, "Invoice_ID", invoice, "ID"));
            // Only bills in state 已审核 count here. A bill in state 已完毕 gets no row, so the outer
            // view shows no invoiced amount for it.
            query.Where.Conditions.Add(DQCondition.EQ(accountBill, "BillState", 单据状态.已审核));
            // Detail rows whose invoice is not in state 已审核 are excluded before summing.
            query.Where.Conditions.Add(DQCondition.EQ(invoice, "BillState", 单据状态.已审核));
            // Grouping by bill ID collapses the detail rows into one row per bill, which the outer
            // view needs so that its join does not duplicate bills.
            query.GroupBy.Expressions.Add(DQExpression.Field(accountBill, "ID"));

            SelectDom sdom = (SelectDom)query.Build();
            sdom.Columns.AddExpression("AccountBill.ID", "AccountBill_ID");
            // Null InvoicedMoney values count as 0. For example, detail rows of 300, 200 and null
            // sum to 500.
            sdom.Columns.AddExpression("Sum(IsNull(Invoice_AccountBill.InvoicedMoney, 0))", "AlreadyOpenInvoiceMoney");

            return sdom;
        }

        #endregion

        #region 属性

        #region 结账信息ID
        /// <summary>
        /// 结账信息ID
        /// </summary>
        public long? AccountBill_ID
        {
            // Serves as the join key for OverDateDue_AccountBill_View.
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

        #endregion
    }
}
