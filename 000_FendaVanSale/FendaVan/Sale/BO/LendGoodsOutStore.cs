/*
 * Models the lend-goods outbound bill. The header names the source warehouse, date, carrier,
 * vehicle, creator and checker. Each line records a buyer, goods, quantities, unit price and
 * amount.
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
    /// <summary>借货出库单</summary>
    [Serializable, DFClass, LogicName("借货出库单"), DmoTypeID(1536, 14)]
    public class LendGoodsOutStore : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("运输车辆")] public long? Car_ID { get; set; }
        [LogicName("承运方")] public long? Carrying_ID { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("调出仓库ID")] public long? OutStore_ID { get; set; }
        [LogicName("出库日期")] public DateTime? OutStoreDate { get; set; }

        /// <summary>
        /// Lines belong to this bill through LendGoodsOutStore_ID. The list starts empty, so a new
        /// bill can take lines at once.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(LendGoodsOutStore_Detail)), Join("ID", "LendGoodsOutStore_ID")]
        public List<LendGoodsOutStore_Detail> Details { get; set; } = new List<LendGoodsOutStore_Detail>();
    }

    /// <summary>借货出库单明细</summary>
    [Serializable, DFClass, LogicName("借货出库单明细")]
    public class LendGoodsOutStore_Detail : Base
    {
        /// <summary>
        /// The buyer is set per line and the header has none, so one outbound bill can lend goods
        /// to several customers.
        /// </summary>
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("借货出库单")] public long? LendGoodsOutStore_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
    }
}
