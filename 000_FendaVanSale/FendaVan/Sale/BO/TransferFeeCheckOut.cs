/*
 * Defines the freight settlement bill and a goods detail row for it. The header holds the vehicle,
 * its number, owner and driver phone, the accounting unit, an adjustment amount and the amount
 * already paid. The goods row records quantity, quoted quantity, outgoing warehouse, outbound bill
 * type and freight money. The header declares no collection for these rows; they point to it only
 * through TransferFeeCheckOut_ID.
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
    /// <summary>运费结算单</summary>
    [Serializable, DFClass, LogicName("运费结算单"), DmoTypeID(1536, 29)]
    public class TransferFeeCheckOut : Bill
    {
        /// <summary>
        /// AdjustmentMoney and AlreadyPayMoney are stored on the header. This class does not derive
        /// them from the freight on the goods rows.
        /// </summary>
        [LogicName("调整金额")] public Money<金额>? AdjustmentMoney { get; set; }
        [LogicName("日期")] public DateTime? BillDate { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("车辆")] public long? Car_ID { get; set; }
        [LogicName("车牌号")] public string Car_Number { get; set; }
        [LogicName("车主")] public string CarMaster { get; set; }
        [LogicName("司机电话")] public string DriverTel { get; set; }
        [LogicName("已付金额")] public Money<金额>? AlreadyPayMoney { get; set; }
    }

    /// <summary>运费结算单存货明细</summary>
    [Serializable, DFClass, LogicName("运费结算单存货明细")]
    public class TransferFeeCheckOut_GoodsDetail : Base
    {
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("调出仓库ID")] public long? OutStore_ID { get; set; }
        [LogicName("出库单类型")] public NamedValue<出库单类型>? OutStoreType { get; set; }
        [LogicName("运费结算单ID")] public long? TransferFeeCheckOut_ID { get; set; }
        [LogicName("运费")] public Money<金额>? TransferFeeMoney { get; set; }
        /// <summary>
        /// Held apart from MainUnitNum, so the quoted quantity can differ from the main-unit count
        /// on the same row.
        /// </summary>
        [LogicName("报价数量")] public Money<decimal>? UnitNum { get; set; }
    }
}
