/*
 * Price-class header and its goods rows: each ClassPriceBill_Goods row links by ClassPriceBill_ID
 * to the class and gives one goods item's unit price.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>分类价格单</summary>
    [Serializable, DFClass, LogicName("分类价格单")]
    public class ClassPriceBill : BaseInfo
    {
        [LogicName("价格更新时间")] public DateTime? PriceUpdateTime { get; set; }
    }

    /// <summary>分类价格单存货</summary>
    [Serializable, DFClass, LogicName("分类价格单存货")]
    public class ClassPriceBill_Goods : Base
    {
        [LogicName("单价")] public Money<decimal>? ClassPrice { get; set; }
        [LogicName("分类ID")] public long? ClassPriceBill_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        /// <summary>
        /// Header and row each carry their own PriceUpdateTime, so a row's price time is stored
        /// independently of the class's.
        /// </summary>
        [LogicName("价格更新时间")] public DateTime? PriceUpdateTime { get; set; }
    }
}
