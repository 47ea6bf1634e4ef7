/*
 * Recall detail row linking a gift certificate detail (GiftCertificateDetail_ID) to a recall bill,
 * with a recall state from the 收回状态 named-value set.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>礼券回收单明细</summary>
    [Serializable, DFClass, LogicName("礼券回收单明细")]
    public class GiftCertificateCallBack_Detail : Base
    {
        [LogicName("收回状态")] public NamedValue<收回状态>? CallBackState { get; set; }
        [LogicName("礼券收回单号")] public long? GiftCertificateCallBack_ID { get; set; }
        [LogicName("礼券明细")] public long? GiftCertificateDetail_ID { get; set; }
    }
}
