using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>仓库</summary>
    [Serializable, DFClass, LogicName("仓库")]
    public class Store : Base
    {
        [LogicName("名称")] public string Name { get; set; }
        [LogicName("编号")] public string Code { get; set; }
        [LogicName("地址")] public string Address { get; set; }
        [LogicName("权限树")] public long? Organization_ID { get; set; }
    }
}
