using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>存货</summary>
    [Serializable, DFClass, LogicName("存货")]
    public class Goods : Base
    {
        [LogicName("名称")] public string Name { get; set; }
        [LogicName("编号")] public string Code { get; set; }
        [LogicName("规格")] public string Type { get; set; }
        [LogicName("主单位")] public string MainUnit { get; set; }
        [LogicName("辅单位")] public string SecondaryUnit1 { get; set; }
        [LogicName("存货品牌")] public long? Catalog33_ID { get; set; }
        [LogicName("产品线")] public long? Catalog34_ID { get; set; }

        [LogicName("存货品牌"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog33_ID", "ID")]
        public string Catalog33_Name { get; set; }

        [LogicName("产品线"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }
    }
}
