/*
 * Defines the transfer-in bill and its lines, which record goods received into InStore_ID. The
 * header points back to the transfer-out bill through TransferOut_ID. Each line points to a
 * transfer-out line through TransferOut_Detail_ID, so a receipt can be traced to what was shipped.
 * Lines join to the header by TransferIn_ID.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>调入单</summary>
    [Serializable, DFClass, LogicName("调入单"), DmoTypeID(1536, 8)]
    public class TransferIn : Bill
    {
        [LogicName("调拨业务属性")] public NamedValue<业务属性>? BusinessProperty { get; set; }
        [LogicName("调入仓库ID")] public long? InStore_ID { get; set; }
        [LogicName("调出时间")] public DateTime TransferDate { get; set; }
        /// <summary>
        /// The link to the shipping bill that this receipt answers.
        /// </summary>
        [LogicName("调拨出库单号")] public long? TransferOut_ID { get; set; }

        /// <summary>
        /// Starts empty and is filled with the lines whose TransferIn_ID equals this bill's ID.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(TransferIn_Detail)), Join("ID", "TransferIn_ID")]
        public List<TransferIn_Detail> Details { get; set; } = new List<TransferIn_Detail>();
    }

    /// <summary>调入单明细</summary>
    [Serializable, DFClass, LogicName("调入单明细")]
    public class TransferIn_Detail : Base
    {
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("货位")] public string CargoSpace { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("调拨入库单号")] public long? TransferIn_ID { get; set; }
        /// <summary>
        /// Ties this received line to the single transfer-out line it came from.
        /// </summary>
        [LogicName("调出单明细")] public long? TransferOut_Detail_ID { get; set; }
    }
}
