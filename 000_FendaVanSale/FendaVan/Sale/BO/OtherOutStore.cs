/*
 * Models the miscellaneous outbound bill and its lines. Besides stored columns such as warehouses,
 * totals and reason, the header reads department, staff and warehouse names through ReferenceTo
 * joins, and each line reads its batch name the same way. The header implements ITransferInfo,
 * carrying a transfer bill number and type plus carrier, vehicle and driver text marked
 * NonDmoProperty.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BL;

namespace FendaVan.Sale.BO
{
    /// <summary>其他出库单</summary>
    [Serializable, DFClass, LogicName("其他出库单"), DmoTypeID(1536, 9)]
    public class OtherOutStore : Bill, ITransferInfo
    {
        /// <summary>
        /// Header totals of main and secondary quantity, kept alongside the per-line MainUnitNum
        /// and SecondaryUnit1Num.
        /// </summary>
        [LogicName("总数")] public Money<decimal>? AllNum { get; set; }
        [LogicName("辅数量合计")] public Money<decimal>? AllSecondaryUnit1Num { get; set; }
        [LogicName("入帐时间")] public DateTime? BillTime { get; set; }
        /// <summary>
        /// A string here, unlike the long? Car_ID on LendGoodsOutStore, and stored next to the
        /// plate number.
        /// </summary>
        [LogicName("运输车辆")] public string Car_ID { get; set; }
        [LogicName("车牌号")] public string Car_Number { get; set; }
        [LogicName("装车单ID")] public long? CarLoading_ID { get; set; }
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        [LogicName("出库原因")] public string OtherOutStoreReason { get; set; }
        [LogicName("调出仓库ID")] public long? OutStore_ID { get; set; }
        /// <summary>
        /// Delivery staff ID; the joined Staff_Name below uses Staff_ID, not this field.
        /// </summary>
        [LogicName("送货人员")] public long? Staff_ID2 { get; set; }
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// Store_ID and OutStore_ID are separate columns, and Store_Name is resolved only from
        /// Store_ID.
        /// </summary>
        [LogicName("仓库")] public long? Store_ID { get; set; }
        [LogicName("仓库"), ReferenceTo(typeof(Store), "Name"), Join("Store_ID", "ID")]
        public string Store_Name { get; set; }
        [LogicName("单据号")] public long? TransferBillID { get; set; }
        /// <summary>
        /// Read with TransferBillID, since the number alone does not say which kind of bill it
        /// names.
        /// </summary>
        [LogicName("单据类型")] public NamedValue<单据类型>? TransferBillType { get; set; }
        /// <summary>
        /// These four are marked NonDmoProperty, which sets them apart from the stored columns
        /// around them.
        /// </summary>
        [LogicName("承运司机电话"), NonDmoProperty] public string TransferCar_DriverTel { get; set; }
        [LogicName("承运车辆"), NonDmoProperty] public string TransferCar_Name { get; set; }
        [LogicName("承运商"), NonDmoProperty] public string TransferCarrying_Name { get; set; }
        [LogicName("承运司机"), NonDmoProperty] public string TransferDriver { get; set; }

        [LogicName("明细"), OneToMany(typeof(OtherOutStore_Detail)), Join("ID", "OtherOutStore_ID")]
        public List<OtherOutStore_Detail> Details { get; set; } = new List<OtherOutStore_Detail>();
    }

    /// <summary>其他出库单明细</summary>
    [Serializable, DFClass, LogicName("其他出库单明细")]
    public class OtherOutStore_Detail : Base
    {
        /// <summary>
        /// Resolved through BatchNo_ID, which is declared at the end of this class.
        /// </summary>
        [LogicName("批号"), ReferenceTo(typeof(BatchNo), "Name"), Join("BatchNo_ID", "ID")]
        public string BatchNo_Name { get; set; }
        [LogicName("生产日期")] public DateTime? BeginProduceTime { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("其他出库单")] public long? OtherOutStore_ID { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
    }
}
