/*
 * Models the finished-goods inbound bill as a header with a warehouse and date plus a list of
 * lines. Each line carries goods, main and secondary quantities and the production-finish record
 * it came from.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>成品入库单</summary>
    [Serializable, DFClass, LogicName("成品入库单"), DmoTypeID(1536, 13)]
    public class GoodsInStore : Bill
    {
        [LogicName("入库日期")] public DateTime? GoodInStoreDate { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }

        /// <summary>
        /// Join pairs this bill's ID with each line's GoodsInStore_ID. The list starts empty rather
        /// than null, so lines can be added to a new bill directly.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(GoodsInStore_Detail)), Join("ID", "GoodsInStore_ID")]
        public List<GoodsInStore_Detail> Details { get; set; } = new List<GoodsInStore_Detail>();
    }

    /// <summary>成品入库单明细</summary>
    [Serializable, DFClass, LogicName("成品入库单明细")]
    public class GoodsInStore_Detail : Base
    {
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("成品入库单")] public long? GoodsInStore_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("生产完工单")] public long? ProduceFinish_ID { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
    }
}
