/*
 * Expense bill for a head office and accounting unit, with detail rows joined one-to-many from the
 * bill ID to ExpenseAccount_ID. Each detail allocates an amount to one expense subject and may
 * point at an account bill. It tags that amount with buyer, buyer class, product line, department,
 * goods class, salesperson and zone ids.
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
    /// <summary>费用帐单</summary>
    [Serializable, DFClass, LogicName("费用帐单"), DmoTypeID(1536, 26)]
    public class ExpenseAccount : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// Bill type is free text here, not a named value.
        /// </summary>
        [LogicName("单据类型")] public string BillType { get; set; }
        [LogicName("费用描述")] public string Describe { get; set; }
        [LogicName("入帐日期")] public DateTime? EntryDate { get; set; }
        /// <summary>
        /// Id of the related expense application (费用申报单).
        /// </summary>
        [LogicName("费用申报单")] public long? ExpenseAccountApply_ID { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("权限树ID")] public long? Organization_ID { get; set; }

        [LogicName("明细"), OneToMany(typeof(ExpenseAccount_Detail)), Join("ID", "ExpenseAccount_ID")]
        public List<ExpenseAccount_Detail> Details { get; set; } = new List<ExpenseAccount_Detail>();
    }

    /// <summary>费用帐单明细</summary>
    [Serializable, DFClass, LogicName("费用帐单明细")]
    public class ExpenseAccount_Detail : Base
    {
        [LogicName("帐单号")] public long? AccountBill_ID { get; set; }
        /// <summary>
        /// AllocateMoney is 金额 money; the other detail fields are nullable ids, dates and text.
        /// </summary>
        [LogicName("分配金额")] public Money<金额>? AllocateMoney { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("客户分类ID")] public long? BuyerClass_ID { get; set; }
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        /// <summary>
        /// Details keep their own EntryDate alongside the header's.
        /// </summary>
        [LogicName("入帐日期")] public DateTime? EntryDate { get; set; }
        [LogicName("费用帐单")] public long? ExpenseAccount_ID { get; set; }
        [LogicName("存货分类ID")] public long? GoodsClass_ID { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        [LogicName("费用科目ID")] public long? Subject_ID { get; set; }
        [LogicName("销售地区ID")] public long? Zone_ID { get; set; }
    }
}
