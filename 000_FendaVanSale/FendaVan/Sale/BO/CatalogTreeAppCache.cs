/*
 * Cache row tying an entity to a catalog node for a given bill type and code kind, all four held
 * as nullable ids.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>编码树缓存</summary>
    [Serializable, DFClass, LogicName("编码树缓存")]
    public class CatalogTreeAppCache : Base
    {
        [LogicName("分类")] public long? CatalogID { get; set; }
        [LogicName("单据类型")] public long? DmoTypeID { get; set; }
        [LogicName("实体")] public long? EntityID { get; set; }
        [LogicName("编码类型")] public long? KindID { get; set; }
    }
}
