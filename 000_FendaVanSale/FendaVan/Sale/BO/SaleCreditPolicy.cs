/*
 * Defines a sales credit policy bill and the customers it covers. The header holds a credit
 * amount, bill and invoice credit days, a policy ID, a date and a date range. Its Details list is
 * declared as joined from its ID to each row's SaleCreditPolicy_ID, and each row names one
 * customer by HeadOffice_ID.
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
    /// <summary>销售信用政策</summary>
    [Serializable, DFClass, LogicName("销售信用政策"), DmoTypeID(1536, 34)]
    public class SaleCreditPolicy : Bill
    {
        [LogicName("促销开始时间")] public DateTime? BeginDate { get; set; }
        /// <summary>
        /// CreditDays and InvoiceCreditDays are separate nullable counts, so null means unset,
        /// which is not the same as zero days.
        /// </summary>
        [LogicName("帐单信用期限")] public int? CreditDays { get; set; }
        [LogicName("信用金额")] public Money<金额>? CreditMoney { get; set; }
        [LogicName("信用政策")] public long? CreditPolicy_ID { get; set; }
        [LogicName("日期")] public DateTime? Date { get; set; }
        [LogicName("促销结束时间")] public DateTime? EndDate { get; set; }
        [LogicName("发票信用期限")] public int? InvoiceCreditDays { get; set; }

        [LogicName("明细"), OneToMany(typeof(SaleCreditPolicy_Detail)), Join("ID", "SaleCreditPolicy_ID")]
        public List<SaleCreditPolicy_Detail> Details { get; set; } = new List<SaleCreditPolicy_Detail>();
    }

    /// <summary>销售信用政策明细</summary>
    [Serializable, DFClass, LogicName("销售信用政策明细")]
    public class SaleCreditPolicy_Detail : Base
    {
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("销售信用政策")] public long? SaleCreditPolicy_ID { get; set; }
    }
}
