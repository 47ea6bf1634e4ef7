/*
 * Declares the system-sign master record, a BaseInfo that adds only an organization tree ID.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>系统标识</summary>
    [Serializable, DFClass, LogicName("系统标识")]
    public class SystemSign : BaseInfo
    {
        [LogicName("权限树ID")] public long? Organization_ID { get; set; }
    }
}
