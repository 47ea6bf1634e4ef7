/*
 * Builds a database view that lists base prices from bills in the 已审核 state: one row per user
 * assigned to a bill and goods line on that bill, with the user's ID and name, the goods' ID and
 * name, and the line price. CreateView starts from the bill's user rows and inner-joins detail,
 * bill, goods and user records. It then filters on the bill state, builds the SelectDom and
 * appends the output columns by alias. The properties receive those columns under matching names.
 */
using System.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售底价视图
    /// </summary>
    [LogicName("销售底价_视图")]
    [DFClass]
    [MapToView]
    public class BasePrice_View : ICreateView
    {

        public ISqlDom CreateView()
        {
            var users = new JoinAlias("Users", typeof(BasePrice_Users));
            var bill = new JoinAlias("Bill", typeof(BasePrice));
            var detail = new JoinAlias("Details", typeof(FendaVan.Sale.BO.BasePrice_Detail));
            var goods = new JoinAlias("Goods", typeof(FendaVan.Sale.BO.Goods));
            var WpfUser = new JoinAlias("WpfUser", typeof(FendaVan.WebPluginFramework.WpfUser));

            DQueryDom dqueryDom = new DQueryDom(users);
            // Users and Details both join on BasePrice_ID, so every user on a bill is paired with
            // every detail line of that bill. A bill with 2 users and 3 goods lines yields 6 rows.
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(detail), DQCondition.EQ(users, "BasePrice_ID", detail, "BasePrice_ID"));
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(bill), DQCondition.EQ(users, "BasePrice_ID", bill, "ID"));
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goods), DQCondition.EQ(detail, "Goods_ID", goods, "ID"));
            // These are inner joins, so a row is dropped when its goods or user has no matching
            // record.
            dqueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(WpfUser), DQCondition.EQ(users, "WPFUser_ID", WpfUser, "ID"));

            ((DQGroupCondition)dqueryDom.Where).Conditions.Add(DQCondition.EQ(bill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核));

            // Output columns are added after Build as raw expressions written against the alias
            // names given to the JoinAlias objects. Renaming an alias means changing these strings
            // as well.
            SelectDom selectDom = (SelectDom)dqueryDom.Build();
            selectDom.Columns.AddExpression("Users.WPFUser_ID", "WPFUser_ID");
            selectDom.Columns.AddExpression("Details.Goods_ID", "Goods_ID");
            selectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectDom.Columns.AddExpression("WpfUser.Name", "WPFUser_Name");
            // Each alias here, such as Goods_Name, must equal a property name below for the column
            // to map onto the view class.
            selectDom.Columns.AddExpression("Details.Price", "Price");

            return selectDom;
        }

        public long? WPFUser_ID { get; set; }

        [LogicName("执行用户")]
        [Forks.EnterpriseServices.DataForm.DFPrompt("执行用户")]
        public string WPFUser_Name { get; set; }

        public long? Goods_ID { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货名称")]
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        [LogicName("销售底价")]
        public Forks.Utils.Money<decimal>? Price { get; set; }

        [LogicName("销售底价ID")]
        public long? BasePrice_ID { get; set; }
    }

}
