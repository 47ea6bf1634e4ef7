/*
 * Defines the shared row shape of the repayment analysis view, whose rows come from the two child
 * views named by GetChildViewType.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WebPluginFramework;


namespace QUASALIA.Report.BO.Views
{
    [LogicName("回款分析合并_视图")]
    [MapToView]
    [DFClass]
    public class Mortgage_Union_View: ICreateUnionView
    {
        /// <summary>
        /// 入账时间
        /// </summary>
        public DateTime? EntryTime { get; set; }
        /// <summary>
        /// 核销时间
        /// </summary>
        public DateTime? CancelAccountTime { get; set; }
        
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// 帐单ID
        /// </summary>
        public long? AccountBill_ID { get; set; }


        /// <summary>
        /// This is not nullable, because each child view fills it with its source type ID.
        /// </summary>
        public short BillType { get; set; }

        /// <summary>
        /// Both listed views derive from this class and emit columns named after these properties.
        /// </summary>
        public Type[] GetChildViewType()
        {
            return new Type[] { typeof(Mortgage_AccountBillCancelMoney_View), typeof(Mortgage_AccountBill_View) };
        }
    }
}
