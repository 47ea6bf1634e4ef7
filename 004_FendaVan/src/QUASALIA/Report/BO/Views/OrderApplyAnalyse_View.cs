/*
 * Builds a report view in which each row is one order application detail line, widened with its
 * order header, goods, goods class, two catalogs, buyer, zone, buyer class, dept, staff,
 * production unit and accounting unit. CreateView roots a query at the detail table and adds the
 * joins in dependency order, so each condition names only aliases already joined. It then builds
 * the query for SQL Server and appends column expressions written as alias-qualified SQL text. For
 * each hierarchical type it selects the base row's eight level IDs plus the names found by joining
 * each level ID back to the same table. The properties below are spelled like the column aliases;
 * those carrying Join and ReferenceTo attributes have no expression in the select built here and
 * name a lookup by ID instead.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebPluginFramework;
using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 订单业绩分析_视图
    /// 
    /// 应与BO.OrderApply及BO.OrderApply_Detail进行关联
    /// </summary>
    [DFClass]
    [LogicName("销售订单申请_视图")]
    [MapToView]
    public class OrderApplyAnalyse_View : ICreateView
    {
        /// <summary>
        /// 目标SELECT语句
        /// </summary>
        /// <returns>目标SELECT语句</returns>
        public ISqlDom CreateView()
        {
            // Each alias string becomes a table alias in the generated SQL. The column expressions
            // added after Build refer to these strings as plain text, as in "Catalog331.Name",
            // which can only resolve through an alias. Renaming a string here without renaming
            // every matching expression breaks the select. The C# variable names play no part in
            // the SQL.
            JoinAlias daDetail = new JoinAlias("OrderApply_Detail", typeof(OrderApply_Detail));
            JoinAlias daOrderApply = new JoinAlias("OrderApply", typeof(OrderApply));
            JoinAlias daGoods = new JoinAlias("Goods", typeof(Goods));
            JoinAlias daGoodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // GoodsClass is joined nine times under distinct aliases: once as the goods' own class
            // and once for each level 1 to 8. One alias binds only one row per result row, so each
            // level needs its own. Zone, BuyerClass and Dept below follow the same nine-alias
            // pattern.
            JoinAlias daGoodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias daGoodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias daGoodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias daGoodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias daGoodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias daGoodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias daGoodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias daGoodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // Goods carries two separate catalog references, Catalog33_ID and Catalog34_ID, so
            // Catalog is aliased once for each base row and eight more times for each one's
            // levels. Each level alias appends the level digit to the catalog number, so
            // Catalog345 is level 5 of Catalog34.
            JoinAlias daCatalog33 = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias daCatalog34 = new JoinAlias("Catalog34", typeof(Catalog));
            JoinAlias daCatalog331 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias daCatalog332 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias daCatalog333 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias daCatalog334 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias daCatalog335 = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias daCatalog336 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias daCatalog337 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias daCatalog338 = new JoinAlias("Catalog338", typeof(Catalog));
            JoinAlias daCatalog341 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias daCatalog342 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias daCatalog343 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias daCatalog344 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias daCatalog345 = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias daCatalog346 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias daCatalog347 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias daCatalog348 = new JoinAlias("Catalog348", typeof(Catalog));
            JoinAlias daBuyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias daZone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias daZone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias daZone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias daZone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias daZone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias daZone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias daZone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias daZone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias daZone8 = new JoinAlias("Zone8", typeof(Zone));
            JoinAlias daBuyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias daBuyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias daBuyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias daBuyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias daBuyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias daBuyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias daBuyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias daBuyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias daBuyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            JoinAlias daDept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias daDept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias daDept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias daDept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias daDept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias daDept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias daDept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias daDept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias daDept8 = new JoinAlias("Dept8", typeof(Dept));
            // Staff, ProductionUnit and AccountingUnit get no level aliases; the view reads only
            // their own row.
            JoinAlias daStaff = new JoinAlias("Staff", typeof(Staff));
            JoinAlias daProductionUnit = new JoinAlias("ProductionUnit", typeof(ProductionUnit));
            JoinAlias daAccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));

            // The detail alias is the root of the FROM clause. The view therefore has one row per
            // detail line, as long as each join matches at most one row. Header fields repeat on
            // every line of the same order, so summing a header value over the view counts it once
            // per line.
            DQueryDom myDomain = new DQueryDom(daDetail);

            // Every join below but the level joins uses JoinType.Join, an inner join. A detail row
            // reaches the view only when each such join condition finds a match: its goods, the
            // goods class, both catalogs, the order, buyer, production unit, accounting unit, zone,
            // buyer class, dept and staff. If any such referenced ID matches no row, or is null,
            // the whole line drops out of the result. The level joins are left joins, so a missing
            // level leaves a null name.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daGoods),
                DQCondition.EQ(daDetail, "Goods_ID", daGoods, "ID"));
            // The class is found through the goods row, not the detail, so this join has to follow
            // the Goods join. Its ON condition names daGoods, which would not yet be in scope if
            // the two were swapped.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daGoodsClass),
                DQCondition.EQ(daGoods, "GoodsClass_ID", daGoodsClass, "ID"));
            // The level joins compare the base row's TreeDeepNID with the level row's ID. Under
            // the left join, a class whose TreeDeepNID is null matches nothing at that level. For
            // example, if TreeDeep5ID through TreeDeep8ID are empty for a class, that class finds
            // no GoodsClass5 row and gets a null name there.
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass1),
                DQCondition.EQ(daGoodsClass, "TreeDeep1ID", daGoodsClass1, "ID"));
            // Each level join reads its ID from the base GoodsClass alias rather than from the
            // previous level. The eight joins therefore don't depend on one another and may come
            // in any order, as long as all of them follow the GoodsClass join.
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass2),
                DQCondition.EQ(daGoodsClass, "TreeDeep2ID", daGoodsClass2, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass3),
                DQCondition.EQ(daGoodsClass, "TreeDeep3ID", daGoodsClass3, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass4),
                DQCondition.EQ(daGoodsClass, "TreeDeep4ID", daGoodsClass4, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass5),
                DQCondition.EQ(daGoodsClass, "TreeDeep5ID", daGoodsClass5, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass6),
                DQCondition.EQ(daGoodsClass, "TreeDeep6ID", daGoodsClass6, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass7),
                DQCondition.EQ(daGoodsClass, "TreeDeep7ID", daGoodsClass7, "ID"));
            // Level 8 is the last level joined for goods classes; the select carries no name for
            // any deeper level.
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daGoodsClass8),
                DQCondition.EQ(daGoodsClass, "TreeDeep8ID", daGoodsClass8, "ID"));
            // Catalog33 is reached from Goods, so it must follow the Goods join. Its eight level
            // joins read their IDs from daCatalog33 and so must come after this line.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daCatalog33),
                DQCondition.EQ(daGoods, "Catalog33_ID", daCatalog33, "ID"));
            // Catalog331 through Catalog338 pair with TreeDeep1ID through TreeDeep8ID in the same
            // order. Swapping two of these aliases would put one level's name under another
            // level's column in the select.
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog331),
                DQCondition.EQ(daCatalog33, "TreeDeep1ID", daCatalog331, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog332),
                DQCondition.EQ(daCatalog33, "TreeDeep2ID", daCatalog332, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog333),
                DQCondition.EQ(daCatalog33, "TreeDeep3ID", daCatalog333, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog334),
                DQCondition.EQ(daCatalog33, "TreeDeep4ID", daCatalog334, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog335),
                DQCondition.EQ(daCatalog33, "TreeDeep5ID", daCatalog335, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog336),
                DQCondition.EQ(daCatalog33, "TreeDeep6ID", daCatalog336, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog337),
                DQCondition.EQ(daCatalog33, "TreeDeep7ID", daCatalog337, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog338),
                DQCondition.EQ(daCatalog33, "TreeDeep8ID", daCatalog338, "ID"));
            // Catalog34 repeats the Catalog33 chain for the goods' second catalog reference. It
            // uses its own aliases, so both catalogs and their levels sit side by side in one row.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daCatalog34),
                DQCondition.EQ(daGoods, "Catalog34_ID", daCatalog34, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog341),
                DQCondition.EQ(daCatalog34, "TreeDeep1ID", daCatalog341, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog342),
                DQCondition.EQ(daCatalog34, "TreeDeep2ID", daCatalog342, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog343),
                DQCondition.EQ(daCatalog34, "TreeDeep3ID", daCatalog343, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog344),
                DQCondition.EQ(daCatalog34, "TreeDeep4ID", daCatalog344, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog345),
                DQCondition.EQ(daCatalog34, "TreeDeep5ID", daCatalog345, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog346),
                DQCondition.EQ(daCatalog34, "TreeDeep6ID", daCatalog346, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog347),
                DQCondition.EQ(daCatalog34, "TreeDeep7ID", daCatalog347, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daCatalog348),
                DQCondition.EQ(daCatalog34, "TreeDeep8ID", daCatalog348, "ID"));
            // The order header is joined after the goods chain. It must come before every join
            // whose condition names daOrderApply: Buyer, ProductionUnit, AccountingUnit, Dept and
            // Staff.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daOrderApply),
                DQCondition.EQ(daDetail, "OrderApply_ID", daOrderApply, "ID"));
            // Buyer comes from the order header, and Zone and BuyerClass are then read from the
            // buyer row, so this join must precede both.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daBuyer),
                DQCondition.EQ(daOrderApply, "Buyer_ID", daBuyer, "ID"));
            // ProductionUnit and AccountingUnit each hang directly off the order header, and
            // neither has level joins.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daProductionUnit),
                DQCondition.EQ(daOrderApply, "ProductionUnit_ID", daProductionUnit, "ID"));
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daAccountingUnit),
                DQCondition.EQ(daOrderApply, "AccountingUnit_ID", daAccountingUnit, "ID"));
            // The zone is the buyer's zone, looked up through Buyer.Zone_ID, not a field of the
            // order. Because the view reads the current Buyer row, changing a buyer's zone changes
            // the Zone columns of all that buyer's existing lines here.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daZone),
                DQCondition.EQ(daBuyer, "Zone_ID", daZone, "ID"));
            // Zone levels are left joins from the base Zone row, like the other hierarchies, so
            // that zone's own level IDs decide which level names appear.
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone1),
                DQCondition.EQ(daZone, "TreeDeep1ID", daZone1, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone2),
                DQCondition.EQ(daZone, "TreeDeep2ID", daZone2, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone3),
                DQCondition.EQ(daZone, "TreeDeep3ID", daZone3, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone4),
                DQCondition.EQ(daZone, "TreeDeep4ID", daZone4, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone5),
                DQCondition.EQ(daZone, "TreeDeep5ID", daZone5, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone6),
                DQCondition.EQ(daZone, "TreeDeep6ID", daZone6, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone7),
                DQCondition.EQ(daZone, "TreeDeep7ID", daZone7, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daZone8),
                DQCondition.EQ(daZone, "TreeDeep8ID", daZone8, "ID"));
            // BuyerClass also comes from the buyer row, so, as with Zone, the class shown is the
            // buyer's current class rather than anything stored on the order.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daBuyerClass),
                DQCondition.EQ(daBuyer, "BuyerClass_ID", daBuyerClass, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass1),
                DQCondition.EQ(daBuyerClass, "TreeDeep1ID", daBuyerClass1, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass2),
                DQCondition.EQ(daBuyerClass, "TreeDeep2ID", daBuyerClass2, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass3),
                DQCondition.EQ(daBuyerClass, "TreeDeep3ID", daBuyerClass3, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass4),
                DQCondition.EQ(daBuyerClass, "TreeDeep4ID", daBuyerClass4, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass5),
                DQCondition.EQ(daBuyerClass, "TreeDeep5ID", daBuyerClass5, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass6),
                DQCondition.EQ(daBuyerClass, "TreeDeep6ID", daBuyerClass6, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass7),
                DQCondition.EQ(daBuyerClass, "TreeDeep7ID", daBuyerClass7, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daBuyerClass8),
                DQCondition.EQ(daBuyerClass, "TreeDeep8ID", daBuyerClass8, "ID"));
            // Dept comes from the order header's Dept_ID, unlike Zone and BuyerClass, which come
            // from the buyer.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daDept),
                DQCondition.EQ(daOrderApply, "Dept_ID", daDept, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept1),
                DQCondition.EQ(daDept, "TreeDeep1ID", daDept1, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept2),
                DQCondition.EQ(daDept, "TreeDeep2ID", daDept2, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept3),
                DQCondition.EQ(daDept, "TreeDeep3ID", daDept3, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept4),
                DQCondition.EQ(daDept, "TreeDeep4ID", daDept4, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept5),
                DQCondition.EQ(daDept, "TreeDeep5ID", daDept5, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept6),
                DQCondition.EQ(daDept, "TreeDeep6ID", daDept6, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept7),
                DQCondition.EQ(daDept, "TreeDeep7ID", daDept7, "ID"));
            myDomain.From.AddJoin(JoinType.Left,
                new DQDmoSource(daDept8),
                DQCondition.EQ(daDept, "TreeDeep8ID", daDept8, "ID"));
            // Staff is the last join. It reads the order header's Staff_ID and adds only the staff
            // row itself.
            myDomain.From.AddJoin(JoinType.Join,
                new DQDmoSource(daStaff),
                DQCondition.EQ(daOrderApply, "Staff_ID", daStaff, "ID"));

            // Build turns the join tree into a SelectDom for SQL Server, and the cast relies on
            // that being the type returned here. The Convert style 23 expressions below are SQL
            // Server syntax, so the DbmsType argument and those expressions have to change
            // together.
            SelectDom select = (SelectDom)myDomain.Build(DbProviderType.DbHelper, DbmsType.MsSql);

            // The column list starts only after Build and is raw SQL text qualified by the alias
            // strings above. BillID is the order header ID, shared by every detail line of that
            // order.
            select.Columns.AddExpression("OrderApply.ID", "BillID");
            select.Columns.AddExpression("OrderApply.BillState", "BillState");
            // SystemSign_ID is selected as an ID so that the SystemSign_Name and
            // SystemSign_Organization_ID properties can key their Join attributes on it.
            select.Columns.AddExpression("OrderApply.SystemSign_ID", "SystemSign_ID");
            select.Columns.AddExpression("OrderApply.BuyerOrder_ID", "BuyerOrder_ID");
            select.Columns.AddExpression("OrderApply.Labels", "Labels");
            select.Columns.AddExpression("OrderApply.TakeGoods_Type", "TakeGoods_Type");
            // OriginBillTypeId and OriginBillId are copied as plain numbers; nothing in this view
            // joins them to another table.
            select.Columns.AddExpression("OrderApply.OriginBillTypeId", "OriginBillTypeId");
            select.Columns.AddExpression("OrderApply.OriginBillId", "OriginBillId");
            select.Columns.AddExpression("OrderApply.ArriveTime", "ArriveTime");
            // Convert with style 23 renders the date part as yyyy-mm-dd. That is a 10-character
            // string that fills the nvarchar(10) target exactly, so DayOfArriveTime groups lines
            // by calendar day and sorts correctly as text. A null ArriveTime gives a null day and
            // a null month.
            select.Columns.AddExpression("(Convert(nvarchar(10),OrderApply.ArriveTime, 23))", "DayOfArriveTime");
            // Left(...,7) keeps the first seven characters of that yyyy-mm-dd text, the yyyy-mm
            // part. All lines whose arrival falls in one month therefore share a single
            // MonthOfArriveTime value.
            select.Columns.AddExpression("Left(Convert(nvarchar(10),OrderApply.ArriveTime, 23),7)", "MonthOfArriveTime");
            select.Columns.AddExpression("OrderApply.OrderTime", "OrderTime");
            // The same day and month pair is derived from OrderTime, so a line can be grouped
            // either by when it was ordered or by when it arrives.
            select.Columns.AddExpression("(Convert(nvarchar(10),OrderApply.OrderTime, 23))", "DayOfOrderTime");
            select.Columns.AddExpression("Left(Convert(nvarchar(10),OrderApply.OrderTime, 23),7)", "MonthOfOrderTime");
            select.Columns.AddExpression("OrderApply.LoadTime", "LoadTime");
            // Only the store ID is selected; the Store_Name property gets the name through its
            // Join and ReferenceTo attributes instead.
            select.Columns.AddExpression("OrderApply.Store_ID", "Store_ID");
            // The header and the detail each have a Remark column. They are aliased
            // OrderApplyRemark and DetailRemark so that both can live in one select without
            // clashing.
            select.Columns.AddExpression("OrderApply.Remark", "OrderApplyRemark");
            select.Columns.AddExpression("OrderApply.DeliverAddress", "DeliverAddress");
            // HeadOffice_ID is selected as an ID only; the three HeadOffice properties with Join
            // attributes key off it.
            select.Columns.AddExpression("OrderApply.HeadOffice_ID", "HeadOffice_ID");
            // From here the columns are the detail line's own figures: the quoted unit and
            // quantities, price, money, rebate, the approved figures and the present flag.
            select.Columns.AddExpression("OrderApply_Detail.Unit", "Unit");
            select.Columns.AddExpression("OrderApply_Detail.UnitNum", "UnitNum");
            select.Columns.AddExpression("OrderApply_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            select.Columns.AddExpression("OrderApply_Detail.MainUnitNum", "MainUnitNum");
            select.Columns.AddExpression("OrderApply_Detail.Price", "Price");
            select.Columns.AddExpression("OrderApply_Detail.Money", "Money");
            select.Columns.AddExpression("OrderApply_Detail.TechnicalDescribe", "TechnicalDescribe");
            select.Columns.AddExpression("OrderApply_Detail.Remark", "DetailRemark");
            select.Columns.AddExpression("OrderApply_Detail.RebatedMoney", "RebatedMoney");
            select.Columns.AddExpression("OrderApply_Detail.Rebate", "Rebate");
            // The Approve columns sit next to the requested ones, so requested and approved
            // quantity, price and money can be compared on one row.
            select.Columns.AddExpression("OrderApply_Detail.ApproveMainUnitNum", "ApproveMainUnitNum");
            select.Columns.AddExpression("OrderApply_Detail.ApproveSecondaryUnit1Num", "ApproveSecondaryUnit1Num");
            select.Columns.AddExpression("OrderApply_Detail.ApproveUnitNum", "ApproveUnitNum");
            select.Columns.AddExpression("OrderApply_Detail.ApprovePrice", "ApprovePrice");
            select.Columns.AddExpression("OrderApply_Detail.ApproveMoney", "ApproveMoney");
            select.Columns.AddExpression("OrderApply_Detail.IsPresent", "IsPresent");

            // Each unit contributes its ID, name and Organization_ID. The IDs are never null in
            // the result, because the inner joins only keep lines whose unit ID equals an existing
            // unit's ID.
            select.Columns.AddExpression("ProductionUnit.ID", "ProductionUnit_ID");
            select.Columns.AddExpression("ProductionUnit.Name", "ProductionUnit_Name");
            select.Columns.AddExpression("ProductionUnit.Organization_ID", "ProductionUnit_Organization_ID");

            select.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            select.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            select.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");

            // For Dept, only the base row's own name and its eight level IDs come from daDept; the
            // level names come from the Dept1 to Dept8 aliases further down.
            select.Columns.AddExpression("Dept.ID", "Dept_ID");
            select.Columns.AddExpression("Dept.Name", "Dept_Name");
            select.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            select.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            select.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            select.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            select.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            select.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            select.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            select.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            select.Columns.AddExpression("Zone.ID", "Zone_ID");
            select.Columns.AddExpression("Zone.Name", "Zone_Name");
            // Zone.Depth is selected only for zones; no other hierarchy in this view selects a
            // depth column.
            select.Columns.AddExpression("Zone.Depth", "Zone_Depth");
            select.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            select.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            select.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            select.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            select.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            select.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            select.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            select.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            select.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            select.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            select.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");

            select.Columns.AddExpression("Staff.ID", "Staff_ID");
            select.Columns.AddExpression("Staff.Name", "Staff_Name");

            // Buyer.ID is selected twice, as ID and as Buyer_ID. ID therefore holds the buyer's ID
            // and does not single out a row: two lines of one order, or lines of any two orders by
            // the same buyer, share it.
            select.Columns.AddExpression("Buyer.ID", "ID");
            select.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            select.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            select.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            select.Columns.AddExpression("Buyer.Spell", "Buyer_Spell");
            select.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");

            // This is the base goods class with its level IDs; the names for levels 1 to 8 are
            // added later from GoodsClass1 to GoodsClass8.
            select.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            select.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            select.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Among the hierarchical types, only Catalog33 and Catalog34 also select a Spell
            // column, as Goods and Buyer do.
            select.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            select.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            select.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            select.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            select.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            select.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            select.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            select.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            select.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            select.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            select.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // Level names come from the level aliases. Each is null when the left join found no
            // row for that level's ID, for example when Catalog33_TreeDeep6ID is null.
            select.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            select.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            select.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            select.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            select.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            select.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            select.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            select.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");

            // The second catalog gets the same column set as Catalog33, under Catalog34 prefixes.
            select.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            select.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            select.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            select.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            select.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            select.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            select.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            select.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            select.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            select.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            select.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            select.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            select.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            select.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            select.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            select.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            select.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            select.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            select.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");

            // Dept level names come in level order: DeptN.Name fills Dept_TreeDeepNName, and is
            // null where that level ID is null or matched nothing.
            select.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            select.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            select.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            select.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            select.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            select.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            select.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            select.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");

            // Zone level names follow the same pattern, taken from the buyer's zone.
            select.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            select.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            select.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            select.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            select.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            select.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            select.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            select.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");

            // BuyerClass level names, likewise from the buyer's class.
            select.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            select.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            select.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            select.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            select.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            select.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            select.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            select.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");

            // GoodsClass level names, from the goods' class.
            select.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            select.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            select.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            select.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            select.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            select.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            select.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            select.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");

            // Goods columns close the list. The unit text on the line comes from the detail's
            // Unit, while SecondaryUnit1 and StatisticUnit come from the goods row.
            select.Columns.AddExpression("Goods.ID", "Goods_ID");
            select.Columns.AddExpression("Goods.Code", "Goods_Code");
            select.Columns.AddExpression("Goods.Name", "Goods_Name");
            select.Columns.AddExpression("Goods.Spell", "Goods_Spell");
            select.Columns.AddExpression("Goods.Type", "Goods_Type");
            select.Columns.AddExpression("Goods.SecondaryUnit1", "SecondaryUnit1");
            select.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            select.Columns.AddExpression("Goods.StatisticUnitRatio", "StatisticUnitRatio");
            // StatisticUnitNum is computed in SQL as ratio times main quantity: a ratio of 0.5 and
            // a MainUnitNum of 12 give 6. If either operand is null, the SQL product, and so
            // StatisticUnitNum, is null.
            select.Columns.AddExpression("Goods.StatisticUnitRatio*OrderApply_Detail.MainUnitNum", "StatisticUnitNum");

            // No filter is set on myDomain, so every detail line that survives the inner joins
            // appears in the returned select.
            return select;
        }

        /// <summary>
        /// 折扣后金额
        /// </summary>
        [LogicName("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        [LogicName("折扣")]
        public Money<decimal>? Rebate { get; set; }

        /// <summary>
        /// 购货客户ID
        /// </summary>
        [LogicName("购货客户ID")]
        public long? ID { get; set; }

        /// <summary>
        /// 单号
        /// </summary>
        [LogicName("单号")]
        public long? BillID { get; set; }

        /// <summary>
        /// 仓库
        /// </summary>
        [LogicName("仓库")]
        public long? Store_ID { get; set; }

        /// <summary>
        /// Store_Name has no expression in the select above. Its Join attribute pairs this view's
        /// Store_ID with Store.ID, and ReferenceTo names Store's Name as the value to take.
        /// </summary>
        [LogicName("出货仓库名称")]
        [ReferenceTo(typeof(Store), "Name")]
        [Join("Store_ID", "ID")]
        [DFPrompt("仓库")]
        public string Store_Name { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }

        /// <summary>
        /// 辅单位
        /// </summary>
        [LogicName("辅单位")]
        [DFPrompt("辅单位")]
        public string SecondaryUnit1 { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [LogicName("摘要")]
        public string OrderApplyRemark { get; set; }

        /// <summary>
        /// 提货方式
        /// </summary>
        [LogicName("提货方式")]
        public NamedValue<提货方式>? TakeGoods_Type { get; set; }

        /// <summary>
        /// 订货时间
        /// </summary>
        [LogicName("订货时间")]
        public DateTime? OrderTime { get; set; }

        /// <summary>
        /// 订货时间的日期
        /// </summary>
        [LogicName("订货时间的日期")]
        public string DayOfOrderTime { get; set; }

        /// <summary>
        /// 订货时间的月份
        /// </summary>
        [LogicName("订货时间的月份")]
        public string MonthOfOrderTime { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }

        /// <summary>
        /// 客户订单号
        /// </summary>
        [LogicName("客户订单ID")]
        [DFPrompt("客户订单号")]
        public string BuyerOrder_ID { get; set; }

        /// <summary>
        /// 初始单号
        /// </summary>
        [LogicName("初始单号")]
        public long? OriginBillId { get; set; }

        /// <summary>
        /// 初始单据类型
        /// </summary>
        [LogicName("初始单据类型")]
        public long? OriginBillTypeId { get; set; }

        /// <summary>
        /// 系统标识
        /// </summary>
        [LogicName("系统标识")]
        public long? SystemSign_ID { get; set; }
        /// <summary>
        /// This uses the same attribute pattern as Store_Name, keyed on SystemSign_ID and reading
        /// SystemSign's Name. The next property reads Organization_ID over the same key.
        /// </summary>
        [Join("SystemSign_ID", "ID")]
        [LogicName("系统标识")]
        [ReferenceTo(typeof(SystemSign), "Name")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// 系统标识所属机构
        /// </summary>
        [ReferenceTo(typeof(SystemSign), "Organization_ID")]
        [LogicName("系统标识所属机构")]
        [Join("SystemSign_ID", "ID")]
        public long? SystemSign_Organization_ID { get; set; }

        /// <summary>
        /// 订单发货时间
        /// </summary>
        [LogicName("订单发货时间")]
        public DateTime LoadTime { get; set; }

        /// <summary>
        /// 到货时间
        /// </summary>
        [LogicName("到货时间")]
        public DateTime? ArriveTime { get; set; }

        /// <summary>
        /// 到货时间的日期
        /// </summary>
        [LogicName("到货时间的日期")]
        public string DayOfArriveTime { get; set; }

        /// <summary>
        /// 到货时间的月份
        /// </summary>
        [LogicName("到货时间的月份")]
        public string MonthOfArriveTime { get; set; }

        /// <summary>
        /// 送货地址
        /// </summary>
        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        /// <summary>
        /// 销售部门
        /// </summary>
        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }

        /// <summary>
        /// Filled from Dept.Name, which is the order's own department; the level names further down
        /// hold the names of its levels.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// Dept_Organization_ID is not selected; it comes through a Join on Dept_ID and a
        /// ReferenceTo on Dept's Organization_ID.
        /// </summary>
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }

        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public long? Zone_ID { get; set; }
        /// <summary>
        /// Zone_Name is the buyer's zone name, since the select reaches Zone through Buyer.
        /// </summary>
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// 客户分类
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }

        /// <summary>
        /// BuyerClass_Name is likewise taken from the buyer's class, not from the order.
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// 销售人员
        /// </summary>
        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public long? Staff_ID { get; set; }
        /// <summary>
        /// Staff_Name comes from Staff.Name, reached through OrderApply.Staff_ID.
        /// </summary>
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// The staff member's organization is looked up by attribute on Staff_ID rather than
        /// selected.
        /// </summary>
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        [Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// 购货客户ID
        /// </summary>
        [LogicName("${购货客户}ID")]
        [DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }
        /// <summary>
        /// 购货客户编号
        /// </summary>
        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }
        /// <summary>
        /// 购货客户名称
        /// </summary>
        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }
        public string Buyer_Spell { get; set; }
        /// <summary>
        /// 购货客户组织
        /// </summary>
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// Selected directly from AccountingUnit.Organization_ID, unlike the Dept, Staff and
        /// HeadOffice organization IDs, which go through Join attributes.
        /// </summary>
        [LogicName("会计单位组织")]
        public long? AccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// HeadOffice_ID is read from the order header. The three properties after it resolve Name,
        /// Code and Organization_ID through Join attributes on this ID.
        /// </summary>
        [LogicName("往来客户")]
        public long? HeadOffice_ID { get; set; }
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Name")]
        [LogicName("往来客户")]
        public string HeadOffice_Name { get; set; }
        [LogicName("往来客户编号")]
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Code")]
        public string HeadOffice_Code { get; set; }
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Organization_ID")]
        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// 生产单位ID
        /// </summary>
        [DFPrompt("生产单位")]
        [LogicName("生产单位ID")]
        public long? ProductionUnit_ID { get; set; }

        /// <summary>
        /// 生产单位名称
        /// </summary>
        [DFPrompt("生产单位")]
        [LogicName("生产单位名称")]
        public string ProductionUnit_Name { get; set; }

        /// <summary>
        /// 会计单位ID
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// 会计单位名称
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位名称")]
        public string AccountingUnit_Name { get; set; }

        [LogicName("生产单位组织")]
        public long? ProductionUnit_Organization_ID { get; set; }

        [DFPrompt("销售预报号")]
        [LogicName("销售预报ID")]
        public long? BigBuyerPreOrder_ID { get; set; }

        /// <summary>
        /// GoodsClass_ID is the goods row's class, taken after the GoodsClass inner join, so it is
        /// set on every row of the view.
        /// </summary>
        [LogicName("存货分类ID")]
        [DFPrompt("存货分类")]
        public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        public string Goods_Spell { get; set; }
        /// <summary>
        /// Goods_ID comes from Goods.ID. Because Goods is an inner join on the detail's Goods_ID,
        /// it equals that detail value on every row.
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }
        /// <summary>
        /// Goods_Type is filled from Goods.Type.
        /// </summary>
        [LogicName("规格")]
        public string Goods_Type { get; set; }

        /// <summary>
        /// Quantity and price properties use Money&lt;decimal&gt;, while Money, RebatedMoney and
        /// ApproveMoney use Money&lt;金额&gt;. All of them are filled from detail columns of the same
        /// names.
        /// </summary>
        [LogicName("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// MainUnitNum is also the factor that SQL multiplies by Goods.StatisticUnitRatio to
        /// produce StatisticUnitNum.
        /// </summary>
        [LogicName("主数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        [LogicName("价格")]
        public Money<decimal>? Price { get; set; }

        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// The Approve properties mirror the requested ones above and are filled from the detail's
        /// Approve columns.
        /// </summary>
        [LogicName("审批辅数量")]
        public Money<decimal>? ApproveSecondaryUnit1Num { get; set; }

        [LogicName("审批报价数量")]
        public Money<decimal>? ApproveUnitNum { get; set; }

        [LogicName("审批数量")]
        public Money<decimal>? ApproveMainUnitNum { get; set; }

        [LogicName("审批单价")]
        public Money<decimal>? ApprovePrice { get; set; }

        [LogicName("审批金额")]
        public Money<金额>? ApproveMoney { get; set; }

        /// <summary>
        /// IsPresent is a non-nullable bool filled from OrderApply_Detail.IsPresent.
        /// </summary>
        [LogicName("赠品")]
        public bool IsPresent { get; set; }

        /// <summary>
        /// 工艺描述
        /// </summary>
        [LogicName("工艺描述")]
        public string TechnicalDescribe { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [LogicName("备注")]
        public string DetailRemark { get; set; }

        /// <summary>
        /// Catalog33_ID is nullable in C#, yet it is set on every row of the view, because the
        /// Catalog33 inner join keeps only goods whose Catalog33_ID matches a catalog row.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌ID")]
        public long? Catalog33_ID { get; set; }
        public string Catalog33_Spell { get; set; }
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// Catalog34_ID follows the same rule through the Catalog34 inner join.
        /// </summary>
        [DFPrompt("产品线")]
        [LogicName("产品线ID")]
        public long? Catalog34_ID { get; set; }
        public string Catalog34_Spell { get; set; }
        [DFPrompt("产品线")]
        [LogicName("产品线名称")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// DbColumn gives Labels a length of 1000; the value is copied as-is from
        /// OrderApply.Labels.
        /// </summary>
        [LogicName("标签")]
        [DbColumn(Length = 1000)]
        public string Labels { get; set; }

        [LogicName("统计单位")]
        public string StatisticUnit { get; set; }

        /// <summary>
        /// The ratio is read from the current goods row, so changing a goods ratio changes
        /// StatisticUnitNum for all of that goods' existing lines in this view.
        /// </summary>
        [DFPrompt("换算系数")]
        [LogicName("统计单位换算系数")]
        public Money<decimal>? StatisticUnitRatio { get; set; }

        /// <summary>
        /// StatisticUnitNum is computed in the select as StatisticUnitRatio times MainUnitNum
        /// rather than copied from a column, so it is null whenever either of those is null.
        /// </summary>
        [LogicName("统计单位数量")]
        public Money<decimal>? StatisticUnitNum { get; set; }

        /// <summary>
        /// Goods_MainUnit is not in the select; a Join on Goods_ID with ReferenceTo Goods' MainUnit
        /// supplies it. The two ratio properties below use the same key.
        /// </summary>
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "MainUnit")]
        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }
        [LogicName("辅单位比例")]
        [ReferenceTo(typeof(Goods), "SecondaryUnit1Ratio")]
        [Join("Goods_ID", "ID")]
        public Money<decimal>? Goods_SecondaryUnit1Ratio { get; set; }

        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "SecondaryUnit1RelativeRatio")]
        public Money<decimal>? Goods_SecondaryUnit1RelativeRatio { get; set; }

        /// <summary>
        /// Dept_TreeDeep1ID to Dept_TreeDeep8ID copy the dept's level IDs. The same IDs drive the
        /// Dept1 to Dept8 left joins whose names fill Dept_TreeDeep1Name to Dept_TreeDeep8Name, so
        /// a null ID here goes with a null name there.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }

        public long? Dept_TreeDeep2ID { get; set; }

        public long? Dept_TreeDeep3ID { get; set; }

        public long? Dept_TreeDeep4ID { get; set; }

        public long? Dept_TreeDeep5ID { get; set; }

        public long? Dept_TreeDeep6ID { get; set; }

        public long? Dept_TreeDeep7ID { get; set; }

        /// <summary>
        /// Dept_TreeDeep8ID is the deepest dept level carried by the view.
        /// </summary>
        public long? Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// 销售部门1
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }

        /// <summary>
        /// 销售部门2
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }

        /// <summary>
        /// 销售部门3
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }

        /// <summary>
        /// 销售部门4
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }

        /// <summary>
        /// 销售部门5
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }

        /// <summary>
        /// 销售部门6
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }

        /// <summary>
        /// 销售部门7
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }

        /// <summary>
        /// 销售部门8
        /// </summary>
        [DFPrompt("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }

        /// <summary>
        /// These are the GoodsClass level IDs, one per level. Each non-null ID that matches a
        /// GoodsClass row supplies the GoodsClass_TreeDeepNName with the same N.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }

        public long? GoodsClass_TreeDeep2ID { get; set; }

        public long? GoodsClass_TreeDeep3ID { get; set; }

        public long? GoodsClass_TreeDeep4ID { get; set; }

        public long? GoodsClass_TreeDeep5ID { get; set; }

        public long? GoodsClass_TreeDeep6ID { get; set; }

        public long? GoodsClass_TreeDeep7ID { get; set; }

        /// <summary>
        /// As with every hierarchy here, the eight level IDs are read from the base row only; no
        /// level row's own level IDs are selected.
        /// </summary>
        public long? GoodsClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// 存货分类1
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }

        /// <summary>
        /// 存货分类2
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }

        /// <summary>
        /// 存货分类3
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep3Name { get; set; }

        /// <summary>
        /// 存货分类4
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }

        /// <summary>
        /// 存货分类5
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }

        /// <summary>
        /// 存货分类6
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }

        /// <summary>
        /// 存货分类7
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }

        /// <summary>
        /// 存货分类8
        /// </summary>
        [DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// BuyerClass level IDs come from the buyer's class row, so they follow the buyer's current
        /// class.
        /// </summary>
        public long? BuyerClass_TreeDeep1ID { get; set; }

        public long? BuyerClass_TreeDeep2ID { get; set; }

        public long? BuyerClass_TreeDeep3ID { get; set; }

        public long? BuyerClass_TreeDeep4ID { get; set; }

        public long? BuyerClass_TreeDeep5ID { get; set; }

        public long? BuyerClass_TreeDeep6ID { get; set; }

        public long? BuyerClass_TreeDeep7ID { get; set; }

        /// <summary>
        /// BuyerClass_TreeDeep8ID pairs with BuyerClass_TreeDeep8Name through the BuyerClass8
        /// alias.
        /// </summary>
        public long? BuyerClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// 客户分类1
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }

        /// <summary>
        /// 客户分类2
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }

        /// <summary>
        /// 客户分类3
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }

        /// <summary>
        /// 客户分类4
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }

        /// <summary>
        /// 客户分类5
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }

        /// <summary>
        /// 客户分类6
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }

        /// <summary>
        /// 客户分类7
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }

        /// <summary>
        /// 客户分类8
        /// </summary>
        [DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Catalog33 level IDs: Catalog33_TreeDeep5Name, for example, is the name of the Catalog
        /// row whose ID equals Catalog33_TreeDeep5ID.
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }

        public long? Catalog33_TreeDeep2ID { get; set; }

        public long? Catalog33_TreeDeep3ID { get; set; }

        public long? Catalog33_TreeDeep4ID { get; set; }

        public long? Catalog33_TreeDeep5ID { get; set; }

        public long? Catalog33_TreeDeep6ID { get; set; }

        public long? Catalog33_TreeDeep7ID { get; set; }

        /// <summary>
        /// Catalog33_TreeDeep8ID is the last level carried for the first catalog reference.
        /// </summary>
        public long? Catalog33_TreeDeep8ID { get; set; }

        /// <summary>
        /// 存货品牌1
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name { get; set; }

        /// <summary>
        /// 存货品牌2
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name { get; set; }

        /// <summary>
        /// 存货品牌3
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name { get; set; }

        /// <summary>
        /// 存货品牌4
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name { get; set; }

        /// <summary>
        /// 存货品牌5
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name { get; set; }

        /// <summary>
        /// 存货品牌6
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name { get; set; }

        /// <summary>
        /// 存货品牌7
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name { get; set; }

        /// <summary>
        /// 存货品牌8
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name { get; set; }

        /// <summary>
        /// Catalog34 level IDs, paired in the same order with the names from the Catalog341 to
        /// Catalog348 aliases.
        /// </summary>
        public long? Catalog34_TreeDeep1ID { get; set; }

        public long? Catalog34_TreeDeep2ID { get; set; }

        public long? Catalog34_TreeDeep3ID { get; set; }

        public long? Catalog34_TreeDeep4ID { get; set; }

        public long? Catalog34_TreeDeep5ID { get; set; }

        public long? Catalog34_TreeDeep6ID { get; set; }

        public long? Catalog34_TreeDeep7ID { get; set; }

        /// <summary>
        /// Catalog34_TreeDeep8ID is the last level carried for the second catalog reference.
        /// </summary>
        public long? Catalog34_TreeDeep8ID { get; set; }

        /// <summary>
        /// 产品线1
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name { get; set; }

        /// <summary>
        /// 产品线2
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name { get; set; }

        /// <summary>
        /// 产品线3
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name { get; set; }

        /// <summary>
        /// 产品线4
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name { get; set; }

        /// <summary>
        /// 产品线5
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name { get; set; }

        /// <summary>
        /// 产品线6
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name { get; set; }

        /// <summary>
        /// 产品线7
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name { get; set; }

        /// <summary>
        /// 产品线8
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name { get; set; }

        /// <summary>
        /// Zone level IDs are read from the buyer's zone row, so they describe the buyer's zone
        /// rather than any field on the order.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }

        public long? Zone_TreeDeep2ID { get; set; }

        public long? Zone_TreeDeep3ID { get; set; }

        public long? Zone_TreeDeep4ID { get; set; }

        public long? Zone_TreeDeep5ID { get; set; }

        public long? Zone_TreeDeep6ID { get; set; }

        public long? Zone_TreeDeep7ID { get; set; }

        /// <summary>
        /// Zone_TreeDeep8ID closes the eight level IDs; nothing deeper is selected for any
        /// hierarchy in this view.
        /// </summary>
        public long? Zone_TreeDeep8ID { get; set; }

        /// <summary>
        /// 销售地区1
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }

        /// <summary>
        /// 销售地区2
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }

        /// <summary>
        /// 销售地区3
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }

        /// <summary>
        /// 销售地区4
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }

        /// <summary>
        /// 销售地区5
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }

        /// <summary>
        /// 销售地区6
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }

        /// <summary>
        /// 销售地区7
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }

        /// <summary>
        /// 销售地区8
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }
    }
}
