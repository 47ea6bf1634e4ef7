/*
 * Cost bill header and its detail rows; each detail links by CostBill_ID and holds one goods
 * item's examine, sales and manufacturing cost as 金额 money.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>成本单：一套存货成本（制造、销售、考核成本），明细见成本单明细</summary>
    [Serializable, DFClass, LogicName("成本单")]
    public class CostBill : Bill
    {
    }

    /// <summary>成本单明细</summary>
    [Serializable, DFClass, LogicName("成本单明细")]
    public class CostBill_Detail : Base
    {
        [LogicName("成本单")] public long? CostBill_ID { get; set; }
        [LogicName("考核成本")] public Money<金额>? CostOfExamine { get; set; }
        [LogicName("销售成本")] public Money<金额>? CostOfSales { get; set; }
        /// <summary>
        /// Factoryprice is the manufacturing cost (制造成本).
        /// </summary>
        [LogicName("制造成本")] public Money<金额>? Factoryprice { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
    }
}
