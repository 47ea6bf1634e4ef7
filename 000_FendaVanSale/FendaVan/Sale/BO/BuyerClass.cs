using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>客户分类</summary>
    [Serializable, DFClass, LogicName("客户分类")]
    public class BuyerClass : TreeBaseInfo
    {
    }
}
