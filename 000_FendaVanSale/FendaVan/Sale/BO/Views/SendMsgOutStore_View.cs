/*
 * Declares the columns a page reads from the 发货_视图 view: goods and product-line IDs, a quantity,
 * an amount and three time values; the class maps properties only and builds no query.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>发货_视图（页面读取的字段；视图的 SELECT 见 Views/ReportViews.cs）</summary>
    [DFClass, MapToView, LogicName("发货_视图"), DmoTypeID(1536, 23)]
    public partial class SendMsgOutStore_View
    {
        /// <summary>
        /// Days and Months are strings, not dates; Time is the only column that holds a full
        /// timestamp.
        /// </summary>
        [LogicName("天")] public string Days { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("月")] public string Months { get; set; }
        [LogicName("时间")] public DateTime? Time { get; set; }
    }
}
