/*
 * A flat record of lent goods per customer, goods and warehouse, with main and secondary
 * quantities. It carries no link to a parent bill.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>借货明细</summary>
    [Serializable, DFClass, LogicName("借货明细")]
    public class LendGoodsDetail : Base
    {
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
    }
}
