/*
 * Maps the account-bill view's columns for the pages that read it. The class is partial and builds
 * no SELECT of its own. Next to the ID columns for the accounting unit, department, staff, head
 * office and system sign, it joins each one to its master record to read that record's
 * Organization_ID, so every party on a row has an organization key. Invoice and write-off progress
 * appears as text lists, invoiced and uninvoiced amounts, and two state values.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>帐单_视图（页面读取的字段；视图的 SELECT 见 Views/ReportViews.cs）</summary>
    [DFClass, MapToView, LogicName("帐单_视图")]
    public partial class AccountBill_View
    {
        [LogicName("帐单号")] public long? AccountBill_ID { get; set; }
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// Each *_Organization_ID column is read from the related record through a join on its ID,
        /// not taken from the bill row.
        /// </summary>
        [LogicName("会计单位所属机构"), ReferenceTo(typeof(AccountingUnit), "Organization_ID"), Join("AccountingUnit_ID", "ID")]
        public long? AccountingUnit_Organization_ID { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("客户分类ID")] public long? BuyerClass_ID { get; set; }
        [LogicName("客户订单号")] public long? BuyerOrder_ID { get; set; }
        [LogicName("约定结算方式ID")] public long? CheckOutManner_ID { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        [LogicName("部门组织"), ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }
        [LogicName("司机")] public string Drivers { get; set; }
        [LogicName("入帐时间")] public DateTime? EntryTime { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户组织"), ReferenceTo(typeof(HeadOffice), "Organization_ID"), Join("HeadOffice_ID", "ID")]
        public long? HeadOffice_Organization_ID { get; set; }
        [LogicName("发票")] public long? Invoice_ID { get; set; }
        /// <summary>
        /// Invoice_NOs, InvoiceAccount_IDs, ReckonAccounts_IDs, SaleOutStore_IDs and Store_Names
        /// are strings, not long? keys, so no join here resolves them.
        /// </summary>
        [LogicName("发票号")] public string Invoice_NOs { get; set; }
        [LogicName("开票帐单")] public string InvoiceAccount_IDs { get; set; }
        [LogicName("已开发票金额")] public Money<金额>? InvoicedMoney { get; set; }
        [LogicName("开票状态")] public NamedValue<开票状态>? InvoiceState { get; set; }
        [LogicName("订单号")] public long? Order_ID { get; set; }
        [LogicName("核销单号")] public string ReckonAccounts_IDs { get; set; }
        [LogicName("出库单号")] public string SaleOutStore_IDs { get; set; }
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        [LogicName("销售人员组织"), ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        [LogicName("核销状态")] public NamedValue<核销状态>? State { get; set; }
        [LogicName("仓库")] public string Store_Names { get; set; }
        [LogicName("系统标识")] public long? SystemSign_ID { get; set; }
        [LogicName("系统标识所属机构"), ReferenceTo(typeof(SystemSign), "Organization_ID"), Join("SystemSign_ID", "ID")]
        public long? SystemSign_Organization_ID { get; set; }
        /// <summary>
        /// Read from the view next to InvoicedMoney. This class does not derive one from the other.
        /// </summary>
        [LogicName("未开票金额")] public Money<金额>? UnInvoicedMoney { get; set; }
        [LogicName("销售地区ID")] public long? Zone_ID { get; set; }
    }
}
