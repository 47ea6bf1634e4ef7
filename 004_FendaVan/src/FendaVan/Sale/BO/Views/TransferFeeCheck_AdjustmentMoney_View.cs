/*
 * Builds a SQL Server view with one row per TransferFeeCheckOut header, giving its AdjustmentMoney
 * and AlreadyPayMoney after the header is left-joined to its goods detail rows. Grouping on the
 * header ID folds those detail rows back into one group. Each amount is then divided by the
 * group's row count, so the header amount is spread evenly over its detail rows.
 * TransferFeeCheck_View joins this view by TransferFeeCheckOut_ID.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using NameValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    [DFClass]
    [LogicName("运费结算表_调整金额_视图"), MapToView]
    public class TransferFeeCheck_AdjustmentMoney_View : ICreateView
    {
        #region ICreateView 成员
        /// <summary>
        /// 运费结算表的调整金额列表视图。
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            JoinAlias table = new JoinAlias(typeof(TransferFeeCheckOut));
            JoinAlias joinTable = new JoinAlias(typeof(TransferFeeCheckOut_GoodsDetail));
            DQueryDom query = new DQueryDom(table);
            // Left join, so a header with no detail rows still produces a single row and a group
            // of its own.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinTable), DQCondition.EQ(table, "ID", joinTable, "TransferFeeCheckOut_ID"));
            query.Columns.Add(DQSelectColumn.Field("ID", table, "TransferFeeCheckOut_ID"));
            // Example: an adjustment of 90 on a header with three detail rows gives 90 / 3 = 30.
            // NullIfZero makes a zero count yield null instead of a division error.
            query.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Field(table, "AdjustmentMoney"), DQExpression.NullIfZero(DQExpression.Count())), "AdjustmentMoney"));
            query.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Field(table, "AlreadyPayMoney"), DQExpression.NullIfZero(DQExpression.Count())), "AlreadyPayMoney"));
            // ID alone fixes each group. The two amount columns are grouped too, so they may
            // appear unaggregated in the select.
            query.GroupBy.Expressions.Add(DQExpression.Field(table, "ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(table, "AdjustmentMoney"));
            query.GroupBy.Expressions.Add(DQExpression.Field(table, "AlreadyPayMoney"));
            return query.Build(DbProviderType.SqlClient, DbmsType.SqlServer);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 运费结算ID
        /// </summary>
        public long TransferFeeCheckOut_ID { get; set; }
        /// <summary>
        /// 调整金额
        /// </summary>
        public Money<金额>? AdjustmentMoney { get; set; }
        /// <summary>
        /// 已付金额
        /// </summary>
        public Money<金额>? AlreadyPayMoney { get; set; }
        #endregion
    }
}
