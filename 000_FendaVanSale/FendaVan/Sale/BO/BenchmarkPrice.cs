/*
 * Benchmark price row for one goods item: a unit price typed as 金额 money, plus the quoting unit
 * that price refers to.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>基准价格</summary>
    [Serializable, DFClass, LogicName("基准价格")]
    public class BenchmarkPrice : Base
    {
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("单价")] public Money<金额>? Price { get; set; }
        [LogicName("报价单位")] public string Unit { get; set; }
    }
}
