/*
 * Application bill for fees deducted on account, storing the accounting unit, buyer, head office,
 * amounts and dates. It also declares projections that read names, codes and organization ids from
 * related rows by joining a local id to the target's ID.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>帐扣费用申报单</summary>
    [Serializable, DFClass, LogicName("帐扣费用申报单"), DmoTypeID(1536, 27)]
    public class DeductFareApply : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// Accounting unit name joined on AccountingUnit_ID; it carries the same 会计单位 label as the
        /// id above.
        /// </summary>
        [LogicName("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name"), Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
        [LogicName("会计单位权限树ID")] public long? AccountingUnitOrganization_ID { get; set; }
        [LogicName("申请时间")] public DateTime? ApplyDate { get; set; }
        /// <summary>
        /// ApplyMoney is the declared fee amount in 金额 money.
        /// </summary>
        [LogicName("申报金额")] public Money<金额>? ApplyMoney { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("购货客户名称"), ReferenceTo(typeof(Buyer), "Name"), Join("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }
        [LogicName("对帐日期")] public DateTime? CheckAccountDate { get; set; }
        /// <summary>
        /// Dept_Name and Dept_Organization_ID both join on Dept_ID to read the department's name
        /// and organization id.
        /// </summary>
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        [LogicName("部门组织"), ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }
        /// <summary>
        /// The head office's code, name and organization all come through the same HeadOffice_ID
        /// join.
        /// </summary>
        [LogicName("往来客户编号"), ReferenceTo(typeof(HeadOffice), "Code"), Join("HeadOffice_ID", "ID")]
        public string HeadOffice_Code { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户名称"), ReferenceTo(typeof(HeadOffice), "Name"), Join("HeadOffice_ID", "ID")]
        public string HeadOffice_Name { get; set; }
        [LogicName("往来客户组织"), ReferenceTo(typeof(HeadOffice), "Organization_ID"), Join("HeadOffice_ID", "ID")]
        public long? HeadOffice_Organization_ID { get; set; }
        [LogicName("送货人员")] public long? Staff_ID2 { get; set; }
        /// <summary>
        /// Staff_Name and Staff_Organization_ID join on Staff_ID, while Staff_Name2 joins on
        /// Staff_ID2 to name the delivery person.
        /// </summary>
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        [LogicName("送货人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID2", "ID")]
        public string Staff_Name2 { get; set; }
        [LogicName("销售人员组织"), ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        [LogicName("摘要")] public string Summary { get; set; }
    }
}
