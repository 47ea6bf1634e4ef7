/*
 * Contract bill for one buyer with a promotion date window and price lines. The lines load through
 * a one-to-many join from the contract ID to each line's Contract_ID.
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
    /// <summary>合同</summary>
    [Serializable, DFClass, LogicName("合同"), DmoTypeID(1536, 33)]
    public class Contract : Bill
    {
        /// <summary>
        /// Unlike BigBuyerPreOrder, these dates are nullable.
        /// </summary>
        [LogicName("促销开始时间")] public DateTime? BeginDate { get; set; }
        [LogicName("促销结束时间")] public DateTime? EndDate { get; set; }
        [LogicName("购货客户")] public long? Buyer_ID { get; set; }

        [LogicName("明细"), OneToMany(typeof(Contract_GoodsPrice_Detail)), Join("ID", "Contract_ID")]
        public List<Contract_GoodsPrice_Detail> Details { get; set; } = new List<Contract_GoodsPrice_Detail>();
    }

    /// <summary>合同存货价格明细</summary>
    [Serializable, DFClass, LogicName("合同存货价格明细")]
    public class Contract_GoodsPrice_Detail : Base
    {
        [LogicName("合同号")] public long? Contract_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        /// <summary>
        /// Price is plain decimal money and Unit names the unit it is quoted in, as in
        /// BenchmarkPrice.
        /// </summary>
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("报价单位")] public string Unit { get; set; }
    }
}
