/*
 * Links one account bill, and optionally one of its lines, to a billing account, together with
 * that billing account's state.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>开票帐单明细</summary>
    [Serializable, DFClass, LogicName("开票帐单明细")]
    public class InvoiceAccount_Detail : Base
    {
        [LogicName("帐单号")] public long? AccountBill_ID { get; set; }
        /// <summary>
        /// Nullable: a row can refer to a whole account bill through AccountBill_ID with this left
        /// null.
        /// </summary>
        [LogicName("帐单明细ID")] public long? AccountBillDetail_ID { get; set; }
        [LogicName("开票帐单状态")] public NamedValue<单据状态> InvoiceAccount_BillState { get; set; }
        [LogicName("开票帐单")] public long? InvoiceAccount_ID { get; set; }
    }
}
