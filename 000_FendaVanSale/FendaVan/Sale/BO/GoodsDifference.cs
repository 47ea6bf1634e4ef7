/*
 * Defines the goods-difference bill header and its outbound-detail lines. Each line points back to
 * its header through GoodsDifference_ID, and to the outbound bill and line it adjusts through
 * SaleOutStore_ID and SaleOutStore_Detail_ID. The header declares no Details collection, so lines
 * are reached only through that key.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>货差单</summary>
    [Serializable, DFClass, LogicName("货差单"), DmoTypeID(1536, 30)]
    public class GoodsDifference : Bill
    {
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("制单日期")] public DateTime? RecordTime { get; set; }
        [LogicName("税票信息")] public long? Tax_ID { get; set; }
    }

    /// <summary>货差单_出库明细</summary>
    [Serializable, DFClass, LogicName("货差单_出库明细")]
    public class GoodsDifference_SaleOutStore : Base
    {
        [LogicName("内部结算金额")] public Money<金额>? CheckMoney { get; set; }
        [LogicName("内部结算单价")] public Money<decimal>? CheckPrice { get; set; }
        [LogicName("差异金额")] public Money<金额>? DifferenceMoney { get; set; }
        /// <summary>
        /// Non-nullable, unlike the other IDs here, so a line built without setting it carries 0
        /// rather than null.
        /// </summary>
        [LogicName("存货ID")] public long Goods_ID { get; set; }
        [LogicName("货差单")] public long? GoodsDifference_ID { get; set; }
        [LogicName("收货数量")] public Money<decimal>? GoodsMainUnitNum { get; set; }
        [LogicName("收货金额")] public Money<金额>? GoodsMoney { get; set; }
        [LogicName("原价格")] public Money<decimal>? GoodsPrice { get; set; }
        [LogicName("收货日期")] public DateTime? GoodsTime { get; set; }
        /// <summary>
        /// Plain bool, so it is false until set.
        /// </summary>
        [LogicName("验收完毕")] public bool IsChecked { get; set; }
        /// <summary>
        /// The two quantity deductions and the two price deductions are stored side by side with
        /// three remark fields. The class holds no formula tying them to DifferenceMoney.
        /// </summary>
        [LogicName("数量减项1")] public Money<decimal>? Num1 { get; set; }
        [LogicName("数量减项2")] public Money<decimal>? Num2 { get; set; }
        [LogicName("价格减项1")] public Money<decimal>? Price1 { get; set; }
        [LogicName("价格减项2")] public Money<decimal>? Price2 { get; set; }
        [LogicName("说明1")] public string Remark1 { get; set; }
        [LogicName("说明2")] public string Remark2 { get; set; }
        [LogicName("说明3")] public string Remark3 { get; set; }
        [LogicName("出库单明细号")] public long? SaleOutStore_Detail_ID { get; set; }
        [LogicName("出库单号")] public long? SaleOutStore_ID { get; set; }
    }
}
