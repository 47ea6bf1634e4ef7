/*
 * Models a sales order header and its lines. The header records the customer, accounting unit,
 * warehouse, dates, delivery details and total, and links back to the order application and sales
 * forecast it may come from. Each Order_Detail does the same at line level through
 * OrderApply_Detail_ID and BigBuyerPreOrder_Detail_ID. Accounting-unit and settlement-method names
 * are not stored but read through ReferenceTo joins.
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
    /// <summary>销售订单</summary>
    [Serializable, DFClass, LogicName("销售订单"), DmoTypeID(1536, 11)]
    public class Order : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name"), Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
        /// <summary>
        /// Quantity already shipped, held on the header beside the lines' own MainUnitNum values.
        /// </summary>
        [LogicName("已出库数量")] public Money<decimal>? AlreadyOutStoreNum { get; set; }
        [LogicName("到货时间")] public DateTime? ArriveTime { get; set; }
        [LogicName("销售预报ID")] public long? BigBuyerPreOrder_ID { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("客户订单号")] public string BuyerOrder_ID { get; set; }
        /// <summary>
        /// Joins on CheckOutManner_ID, which is declared further down. The join names the property
        /// by string, so declaration order does not matter.
        /// </summary>
        [LogicName("约定结算方式"), ReferenceTo(typeof(CheckOutManner), "Name"), Join("CheckOutManner_ID", "ID")]
        public string CheckOutManner_Name { get; set; }
        [LogicName("创建时间")] public DateTime? CreateDate { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("送货地址")] public string DeliverAddress { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
        [LogicName("发货时间")] public DateTime? LoadTime { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("订单申请单号")] public long? OrderApply_ID { get; set; }
        [LogicName("订货时间")] public DateTime? OrderTime { get; set; }
        [LogicName("调出仓库ID")] public long? OutStore_ID { get; set; }
        [LogicName("生产单位ID")] public long? ProductionUnit_ID { get; set; }
        [LogicName("摘要")] public string Summary { get; set; }
        [LogicName("系统标识")] public long? SystemSign_ID { get; set; }
        /// <summary>
        /// Nullable, so an order may carry no pickup method at all.
        /// </summary>
        [LogicName("提货方式")] public NamedValue<提货方式>? TakeGoods_Type { get; set; }
        [LogicName("约定结算方式ID")] public long? CheckOutManner_ID { get; set; }

        /// <summary>
        /// Lines match when Order_ID equals this order's ID; the list starts empty.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(Order_Detail)), Join("ID", "Order_ID")]
        public List<Order_Detail> Details { get; set; } = new List<Order_Detail>();
    }

    /// <summary>销售订单明细</summary>
    [Serializable, DFClass, LogicName("销售订单明细")]
    public class Order_Detail : Base
    {
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("销售预报明细ID")] public long? BigBuyerPreOrder_Detail_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        /// <summary>
        /// Gift lines are only flagged here; the class does not itself zero their price or amount.
        /// </summary>
        [LogicName("赠品")] public bool IsPresent { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        /// <summary>
        /// Non-nullable, unlike every other ID on this line, so a line not yet attached to an order
        /// carries 0.
        /// </summary>
        [LogicName("订单号")] public long Order_ID { get; set; }
        [LogicName("订单申请单明细")] public long? OrderApply_Detail_ID { get; set; }
        /// <summary>
        /// PolicyPrice is kept apart from Price, and Rebate and RebatedMoney apart from Money, so
        /// the stored values before and after discount can both be read.
        /// </summary>
        [LogicName("政策单价")] public Money<decimal>? PolicyPrice { get; set; }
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
