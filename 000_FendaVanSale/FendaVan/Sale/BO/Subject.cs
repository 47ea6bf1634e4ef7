using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>费用科目</summary>
    [Serializable, DFClass, LogicName("费用科目")]
    public class Subject : TreeBaseInfo
    {
    }
}
