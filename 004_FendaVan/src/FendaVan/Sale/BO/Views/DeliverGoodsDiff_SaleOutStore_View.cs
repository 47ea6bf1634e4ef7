/*
 * Builds the SQL SELECT behind a database view of sale-out-store detail lines, one row per detail
 * line, for the 送货差异 union views. The query starts from the detail table and left-joins its bill,
 * goods, buyer, the buyer's zone and the bill's department. It also joins eight ancestor levels
 * each for the zone and the department. Only bills in two bill states are kept. After the query is
 * built, a fixed list of T-SQL column expressions is added and the SelectDom is returned through
 * ICreateView.CreateView.
 */
using System;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 送货差异_销售出库_视图
    /// </summary>
    [DFClass]
    [LogicName("送货差异_销售出库_视图")]
    [MapToView]
    public class DeliverGoodsDiff_SaleOutStore_View : DeliverGoodsDiff_Union_View, ICreateView
    {
        /// <summary>
        /// 创建联合View
        /// </summary>
        /// <returns></returns>
        ISqlDom ICreateView.CreateView()
        {
            // Each alias string becomes the table alias in the generated SQL, so the raw column
            // expressions added after Build refer to these exact names, such as
            // saleOutStore.LoadTime or Zone3.Name; renaming one alias means renaming it there too.
            JoinAlias saleOutStore = new JoinAlias("saleOutStore", typeof(SaleOutStore));
            JoinAlias saleOutStoreDetail = new JoinAlias("saleOutStoreDetail", typeof(SaleOutStore_Detail));
            JoinAlias goods = new JoinAlias("goods", typeof(Goods));
            JoinAlias Buyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias Zone = new JoinAlias("Zone", typeof(Zone));
            // Zone1 to Zone8 are eight separate aliases of the same Zone table, one per tree
            // level, so each ancestor can be joined without clashing with the others.
            JoinAlias Zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias Zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias Zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias Zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias Zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias Zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias Zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias Zone8 = new JoinAlias("Zone8", typeof(Zone));
            JoinAlias Dept = new JoinAlias("Dept", typeof(Dept));
            // Dept1 to Dept8 repeat the zone pattern for the department tree: one alias per
            // ancestor level.
            JoinAlias Dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias Dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias Dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias Dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias Dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias Dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias Dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias Dept8 = new JoinAlias("Dept8", typeof(Dept));

            // The detail line is the root source, so the view yields one row per sale-out-store
            // detail line, not per bill.
            DQueryDom queryDom = new DQueryDom(saleOutStoreDetail);
            // All joins are left joins, so a detail line with no matching bill, goods, buyer, zone
            // or department still appears, with nulls in the columns from the missing side.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(saleOutStore), DQCondition.EQ(saleOutStoreDetail, "SaleOutStore_ID", saleOutStore, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(saleOutStoreDetail, "Goods_ID", goods, "ID"));
            // Buyer hangs off the bill header, not the detail, and Zone is reached only through
            // Buyer, so a bill without a buyer also has no zone data.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Buyer), DQCondition.EQ(saleOutStore, "Buyer_ID", Buyer, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone), DQCondition.EQ(Buyer, "Zone_ID", Zone, "ID"));
            // Each ancestor join matches the zone's TreeDeepNID value to a Zone ID. A null
            // TreeDeepNID, for example at levels deeper than the zone itself, leaves ZoneN.Name
            // null rather than dropping the row.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone1), DQCondition.EQ(Zone, "TreeDeep1ID", Zone1, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone2), DQCondition.EQ(Zone, "TreeDeep2ID", Zone2, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone3), DQCondition.EQ(Zone, "TreeDeep3ID", Zone3, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone4), DQCondition.EQ(Zone, "TreeDeep4ID", Zone4, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone5), DQCondition.EQ(Zone, "TreeDeep5ID", Zone5, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone6), DQCondition.EQ(Zone, "TreeDeep6ID", Zone6, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone7), DQCondition.EQ(Zone, "TreeDeep7ID", Zone7, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone8), DQCondition.EQ(Zone, "TreeDeep8ID", Zone8, "ID"));
            // Dept comes from the bill's own Dept_ID and is unrelated to the buyer chain. Its
            // eight ancestor joins follow the same TreeDeepNID pattern as Zone.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept), DQCondition.EQ(saleOutStore, "Dept_ID", Dept, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept1), DQCondition.EQ(Dept, "TreeDeep1ID", Dept1, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept2), DQCondition.EQ(Dept, "TreeDeep2ID", Dept2, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept3), DQCondition.EQ(Dept, "TreeDeep3ID", Dept3, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept4), DQCondition.EQ(Dept, "TreeDeep4ID", Dept4, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept5), DQCondition.EQ(Dept, "TreeDeep5ID", Dept5, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept6), DQCondition.EQ(Dept, "TreeDeep6ID", Dept6, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept7), DQCondition.EQ(Dept, "TreeDeep7ID", Dept7, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept8), DQCondition.EQ(Dept, "TreeDeep8ID", Dept8, "ID"));

            ((DQGroupCondition)queryDom.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(saleOutStore, "BillState", NameValueTemplate.单据状态.已审核),
                DQCondition.EQ(saleOutStore, "BillState", NameValueTemplate.单据状态.已完毕)));


            // By this step the Where group holds one OR, so only bills whose BillState is 已审核 or
            // 已完毕 reach the view. Build is told MsSql because the expressions added next use T-SQL
            // Convert and Left and are inserted as raw text.
            SelectDom view = (SelectDom)queryDom.Build(Forks.Utils.Data.DbProviderType.OleDb, Forks.Utils.Data.DbmsType.MsSql);
            view.Columns.AddExpression("saleOutStore.LoadTime", "BillDate");
            // Style 23 of Convert gives yyyy-mm-dd text, which is ten characters and fits
            // nvarchar(10) exactly. DayOfBillDate is therefore the load date without its time
            // part.
            view.Columns.AddExpression("(Convert(nvarchar(10),saleOutStore.LoadTime, 23))", "DayOfBillDate");
            // Left of that yyyy-mm-dd text keeps seven characters, yyyy-mm, so rows group by
            // month. The next line keeps four characters, the year.
            view.Columns.AddExpression("Left(Convert(nvarchar(10),saleOutStore.LoadTime, 23),7)", "MonthOfBillDate");
            view.Columns.AddExpression("Left(Convert(nvarchar(10),saleOutStore.LoadTime, 23),4)", "YearOfBillDate");
            // A constant text literal tags every row of this view with its bill type.
            view.Columns.AddExpression("'销售出库单'", "BillType");
            view.Columns.AddExpression("saleOutStore.SystemSign_ID", "SystemSign_ID");
            view.Columns.AddExpression("saleOutStore.Staff_ID2", "Staff_ID2");
            // Quantities come from the detail line, so each row carries that line's main-unit and
            // secondary-unit counts.
            view.Columns.AddExpression("saleOutStoreDetail.Goods_ID", "Goods_ID");
            view.Columns.AddExpression("saleOutStoreDetail.MainUnitNum", "MainUnitNum");
            view.Columns.AddExpression("saleOutStoreDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            // Price and Money are emitted as null literals so the row still carries these two
            // columns although this source supplies no value for them.
            view.Columns.AddExpression("null", "Price");
            view.Columns.AddExpression("null", "Money");
            // Buyer_ID and HeadOffice_ID are read from the bill header, so every detail line of
            // one bill shares them.
            view.Columns.AddExpression("saleOutStore.Buyer_ID", "Buyer_ID");
            view.Columns.AddExpression("saleOutStore.HeadOffice_ID", "HeadOffice_ID");
            // Goods classification IDs come from the left-joined goods row and are null when
            // Goods_ID matches no goods.
            view.Columns.AddExpression("goods.GoodsClass_ID", "GoodsClass_ID");
            view.Columns.AddExpression("goods.Catalog33_ID", "Catalog33_ID");
            view.Columns.AddExpression("goods.Catalog34_ID", "Catalog34_ID");
            // Zone_ID is read from the joined Zone row, not from Buyer.Zone_ID. A Zone_ID that
            // matches no zone therefore yields null here.
            view.Columns.AddExpression("Zone.ID", "Zone_ID");
            view.Columns.AddExpression("Zone.Name", "Zone_Name");
            // Zone_TreeDeepNName columns come from the ancestor aliases, one name per level from 1
            // to 8.
            view.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            view.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            view.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            view.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            view.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            view.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            view.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            view.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            // The raw ancestor IDs are exposed too, so a row can be matched by zone level even
            // when the joined name is null.
            view.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            view.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            view.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            view.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            view.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            view.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            view.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            view.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // The department columns mirror the zone block: own ID and name, then eight ancestor
            // names, then eight ancestor IDs.
            view.Columns.AddExpression("Dept.ID", "Dept_ID");
            view.Columns.AddExpression("Dept.Name", "Dept_Name");
            view.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            view.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            view.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            view.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            view.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            view.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            view.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            view.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            view.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            view.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            view.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            view.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            view.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            view.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            view.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            view.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // The returned SelectDom already carries its joins, filter and the columns added
            // above.
            return view;
        }
    }
}
