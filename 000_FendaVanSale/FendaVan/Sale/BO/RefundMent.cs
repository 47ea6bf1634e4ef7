/*
 * Describes a refund bill: which customer, account, accounting unit and refund method it involves,
 * how much, when, and under which voucher string, plus who created and checked it. Its IDs are
 * plain nullable values with no joined name fields, so the class carries no names for them.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>退款单</summary>
    [Serializable, DFClass, LogicName("退款单"), DmoTypeID(192, 12)]
    public class RefundMent : Bill
    {
        [LogicName("帐户")] public long? Account_ID { get; set; }
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("退款日期")] public DateTime? RefundMentDate { get; set; }
        [LogicName("退款方式")] public long? RefundMentManner_ID { get; set; }
        [LogicName("凭单号")] public string Voucher { get; set; }
    }
}
