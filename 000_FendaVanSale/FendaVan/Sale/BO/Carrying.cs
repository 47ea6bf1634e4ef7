using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>承运商</summary>
    [Serializable, DFClass, LogicName("承运商")]
    public class Carrying : BaseInfo
    {
    }
}
