/*
 * Holds one balance amount per row, keyed by HeadOffice_ID; HeadOffice.Balance reads its value
 * from here.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>往来客户余额</summary>
    [Serializable, DFClass, LogicName("往来客户余额")]
    public class HeadOfficeBalances : Base
    {
        [LogicName("余额")] public Money<金额>? Balance { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
    }
}
