/*
 * Lists invoices in the audited or completed bill states, with the amount already written off, the
 * amount left, a write-off state code, and the accounting unit, customer and tax record names.
 * CreateView roots a DQueryDom at Invoice and attaches the write-off total view plus three lookup
 * tables. It adds the bill-state filter, then builds the SelectDom and appends raw column
 * expressions whose aliases match the properties below. The money columns and the State code are
 * computed in SQL from the invoice total and the joined write-off total.
 */
using System;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.Utils.Data;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using Forks.Utils;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 发票台帐 视图视图
    /// </summary>
    [MapToView]
    [LogicName("发票台帐_视图")]
    [DFClass]
    public class InvoiceAnalyse_View : ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Builds the SELECT behind this view. The write-off total is left-joined, so an invoice
        /// with no write-off row of type 246 is listed as not written off; one with no accounting
        /// unit, customer or tax record is left out of the view entirely.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias strings, including the lower-case "alreadyCanceledMoney" and "tax", are
            // the exact prefixes used in the column expressions below.
            JoinAlias alreadyCanceledMoney = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));
            JoinAlias invoice = new JoinAlias("Invoice", typeof(Invoice));
            JoinAlias accountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias headOffice = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias tax = new JoinAlias("tax", typeof(Tax));
            
            DQueryDom query = new DQueryDom(invoice);
            // The TypeID test sits inside the left join's condition rather than in the WHERE
            // clause. An invoice with no matching row therefore still appears, with nulls in the
            // joined columns. Filtering on TypeID in WHERE would drop those invoices.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alreadyCanceledMoney), DQCondition.And(DQCondition.EQ(alreadyCanceledMoney, "BillID", invoice, "ID"),DQCondition.EQ(alreadyCanceledMoney,"TypeID",246)));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(accountingUnit), DQCondition.EQ(invoice, "AccountingUnit_ID", accountingUnit, "ID"));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(headOffice), DQCondition.EQ(invoice, "HeadOffice_ID", headOffice, "ID"));
            // The tax record is reached through the invoice's own HeadOffice_Tax_ID, not through
            // the joined HeadOffice row.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(tax), DQCondition.EQ(invoice, "HeadOffice_Tax_ID", tax, "ID"));
            
            //过滤条件 单据状态是已审核和已完毕的才需要看,因为已红冲的已经取消了业务关系了
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ("BillState", 单据状态.已审核), DQCondition.EQ("BillState", 单据状态.已完毕)));

            SelectDom selectStatement = (SelectDom)query.Build();
            selectStatement.Columns.AddExpression("Invoice.Invoice_Date", "Invoice_Date");
            selectStatement.Columns.AddExpression("Invoice.Invoice_NO", "Invoice_NO");
            selectStatement.Columns.AddExpression("Invoice.AccountDate", "AccountDate");
            selectStatement.Columns.AddExpression("Invoice.InvoiceSumMoney", "InvoiceSumMoney");
            selectStatement.Columns.AddExpression("alreadyCanceledMoney.AlreadyCanceledMoney", "AlreadyCanceledMoney");
            // Nulls count as 0 on both sides. An invoice of 1000 with 300 written off gives 700.
            // With no write-off row it gives 1000, and with 1200 written off it gives -200.
            selectStatement.Columns.AddExpression("IsNull(Invoice.InvoiceSumMoney,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");
            // The branches are checked in order. No write-off amount gives 0. A total at or below
            // the written-off amount gives 2, so 1000 against 1000 or 1200 gives 2. Any other case
            // gives 1, so 1000 against 300 gives 1. The result is read into State as a NamedValue
            // of 核销状态.
            selectStatement.Columns.AddExpression("Case when alreadyCanceledMoney.AlreadyCanceledMoney is null then 0 when IsNull(Invoice.InvoiceSumMoney,0) <= IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0) then 2 else 1 end", "State");
            selectStatement.Columns.AddExpression("Invoice.HeadOffice_Tax_ID", "Tax_ID");
            selectStatement.Columns.AddExpression("tax.Name", "Tax_Name");
            selectStatement.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            selectStatement.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            selectStatement.Columns.AddExpression("AccountingUnit.FullName", "AccountingUnit_FullName");
            selectStatement.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            selectStatement.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            selectStatement.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            selectStatement.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            selectStatement.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");

            return selectStatement;
        }
        #endregion



        [LogicName("发票号")]
        public string Invoice_NO
        {
            get;
            set;
        }

        [LogicName("会计单位")]
        public long? AccountingUnit_ID
        {
            get;
            set;
        }

        [LogicName("会计单位")]
        public string AccountingUnit_Name
        {
            get;
            set;
        }
        [LogicName("会计单位全称")]
        public string AccountingUnit_FullName
        {
            get;
            set;
        }
        [LogicName("会计单位所属机构")]
        public long? AccountingUnit_Organization_ID
        {
            get;
            set;
        }
        
        [LogicName("发票日期")]
        public DateTime Invoice_Date
        {
            get;
            set;
        }
        [LogicName("发票账期起始日期")]
        public DateTime? AccountDate
        {
            get;
            set;
        }
        [LogicName("发票金额")]
        public Money<金额>? InvoiceSumMoney
        {
            get;
            set;
        }
        [LogicName("已核销金额")]
        public Money<金额>? AlreadyCanceledMoney
        {
            get;
            set;
        }
        [LogicName("未核销金额")]
        public Money<金额>? LeftMoney
        {
            get;
            set;
        }
        [LogicName("核销状态")]
        public NamedValue<核销状态> State
        {
            get;
            set;
        }
        [DFPrompt("往来客户")]
        [LogicName("往来客户")]
        public long? HeadOffice_ID
        {
            get;
            set;
        }
        [LogicName("往来客户编号")]
        public string HeadOffice_Code
        {
            get;
            set;
        }
        [LogicName("往来客户")]
        public string HeadOffice_Name
        {
            get;
            set;
        }
        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Tax_ID and Tax_Name share the same logic name. Tax_ID holds the invoice's
        /// HeadOffice_Tax_ID, and Tax_Name holds the joined tax record's Name.
        /// </summary>
        [LogicName("客户全称")]
        public long? Tax_ID
        {
            get;
            set;
        }
        [LogicName("客户全称")]
        public string Tax_Name
        {
            get;
            set;
        }
        
    }
}
