/*
 * Builds the receipt-bill branch of the unsettled-amount views: approved or finished receipts,
 * left-joined to already-cancelled amounts for the receipt type, summed per head office and
 * accounting unit. It mirrors the account-bill view except that receipts enter Balance with a
 * negative sign.
 */
using FendaVan.Sale.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    //收款单_未核销金额_视图
    [MapToView]
    [DFClass]
    [LogicName("收款单_未核销金额_视图")]
    public class Gathering_Money_View : Bill_CancelMoney_Union_View, FendaVan.WebPluginFramework.ICreateView
    {
        public ISqlDom CreateView()
        {
            var t1 = new JoinAlias("Gathering", typeof(Gathering));
            var alreadyCanceledMoney = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));

            var query = new DQueryDom(t1);
            // A cancel-view row is joined only when both BillID and TypeID match. A receipt with
            // no such row contributes null, which the IsNull in ReadyToCancelMoney treats as 0.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(alreadyCanceledMoney), DQCondition.And
                    (DQCondition.EQ(alreadyCanceledMoney, "BillID", t1, "ID"), DQCondition.EQ(alreadyCanceledMoney, "TypeID", 197)));//收款单
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(t1, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(t1, "BillState", NameValueTemplate.单据状态.已完毕)));//状态：已审核，已完毕
            query.GroupBy.Expressions.Add(DQExpression.Field(t1, "HeadOffice_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(t1, "AccountingUnit_ID"));

            // The columns are raw SQL on the built SelectDom and refer to the aliases Gathering
            // and alreadyCanceledMoney by name.
            var select = query.Build(DbProviderType.OleDb, DbmsType.MsSql) as SelectDom;
            // Negation makes receipts reduce the balance: receipts of 80 and 20 give Balance -100
            // while Money stays 100.
            select.Columns.AddExpression("Sum(IsNull(-1 * Gathering.Money,0))", "Balance");
            select.Columns.AddExpression("Sum(Gathering.Money)", "Money");
            select.Columns.AddExpression("Sum(alreadyCanceledMoney.AlreadyCanceledMoney)", "AlreadyCanceledMoney");
            // Unlike Balance, this stays positive: 100 received with 40 cancelled gives 60.
            select.Columns.AddExpression("(IsNull(Sum(Gathering.Money),0)-IsNull(Sum(alreadyCanceledMoney.AlreadyCanceledMoney),0))", "ReadyToCancelMoney");

            //两个具体的ID
            select.Columns.AddExpression("Gathering.HeadOffice_ID", "HeadOffice_ID");
            select.Columns.AddExpression("Gathering.AccountingUnit_ID", "AccountingUnit_ID");

            //类型常量
            select.Columns.AddExpression(string.Format("Cast({0} as smallint)", DmoTypeIDAttribute.GetID(typeof(Gathering))), "BillTypeID");
            return select;
        }
    }      
}
