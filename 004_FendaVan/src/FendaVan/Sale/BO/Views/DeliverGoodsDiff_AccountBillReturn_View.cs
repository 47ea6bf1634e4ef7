/*
 * Builds the SQL for a database view of account-bill detail lines. Each line is joined to its
 * bill, its goods, the bill's buyer, the buyer's region and up to eight ancestor regions. Rows are
 * limited to bills in state 已审核 or 已完毕 whose SystemSign_ID is "2". The query is rendered to a SQL
 * Server SelectDom, and raw column expressions are then added whose aliases match property names
 * of DeliverGoodsDiff_Union_View.
 */
namespace FendaVan.Sale.BO.Views {
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using System;
    using System.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    using FendaVan.WPFFrameworks.NameValueTemplate;
    
    [DFClass, LogicName("送货差异_帐单退货_视图"), MapToView]
    public class DeliverGoodsDiff_AccountBillReturn_View : DeliverGoodsDiff_Union_View, ICreateView
    {
        /// <summary>
        /// Joins and filters are set on the DQuery first; the output columns are appended only
        /// after Build, on the SelectDom, as raw SQL text.
        /// </summary>
        ISqlDom ICreateView.CreateView()
        {
            // The raw column text further down refers to tables by these alias strings, such as
            // "accountBill.ArriveTime" or "Zone.Name". Renaming an alias here means editing every
            // expression that uses it.
            JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            JoinAlias accountBillDetail = new JoinAlias("accountBillDetail", typeof(AccountBill_Detail));
            JoinAlias goods = new JoinAlias("goods", typeof(Goods));
            JoinAlias buyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias zone = new JoinAlias("Zone", typeof(Zone));
            // Zone1 to Zone8 are extra aliases of the same Zone table, one per tree level, so the
            // region table can be joined nine times in one query without name clashes.
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone));
            // The query starts from AccountBill_Detail, and the bill is reached through the
            // detail's AccountBill_ID.
            DQueryDom query = new DQueryDom(accountBillDetail);
            // The bill, goods, buyer and region joins are inner joins. A line drops out if its bill,
            // goods or buyer row is missing, or if the buyer has no region.
            query.From.AddJoin(JoinType.Join, new DQDmoSource(accountBill), DQCondition.EQ(accountBillDetail, "AccountBill_ID", accountBill, "ID"));
            query.From.AddJoin(JoinType.Join, new DQDmoSource(goods), DQCondition.EQ(accountBillDetail, "Goods_ID", goods, "ID"));
            query.From.AddJoin(JoinType.Join, new DQDmoSource(buyer), DQCondition.EQ(accountBill, "Buyer_ID", buyer, "ID"));
            query.From.AddJoin(JoinType.Join, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
            // Left joins. A region whose TreeDeepN ID does not match a Zone row keeps the
            // line, with a null name for that level.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
            ((DQGroupCondition) query.Where).Conditions.Add(DQCondition.Or(new IDQExpression[] { DQCondition.EQ(accountBill, "BillState", 单据状态.已审核), DQCondition.EQ(accountBill, "BillState", 单据状态.已完毕) }));
            ((DQGroupCondition) query.Where).Conditions.Add(DQCondition.EQ(accountBill, "SystemSign_ID", "2"));
            // Renders the joins and filters as SQL Server 2005 SQL. The expressions added after
            // this use Convert, Left and abs, which ties the view to that dialect.
            SelectDom select = (SelectDom) query.Build(DbProviderType.Default, DbmsType.MsSqlClient2005);
            select.Columns.AddExpression("accountBill.ArriveTime", "BillDate");
            // Convert style 23 gives a 10-character yyyy-mm-dd string. Left(...,7) keeps yyyy-mm
            // and Left(...,4) keeps yyyy, so the day, month and year buckets are strings that sort
            // in date order.
            select.Columns.AddExpression("(Convert(nvarchar(10),accountBill.ArriveTime, 23))", "DayOfBillDate");
            select.Columns.AddExpression("Left(Convert(nvarchar(10),accountBill.ArriveTime, 23),7)", "MonthOfBillDate");
            select.Columns.AddExpression("Left(Convert(nvarchar(10),accountBill.ArriveTime, 23),4)", "YearOfBillDate");
            // Every row of this view carries the same literal BillType, so its rows can be picked
            // out by that column.
            select.Columns.AddExpression("'帐单退货'", "BillType");
            select.Columns.AddExpression("accountBill.Staff_ID2", "Staff_ID2");
            select.Columns.AddExpression("accountBillDetail.Goods_ID", "Goods_ID");
            // Quantities keep their sign; AbsMainUnitNum below holds the magnitude, e.g. a
            // MainUnitNum of -5 gives 5.
            select.Columns.AddExpression("accountBillDetail.MainUnitNum", "MainUnitNum");
            select.Columns.AddExpression("accountBillDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            // Price and Money are SQL null on every row of this view.
            select.Columns.AddExpression("null", "Price");
            select.Columns.AddExpression("null", "Money");
            select.Columns.AddExpression("abs(accountBillDetail.MainUnitNum)", "AbsMainUnitNum");
            select.Columns.AddExpression("accountBill.Buyer_ID", "Buyer_ID");
            select.Columns.AddExpression("accountBill.HeadOffice_ID", "HeadOffice_ID");
            select.Columns.AddExpression("goods.GoodsClass_ID", "GoodsClass_ID");
            select.Columns.AddExpression("goods.Catalog33_ID", "Catalog33_ID");
            select.Columns.AddExpression("goods.Catalog34_ID", "Catalog34_ID");
            // Zone comes from an inner join, so Zone_ID is set on every row.
            select.Columns.AddExpression("Zone.ID", "Zone_ID");
            select.Columns.AddExpression("Zone.Name", "Zone_Name");
            // The level N name pairs with the Zone_TreeDeepN ID selected further down; both
            // describe the same ancestor region.
            select.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            select.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            select.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            select.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            select.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            select.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            select.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            select.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            // The level IDs are read straight from the buyer's region row, not from the joined
            // aliases, so an ID can be present while the matching name above is null.
            select.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            select.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            select.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            select.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            select.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            select.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            select.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            select.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            return select;
        }
    }
}
