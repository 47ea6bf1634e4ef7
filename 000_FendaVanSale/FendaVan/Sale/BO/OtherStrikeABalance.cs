/*
 * Describes a bill that records one amount for a customer in an accounting unit at an entry time.
 * Every field is nullable, so a new instance holds no values until they are set.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>其他冲帐单</summary>
    [Serializable, DFClass, LogicName("其他冲帐单"), DmoTypeID(1024, 8)]
    public class OtherStrikeABalance : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("入帐时间")] public DateTime? EntryTime { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
    }
}
