/*
 * Builds a SQL Server SELECT that totals transfer-out detail lines per transfer application and
 * item. It joins each detail row to its transfer-out header and groups by the header's
 * TransferApply_ID and the line's Goods_ID. It returns the quantity, money and average-price
 * columns that the properties below carry.
 */
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using DataForm = Forks.EnterpriseServices.DataForm;

namespace FendaVan.Sale.BO.Views
{
    [LogicName("调出单明细_视图")]
    [MapToView]
    [DataForm.DFClass]
    public class TransferOut_Detail_View:ICreateView
    {
       /// <summary>
       /// Starts from the detail table, adds grouping through the query DOM, then appends the
       /// select list as raw SQL text after Build.
       /// </summary>
       public ISqlDom CreateView()
       {
            JoinAlias out_detailJoinAlias = new JoinAlias("Transferout", typeof(TransferOut));
            JoinAlias out_detail_insertJoinAlias = new JoinAlias("Transferout_Detail", typeof(TransferOut_Detail));

            DQueryDom subDMO = new DQueryDom(out_detail_insertJoinAlias);
            // The left join keeps detail rows that have no matching header. Their TransferApply_ID
            // is null, and those rows fall into one null group per item.
            subDMO.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(out_detailJoinAlias), DQCondition.EQ(out_detail_insertJoinAlias, "TransferOut_ID", out_detailJoinAlias, "ID"));
            // These two GROUP BY expressions must match the non-aggregated columns added below, or
            // SQL Server rejects the statement.
            subDMO.GroupBy.Expressions.Add(DQExpression.Field(out_detailJoinAlias, "TransferApply_ID"));
            subDMO.GroupBy.Expressions.Add(DQExpression.Field(out_detail_insertJoinAlias, "Goods_ID"));
            // The raw column text below uses the alias names Transferout and Transferout_Detail
            // given above, so the two must stay in step.
            SelectDom sql = (SelectDom)subDMO.Build(DbProviderType.SqlClient, DbmsType.SqlServer2005);
            sql.Columns.AddExpression(" Transferout.TransferApply_ID", "TransferApply_ID");
            sql.Columns.AddExpression("Transferout_Detail.Goods_ID", "Goods_ID");
            // SUM skips null values, and yields null when a group has no non-null value, so these
            // totals can be null.
            sql.Columns.AddExpression("sum(Transferout_Detail.SecondaryUnit1Num)", "OutSecondaryUnit1Num");
            sql.Columns.AddExpression("sum(Transferout_Detail.MainUnitNum)", "OutMainUnitNum");
            sql.Columns.AddExpression("sum(Transferout_Detail.Money)", "OutMoney");
            // Weighted average price per request and item, not a mean of line prices. For example,
            // lines of 100 over 10 units and 50 over 5 units give 150 / 15 = 10. When the group's
            // MainUnitNum is all null or sums to 0, NULLIF makes the divisor null and the price is 0.
            sql.Columns.AddExpression("isNull((sum(Transferout_Detail.Money)/nullif(sum(Transferout_Detail.MainUnitNum),0)),0)", "OutPrice");//出库单价
            return sql;
       }
        /// <summary>
        /// Each property name matches a column alias set in CreateView.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("调拨申请单")]
        [Forks.EnterpriseServices.LogicName("调拨申请单ID")]
        public long? TransferApply_ID { get; set; }

         [Forks.EnterpriseServices.DataForm.DFPrompt("存货")]
        [Forks.EnterpriseServices.LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        [DataForm.DFPrompt("调出辅数量")]
        [Forks.EnterpriseServices.LogicName("调出辅数量")]
        public Money<decimal>? OutSecondaryUnit1Num { get; set; }

        [DataForm.DFPrompt("调出数量")]
        [Forks.EnterpriseServices.LogicName("调出数量")]
        public Money<decimal>? OutMainUnitNum { get; set; }

        [Forks.EnterpriseServices.LogicName("调出单价")]
        public Money<decimal>? OutPrice{ get; set; }

        [Forks.EnterpriseServices.LogicName("调出金额")]
        public Money<WPFFrameworks.金额>? OutMoney{ get; set; }
    }
}
