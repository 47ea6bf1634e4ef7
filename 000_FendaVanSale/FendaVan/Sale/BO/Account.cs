/*
 * Declares the 帐户 base-info record, which adds only a nullable Organization_ID to BaseInfo.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>帐户</summary>
    [Serializable, DFClass, LogicName("帐户")]
    public class Account : BaseInfo
    {
        [LogicName("权限树ID")] public long? Organization_ID { get; set; }
    }
}
