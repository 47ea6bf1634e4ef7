/*
 * Yields one row per account bill in either of two NameValueTemplate.单据状态 states, with a count of
 * its detail lines that have a Goods_ID. CreateView joins details to their bills, filters by
 * state, groups by bill ID and builds for SQL Server before adding both columns as SQL text.
 */
namespace QUASALIA.Report.BO.Views
{
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

    /// <summary>
    /// 账单金额平均
    /// </summary>
    [LogicName("账单金额平均"),
    DFClass,
    MapToView]
    public class WorkAnalyse_AccountMoneyAverage_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            JoinAlias alias1 = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias alias2 = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
            // The state filter applies to the left-joined AccountBill, so a detail without a
            // matching bill has a NULL BillState and is dropped.
            DQueryDom query = new DQueryDom(alias2);
            (query.From as DQFromClause).AddJoin(JoinType.Left, new DQDmoSource(alias1),
            DQCondition.EQ(alias2, "AccountBill_ID", alias1, "ID"));
            ((DQGroupCondition)query.Where).Conditions.Add(
               DQCondition.Or(DQCondition.EQ(alias1, "BillState", NameValueTemplate.单据状态.已审核),
               DQCondition.EQ(alias1, "BillState", NameValueTemplate.单据状态.已完毕)));
            // Grouping by AccountBill.ID makes Count below aggregate per bill.
            query.GroupBy.Expressions.Add(DQExpression.Field(alias1, "ID"));

            SelectDom dom = (SelectDom)query.Build(DbProviderType.MsSql, DbmsType.SqlServer);
            dom.Columns.AddExpression("AccountBill.ID", "AccountBillID");
            // COUNT of a column skips NULLs, so details without Goods_ID are not counted.
            dom.Columns.AddExpression("Count(AccountBill_Detail.Goods_ID)", "Count");
            return dom;
        }

        public long AccountBillID { get; set; }

        public int Count { get; set; }



    }
}
