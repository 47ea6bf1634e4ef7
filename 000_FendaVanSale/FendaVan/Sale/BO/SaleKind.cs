using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>销售类型</summary>
    [Serializable, DFClass, LogicName("销售类型")]
    public class SaleKind : BaseInfo
    {
    }
}
