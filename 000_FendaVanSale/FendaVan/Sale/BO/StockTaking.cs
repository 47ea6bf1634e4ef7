using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>盘点单</summary>
    [Serializable, DFClass, LogicName("盘点单"), DmoTypeID(1536, 19)]
    public class StockTaking : Bill
    {
    }
}
