using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>地区</summary>
    [Serializable, DFClass, LogicName("地区")]
    public class Zone : TreeBaseInfo
    {
    }
}
