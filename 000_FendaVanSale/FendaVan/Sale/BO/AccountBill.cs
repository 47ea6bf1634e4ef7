/*
 * Declares the sales account bill and its detail and attach-fee rows as serialisable data-form
 * classes. The bill carries header data such as buyer, contract, order and source-bill links. It
 * owns its details through a one-to-many join from its ID to each detail's AccountBill_ID.
 * Attach-fee rows point at the bill through the same AccountBill_ID but are not held in a
 * collection on it. Amounts use Money<金额>, while prices and quantities use Money<decimal>. The
 * DmoTypeID numbers 192 and 4 add to 196, the value BillType.财务收款单 gives this bill in the report
 * views.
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
    /// <summary>销售帐单</summary>
    [Serializable, DFClass, LogicName("销售帐单"), DmoTypeID(192, 4)]
    public class AccountBill : Bill
    {
        /// <summary>
        /// Every header field is nullable or a string, so a new bill can leave any of them empty.
        /// </summary>
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("总数")] public Money<decimal>? AllNum { get; set; }
        [LogicName("到货时间")] public DateTime? ArriveTime { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("客户订单号")] public string BuyerOrder_ID { get; set; }
        [LogicName("客户验收单号")] public string BuyerReceiptBillNo { get; set; }
        [LogicName("约定结算方式ID")] public long? CheckOutManner_ID { get; set; }
        [LogicName("合同号")] public long? Contract_ID { get; set; }
        [LogicName("创建时间")] public DateTime? CreateDate { get; set; }
        [LogicName("送货地址")] public string DeliverAddress { get; set; }
        [LogicName("入帐时间")] public DateTime? EntryTime { get; set; }
        [LogicName("收货金额")] public Money<金额>? GoodsMoney { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("已开发票金额")] public Money<金额>? InvoicedMoney { get; set; }
        [LogicName("已开票数量")] public Money<decimal>? InvoicedUnitNum { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
        [LogicName("发货时间")] public DateTime? LoadTime { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("订单号")] public long? Order_ID { get; set; }
        [LogicName("订货时间")] public DateTime? OrderTime { get; set; }
        [LogicName("订单类型")] public NamedValue<订单类型>? OrderType { get; set; }
        [LogicName("销售信用政策")] public long? SaleCreditPolicy_ID { get; set; }
        [LogicName("销售类型")] public long? SaleKind_ID { get; set; }
        /// <summary>
        /// Kept as text on the header, while each detail's SaleOutStore_ID is a number.
        /// </summary>
        [LogicName("出库单号")] public string SaleOutStore_IDs { get; set; }
        [LogicName("来源单据号")] public long? SourceBillID { get; set; }
        /// <summary>
        /// The source bill's kind is text here, unlike OriginBillTypeId in IOrigionBillBL, which is
        /// a short.
        /// </summary>
        [LogicName("来源单据类型")] public string SourceBillType { get; set; }
        [LogicName("送货人员")] public long? Staff_ID2 { get; set; }
        [LogicName("摘要")] public string Summary { get; set; }
        [LogicName("系统标识")] public long? SystemSign_ID { get; set; }
        [LogicName("提货方式")] public NamedValue<提货方式>? TakeGoods_Type { get; set; }
        [LogicName("运输方式ID")] public long? TransportType_ID { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new bill's Details is not null until a caller assigns
        /// null. The Join pairs this bill's ID with each detail's AccountBill_ID.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(AccountBill_Detail)), Join("ID", "AccountBill_ID")]
        public List<AccountBill_Detail> Details { get; set; } = new List<AccountBill_Detail>();
    }

    /// <summary>帐单附加项目</summary>
    [Serializable, DFClass, LogicName("帐单附加项目")]
    public class AccountBill_AttachFee : Base
    {
        [LogicName("帐单号")] public long? AccountBill_ID { get; set; }
        [LogicName("附加项目ID")] public long? AttachFee_ID { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
    }

    /// <summary>销售帐单明细</summary>
    [Serializable, DFClass, LogicName("销售帐单明细")]
    public class AccountBill_Detail : Base
    {
        [LogicName("帐单号")] public long? AccountBill_ID { get; set; }
        [LogicName("平均成本价")] public Money<decimal>? AvgCostPrice { get; set; }
        [LogicName("销售底价ID")] public long? BasePrice_ID { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("运输车辆")] public long? Car_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("原价格")] public Money<decimal>? GoodsPrice { get; set; }
        [LogicName("内部调入单")] public long? InnerTransferIn_ID { get; set; }
        /// <summary>
        /// A plain bool, so a detail is not a present unless it is set.
        /// </summary>
        [LogicName("赠品")] public bool IsPresent { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("政策单价")] public Money<decimal>? PolicyPrice { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("促销单ID")] public long? PriceBill_ID { get; set; }
        [LogicName("价类")] public int? PriceSource { get; set; }
        [LogicName("折扣")] public Money<decimal>? Rebate { get; set; }
        [LogicName("折扣后金额")] public Money<金额>? RebatedMoney { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("销售报价")] public Money<decimal>? SaleOfferPrice { get; set; }
        [LogicName("出库单号")] public long? SaleOutStore_ID { get; set; }
        /// <summary>
        /// Not nullable, unlike the header's OrderType and TakeGoods_Type, so it always holds a
        /// NamedValue&lt;出库单类型&gt; value.
        /// </summary>
        [LogicName("出库单类型")] public NamedValue<出库单类型> SaleOutStoreType { get; set; }
        /// <summary>
        /// Named by the SecondaryUnit + level pattern, here level SecondaryUnit.Level1.
        /// </summary>
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("运费单价")] public Money<decimal>? ShareExpense { get; set; }
        [LogicName("司机ID")] public long? Staff_ID3 { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
        [LogicName("工艺描述")] public string TechnicalDescribe { get; set; }
        /// <summary>
        /// The quoted unit is text. PricingBase.EnsureDefined also takes the quoted unit as a
        /// string when it filters a price source.
        /// </summary>
        [LogicName("报价单位")] public string Unit { get; set; }
        [LogicName("报价数量")] public Money<decimal>? UnitNum { get; set; }
    }
}
