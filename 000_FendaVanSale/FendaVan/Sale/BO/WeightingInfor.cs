/*
 * Serializable data-form class for weighing information: on top of the Base fields it adds a
 * nullable bill type, detail ID and decimal weight.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>过磅信息</summary>
    [Serializable, DFClass, LogicName("过磅信息")]
    public class WeightingInfor : Base
    {
        [LogicName("单据类型")] public short? BillType { get; set; }
        [LogicName("明细ID")] public long? DetailID { get; set; }
        [LogicName("让称重")] public decimal? RangWeight { get; set; }
    }
}
