/*
 * Produces the SQL Server select for the other branch of Mortgage_Union_View. Every AccountBill in
 * either of two bill states becomes one row carrying its own Money and EntryTime, with no
 * cancellation time.
 */
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WebPluginFramework;
using QUASALIA.Report.BO.Views;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DataForm;




namespace QUASALIA.Report.BO.Views
{
    [LogicName("帐单入账金额_视图(回款分析用)")]
    [MapToView]
    [DFClass]
    public class Mortgage_AccountBill_View : Mortgage_Union_View, ICreateView
    {
        public ISqlDom CreateView()
        {
            JoinAlias lnkaccountBill = new JoinAlias("accountBill", typeof(AccountBill));
            DQueryDom query = new DQueryDom(lnkaccountBill);
            
            IList<IDQExpression> conditions = ((DQGroupCondition)query.Where).Conditions;
            // A bill counts only in one of these two states, and every other state is excluded.
            conditions.Add(DQCondition.Or(
                                        DQCondition.EQ(lnkaccountBill, "BillState", 单据状态.已审核),
                                        DQCondition.EQ(lnkaccountBill, "BillState", 单据状态.已完毕)
                                       )
                         );

            // CancelAccountTime is a null literal and BillType is the AccountBill type ID, so rows
            // match the cancellation view column for column yet stay distinguishable. isnull turns
            // a null Money into 0.
            SelectDom sql = (SelectDom)query.Build(DbProviderType.SqlClient, DbmsType.SQLServer);

            //核销时间
            sql.Columns.AddExpression("null", "CancelAccountTime");
            //字段金额
            sql.Columns.AddExpression("isnull(accountBill.Money,0)", "Money");
            //帐单
            sql.Columns.AddExpression("accountBill.ID", "AccountBill_ID");
            //入账日期
            sql.Columns.AddExpression("accountBill.EntryTime", "EntryTime");
            //票据类型
            sql.Columns.AddExpression(DmoTypeIDAttribute.GetID(typeof(AccountBill)) + "", "BillType");

            return sql;
        }
    }
}
