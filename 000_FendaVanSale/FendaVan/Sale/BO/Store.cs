/*
 * Declares the warehouse master record: a BaseInfo with an accounting unit, a delivery address, a
 * negative-stock flag and an organization tree ID.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>仓库</summary>
    [Serializable, DFClass, LogicName("仓库"), DmoTypeID(1536, 4)]
    public class Store : BaseInfo
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("送货地址")] public string Address { get; set; }
        [LogicName("允许负库存")] public bool? AllowNegativeStorage { get; set; }
        [LogicName("权限树ID")] public long? Organization_ID { get; set; }
        /// <summary>
        /// Read from AccountingUnit.Name through the join from AccountingUnit_ID to
        /// AccountingUnit.ID, rather than typed in on the warehouse.
        /// </summary>
        [LogicName("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name"), Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
    }
}
