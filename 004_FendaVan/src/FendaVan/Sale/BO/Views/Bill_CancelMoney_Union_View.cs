/*
 * Declares the columns shared by the unsettled-amount views, and through GetChildViewType lists
 * the four view types behind it. AccountBill_Money_View and Gathering_Money_View derive from this
 * class and fill these columns from their own CreateView SQL.
 */
using System;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using Forks.Utils;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 单据未核销金额(往来客户往来余额用)
    /// </summary>
    [DFClass]
    [MapToView]
    [LogicName("单据未核销金额(往来客户往来余额用)")]
    public class Bill_CancelMoney_Union_View : ICreateUnionView
    {
        public Type[] GetChildViewType()
        {
            // Each listed type's SQL must emit columns named like the properties below. BillTypeID
            // is a non-nullable short, which is why those views cast the type ID to smallint.
            return new Type[] { typeof(AccountBill_Money_View),typeof(RefundMent_Money_View),
                    typeof(Gathering_Money_View),typeof(OtherStrikeABalance_Money_View),};
        }

        /// <summary>
        /// 余额
        /// </summary>
        [LogicName("余额")]
        public Money<金额>? Balance { get; set; }

        /// <summary>
        /// 未核销帐单金额
        /// </summary>
        [LogicName("未核销帐单金额")]
        public Money<金额>? ReadyToCancelMoney { get; set; }

        /// <summary>
        /// 往来客户ID
        /// </summary>
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }

        /// <summary>
        /// 单据类型
        /// </summary>
        [LogicName("单据类型")]
        public short BillTypeID { get; set; }

        /// <summary>
        /// 会计单位ID
        /// </summary>
        [LogicName("会计单位ID"), DFPrompt("会计单位")]
        public long? AccountingUnit_ID { get; set; }
    }
}
