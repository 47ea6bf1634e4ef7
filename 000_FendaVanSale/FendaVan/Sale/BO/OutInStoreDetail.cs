/*
 * Describes one stock movement row: which goods, batch, store and cargo space it touched, which
 * bill and type caused it, and where it came from and went to. Each unit, main and secondary, has
 * a quantity plus separate increase and reduce figures. This class does not keep those three in
 * step, so whoever fills a row sets all of them.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>出入库流水</summary>
    [Serializable, DFClass, LogicName("出入库流水")]
    public class OutInStoreDetail : Base
    {
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("单号")] public long? BillID { get; set; }
        [LogicName("入帐时间")] public DateTime? BillTime { get; set; }
        [LogicName("货位")] public string CargoSpace { get; set; }
        [LogicName("创建时间")] public DateTime? CreateDate { get; set; }
        /// <summary>
        /// Non-nullable, unlike the ID fields around it, so a row whose type was never set reports
        /// zero here rather than null.
        /// </summary>
        [LogicName("单据类型")] public short DmoTypeID { get; set; }
        [LogicName("来源")] public string FlowFrom { get; set; }
        [LogicName("去向")] public string FlowTo { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("增加")] public decimal? MainUnitIncrease { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("减少")] public decimal? MainUnitReduce { get; set; }
        [LogicName("生产日期")] public DateTime? ProductionDate { get; set; }
        /// <summary>
        /// Shares its label with MainUnitIncrease, as SecondaryUnit1Reduce does with
        /// MainUnitReduce, so only the property name tells the main and secondary unit columns
        /// apart.
        /// </summary>
        [LogicName("增加")] public decimal? SecondaryUnit1Increase { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("减少")] public decimal? SecondaryUnit1Reduce { get; set; }
        /// <summary>
        /// A plain int, so rows never given a sort value all sit at zero and keep no particular
        /// order among themselves.
        /// </summary>
        [LogicName("排序")] public int Sort { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
        [LogicName("业务属性")] public long? SubID { get; set; }
    }
}
