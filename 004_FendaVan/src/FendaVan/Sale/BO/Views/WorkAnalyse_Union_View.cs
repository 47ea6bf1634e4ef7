/*
 * Defines the combined operating summary over sales, receipts, refunds, expenses and other
 * write-offs. GetChildViewType names the five child views. Each of them inherits this class's
 * properties and fills them through its own CreateView, using select aliases that match the
 * property names. So adding a property here means adding a matching column, in the same position,
 * to every child view.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;
using QUASALIA.Report.BO.Views;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 会计汇总表视图
    /// </summary>
    [LogicName("经营汇总表_销售、收款、退款合并_视图")]
    [DFClass]
    [MapToView]
    public class WorkAnalyse_Union_View : ICreateUnionView
    {
        #region ICreateUnionView 成员

        public Type[] GetChildViewType()
        {
            // The five child types listed here are the only sources of rows. A new source needs a
            // class that inherits this one, implements ICreateView and is added to this list.
            return new[]{
                typeof(WorkAnalyse_AccountSell_View),
                            typeof(WorkAnalyse_Gathering_View),
                            typeof(WorkAnalyse_RefundMents_View),
                            typeof(WorkAnalyse_ExpenseAccounts_View),
                            typeof(WorkAnalyse_OtherStrikeABalance_View)
            };
        }

        #endregion

        [LogicName("会计单位")]
        [DFPrompt("会计单位")]
        public Int64? AccountingUnit_ID { get; set; }

        [LogicName("日期")]
        [DFPrompt("日期")]
        public DateTime? Date { get; set; }

        [LogicName("单据类型")]
        public string BillType { get; set; }

        /// <summary>
        /// Null on receipt, refund and write-off rows, since those child views have no buyer.
        /// </summary>
        public Int64? Buyer_ID { get; set; }

        public Int64? HeadOffice_ID { get; set; }

        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public Int64? Dept_ID { get; set; }

        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public Int64? Zone_ID { get; set; }

        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public Int64? BuyerClass_ID { get; set; }

        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        public Int64? Staff_ID { get; set; }

        /// <summary>
        /// Per-detail share of the bill amount on sales rows, allocated amount on expense rows, and
        /// the bill Money on the other three kinds.
        /// </summary>
        [LogicName("销售金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// Has a value only on sales rows, where it is the goods tax rate divided by 100.
        /// </summary>
        [LogicName("税率")]
        [DFPrompt("税率")]
        public Money<decimal>? TaxRate { get; set; }

        /// <summary>
        /// Quantity in the main unit, set only on sales rows. Goods_ID is set only there too, and
        /// Catalog34_ID is filled only by the sales and expense views.
        /// </summary>
        public Money<decimal>? MainUnitNum { get; set; }

        public Int64? Goods_ID { get; set; }

        public Int64? Catalog34_ID { get; set; }

    }
}
