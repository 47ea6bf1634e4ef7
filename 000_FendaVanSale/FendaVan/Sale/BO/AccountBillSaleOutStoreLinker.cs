/*
 * Persisted link between an account bill and a sales out-store bill, holding one nullable
 * linked-bill id.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>帐单与出库单关联</summary>
    [Serializable, DFClass, LogicName("帐单与出库单关联")]
    public class AccountBillSaleOutStoreLinker : Base
    {
        [LogicName("关联单据")] public long? UniqueID { get; set; }
    }
}
