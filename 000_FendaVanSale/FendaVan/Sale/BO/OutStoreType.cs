using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>出库类型</summary>
    [Serializable, DFClass, LogicName("出库类型")]
    public class OutStoreType : BaseInfo
    {
    }
}
