/*
 * Maps a database view of invoice lines to a flat class for display. Each row carries the
 * invoice's date, number, type, customer, tax details and line amounts. Names for the accounting
 * unit, goods, customer and tax record are not stored in the row; they are resolved through
 * ReferenceTo joins from the matching *_ID property to the referenced type's ID.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.MoneyTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>发票明细_视图（页面读取的字段；视图的 SELECT 见 Views/ReportViews.cs）</summary>
    [DFClass, MapToView, LogicName("发票明细_视图")]
    public partial class Invoice_Detail_View
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// AccountingUnit_Name and AccountingUnit_Organization_ID below both read from the
        /// AccountingUnit row whose ID equals AccountingUnit_ID.
        /// </summary>
        [LogicName("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name"), Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
        [LogicName("会计单位所属机构"), ReferenceTo(typeof(AccountingUnit), "Organization_ID"), Join("AccountingUnit_ID", "ID")]
        public long? AccountingUnit_Organization_ID { get; set; }
        [LogicName("单据状态")] public NamedValue<单据状态> BillState { get; set; }
        [LogicName("存货名称"), ReferenceTo(typeof(Goods), "Name"), Join("Goods_ID", "ID")]
        public string Goods_Name { get; set; }
        [LogicName("税率")] public Money<税率>? Goods_TaxRate { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户名称"), ReferenceTo(typeof(HeadOffice), "Name"), Join("HeadOffice_ID", "ID")]
        public string HeadOffice_Name { get; set; }
        [LogicName("往来客户组织"), ReferenceTo(typeof(HeadOffice), "Organization_ID"), Join("HeadOffice_ID", "ID")]
        public long? HeadOffice_Organization_ID { get; set; }
        [LogicName("发票日期")] public DateTime? Invoice_Date { get; set; }
        [LogicName("发票号")] public Money<decimal>? InvoiceNO { get; set; }
        [LogicName("发票类型")] public long? InvoiceType_ID { get; set; }
        /// <summary>
        /// Unlike the other names, this one has no ReferenceTo and is taken straight from the view,
        /// beside InvoiceType_ID.
        /// </summary>
        [LogicName("发票类型")] public string InvoiceType_Name { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("不含税金额")] public Money<金额>? NotIncludingTaxMoney { get; set; }
        [LogicName("其他金额")] public Money<金额>? OtherMoney { get; set; }
        [LogicName("单价")] public Money<金额>? Price { get; set; }
        [LogicName("摘要")] public string Summary { get; set; }
        [LogicName("税票信息")] public long? Tax_ID { get; set; }
        /// <summary>
        /// Reads the Tax record's Name, labelled as the customer's full name. TaxAccount,
        /// TaxAddressTel and TaxNo below are plain view columns, not joined.
        /// </summary>
        [LogicName("客户全称"), ReferenceTo(typeof(Tax), "Name"), Join("Tax_ID", "ID")]
        public string Tax_Name { get; set; }
        [LogicName("开户行及帐号")] public string TaxAccount { get; set; }
        [LogicName("地址电话")] public string TaxAddressTel { get; set; }
        [LogicName("税号")] public string TaxNo { get; set; }
        [LogicName("报价数量")] public Money<decimal>? UnitNum { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
    }
}
