/*
 * Defines the stock declaration bill and its detail rows. The header holds the accounting unit and
 * the declaration time. Each detail row records a goods item, its batch, the finished-production
 * quantity and the book quantity. Rows belong to a bill through StorageDeclare_ID.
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
    /// <summary>库存申报单</summary>
    [Serializable, DFClass, LogicName("库存申报单"), DmoTypeID(1536, 28)]
    public class StorageDeclare : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("库存申报日期")] public DateTime Declare_Time { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new bill can take rows without a null check. It is filled
        /// with the rows whose StorageDeclare_ID equals this bill's ID.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(StorageDeclare_Detail)), Join("ID", "StorageDeclare_ID")]
        public List<StorageDeclare_Detail> Details { get; set; } = new List<StorageDeclare_Detail>();
    }

    /// <summary>库存申报单明细</summary>
    [Serializable, DFClass, LogicName("库存申报单明细")]
    public class StorageDeclare_Detail : Base
    {
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("生产完工数量")] public Money<decimal>? ProduceFinishNum { get; set; }
        [LogicName("库存申报单")] public long? StorageDeclare_ID { get; set; }
        [LogicName("帐存数量")] public Money<decimal>? StoreMainUnitNum { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
    }
}
