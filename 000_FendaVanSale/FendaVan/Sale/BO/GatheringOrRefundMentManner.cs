using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>收退款方式</summary>
    [Serializable, DFClass, LogicName("收退款方式")]
    public class GatheringOrRefundMentManner : BaseInfo
    {
    }
}
