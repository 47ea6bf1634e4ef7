/*
 * Totals the union view's quantities and fee per settlement, load time and buyer. This gives
 * TransferFeeCheck_View one row per such combination, which it left-joins by
 * TransferFeeCheckOut_ID. The rows come from every branch view that derives from the union view.
 */
using System;
using System.Linq;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;
using Forks.Utils.Data;

namespace FendaVan.Sale.BO.Views
{
    [MapToView]
    [DFClass]
    [LogicName("运费结算表_数量_视图")]
    public class TransferFeeCheck_Sum_View : ICreateView
    {
        #region ICreateView 成员
        /// <summary>
        /// 创建出库运费视图
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            #region 构造视图
            JoinAlias tb = new JoinAlias(typeof(TransferFeeCheck_Union_View));
            DQueryDom query = new DQueryDom(tb);

            // The non-summed columns here are exactly the group-by keys below, so each output row
            // is one key combination.
            query.Columns.Add(DQSelectColumn.Field("TransferFeeCheckOut_ID", tb));
            query.Columns.Add(DQSelectColumn.Field("LoadTime", tb));
            query.Columns.Add(DQSelectColumn.Field("Buyer_Name", tb));
            // Example: two union rows for the same settlement, load time and buyer with
            // MainUnitNum 5 and 7 yield one row with 12.
            query.Columns.Add(DQSelectColumn.Sum(tb, "MainUnitNum", "MainUnitNum"));
            query.Columns.Add(DQSelectColumn.Sum(tb, "TransferFeeMoney", "TransferFeeMoney"));
            query.Columns.Add(DQSelectColumn.Sum(tb, "UnitNum", "UnitNum"));

            // A settlement whose rows span two load times or two buyers comes out as two rows, not
            // one.
            query.GroupBy.Expressions.Add(DQExpression.Field("LoadTime"));
            query.GroupBy.Expressions.Add(DQExpression.Field("TransferFeeCheckOut_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field("Buyer_Name"));

            return query.Build(DbProviderType.SqlClient, DbmsType.SqlServer);
            #endregion
        }
        #endregion

        #region 属性
        /// <summary>
        /// 结算单
        /// </summary>
        public long? TransferFeeCheckOut_ID { get; set; }
        /// <summary>
        /// These properties mirror the select aliases, including the three summed columns.
        /// </summary>
        public Money<decimal>? MainUnitNum { get; set; }
        public Money<decimal>? UnitNum { get; set; }
        /// <summary>
        /// 单据日期(发货日期)
        /// </summary>
        public DateTime LoadTime { get; set; }
        /// <summary>
        /// 购货客户
        /// </summary>
        public string Buyer_Name { get; set; }
        /// <summary>
        /// 结算金额
        /// </summary>
        public Money<金额>? TransferFeeMoney { get; set; }
        #endregion
    }
}
