/*
 * Builds a grouped, read-only SQL view over detail rows left-joined to their header rows. Detail
 * rows that share the same header ID, goods, batch, production time and remark collapse into one
 * row. That row carries summed quantities and money, plus average prices computed from those sums.
 * CreateView returns the SQL, and each column alias it adds matches one property name below.
 */
using System;
using System.Data;
using Forks.EnterpriseServices;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DomainObjects2.DQuery;


namespace FendaVan.Sale.BO.Views
{
    [LogicName("调拨申请单明细_视图")]
    [MapToView]
    [DFClass]
    public class TransferApply_Detail_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            // The alias strings given here are repeated verbatim inside the raw SQL expressions
            // further down, so renaming an alias means editing those strings too.
            JoinAlias transferApply = new JoinAlias("transferApply", typeof(TransferApply));
            JoinAlias transferApply_Detail = new JoinAlias("transferApply_Detail", typeof(TransferApply_Detail));

            // The detail table is the root source, so every detail row takes part even when its
            // header is absent.
            DQueryDom dq = new DQueryDom(transferApply_Detail);
            // Left join: a detail row with no matching header gets a NULL transferApply.ID. All
            // such rows group together under that NULL ID.
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(transferApply), DQCondition.EQ(transferApply_Detail, "TransferApply_ID", transferApply, "ID"));

            // These five keys decide which rows merge. Each non-aggregated column selected below
            // must appear here, or SQL Server rejects the query.
            dq.GroupBy.Expressions.Add(DQExpression.Field(transferApply, "ID"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(transferApply_Detail, "Goods_ID"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(transferApply_Detail, "BatchNo_ID"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(transferApply_Detail, "BeginProduceTime"));
            dq.GroupBy.Expressions.Add(DQExpression.Field(transferApply_Detail, "Remark"));

            // Build is asked for SQL Server output. The select list is then added as raw SQL text
            // on the resulting SelectDom, because the aggregates and null handling are written
            // directly in SQL.
            SelectDom sdom = (SelectDom)dq.Build(DbProviderType.Access2000, DbmsType.SqlServer2000);
            sdom.Columns.AddExpression("transferApply.ID", "ID");
            sdom.Columns.AddExpression("transferApply_Detail.Goods_ID", "Goods_ID");
            sdom.Columns.AddExpression("TransferApply_Detail.BatchNo_ID", "BatchNo_ID");
            sdom.Columns.AddExpression("transferApply_Detail.BeginProduceTime", "BeginProduceTime");
            // Quantities and money are summed over all detail rows that share the grouping keys.
            sdom.Columns.AddExpression("sum(transferApply_Detail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            sdom.Columns.AddExpression("sum(transferApply_Detail.MainUnitNum)", "MainUnitNum");
            sdom.Columns.AddExpression("sum(transferApply_Detail.Money)", "Money");
            // Weighted average price is total money divided by total main quantity. For example,
            // rows with 100/4 and 50/1 give 150/5 = 30. nullif turns a zero quantity total into
            // NULL so the division yields NULL instead of an error, and isNull then reports 0.
            sdom.Columns.AddExpression("isNull((sum(transferApply_Detail.Money)/nullif(sum(transferApply_Detail.MainUnitNum),0)),0)", "Price");
            sdom.Columns.AddExpression("sum(transferApply_Detail.ApproveSecondaryUnit1Num)", "ApproveSecondaryUnit1Num");
            sdom.Columns.AddExpression("sum(transferApply_Detail.ApproveMainUnitNum)", "ApproveMainUnitNum");
            sdom.Columns.AddExpression("sum(transferApply_Detail.ApproveMoney)", "ApproveMoney");
            // Same weighted average as Price, using the approved money and approved main quantity.
            sdom.Columns.AddExpression("isNull((sum(transferApply_Detail.ApproveMoney)/nullif(sum(transferApply_Detail.ApproveMainUnitNum),0)),0)", "ApprovePrice");
            // Remark is both grouped and selected, so rows that differ only in remark stay
            // separate.
            sdom.Columns.AddExpression("transferApply_Detail.Remark", "Remark");
            return sdom;
        }

        /// <summary>
        /// 单号
        /// </summary>
        [LogicName("单号")]
        public long? ID { get; set; }
        

        /// <summary>
        /// 存货_ID
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }


        /// <summary>
        /// 批号
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID { get; set; }


        /// <summary>
        /// 生产日期
        /// </summary>
        [LogicName("生产日期")]
        public DateTime BeginProduceTime { get; set; }


        /// <summary>
        /// 辅数量
        /// </summary>
        [LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        
        /// <summary>
        /// 数量
        /// </summary>
        [LogicName("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        [LogicName("单价")]
        public Money<decimal>? Price { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// 审批辅数量
        /// </summary>
        [DFPrompt("审批辅数量")]
        [LogicName("审批辅数量")]
        public Money<decimal>? ApproveSecondaryUnit1Num { get; set; }
        
        /// <summary>
        /// 审批数量
        /// </summary>
        [DFPrompt("审批数量")]
        [LogicName("审批数量")]
        public Money<decimal>? ApproveMainUnitNum { get; set; }

        /// <summary>
        /// 审批单价
        /// </summary>
        [LogicName("审批单价")]
        public Money<decimal>? ApprovePrice { get; set; }

        /// <summary>
        /// 审批金额
        /// </summary>
        [LogicName("审批金额")]
        public Money<金额>? ApproveMoney { get; set; }
        

        /// <summary>
        /// 备注
        /// </summary>
        [LogicName("备注")]
        [DbColumn(Length = 300)]
        public string Remark { get; set; }
        
    }
}
