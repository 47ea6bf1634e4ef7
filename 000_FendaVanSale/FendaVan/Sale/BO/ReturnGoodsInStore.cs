/*
 * Defines a bill for goods returned into store, with its detail rows. The header records
 * accounting unit, car, carrier, target store and entry date, plus creator and checker. It owns a
 * Details list declared as joined from its ID to each row's ReturnGoodsInStore_ID. Each row gives
 * buyer, goods, price, amount and main and secondary quantities, with no joined name fields.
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
    /// <summary>还货入库单</summary>
    [Serializable, DFClass, LogicName("还货入库单"), DmoTypeID(1536, 15)]
    public class ReturnGoodsInStore : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("运输车辆")] public long? Car_ID { get; set; }
        [LogicName("承运方")] public long? Carrying_ID { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("调入仓库ID")] public long? InStore_ID { get; set; }
        [LogicName("入库日期")] public DateTime? InStoreDate { get; set; }

        /// <summary>
        /// Starts empty, so a new bill can take rows without a null check. Each row's
        /// ReturnGoodsInStore_ID has to equal this bill's ID for the declared join to pair them.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(ReturnGoodsInStore_Detail)), Join("ID", "ReturnGoodsInStore_ID")]
        public List<ReturnGoodsInStore_Detail> Details { get; set; } = new List<ReturnGoodsInStore_Detail>();
    }

    /// <summary>还货入库单明细</summary>
    [Serializable, DFClass, LogicName("还货入库单明细")]
    public class ReturnGoodsInStore_Detail : Base
    {
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        /// <summary>
        /// Stored, not derived: for a row with Price 2 and MainUnitNum 10, nothing in this class
        /// sets Money to 20.
        /// </summary>
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("还货入库单")] public long? ReturnGoodsInStore_ID { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("辅数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
    }
}
