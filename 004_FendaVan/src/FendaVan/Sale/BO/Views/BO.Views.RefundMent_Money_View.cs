/*
 * Builds the SQL Server select behind this mapped view. RefundMent bills whose state is 已审核 or 已完毕
 * are left-joined to their already-canceled amounts and summed per head office and accounting
 * unit. CreateView shapes the join, filter and grouping through DQueryDom, builds a SelectDom, and
 * then adds raw SQL columns that name the aliases declared first.
 */
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Sale.BO.Views
{
    [DFClass]
    [LogicNameAttribute("退款单_未核销金额_视图")]
    [MapToViewAttribute]
    public class RefundMent_Money_View : Bill_CancelMoney_Union_View, ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            // "RefundMent" and "alreadyCanceledMoney" are written out again inside the column SQL,
            // so these names must stay in step with it.
            JoinAlias RefundMentAlias = new JoinAlias("RefundMent", typeof(RefundMent));//源单
            JoinAlias alreadyCanceledMoneyAlias = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));//已冲销金额视图

            DQueryDom dquery = new DQueryDom(RefundMentAlias);//从源单开始查询

            // The left join lets refunds with nothing canceled still count. A match needs BillID
            // equal to the refund ID and TypeID equal to 204.
            dquery.From
                .AddJoin(
                    JoinType.Left,
                    new DQDmoSource(alreadyCanceledMoneyAlias),
                    DQCondition.And(
                                    DQCondition.EQ(alreadyCanceledMoneyAlias, "BillID", RefundMentAlias, "ID"),
                                    DQCondition.EQ(alreadyCanceledMoneyAlias, "TypeID", 204))
                            );
            // This relies on Where already being a DQGroupCondition, or the cast throws. The OR of
            // the two states is added to its conditions.
            IList<IDQExpression> conditions = ((DQGroupCondition)dquery.Where).Conditions;
            conditions.Add(
                DQCondition.Or(
                               DQCondition.EQ(RefundMentAlias, "BillState", 单据状态.已审核),
                               DQCondition.EQ(RefundMentAlias, "BillState", 单据状态.已完毕)
                               )
                          );
            // This grouping produces one output row per head office and accounting unit pair.
            dquery.GroupBy.Expressions.Add(
                DQExpression.Field(RefundMentAlias, "HeadOffice_ID")
                );
            dquery.GroupBy.Expressions.Add(
                DQExpression.Field(RefundMentAlias, "AccountingUnit_ID")
                );

            // The query is built for SQL Server, which matches the T-SQL IsNull and Cast used in
            // the text columns below.
            SelectDom selectDom = (SelectDom)dquery.Build(Forks.Utils.Data.DbProviderType.MsSql, Forks.Utils.Data.DbmsType.SqlServer2005);

            #region 列
            // Balance keeps the sign of Money, with NULL amounts counted as 0. For example,
            // refunds of 80 and NULL give Balance 80.
            selectDom.Columns.AddExpression("Sum(IsNull(RefundMent.Money,0))", "Balance");
            selectDom.Columns.AddExpression("Sum(RefundMent.Money)", "Money");
            selectDom.Columns.AddExpression("Sum(alreadyCanceledMoney.AlreadyCanceledMoney)", "AlreadyCanceledMoney");
            // A Money sum of 500 minus 200 canceled gives 300. If no canceled row matched, the
            // NULL sum is taken as 0 and the result is 500.
            selectDom.Columns.AddExpression("(IsNull(Sum(RefundMent.Money),0)-IsNull(Sum(alreadyCanceledMoney.AlreadyCanceledMoney),0))", "ReadyToCancelMoney");
            selectDom.Columns.AddExpression("RefundMent.HeadOffice_ID", "HeadOffice_ID");
            selectDom.Columns.AddExpression("RefundMent.AccountingUnit_ID", "AccountingUnit_ID");
            // The type ID from DmoTypeIDAttribute is a constant for every row, cast to smallint.
            selectDom.Columns.AddExpression("Cast(" + DmoTypeIDAttribute.GetID(typeof(RefundMent)) + " as smallint)", "BillTypeID");
            #endregion

            return selectDom;
        }

        #endregion
    }
}
