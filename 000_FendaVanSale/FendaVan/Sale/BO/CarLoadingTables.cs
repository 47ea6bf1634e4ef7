using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>
    /// 装车单存货明细: one goods line of a loading slip. The table came with the slips from the sales
    /// module (Sale_CarLoading_GoodsDetail); the UseCar data patch Update_CarLoading copies it over.
    /// </summary>
    [Serializable, DFClass, LogicName("装车单存货明细"), MapToTable("UseCar_CarLoading_GoodsDetail")]
    public class CarLoading_GoodsDetail : Base
    {
        [LogicName("装车单ID")] public long? CarLoading_ID { get; set; }
        [LogicName("仓库ID")] public long? Store_ID { get; set; }
        [LogicName("订单ID")] public long? Order_ID { get; set; }
        [LogicName("出库单ID")] public long? SaleOutStore_ID { get; set; }
        [LogicName("出库单明细ID")] public long? SaleOutStore_Detail_ID { get; set; }
        [LogicName("备注")] public string Remark { get; set; }
        [LogicName("单据类型")] public NamedValue<单据类型>? BillType { get; set; }
    }

    /// <summary>
    /// Columns the loading-slip table keeps besides those of the UseCar 装车单 class: the bill
    /// bookkeeping of the sales module's slips, which Update_CarLoading copies with each slip.
    /// </summary>
    [Serializable, DFClass, LogicName("装车单"), MapToTable("UseCar_CarLoading")]
    public class CarLoading_StoredColumns : Base
    {
        [LogicName("审核时间")] public DateTime? CheckDate { get; set; }
        [LogicName("完毕时间")] public DateTime? FinishDate { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("修改人ID")] public long? ModifyUser_ID { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("完毕人ID")] public long? FinishUser_ID { get; set; }
        [LogicName("打印次数")] public int? PrintDegree { get; set; }
        [LogicName("更新版本")] public int? RowVersion { get; set; }
        [LogicName("锁定状态")] public bool? IsLocked { get; set; }
        [LogicName("锁定原因")] public string LockReason { get; set; }
        [LogicName("创建时间")] public DateTime? CreateDate { get; set; }
        [LogicName("修改时间")] public DateTime? ModifyDate { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
    }

    /// <summary>
    /// Columns the slip-detail table keeps besides those of the UseCar class, which now reads them
    /// from the linked out-store: stored by the sales module's slips and copied by Update_CarLoading.
    /// </summary>
    [Serializable, DFClass, LogicName("装车单单据明细"), MapToTable("UseCar_CarLoading_BillDetail")]
    public class CarLoading_BillDetail_StoredColumns : Base
    {
        [LogicName("仓库ID")] public long? Store_ID { get; set; }
        [LogicName("订单ID")] public long? Order_ID { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("送货地址")] public string DeliverAddress { get; set; }
    }
}
