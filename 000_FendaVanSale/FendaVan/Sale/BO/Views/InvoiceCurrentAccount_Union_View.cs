/*
 * Declares the columns that pages read from the invoice ledger view, whose rows are invoices and
 * receipts per account customer, each with a debit, a credit and a signed balance. Plain
 * properties are columns of the view itself. Each property that carries ReferenceTo and Join names
 * three things: a related type, the property read from that type, and the pair of keys that links
 * it to this row.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>发票往来_视图（页面读取的字段；视图的 SELECT 见 Views/ReportViews.cs）</summary>
    [DFClass, MapToView, LogicName("发票往来_视图")]
    public partial class InvoiceCurrentAccount_Union_View
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("会计单位所属机构"), ReferenceTo(typeof(AccountingUnit), "Organization_ID"), Join("AccountingUnit_ID", "ID")]
        public long? AccountingUnit_Organization_ID { get; set; }
        /// <summary>
        /// The sign depends on the row. On invoice rows it is the invoice total, and on receipt
        /// rows it is the negated received money, with a missing amount counted as 0. So invoices
        /// of 1000 and a receipt of 300 sum to 700.
        /// </summary>
        [LogicName("余额")] public Money<金额>? Balance { get; set; }
        [LogicName("单号")] public long? BillID { get; set; }
        /// <summary>
        /// Fixed text for each branch of the view: 销售发票 on invoice rows and 收款单 on receipt rows.
        /// Filters have to use these exact literals.
        /// </summary>
        [LogicName("单据类型")] public string BillType { get; set; }
        [LogicName("客户分类ID")] public long? BuyerClass_ID { get; set; }
        [LogicName("客户分类"), ReferenceTo(typeof(BuyerClass), "Name"), Join("BuyerClass_ID", "ID")]
        public string BuyerClass_Name { get; set; }
        /// <summary>
        /// NULL on invoice rows, so SQL sums over a customer's rows count only receipts here. Debit
        /// does the same for invoices.
        /// </summary>
        [LogicName("贷方金额")] public Money<金额>? Credit { get; set; }
        /// <summary>
        /// The invoice date on invoice rows and the gathering date on receipt rows.
        /// </summary>
        [LogicName("日期")] public DateTime? Date { get; set; }
        [LogicName("借方金额")] public Money<金额>? Debit { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        [LogicName("部门组织"), ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }
        [LogicName("往来客户编号"), ReferenceTo(typeof(HeadOffice), "Code"), Join("HeadOffice_ID", "ID")]
        public string HeadOffice_Code { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户名称"), ReferenceTo(typeof(HeadOffice), "Name"), Join("HeadOffice_ID", "ID")]
        public string HeadOffice_Name { get; set; }
        [LogicName("往来客户组织"), ReferenceTo(typeof(HeadOffice), "Organization_ID"), Join("HeadOffice_ID", "ID")]
        public long? HeadOffice_Organization_ID { get; set; }
        /// <summary>
        /// Receipt rows look this up through their head office. The invoice branch resolves TaxName
        /// from the invoice's own HeadOffice_Tax_ID.
        /// </summary>
        [LogicName("税票信息"), ReferenceTo(typeof(HeadOffice), "Tax_ID"), Join("HeadOffice_ID", "ID")]
        public long? HeadOffice_Tax_ID { get; set; }
        /// <summary>
        /// Only the invoice branch sets this, and the same holds for TaxName.
        /// </summary>
        [LogicName("发票号")] public string Invoice_NO { get; set; }
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        [LogicName("销售人员组织"), ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        [LogicName("税票名称")] public string TaxName { get; set; }
        [LogicName("销售地区ID")] public long? Zone_ID { get; set; }
        [LogicName("销售地区"), ReferenceTo(typeof(Zone), "Name"), Join("Zone_ID", "ID")]
        public string Zone_Name { get; set; }
        /// <summary>
        /// Each constant holds the exact name of its property. Only some properties have one, and
        /// renaming a property means renaming its string too.
        /// </summary>
        public const string AccountingUnit_ID_FIELD = "AccountingUnit_ID";
        public const string Balance_FIELD = "Balance";
        public const string BuyerClass_ID_FIELD = "BuyerClass_ID";
        public const string Credit_FIELD = "Credit";
        public const string Date_FIELD = "Date";
        public const string Debit_FIELD = "Debit";
        public const string Dept_ID_FIELD = "Dept_ID";
        public const string HeadOffice_ID_FIELD = "HeadOffice_ID";
        public const string Staff_ID_FIELD = "Staff_ID";
        public const string TaxName_FIELD = "TaxName";
        public const string Zone_ID_FIELD = "Zone_ID";
    }
}
