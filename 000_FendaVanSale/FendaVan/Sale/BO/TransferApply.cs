/*
 * Defines the transfer application bill and its lines. The header names the outgoing and incoming
 * warehouses, the business property, the apply date and the transfer date. Each line requests a
 * goods quantity and amount, and separate fields hold the approved quantity and amount. Lines link
 * to the header through TransferApply_ID.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>调拨申请单</summary>
    [Serializable, DFClass, LogicName("调拨申请单"), DmoTypeID(1536, 20)]
    public class TransferApply : Bill
    {
        [LogicName("申请时间")] public DateTime ApplyDate { get; set; }
        [LogicName("调拨业务属性")] public NamedValue<业务属性>? BusinessProperty { get; set; }
        [LogicName("调入仓库ID")] public long? InStore_ID { get; set; }
        [LogicName("调出仓库ID")] public long? OutStore_ID { get; set; }
        [LogicName("调出时间")] public DateTime TransferDate { get; set; }

        /// <summary>
        /// Starts empty and is filled with the lines whose TransferApply_ID matches this bill's ID.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(TransferApply_Detail)), Join("ID", "TransferApply_ID")]
        public List<TransferApply_Detail> Details { get; set; } = new List<TransferApply_Detail>();
    }

    /// <summary>调拨申请单明细</summary>
    [Serializable, DFClass, LogicName("调拨申请单明细")]
    public class TransferApply_Detail : Base
    {
        /// <summary>
        /// The approved figures sit beside the requested MainUnitNum, SecondaryUnit1Num and Money,
        /// so a line keeps both what was asked for and what was approved.
        /// </summary>
        [LogicName("审批数量")] public Money<decimal>? ApproveMainUnitNum { get; set; }
        [LogicName("审批金额")] public Money<金额>? ApproveMoney { get; set; }
        [LogicName("审批辅数量")] public Money<decimal>? ApproveSecondaryUnit1Num { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        /// <summary>
        /// Not nullable, unlike the production date on TransferOut_Detail, so an unset value reads
        /// as DateTime.MinValue.
        /// </summary>
        [LogicName("生产日期")] public DateTime BeginProduceTime { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("调拨申请单号")] public long? TransferApply_ID { get; set; }
    }
}
