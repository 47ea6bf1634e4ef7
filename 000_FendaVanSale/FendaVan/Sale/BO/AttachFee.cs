/*
 * Data-form entity for an additional fee item, adding only a name to the shared base-info columns.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>附加项目</summary>
    [Serializable, DFClass, LogicName("附加项目")]
    public class AttachFee : BaseInfo
    {
        [LogicName("名称")] public string name { get; set; }
    }
}
