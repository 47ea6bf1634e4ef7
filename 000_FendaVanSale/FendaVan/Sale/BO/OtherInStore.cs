/*
 * Models the miscellaneous inbound bill. The header holds a warehouse, posting time and free-text
 * reason. Each line carries goods, batch, production date, main and secondary quantities and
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
    /// <summary>其他入库单</summary>
    [Serializable, DFClass, LogicName("其他入库单"), DmoTypeID(1536, 10)]
    public class OtherInStore : Bill
    {
        [LogicName("入帐时间")] public DateTime? BillTime { get; set; }
        /// <summary>
        /// Free text rather than a lookup ID, so any reason can be entered.
        /// </summary>
        [LogicName("入库原因")] public string OtherInStoreReason { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }

        /// <summary>
        /// Lines belong here when OtherInStore_ID equals this bill's ID; the list starts empty, not
        /// null.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(OtherInStore_Detail)), Join("ID", "OtherInStore_ID")]
        public List<OtherInStore_Detail> Details { get; set; } = new List<OtherInStore_Detail>();
    }

    /// <summary>其他入库单明细</summary>
    [Serializable, DFClass, LogicName("其他入库单明细")]
    public class OtherInStore_Detail : Base
    {
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("生产日期")] public DateTime? BeginProduceTime { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("其他入库单")] public long? OtherInStore_ID { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
    }
}
