/*
 * Builds the SQL for the sales account-bill branch of the unsettled-amount views. It takes
 * approved or finished bills, left-joins them to already-cancelled amounts, and sums the result
 * per accounting unit and head office. The DQuery builder supplies FROM, WHERE and GROUP BY, and
 * the output columns are then appended as raw SQL to the built SelectDom.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DataForm;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    //帐单_未核销金额_视图
    [DFClass]
    [LogicName("销售帐单_未核销金额_视图")]
    [MapToView]
    public class AccountBill_Money_View : Bill_CancelMoney_Union_View, FendaVan.WebPluginFramework.ICreateView
    {
        public ISqlDom CreateView()
        {
            var t1 = new JoinAlias("AccountBill", typeof(AccountBill));
            var alreadyCanceledMoney = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));

            var query = new DQueryDom(t1);
            // The left join keeps bills that have no cancel rows; their AlreadyCanceledMoney is
            // null and counts as 0 in ReadyToCancelMoney. The TypeID test keeps cancel rows of
            // other bill types that share a BillID out of the sums.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(alreadyCanceledMoney), DQCondition.And
                    (DQCondition.EQ(alreadyCanceledMoney, "BillID", t1, "ID"), DQCondition.EQ(alreadyCanceledMoney, "TypeID", 196)));//销售帐单
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(t1, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(t1, "BillState", NameValueTemplate.单据状态.已完毕)));//状态：已审核，已完毕
            query.GroupBy.Expressions.Add(DQExpression.Field(t1, "AccountingUnit_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(t1, "HeadOffice_ID"));

            var select = query.Build(DbProviderType.OleDb, DbmsType.MsSql) as SelectDom;
            // These strings name the aliases "AccountBill" and "alreadyCanceledMoney" directly, so
            // renaming either JoinAlias breaks them.
            select.Columns.AddExpression("Sum(IsNull(AccountBill.Money,0))", "Balance");
            select.Columns.AddExpression("Sum(AccountBill.Money)", "Money");
            select.Columns.AddExpression("Sum(alreadyCanceledMoney.AlreadyCanceledMoney)", "AlreadyCanceledMoney");
            // Example: bills of 100 and 50 with 30 already cancelled give Money 150 and
            // ReadyToCancelMoney 120; a group with no cancel rows gives 150 - 0 = 150.
            select.Columns.AddExpression("(IsNull(Sum(AccountBill.Money),0)-IsNull(Sum(alreadyCanceledMoney.AlreadyCanceledMoney),0))", "ReadyToCancelMoney");
            select.Columns.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");
            select.Columns.AddExpression(string.Format("Cast({0} as smallint)", DmoTypeIDAttribute.GetID(typeof(AccountBill))), "BillTypeID");
            select.Columns.AddExpression("AccountBill.AccountingUnit_ID", "AccountingUnit_ID");
            return select;
        }
    }   
}
