/*
 * Models an order application as a header with customer, warehouse, dates, transport and origin
 * bill, plus lines. Each line pairs the requested quantity, price and amount with an approved
 * counterpart, so the requested and approved figures are kept separately.
 * Order_Detail.OrderApply_Detail_ID refers back to these lines.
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
    /// <summary>订单申请单</summary>
    [Serializable, DFClass, LogicName("订单申请单"), DmoTypeID(1536, 12)]
    public class OrderApply : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("到货时间")] public DateTime? ArriveTime { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("客户订单号")] public string BuyerOrder_ID { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        /// <summary>
        /// Plain bool flag for a finished application; false by default.
        /// </summary>
        [LogicName("申请完毕")] public bool Definitely { get; set; }
        [LogicName("送货地址")] public string DeliverAddress { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
        /// <summary>
        /// Non-nullable, unlike ArriveTime and OrderTime, so an unset value is DateTime.MinValue
        /// rather than null.
        /// </summary>
        [LogicName("发货时间")] public DateTime LoadTime { get; set; }
        [LogicName("订货时间")] public DateTime? OrderTime { get; set; }
        /// <summary>
        /// OriginBillId and OriginBillTypeId are read together, since the ID alone does not say
        /// which kind of bill it names.
        /// </summary>
        [LogicName("初始单号")] public long? OriginBillId { get; set; }
        [LogicName("初始单据类型")] public long? OriginBillTypeId { get; set; }
        [LogicName("生产单位ID")] public long? ProductionUnit_ID { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
        [LogicName("系统标识")] public long? SystemSign_ID { get; set; }
        [LogicName("提货方式")] public NamedValue<提货方式>? TakeGoods_Type { get; set; }
        [LogicName("运输方式ID")] public long? TransportType_ID { get; set; }

        /// <summary>
        /// Lines match on OrderApply_ID equal to this bill's ID; the list starts empty.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(OrderApply_Detail)), Join("ID", "OrderApply_ID")]
        public List<OrderApply_Detail> Details { get; set; } = new List<OrderApply_Detail>();
    }

    /// <summary>订单申请单明细</summary>
    [Serializable, DFClass, LogicName("订单申请单明细")]
    public class OrderApply_Detail : Base
    {
        /// <summary>
        /// The approved quantity, amount, price, secondary quantity and quoted quantity mirror
        /// MainUnitNum, Money, Price, SecondaryUnit1Num and UnitNum below, one for one.
        /// </summary>
        [LogicName("审批数量")] public Money<decimal>? ApproveMainUnitNum { get; set; }
        [LogicName("审批金额")] public Money<金额>? ApproveMoney { get; set; }
        [LogicName("审批单价")] public Money<decimal>? ApprovePrice { get; set; }
        [LogicName("审批辅数量")] public Money<decimal>? ApproveSecondaryUnit1Num { get; set; }
        [LogicName("审批报价数量")] public Money<decimal>? ApproveUnitNum { get; set; }
        /// <summary>
        /// Marks whether the line is scheduled for production; false unless set.
        /// </summary>
        [LogicName("是否排产")] public bool AssignProduce { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("赠品")] public bool IsPresent { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("订单申请单号")] public long? OrderApply_ID { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("折扣")] public Money<decimal>? Rebate { get; set; }
        [LogicName("折扣后金额")] public Money<金额>? RebatedMoney { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("工艺描述")] public string TechnicalDescribe { get; set; }
        [LogicName("报价单位")] public string Unit { get; set; }
        [LogicName("报价数量")] public Money<decimal>? UnitNum { get; set; }
    }
}
