/*
 * Defines a SQL Server view that lists the account-bill detail IDs covered by an approved invoice.
 * Invoice account detail rows are left-joined to their Invoice on InvoiceAccount_ID and kept only
 * where BillState is 已审核. They are then grouped so that each AccountBillDetail_ID appears once,
 * with IsInvoiced fixed at 1. InvoiceState_View joins to this view by that ID.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils.Data;
using Forks.EnterpriseServices;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 帐单开票状态_视图
    /// </summary>
    [LogicName("帐单开票状态_销售发票视图")]
    [DFClass]
    [MapToView]
    public class InvoiceState_Invoice_View : ICreateView
    {

        public ISqlDom CreateView()
        {
            var acbd = new JoinAlias("InvoiceAccount_Detail", typeof(InvoiceAccount_Detail));
            var registerFee_AccountBill = new JoinAlias("Invoice", typeof(Invoice));

            var dqDom = new DQueryDom(acbd);
            dqDom.From.AddJoin(
                JoinType.LeftJoin,
                new DQDmoSource(registerFee_AccountBill),
                DQCondition.EQ(acbd, "InvoiceAccount_ID", registerFee_AccountBill, "InvoiceAccount_ID")
                );
            dqDom.Columns.Add(DQSelectColumn.Field("AccountBillDetail_ID", acbd));
            // The column is the literal 1, not an aggregate, so it is valid under the GROUP BY. A
            // detail with no approved invoice has no row here at all, so a left join from another
            // table sees null instead.
            dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Snippet<bool>("1"), "IsInvoiced"));
            dqDom.Where.Conditions.Add(DQCondition.EQ(registerFee_AccountBill, "BillState", 单据状态.已审核));
            // Grouping merges several approved invoices for the same detail into one row, so a
            // join on this view cannot repeat a detail line and double its money.
            dqDom.GroupBy.Expressions.Add(
                DQExpression.Field(acbd, "AccountBillDetail_ID")
            );
            var sqlDom = (SelectDom)dqDom.Build(DbProviderType.SqlClient, DbmsType.MSSqlServer);
            


            return sqlDom;
        }

        /// <summary>
        /// 是否已开票
        /// </summary>
        [LogicName("是否已开票")]
        public bool IsInvoiced { get; set; }

        /// <summary>
        /// 帐单明细ID
        /// </summary>
        [LogicName("帐单明细ID")]
        [DFPrompt("帐单明细")]
        public long? AccountBillDetail_ID { get; set; }
    }
}
