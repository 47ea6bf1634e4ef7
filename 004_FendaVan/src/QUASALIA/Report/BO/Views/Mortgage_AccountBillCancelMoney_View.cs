/*
 * Produces the SQL Server select for one branch of the combined repayment view. Each
 * CancelAccount_Credit row is joined to its CancelAccount header and to the AccountBill named by
 * its BillID, then filtered by type and header state. The result is projected into the columns of
 * Mortgage_Union_View, using the same aliases as the sibling AccountBill view.
 */
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.WebPluginFramework;
using QUASALIA.Report.BO.Views;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;



namespace QUASALIA.Report.BO.Views
{
    [DFClass]
    [LogicName("帐单核销_视图(回款分析用)")]
    [MapToView]
    public class Mortgage_AccountBillCancelMoney_View : Mortgage_Union_View, ICreateView
    {
       
        public ISqlDom CreateView()
        {
            // The alias strings double as SQL table aliases, and the raw column expressions added
            // after Build name them directly, so renaming one means editing those strings too.
            JoinAlias lnkcancelAccount = new JoinAlias("cancelAccount", typeof(CancelAccount));
            JoinAlias lnkcancelAccount_Credit = new JoinAlias("cancelAccount_Credit", typeof(CancelAccount_Credit));
            JoinAlias lnkaccountBill = new JoinAlias("accountBill", typeof(AccountBill));

            // Credit rows drive the query. Even with left joins, a credit row without a header is
            // dropped, because the header state filter below cannot match a null.
            DQueryDom query = new DQueryDom(lnkcancelAccount_Credit);
            //立账
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(lnkcancelAccount), DQCondition.EQ(lnkcancelAccount, "ID", lnkcancelAccount_Credit, "CancelAccount_ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(lnkaccountBill), DQCondition.EQ(lnkcancelAccount_Credit, "BillID", lnkaccountBill, "ID"));


            IList<IDQExpression> conditions = ((DQGroupCondition)query.Where).Conditions;
            conditions.Add(DQCondition.EQ(lnkcancelAccount_Credit, "TypeID", 196));
            conditions.Add(DQCondition.Or(
                                        DQCondition.EQ(lnkcancelAccount, "BillState", 单据状态.已审核),
                                        DQCondition.EQ(lnkcancelAccount, "BillState", 单据状态.已完毕)
                                       )
                         );


            // Building first yields a SelectDom that takes raw T-SQL columns. isnull turns a
            // missing canceled amount into 0, and BillType is the CancelAccount type ID as a
            // literal, so each row shows its source.
            SelectDom sql = (SelectDom)query.Build(DbProviderType.SqlClient, DbmsType.SQLServer);
            //核销时间
            sql.Columns.AddExpression("cancelAccount.CancelAccount_Time", "CancelAccountTime");
            //字段金额
            sql.Columns.AddExpression("isnull(cancelAccount_Credit.ThisTimeCanceledMoney,0)", "Money");
            //帐单
            sql.Columns.AddExpression("accountBill.ID", "AccountBill_ID");
            //入账日期
            sql.Columns.AddExpression("accountBill.EntryTime", "EntryTime");
            //票据类型
            sql.Columns.AddExpression(DmoTypeIDAttribute.GetID(typeof(CancelAccount)) + "", "BillType");

            return sql;
        }
    }
}
