using System;
using System.Linq;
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
    /// This logic name is the same one used by the sales and expense views.
    /// </summary>
    [LogicName("经营汇总表_销售_视图")]
    [DFClass]
    [MapToView]
    public class WorkAnalyse_CostBillDetailSum_View :ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// One row per goods and cost bill pair; several detail lines for the same goods on one
        /// cost bill are averaged into one row.
        /// </summary>
        public ISqlDom CreateView()
        {
            var query = new DQueryDom(new JoinAlias(typeof(CostBill_Detail)));
            query.Columns.Add(DQSelectColumn.Field("Goods_ID"));
            query.Columns.Add(DQSelectColumn.Field("CostBill_ID"));
            // The three price columns are unit prices (the pages multiply them by the quantity
            // sold), so they are averaged, not summed, when the same goods occur on more than one
            // detail line of one cost bill.
            query.Columns.Add(DQSelectColumn.Avg("Factoryprice", "Factoryprice"));
            query.Columns.Add(DQSelectColumn.Avg("CostOfSales", "CostOfSales"));
            query.Columns.Add(DQSelectColumn.Avg("CostOfExamine", "CostOfExamine"));

            query.GroupBy.Expressions.Add(DQExpression.Field("Goods_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field("CostBill_ID"));

            return query.Build();
        }

        #endregion

        /// <summary>
        /// 成本单ID
        /// </summary>
        public Int64? CostBill_ID {get;set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public long? Goods_ID { get; set; }
        /// <summary>
        /// 厂价
        /// </summary>
        public Money<decimal>? Factoryprice { get; set; }
        
        /// <summary>
        /// 分摊后成本单价
        /// </summary>
        public Money<decimal>? CostOfSales { get; set; }
        
        /// <summary>
        /// 审核后成本单价
        /// </summary>
        public Money<decimal>? CostOfExamine { get; set; }
    }
}
