using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>入库类型</summary>
    [Serializable, DFClass, LogicName("入库类型")]
    public class InStoreType : BaseInfo
    {
    }
}
