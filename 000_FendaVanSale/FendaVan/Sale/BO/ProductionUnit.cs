/*
 * Describes a production unit as basic info plus an Organization_ID, which production bill detail
 * rows read through their ProductionUnit_ID joins.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>生产单位</summary>
    [Serializable, DFClass, LogicName("生产单位")]
    public class ProductionUnit : BaseInfo
    {
        [LogicName("权限树ID")] public long? Organization_ID { get; set; }
    }
}
