/*
 * Gift certificate issue bill for a buyer, with issue date, validity end, store and sale manner.
 * It has one detail row per certificate, joined one-to-many from the bill ID to
 * GiftCertificate_ID.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>礼券单</summary>
    [Serializable, DFClass, LogicName("礼券单"), DmoTypeID(1536, 25)]
    public class GiftCertificate : Bill
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("销售形式")] public string SaleManner { get; set; }
        [LogicName("发券时间")] public DateTime? StartDate { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
        /// <summary>
        /// Valid-until date held once for the whole bill; detail rows carry no date of their own.
        /// </summary>
        [LogicName("有效期至")] public DateTime? ValidityDate { get; set; }

        [LogicName("明细"), OneToMany(typeof(GiftCertificate_Detail)), Join("ID", "GiftCertificate_ID")]
        public List<GiftCertificate_Detail> Details { get; set; } = new List<GiftCertificate_Detail>();
    }

    /// <summary>礼券单明细</summary>
    [Serializable, DFClass, LogicName("礼券单明细")]
    public class GiftCertificate_Detail : Base
    {
        [LogicName("礼券单号")] public long? GiftCertificate_ID { get; set; }
        /// <summary>
        /// Each detail has its own certificate code, kind text and 金额 amount.
        /// </summary>
        [LogicName("礼券编号")] public string GiftCertificateCode { get; set; }
        [LogicName("礼券种类")] public string GiftCertificateKinds { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
    }
}
