/*
 * Builds the SQL Server select behind this mapped view. It reads OtherStrikeABalance bills whose
 * state is 已审核 or 已完毕, left-joins their already-canceled amounts, and sums money per head office
 * and accounting unit. CreateView shapes the join, filter and grouping through DQueryDom, builds
 * that into a SelectDom, and then appends raw SQL column expressions that refer to the alias names
 * declared at the start.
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
    [LogicNameAttribute("其他冲帐单_未核销金额_视图")]
    [MapToViewAttribute]
    public class OtherStrikeABalance_Money_View : Bill_CancelMoney_Union_View, ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            // These alias strings are repeated verbatim in the column SQL below, so renaming one
            // here means editing those expressions too.
            JoinAlias otherStrikeABalanceAlias = new JoinAlias("otherStrikeABalance", typeof(OtherStrikeABalance));//源单
            JoinAlias alreadyCanceledMoneyAlias = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));//已冲销金额视图

            DQueryDom dquery = new DQueryDom(otherStrikeABalanceAlias);//从源单开始查询

            // The left join keeps bills that have no canceled rows. It only matches view rows
            // whose BillID equals the bill ID and whose TypeID is 1032.
            dquery.From
                .AddJoin(
                    JoinType.Left,
                    new DQDmoSource(alreadyCanceledMoneyAlias),
                    DQCondition.And(
                                    DQCondition.EQ(alreadyCanceledMoneyAlias, "BillID", otherStrikeABalanceAlias, "ID"),
                                    DQCondition.EQ(alreadyCanceledMoneyAlias, "TypeID", 1032))
                            );
            // The cast assumes the query's default Where is a DQGroupCondition, or it throws. The
            // status filter is appended to that condition's list.
            IList<IDQExpression> conditions = ((DQGroupCondition)dquery.Where).Conditions;
            conditions.Add(
                DQCondition.Or(
                               DQCondition.EQ(otherStrikeABalanceAlias, "BillState", 单据状态.已审核),
                               DQCondition.EQ(otherStrikeABalanceAlias, "BillState", 单据状态.已完毕)
                               )
                          );
            // Grouping on head office and accounting unit yields one output row per pair, so these
            // two fields are the only non-aggregated columns.
            dquery.GroupBy.Expressions.Add(
                DQExpression.Field(otherStrikeABalanceAlias, "HeadOffice_ID")
                );
            dquery.GroupBy.Expressions.Add(
                DQExpression.Field(otherStrikeABalanceAlias, "AccountingUnit_ID")
                );

            // Columns are added to the built SelectDom rather than the DQueryDom because they are
            // raw SQL text.
            SelectDom selectDom = (SelectDom)dquery.Build(Forks.Utils.Data.DbProviderType.MsSql, Forks.Utils.Data.DbmsType.SqlServer2005);

            #region 列
            // Balance is the negated sum, with NULL money counted as 0. For example, bills of -100
            // and -50 give Balance 150 and Money -150.
            selectDom.Columns.AddExpression("Sum(IsNull(-1 * otherStrikeABalance.Money,0))", "Balance");
            selectDom.Columns.AddExpression("Sum(otherStrikeABalance.Money)", "Money");//反冲金额为负数
            selectDom.Columns.AddExpression("Sum(alreadyCanceledMoney.AlreadyCanceledMoney)", "AlreadyCanceledMoney");
            // If no canceled row matched, the canceled sum is NULL and counts as 0. For example, a
            // Money sum of 300 with 120 canceled gives 180, and with nothing canceled gives 300.
            selectDom.Columns.AddExpression("(IsNull(Sum(otherStrikeABalance.Money),0)-IsNull(Sum(alreadyCanceledMoney.AlreadyCanceledMoney),0))", "ReadyToCancelMoney");
            selectDom.Columns.AddExpression("otherStrikeABalance.HeadOffice_ID", "HeadOffice_ID");
            selectDom.Columns.AddExpression("otherStrikeABalance.AccountingUnit_ID", "AccountingUnit_ID");
            // Every row carries this bill type's fixed ID, cast to smallint so the column has a
            // fixed SQL type.
            selectDom.Columns.AddExpression("Cast(" + DmoTypeIDAttribute.GetID(typeof(OtherStrikeABalance)) + " as smallint)", "BillTypeID");
            #endregion

            return selectDom;
        }

        #endregion
    }
}
