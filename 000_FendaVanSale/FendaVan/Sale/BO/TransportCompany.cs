using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>运输公司</summary>
    [Serializable, DFClass, LogicName("运输公司")]
    public class TransportCompany : BaseInfo
    {
    }
}
