/*
 * Receipt bill recording money collected from a head office into an account. It holds the date,
 * collection manner, amount in 金额 money, voucher number and the creating and checking users. Its
 * DmoTypeID has 192 as the first argument, where the other typed entities here use 1536.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>收款单</summary>
    [Serializable, DFClass, LogicName("收款单"), DmoTypeID(192, 5)]
    public class Gathering : Bill
    {
        [LogicName("帐户")] public long? Account_ID { get; set; }
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("收款日期")] public DateTime? GatheringDate { get; set; }
        [LogicName("收款方式")] public long? GatheringManner_ID { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("凭单号")] public string Voucher { get; set; }
    }
}
