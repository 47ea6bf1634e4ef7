using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>运输方式</summary>
    [Serializable, DFClass, LogicName("运输方式")]
    public class TransportType : BaseInfo
    {
    }
}
