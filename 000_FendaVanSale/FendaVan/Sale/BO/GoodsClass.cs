using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>存货分类</summary>
    [Serializable, DFClass, LogicName("存货分类")]
    public class GoodsClass : TreeBaseInfo
    {
    }
}
