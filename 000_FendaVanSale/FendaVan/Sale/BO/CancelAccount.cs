/*
 * Write-off bill with three kinds of child rows, each pointing back by CancelAccount_ID. Debit and
 * credit rows name an offsetting bill by BillID and TypeID, with the amount written off this time.
 * Goods-detail rows record the amount, main quantity and quote quantity written off against one
 * account bill line. No collection joins are declared, so child rows are not loaded with the
 * header here.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>核销单</summary>
    [Serializable, DFClass, LogicName("核销单"), DmoTypeID(1536, 16)]
    public class CancelAccount : Bill
    {
        [LogicName("核销时间")] public DateTime? CancelAccount_Time { get; set; }
    }

    /// <summary>核销单_帐单存货明细</summary>
    [Serializable, DFClass, LogicName("核销单_帐单存货明细")]
    public class CancelAccount_AccountBillGoodsDetail : Base
    {
        /// <summary>
        /// Unlike the other keys it is non-nullable, so a row with no bill set carries 0.
        /// </summary>
        [LogicName("帐单号")] public long AccountBill_ID { get; set; }
        [LogicName("核销单")] public long? CancelAccount_ID { get; set; }
        [LogicName("帐单明细")] public long? AccountBill_Detail_ID { get; set; }
        [LogicName("本次核销金额")] public Money<金额>? ThisTimeCanceledMoney { get; set; }
        [LogicName("本次核销数量")] public Money<decimal>? ThisTimeCanceledNum { get; set; }
        [LogicName("本次核销报价数量")] public Money<decimal>? ThisTimeCanceledUnitNum { get; set; }
    }

    /// <summary>核销单_贷方</summary>
    [Serializable, DFClass, LogicName("核销单_贷方")]
    public class CancelAccount_Credit : Base
    {
        [LogicName("单号")] public long? BillID { get; set; }
        [LogicName("核销单")] public long? CancelAccount_ID { get; set; }
        [LogicName("本次核销金额")] public Money<金额>? ThisTimeCanceledMoney { get; set; }
        /// <summary>
        /// TypeID tells which bill type BillID refers to, so both are needed to find the source
        /// bill.
        /// </summary>
        [LogicName("单据类型")] public long? TypeID { get; set; }
    }

    /// <summary>核销单_借方</summary>
    [Serializable, DFClass, LogicName("核销单_借方")]
    public class CancelAccount_Debit : Base
    {
        [LogicName("单号")] public long? BillID { get; set; }
        [LogicName("核销单")] public long? CancelAccount_ID { get; set; }
        [LogicName("单据类型")] public long? TypeID { get; set; }
        [LogicName("本次核销金额")] public Money<金额>? ThisTimeCanceledMoney { get; set; }
    }
}
