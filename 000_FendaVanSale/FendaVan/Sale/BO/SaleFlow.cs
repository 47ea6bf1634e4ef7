/*
 * Records the bill an operation touched, by type and number, along with when it happened, the flow
 * state reached, and amount, car, driver and remark details. SaleFlowCollection groups these
 * records in a DmoCollection.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>销售流程：单据的一次操作（保存、审核、撤销、作废、删除）的记录</summary>
    [Serializable, DFClass, LogicName("销售流程")]
    public class SaleFlow : Base
    {
        [LogicName("操作")] public NamedValue<单据操作> Action { get; set; }
        /// <summary>
        /// ActionTime, BillType, BillID, SaleFlowState_ID, Money and DeleteSign are non-nullable.
        /// An unset record therefore reads as DateTime.MinValue, zero or false rather than null.
        /// </summary>
        [LogicName("操作时间")] public DateTime ActionTime { get; set; }
        [LogicName("单据类型"), DmoTypeIDFormat] public short BillType { get; set; }
        [LogicName("单据号")] public long BillID { get; set; }
        [LogicName("流程状态")] public long SaleFlowState_ID { get; set; }
        [LogicName("来源单据类型"), DmoTypeIDFormat] public short? OriginBillType_ID { get; set; }
        [LogicName("会计单位")] public string AccountingUnitName { get; set; }
        [LogicName("车牌号")] public string CarNumber { get; set; }
        [LogicName("司机电话")] public string DriverTel { get; set; }
        [LogicName("金额")] public decimal Money { get; set; }
        [LogicName("备注")] public string Remark { get; set; }
        [LogicName("已删除")] public bool DeleteSign { get; set; }
    }

    /// <summary>销售流程集合</summary>
    [Serializable]
    public class SaleFlowCollection : DmoCollection<SaleFlow>
    {
    }
}
