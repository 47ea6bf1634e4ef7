/*
 * Models one stock balance row: the main-unit and secondary-unit quantity of a goods item in a
 * warehouse, which a batch, a cargo space and a production date can narrow.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>库存</summary>
    [Serializable, DFClass, LogicName("库存")]
    public class StoreDetail : Base
    {
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("货位")] public string CargoSpace { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        /// <summary>
        /// Nullable, so an unknown quantity stays null and does not read as zero.
        /// </summary>
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("生产日期")] public DateTime? ProductionDate { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
    }
}
