using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>结算方式</summary>
    [Serializable, DFClass, LogicName("结算方式")]
    public class CheckOutManner : BaseInfo
    {
    }
}
