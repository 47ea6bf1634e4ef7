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
    /// <summary>调出单</summary>
    [Serializable, DFClass, LogicName("调出单")]
    public class TransferOut : Base
    {
        [LogicName("单据状态")] public NamedValue<单据状态> BillState { get; set; }
        [LogicName("调出时间")] public DateTime? TransferDate { get; set; }
        [LogicName("申请时间")] public DateTime? ApplyDate { get; set; }
        [LogicName("调出仓库")] public long? OutStore_ID { get; set; }
        [LogicName("调入仓库")] public long? InStore_ID { get; set; }
        [LogicName("备注")] public string Remark { get; set; }

        [LogicName("明细"), OneToMany(typeof(TransferOut_Detail)), Join("ID", "TransferOut_ID")]
        public List<TransferOut_Detail> Details { get; set; } = new List<TransferOut_Detail>();
    }

    /// <summary>调出单明细</summary>
    [Serializable, DFClass, LogicName("调出单明细")]
    public class TransferOut_Detail : Base
    {
        [LogicName("调出单")] public long? TransferOut_ID { get; set; }
        [LogicName("存货")] public long? Goods_ID { get; set; }
        [LogicName("主单位数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("辅数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("备注")] public string Remark { get; set; }
    }
}
