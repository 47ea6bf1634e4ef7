/*
 * Pre-order bill for a major buyer, holding a promotion window, buyer and contract references and
 * a pickup method. Its line items load through a one-to-many join from the bill ID to each
 * detail's BigBuyerPreOrder_ID. Each detail tracks quantities in main, secondary and quote units
 * and prices before and after rebate. It also records how much has already been converted to
 * orders or to production.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>大客户预订单</summary>
    [Serializable, DFClass, LogicName("大客户预订单"), DmoTypeID(1536, 24)]
    public class BigBuyerPreOrder : Bill
    {
        /// <summary>
        /// Non-nullable, so an unset start date reads as DateTime.MinValue rather than null; the
        /// same holds for EndDate.
        /// </summary>
        [LogicName("促销开始时间")] public DateTime BeginDate { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("客户订单号")] public string BuyerOrder_ID { get; set; }
        [LogicName("合同号")] public long? Contract_ID { get; set; }
        [LogicName("促销结束时间")] public DateTime EndDate { get; set; }
        /// <summary>
        /// Pickup method drawn from the 提货方式 named-value set.
        /// </summary>
        [LogicName("提货方式")] public NamedValue<提货方式>? TakeGoods_Type { get; set; }

        /// <summary>
        /// Initialised empty so callers can add rows without a null check.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(BigBuyerPreOrder_Detail)), Join("ID", "BigBuyerPreOrder_ID")]
        public List<BigBuyerPreOrder_Detail> Details { get; set; } = new List<BigBuyerPreOrder_Detail>();
    }

    /// <summary>大客户预订单明细</summary>
    [Serializable, DFClass, LogicName("大客户预订单明细")]
    public class BigBuyerPreOrder_Detail : Base
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// The three AlreadyConvert2Order fields mirror MainUnitNum, SecondaryUnit1Num and UnitNum,
        /// recording how much of each has been turned into orders.
        /// </summary>
        [LogicName("已转订单数量")] public Money<decimal>? AlreadyConvert2OrderNum { get; set; }
        [LogicName("已转订单辅数量")] public Money<decimal>? AlreadyConvert2OrderSecondaryUnit1Num { get; set; }
        [LogicName("已转订单报价数量")] public Money<decimal>? AlreadyConvert2OrderUnitNum { get; set; }
        [LogicName("已转生产数量")] public Money<decimal>? AlreadyConvert2ProduceAssignNum { get; set; }
        /// <summary>
        /// ArriveTime and LoadTime are non-nullable DateTime, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        [LogicName("到货时间")] public DateTime ArriveTime { get; set; }
        [LogicName("销售底价")] public Money<decimal>? BasePrice { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("销售预报ID")] public long? BigBuyerPreOrder_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("赠品")] public bool? IsPresent { get; set; }
        [LogicName("发货时间")] public DateTime LoadTime { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        /// <summary>
        /// Money and RebatedMoney use the 金额 money type, while Price, Rebate and the quantities use
        /// plain decimal money.
        /// </summary>
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("价格审批")] public string PriceCheck { get; set; }
        [LogicName("折扣")] public Money<decimal>? Rebate { get; set; }
        [LogicName("折扣后金额")] public Money<金额>? RebatedMoney { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("销售报价")] public Money<decimal>? SaleOfferPrice { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("运费单价")] public Money<decimal>? ShareExpense { get; set; }
        [LogicName("工艺描述")] public string TechnicalDescribe { get; set; }
        [LogicName("报价单位")] public string Unit { get; set; }
        [LogicName("报价数量")] public Money<decimal>? UnitNum { get; set; }
    }
}
