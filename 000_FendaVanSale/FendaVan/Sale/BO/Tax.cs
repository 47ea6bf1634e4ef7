using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>税票信息</summary>
    [Serializable, DFClass, LogicName("税票信息")]
    public class Tax : BaseInfo
    {
    }
}
