using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>批号</summary>
    [Serializable, DFClass, LogicName("批号")]
    public class BatchNo : BaseInfo
    {
    }
}
