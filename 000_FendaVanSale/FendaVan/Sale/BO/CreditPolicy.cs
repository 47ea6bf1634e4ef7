using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>信用政策</summary>
    [Serializable, DFClass, LogicName("信用政策")]
    public class CreditPolicy : BaseInfo
    {
    }
}
