using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>其他入库单</summary>
    [Serializable, DFClass, LogicName("其他入库单"), DmoTypeID(1536, 10)]
    public class OtherInStore : Bill
    {
        [LogicName("入库原因")] public string OtherInStoreReason { get; set; }
    }
}
