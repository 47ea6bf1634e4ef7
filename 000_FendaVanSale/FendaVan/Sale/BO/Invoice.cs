/*
 * Models an invoice header and the account-bill lines it covers. Each Invoice_AccountBill_Detail
 * ties one account bill to this invoice and records the amount already invoiced against it. The
 * header carries the customer, tax record, credit policy, billing account and total.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>发票</summary>
    [Serializable, DFClass, LogicName("发票"), DmoTypeID(192, 54)]
    public class Invoice : Bill
    {
        [LogicName("发票账期起始日期")] public DateTime? AccountDate { get; set; }
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("税票信息")] public long? HeadOffice_Tax_ID { get; set; }
        /// <summary>
        /// Non-nullable, unlike the other dates here, so an unset invoice carries
        /// DateTime.MinValue.
        /// </summary>
        [LogicName("发票日期")] public DateTime Invoice_Date { get; set; }
        [LogicName("发票号")] public string Invoice_NO { get; set; }
        [LogicName("开票帐单")] public long? InvoiceAccount_ID { get; set; }
        [LogicName("发票金额")] public Money<金额>? InvoiceSumMoney { get; set; }
        [LogicName("销售信用政策")] public long? SaleCreditPolicy_ID { get; set; }

        /// <summary>
        /// Lines are matched by Invoice_ID equal to this invoice's ID; the list starts empty.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(Invoice_AccountBill_Detail)), Join("ID", "Invoice_ID")]
        public List<Invoice_AccountBill_Detail> Details { get; set; } = new List<Invoice_AccountBill_Detail>();
    }

    /// <summary>发票_帐单明细</summary>
    [Serializable, DFClass, LogicName("发票_帐单明细")]
    public class Invoice_AccountBill_Detail : Base
    {
        [LogicName("帐单号")] public long? AccountBill_ID { get; set; }
        [LogicName("发票")] public long? Invoice_ID { get; set; }
        [LogicName("已开发票金额")] public Money<金额>? InvoicedMoney { get; set; }
    }
}
