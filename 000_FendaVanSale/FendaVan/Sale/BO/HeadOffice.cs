/*
 * Describes a trading customer with its classification, sales department, staff, zone,
 * permission-tree and tax links. It also defines a side record that pairs a customer with the
 * credit policy currently in force.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>往来客户</summary>
    [Serializable, DFClass, LogicName("往来客户"), DmoTypeID(1536, 3)]
    public class HeadOffice : BaseInfo
    {
        [LogicName("客户分类ID")] public long? BuyerClass_ID { get; set; }
        /// <summary>
        /// Stored as a name string, not as an ID like the sibling links.
        /// </summary>
        [LogicName("信用政策")] public string CreditPolicyNew_Name { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        [LogicName("权限树ID")] public long? Organization_ID { get; set; }
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        [LogicName("销售地区ID")] public long? Zone_ID { get; set; }
        /// <summary>
        /// Not a column of this class: the value is read from HeadOfficeBalances.Balance on the row
        /// whose HeadOffice_ID matches this customer's ID.
        /// </summary>
        [LogicName("余额"), ReferenceTo(typeof(HeadOfficeBalances), "Balance"), Join("ID", "HeadOffice_ID")]
        public Money<金额>? Balance { get; set; }
        [LogicName("税票信息")] public long? Tax_ID { get; set; }
    }

    /// <summary>往来客户当前信用政策</summary>
    [Serializable, DFClass, LogicName("往来客户当前信用政策")]
    public class HeadOffice_CreditPolicy_Today : Base
    {
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("销售信用政策")] public long? SaleCreditPolicy_ID { get; set; }
    }
}
