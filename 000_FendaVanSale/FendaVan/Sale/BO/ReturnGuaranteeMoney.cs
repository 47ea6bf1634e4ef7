/*
 * Describes a bill returning a guarantee deposit to one buyer, with its amount, return date,
 * accounting unit, creator and checker. All fields are nullable, and the bill has no joined names
 * or detail rows.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>退保证金单</summary>
    [Serializable, DFClass, LogicName("退保证金单"), DmoTypeID(1536, 18)]
    public class ReturnGuaranteeMoney : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("退款日期")] public DateTime? ReturnDate { get; set; }
    }
}
