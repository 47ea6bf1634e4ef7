/*
 * Defines a SQL Server view that gives, per account bill, the money of its detail lines and how
 * much of that money and main-unit quantity is invoiced. AccountBill_Detail rows are left-joined
 * to InvoiceState_Invoice_View on detail ID and grouped by AccountBill_ID. A line counts as
 * invoiced when the joined IsInvoiced is not null.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 帐单开票状态_视图
    /// </summary>
    [LogicName("帐单开票状态_视图")]
    [DFClass]
    [MapToView]
    public class InvoiceState_View : ICreateView
    {

        public ISqlDom CreateView()
        {
            var acbd = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
            var registerFee_AccountBill = new JoinAlias("InvoiceView", typeof(InvoiceState_Invoice_View));

            var dqDom = new DQueryDom(acbd);
            dqDom.From.AddJoin(
                JoinType.LeftJoin,
                new DQDmoSource(registerFee_AccountBill),
                DQCondition.EQ(acbd, "ID", registerFee_AccountBill, "AccountBillDetail_ID")
                );
            dqDom.GroupBy.Expressions.Add(
                DQExpression.Field("AccountBill_ID")
            );

            // The aggregate columns below are added to the built statement as raw SQL text. The
            // table names in that text must stay equal to the alias strings AccountBill_Detail and
            // InvoiceView given above.
            var sqlDom = (SelectDom)dqDom.Build(DbProviderType.SqlClient, DbmsType.MSSqlServer);
            sqlDom.Columns.AddExpression("AccountBill_Detail.AccountBill_ID", "AccountBill_ID");
            // Example: a bill with lines of 100 (invoiced) and 50 (not invoiced) gives GoodsMoney
            // 150 and InvoicedMoney 100.
            sqlDom.Columns.AddExpression("sum(AccountBill_Detail.Money)", "GoodsMoney");
            // A detail line with no invoice row gives null and adds nothing; if no line on a bill
            // is invoiced the money sum is reported as 0.
            sqlDom.Columns.AddExpression("isnull(sum(case when InvoiceView.IsInvoiced is null then null else AccountBill_Detail.Money end), 0)", "InvoicedMoney");
            // This sum has no isnull, unlike InvoicedMoney, so a bill with no invoiced line gets
            // null here rather than 0.
            sqlDom.Columns.AddExpression("sum(case when InvoiceView.IsInvoiced is null then null else AccountBill_Detail.MainUnitNum end)", "InvoicedMainUnitNum");

            return sqlDom;
        }

        /// <summary>
        /// 帐单号
        /// </summary>
        [LogicName("帐单号")]
        public long? AccountBill_ID { get; set; }

        /// <summary>
        /// 存货金额
        /// </summary>
        [LogicName("存货金额")]
        [DFPrompt("存货金额")]
        public Money<金额>? GoodsMoney { get; set; }

        /// <summary>
        /// 已开发票金额
        /// </summary>
        [LogicName("已开发票金额")]
        [DFPrompt("已开发票金额")]
        public Money<金额> InvoicedMoney { get; set; }
    }
}
