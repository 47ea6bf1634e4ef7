/*
 * Defines a database view for profit analysis where each row is one AccountBill_Detail record. The
 * row is widened with its bill, goods, accounting unit, buyer and staff, plus the eight-level
 * ancestry of the GoodsClass, Catalog33, Catalog34, Zone, BuyerClass and Dept trees. CreateView
 * first builds a DQueryDom of left joins and a bill-state filter, compiles it into a SQL Server
 * SelectDom, and then appends raw column expressions that refer to the join aliases by their
 * string names. Most properties below mirror a column alias of the same name, so the select list
 * and the property list must change together. HeadOffice_Name and HeadOffice_Code are not selected
 * and hang off HeadOffice_ID through join attributes. The three cost columns are selected as NULL
 * literals.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using Forks.Utils;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;
namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// A data-form class mapped to a view. Through ICreateView, CreateView supplies the SQL behind
    /// it, and the properties that follow are the columns that SQL returns. The LogicName labels it
    /// as the inventory-detail view of the profit-analysis bill.
    /// </summary>
    [DFClass]
    [LogicName("帐单(利润分析)_存货明细_视图")]
    [MapToView]
    public class AccountBill_Detail_CostAnalyse_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Works in four steps whose order matters: declare the aliases, add the joins and the
        /// where condition to the DQueryDom, build it into a SelectDom, then append the output
        /// columns. The columns go on the built SelectDom, not on the DQueryDom, so they can only
        /// be added after Build. Nothing is cached, and each call assembles a fresh query.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The string given to each JoinAlias is the table alias in the generated SQL. The raw
            // expressions further down name these same strings, such as AccountBill.OrderTime or
            // Dept3.Name. Renaming an alias here without renaming it in those expressions yields
            // SQL that refers to an unknown table.
            JoinAlias iaAccountBillDetail = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
            JoinAlias iaAccountBill = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias iaGoods = new JoinAlias("Goods", typeof(Goods));
            JoinAlias iaAccountGoodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // GoodsClass1 to GoodsClass8 are extra aliases of the same GoodsClass type. They let
            // the one table be joined nine times, once for the goods' own class and once for each
            // ancestor slot it records.
            JoinAlias iaAccountGoodsClassTreeDeep1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias iaAccountGoodsClassTreeDeep2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias iaAccountGoodsClassTreeDeep3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias iaAccountGoodsClassTreeDeep4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias iaAccountGoodsClassTreeDeep5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias iaAccountGoodsClassTreeDeep6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias iaAccountGoodsClassTreeDeep7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias iaAccountGoodsClassTreeDeep8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // The level aliases are formed by appending the level digit to the base alias.
            // Catalog331 is therefore Catalog33 at level 1, and Catalog338 is Catalog33 at level
            // 8; the number is not a row identifier.
            JoinAlias iaCatalogBrand = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep1 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep2 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep3 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep4 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep5 = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep6 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep7 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias iaCatalogBrandTreeDeep8 = new JoinAlias("Catalog338", typeof(Catalog));
            // Catalog34 and its eight level aliases follow the same naming as Catalog33, with the
            // level digit appended.
            JoinAlias iaCatalogProductLine = new JoinAlias("Catalog34", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep1 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep2 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep3 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep4 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep5 = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep6 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep7 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias iaCatalogProductLineTreeDeep8 = new JoinAlias("Catalog348", typeof(Catalog));
            // Buyer gets a single alias. Zone and BuyerClass, which are reached through Buyer,
            // each get a base alias plus eight level aliases.
            JoinAlias iaBuyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias iaZone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias iaZoneTreeDeep1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias iaZoneTreeDeep2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias iaZoneTreeDeep3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias iaZoneTreeDeep4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias iaZoneTreeDeep5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias iaZoneTreeDeep6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias iaZoneTreeDeep7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias iaZoneTreeDeep8 = new JoinAlias("Zone8", typeof(Zone));
            // The BuyerClass chain mirrors Zone: one alias for the buyer's class and one for each
            // of its eight ancestor slots.
            JoinAlias iaBuyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias iaBuyerClassTreeDeep8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            // Dept is reached from the bill rather than from the buyer, and has the same
            // nine-alias layout as the other tree dimensions.
            JoinAlias iaDept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias iaDeptTreeDeep1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias iaDeptTreeDeep2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias iaDeptTreeDeep3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias iaDeptTreeDeep4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias iaDeptTreeDeep5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias iaDeptTreeDeep6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias iaDeptTreeDeep7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias iaDeptTreeDeep8 = new JoinAlias("Dept8", typeof(Dept));
            // Staff and AccountingUnit are joined once each, with no ancestry chain, so the view
            // exposes only their own row.
            JoinAlias iaStaff = new JoinAlias("Staff", typeof(Staff));
            JoinAlias iaAccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            // Rooting the query at the detail alias makes every detail line the base row. All
            // later joins are left joins, so a missing goods, class or catalog row gives NULL
            // columns instead of dropping the line.
            DQueryDom query = new DQueryDom(iaAccountBillDetail);
            // When Goods_ID is NULL or matches nothing, every goods, GoodsClass and catalog column
            // of that line comes out NULL, because all of those joins go through the Goods alias.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaGoods), DQCondition.EQ(iaAccountBillDetail, "Goods_ID", iaGoods, "ID"));
            // This ON clause refers to the Goods alias, so this join must stay after the goods
            // join. SQL Server rejects an ON condition that names a table joined later.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClass), DQCondition.EQ(iaGoods, "GoodsClass_ID", iaAccountGoodsClass, "ID"));
            // Each level join matches the base class's TreeDeepNID slot to the level alias's ID.
            // Suppose a class has TreeDeep1ID and TreeDeep2ID filled and the deeper slots NULL.
            // Then GoodsClass1 and GoodsClass2 find rows, while GoodsClass3 to GoodsClass8 find
            // none and their names come out NULL.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep1), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep1ID", iaAccountGoodsClassTreeDeep1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep2), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep2ID", iaAccountGoodsClassTreeDeep2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep3), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep3ID", iaAccountGoodsClassTreeDeep3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep4), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep4ID", iaAccountGoodsClassTreeDeep4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep5), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep5ID", iaAccountGoodsClassTreeDeep5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep6), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep6ID", iaAccountGoodsClassTreeDeep6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep7), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep7ID", iaAccountGoodsClassTreeDeep7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountGoodsClassTreeDeep8), DQCondition.EQ(iaAccountGoodsClass, "TreeDeep8ID", iaAccountGoodsClassTreeDeep8, "ID"));
            // Catalog33 is reached from the goods row's Catalog33_ID, and its eight level joins
            // then read Catalog33's own TreeDeep slots in the same way as the class chain.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrand), DQCondition.EQ(iaGoods, "Catalog33_ID", iaCatalogBrand, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep1), DQCondition.EQ(iaCatalogBrand, "TreeDeep1ID", iaCatalogBrandTreeDeep1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep2), DQCondition.EQ(iaCatalogBrand, "TreeDeep2ID", iaCatalogBrandTreeDeep2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep3), DQCondition.EQ(iaCatalogBrand, "TreeDeep3ID", iaCatalogBrandTreeDeep3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep4), DQCondition.EQ(iaCatalogBrand, "TreeDeep4ID", iaCatalogBrandTreeDeep4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep5), DQCondition.EQ(iaCatalogBrand, "TreeDeep5ID", iaCatalogBrandTreeDeep5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep6), DQCondition.EQ(iaCatalogBrand, "TreeDeep6ID", iaCatalogBrandTreeDeep6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep7), DQCondition.EQ(iaCatalogBrand, "TreeDeep7ID", iaCatalogBrandTreeDeep7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogBrandTreeDeep8), DQCondition.EQ(iaCatalogBrand, "TreeDeep8ID", iaCatalogBrandTreeDeep8, "ID"));
            // Catalog34 comes from the goods row's Catalog34_ID and is resolved level by level
            // exactly like Catalog33.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLine), DQCondition.EQ(iaGoods, "Catalog34_ID", iaCatalogProductLine, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep1), DQCondition.EQ(iaCatalogProductLine, "TreeDeep1ID", iaCatalogProductLineTreeDeep1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep2), DQCondition.EQ(iaCatalogProductLine, "TreeDeep2ID", iaCatalogProductLineTreeDeep2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep3), DQCondition.EQ(iaCatalogProductLine, "TreeDeep3ID", iaCatalogProductLineTreeDeep3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep4), DQCondition.EQ(iaCatalogProductLine, "TreeDeep4ID", iaCatalogProductLineTreeDeep4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep5), DQCondition.EQ(iaCatalogProductLine, "TreeDeep5ID", iaCatalogProductLineTreeDeep5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep6), DQCondition.EQ(iaCatalogProductLine, "TreeDeep6ID", iaCatalogProductLineTreeDeep6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep7), DQCondition.EQ(iaCatalogProductLine, "TreeDeep7ID", iaCatalogProductLineTreeDeep7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaCatalogProductLineTreeDeep8), DQCondition.EQ(iaCatalogProductLine, "TreeDeep8ID", iaCatalogProductLineTreeDeep8, "ID"));
            // This is written as a left join, but the where condition below tests
            // AccountBill.BillState. A detail line with no matching bill has a NULL state that
            // equals neither allowed value, so such lines never reach the result.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountBill), DQCondition.EQ(iaAccountBillDetail, "AccountBill_ID", iaAccountBill, "ID"));
            // The accounting unit hangs off the bill, so this join must come after the AccountBill
            // join it refers to.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaAccountingUnit), DQCondition.EQ(iaAccountBill, "AccountingUnit_ID",iaAccountingUnit, "ID"));
            // Zone and BuyerClass are both reached through Buyer, so this join has to precede
            // theirs.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyer), DQCondition.EQ(iaAccountBill, "Buyer_ID", iaBuyer, "ID"));
            // The zone comes from the buyer, not the bill. The value reported is whatever
            // Buyer.Zone_ID holds when the view is queried.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZone), DQCondition.EQ(iaBuyer, "Zone_ID", iaZone, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep1), DQCondition.EQ(iaZone, "TreeDeep1ID", iaZoneTreeDeep1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep2), DQCondition.EQ(iaZone, "TreeDeep2ID", iaZoneTreeDeep2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep3), DQCondition.EQ(iaZone, "TreeDeep3ID", iaZoneTreeDeep3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep4), DQCondition.EQ(iaZone, "TreeDeep4ID", iaZoneTreeDeep4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep5), DQCondition.EQ(iaZone, "TreeDeep5ID", iaZoneTreeDeep5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep6), DQCondition.EQ(iaZone, "TreeDeep6ID", iaZoneTreeDeep6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep7), DQCondition.EQ(iaZone, "TreeDeep7ID", iaZoneTreeDeep7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaZoneTreeDeep8), DQCondition.EQ(iaZone, "TreeDeep8ID", iaZoneTreeDeep8, "ID"));
            // Like the zone, the buyer class is read from the buyer row at query time rather than
            // from anything stored on the bill.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClass), DQCondition.EQ(iaBuyer, "BuyerClass_ID", iaBuyerClass, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep1), DQCondition.EQ(iaBuyerClass, "TreeDeep1ID", iaBuyerClassTreeDeep1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep2), DQCondition.EQ(iaBuyerClass, "TreeDeep2ID", iaBuyerClassTreeDeep2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep3), DQCondition.EQ(iaBuyerClass, "TreeDeep3ID", iaBuyerClassTreeDeep3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep4), DQCondition.EQ(iaBuyerClass, "TreeDeep4ID", iaBuyerClassTreeDeep4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep5), DQCondition.EQ(iaBuyerClass, "TreeDeep5ID", iaBuyerClassTreeDeep5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep6), DQCondition.EQ(iaBuyerClass, "TreeDeep6ID", iaBuyerClassTreeDeep6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep7), DQCondition.EQ(iaBuyerClass, "TreeDeep7ID", iaBuyerClassTreeDeep7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaBuyerClassTreeDeep8), DQCondition.EQ(iaBuyerClass, "TreeDeep8ID", iaBuyerClassTreeDeep8, "ID"));
            // The department is the bill's own Dept_ID, and its eight ancestor levels are resolved
            // the same way as the other trees.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDept), DQCondition.EQ(iaAccountBill, "Dept_ID", iaDept, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep1), DQCondition.EQ(iaDept, "TreeDeep1ID", iaDeptTreeDeep1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep2), DQCondition.EQ(iaDept, "TreeDeep2ID", iaDeptTreeDeep2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep3), DQCondition.EQ(iaDept, "TreeDeep3ID", iaDeptTreeDeep3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep4), DQCondition.EQ(iaDept, "TreeDeep4ID", iaDeptTreeDeep4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep5), DQCondition.EQ(iaDept, "TreeDeep5ID", iaDeptTreeDeep5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep6), DQCondition.EQ(iaDept, "TreeDeep6ID", iaDeptTreeDeep6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep7), DQCondition.EQ(iaDept, "TreeDeep7ID", iaDeptTreeDeep7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaDeptTreeDeep8), DQCondition.EQ(iaDept, "TreeDeep8ID", iaDeptTreeDeep8, "ID"));
            // Staff is taken from the bill's Staff_ID. This is the last join, and nothing later
            // refers to it.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(iaStaff), DQCondition.EQ(iaAccountBill, "Staff_ID", iaStaff, "ID"));
            //指定单据状态是已审核的看到,已完毕的看到
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(iaAccountBill, "BillState", NameValueTemplate.单据状态.已审核),
                DQCondition.EQ(iaAccountBill, "BillState", NameValueTemplate.单据状态.已完毕)));
            // The query is built for the SQL Server client provider and cast to SelectDom so that
            // columns can be appended. The expressions below use T-SQL functions such as Convert
            // with a style code, Left and Nullif, which ties the view to this DBMS target.
            SelectDom sd = (SelectDom)query.Build(DbProviderType.SqlClient2000, DbmsType.MsSqlServer);
                // Each AddExpression takes raw SQL text and an output alias. The aliases are kept
                // equal to property names on this class, such as DayOfOrderTime, so renaming
                // either side alone breaks the match.
                var col = sd.Columns;
                // The bill's own key is selected rather than the detail's foreign key. Because
                // every surviving row has a matched bill, the two carry the same value.
                col.AddExpression("AccountBill.ID", "AccountBill_ID");
                col.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");
                col.AddExpression("AccountBill.Contract_ID", "Contract_ID");
                col.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
                col.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
                col.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
                col.AddExpression("AccountBill.BillState", "BillState");
                col.AddExpression("AccountBill.SystemSign_ID", "SystemSign_ID");
                col.AddExpression("AccountBill.OrderTime", "OrderTime");
                // Convert style 23 renders the timestamp as a ten-character yyyy-mm-dd string,
                // which drops the time of day. A NULL OrderTime gives NULL here.
                col.AddExpression("(Convert(nvarchar(10),AccountBill.OrderTime, 23))", "DayOfOrderTime");
                // Left with length 7 keeps only the yyyy-mm part of that string. Because the
                // layout is fixed and zero-padded, these day and month strings sort in calendar
                // order and group cleanly.
                col.AddExpression("Left(Convert(nvarchar(10),AccountBill.OrderTime, 23),7)", "MonthOfOrderTime");
                col.AddExpression("AccountBill.CreateDate", "CreateDate");
                // CreateDate, ArriveTime and EntryTime each get the same trio as OrderTime: the
                // raw value, a day string and a month string.
                col.AddExpression("(Convert(nvarchar(10),AccountBill.CreateDate, 23))", "DayOfCreateDate");
                col.AddExpression("Left(Convert(nvarchar(10),AccountBill.CreateDate, 23),7)", "MonthOfCreateDate");
                col.AddExpression("AccountBill.ArriveTime", "ArriveTime");
                col.AddExpression("(Convert(nvarchar(10),AccountBill.ArriveTime, 23))", "DayOfArriveTime");
                col.AddExpression("Left(Convert(nvarchar(10),AccountBill.ArriveTime, 23),7)", "MonthOfArriveTime");
                col.AddExpression("AccountBill.EntryTime", "EntryTime");
                col.AddExpression("(Convert(nvarchar(10),AccountBill.EntryTime, 23))", "DayOfEntryTime");
                col.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),7)", "MonthOfEntryTime");
                col.AddExpression("AccountBill.Order_ID", "Order_ID");
                col.AddExpression("AccountBill.BuyerOrder_ID", "BuyerOrder_ID");
                col.AddExpression("AccountBill.DeliverAddress", "DeliverAddress");
                // For each tree dimension the view emits the node's ID and name, the names of its
                // eight level rows, its Depth, and its eight raw TreeDeep IDs. A caller can then
                // filter on one level either by name or by ID.
                col.AddExpression("Dept.ID", "Dept_ID");
                col.AddExpression("Dept.Name", "Dept_Name");
                col.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
                col.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
                col.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
                col.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
                col.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
                col.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
                col.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
                col.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
                col.AddExpression("Dept.Depth", "Dept_Depth");
                // These IDs are copied straight from Dept's own slots, not from the joined level
                // rows. A slot whose ID matches no Dept row still reports the ID while its name
                // column above is NULL.
                col.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
                col.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
                col.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
                col.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
                col.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
                col.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
                col.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
                col.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
                col.AddExpression("Dept.Organization_ID", "Dept_Organization_ID");
                // Zone columns follow the Dept layout, but every value depends on the buyer join
                // succeeding. A bill without a buyer gives NULL for the whole zone block.
                col.AddExpression("Zone.ID", "Zone_ID");
                col.AddExpression("Zone.Name", "Zone_Name");
                col.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
                col.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
                col.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
                col.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
                col.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
                col.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
                col.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
                col.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
                col.AddExpression("Zone.Depth", "Zone_Depth");
                col.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
                col.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
                col.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
                col.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
                col.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
                col.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
                col.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
                col.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
                // BuyerClass columns follow the same layout and, like Zone, are NULL whenever the
                // bill has no buyer or the buyer has no class.
                col.AddExpression("BuyerClass.ID", "BuyerClass_ID");
                col.AddExpression("BuyerClass.Name", "BuyerClass_Name");
                col.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
                col.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
                col.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
                col.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
                col.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
                col.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
                col.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
                col.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
                col.AddExpression("BuyerClass.Depth", "BuyerClass_Depth");
                col.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
                col.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
                col.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
                col.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
                col.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
                col.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
                col.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
                col.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
                // Only the staff member's ID, name and organization are exposed; there is no staff
                // ancestry.
                col.AddExpression("Staff.ID", "Staff_ID");
                col.AddExpression("Staff.Name", "Staff_Name");
                col.AddExpression("Staff.Organization_ID", "Staff_Organization_ID");
                // The ID column carries Buyer.ID, the same value as Buyer_ID on the next line.
                // Every detail line of one buyer therefore shares one ID value, and ID does not
                // single out a detail row.
                col.AddExpression("Buyer.ID", "ID");
                col.AddExpression("Buyer.ID", "Buyer_ID");
                col.AddExpression("Buyer.Code", "Buyer_Code");
                col.AddExpression("Buyer.Name", "Buyer_Name");
                col.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
                // GoodsClass columns reach the detail line only through Goods, so a line without
                // goods has the whole block NULL.
                col.AddExpression("GoodsClass.ID", "GoodsClass_ID");
                col.AddExpression("GoodsClass.Name", "GoodsClass_Name");
                col.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
                col.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
                col.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
                col.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
                col.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
                col.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
                col.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
                col.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
                col.AddExpression("GoodsClass.Depth", "GoodsClass_Depth");
                col.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
                col.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
                col.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
                col.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
                col.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
                col.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
                col.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
                col.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
                // These goods attributes are read at query time from the goods row, not from
                // values copied onto the detail.
                col.AddExpression("Goods.ID", "Goods_ID");
                col.AddExpression("Goods.Code", "Goods_Code");
                col.AddExpression("Goods.Name", "Goods_Name");
                col.AddExpression("Goods.Type", "Goods_Type");
                col.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
                col.AddExpression("Goods.MainUnit", "Goods_MainUnit");
                // From here the columns come from the detail line itself: the outbound-store
                // reference, the quantities, prices, amounts and free text.
                col.AddExpression("AccountBill_Detail.SaleOutStore_ID", "SaleOutStore_ID");
                col.AddExpression("AccountBill_Detail.MainUnitNum", "MainUnitNum");
                col.AddExpression("AccountBill_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
                col.AddExpression("AccountBill_Detail.Price", "Price");
                col.AddExpression("AccountBill_Detail.Money", "Money");
                col.AddExpression("AccountBill_Detail.Rebate", "Rebate");
                // The discounted price is derived rather than stored. Nullif turns a zero UnitNum
                // into NULL, so the division returns NULL instead of raising a divide-by-zero
                // error. For example, RebatedMoney 90 with UnitNum 3 gives 30, while UnitNum 0
                // gives NULL. UnitNum is used only here and is not itself a column of the view.
                col.AddExpression("AccountBill_Detail.RebatedMoney /Nullif(AccountBill_Detail.UnitNum,0)", "RebatedPrice");
                col.AddExpression("AccountBill_Detail.RebatedMoney", "RebatedMoney");
                col.AddExpression("AccountBill_Detail.TechnicalDescribe", "TechnicalDescribe");
                col.AddExpression("AccountBill_Detail.Remark", "Remark");
                // Factoryprice, CostOfSales and CostOfExamine are selected as NULL literals, so
                // from this view they always read NULL. The literals exist so each of the three
                // properties has a matching column.
                col.AddExpression("null","Factoryprice");
                col.AddExpression("null","CostOfSales");
                col.AddExpression("null","CostOfExamine");
                // Catalog33 adds a Spell column next to the usual ID, name, level names and level
                // IDs.
                col.AddExpression("Catalog33.ID", "Catalog33_ID");
                col.AddExpression("Catalog33.Name", "Catalog33_Name");
                col.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
                col.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
                col.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
                col.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
                col.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
                col.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
                col.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
                col.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
                col.AddExpression("Catalog33.Spell", "Catalog33_Spell");
                col.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
                col.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
                col.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
                col.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
                col.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
                col.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
                col.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
                col.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // Catalog34 mirrors the Catalog33 block, including Spell, and is the last group
            // appended before the SelectDom is returned.
            col.AddExpression("Catalog34.ID", "Catalog34_ID");
            col.AddExpression("Catalog34.Name", "Catalog34_Name");
            col.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            col.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            col.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            col.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            col.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            col.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            col.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            col.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            col.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            col.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            col.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            col.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            col.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            col.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            col.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            col.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            col.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // The returned SelectDom holds the joins, the bill-state filter and the full column
            // list. It is returned as ISqlDom, and no SQL is run inside this method.
            return sd;
        }

        /// <summary>
        /// Filled from the Buyer.ID column, so it holds the buyer's key rather than a key of the
        /// detail line.
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// Taken from AccountBill.ID. With the state filter in place every row has a matched bill,
        /// so this equals the detail's own bill reference.
        /// </summary>
        [LogicName("帐单号")]
        public Nullable<long> AccountBill_ID { get; set; }

        /// <summary>
        /// Selected from the bill. The name and code below are not in the select list and are tied
        /// to this ID through join and reference attributes.
        /// </summary>
        [LogicName("往来客户")]
        public Nullable<long> HeadOffice_ID { get; set; }
        /// <summary>
        /// The attributes point from HeadOffice_ID to the ID of HeadOffice and read its Name
        /// column, so this value depends on HeadOffice_ID being filled.
        /// </summary>
        [JoinAttribute("HeadOffice_ID", "ID")]
        [ReferenceToAttribute(typeof(HeadOffice), "Name")]
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }
        [JoinAttribute("HeadOffice_ID", "ID")]
        [ReferenceToAttribute(typeof(HeadOffice), "Code")]
        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }

        /// <summary>
        /// Read directly from the bill; no contract table is joined, so only the key is available
        /// here.
        /// </summary>
        [LogicName("合同号")]
        public Nullable<long> Contract_ID { get; set; }

        /// <summary>
        /// Comes from the joined AccountingUnit row rather than the bill's foreign key, so it is
        /// NULL when the unit row is missing.
        /// </summary>
        [LogicName("会计单位ID")]
        [DFPrompt("会计单位")]
        public Nullable<long> AccountingUnit_ID { get; set; }

        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        [LogicName("会计单位所属机构")]
        public Nullable<long> AccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// Typed as a named value over the 单据状态 enumeration. Because of the where condition, rows
        /// only ever carry 已审核 or 已完毕.
        /// </summary>
        [LogicName("帐单状态")]
        public Forks.Utils.NamedValue<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> BillState { get; set; }

        [LogicName("系统标示")]
        public Nullable<long> SystemSign_ID { get; set; }

        /// <summary>
        /// The raw creation timestamp. The two string properties that follow are derived from it in
        /// SQL.
        /// </summary>
        [LogicName("创建时间")]
        public Nullable<DateTime> CreateDate { get; set; }

        /// <summary>
        /// A yyyy-mm-dd string produced by Convert style 23, or NULL when CreateDate is NULL.
        /// </summary>
        [LogicName("创建时间的日期")]
        public string DayOfCreateDate { get; set; }

        /// <summary>
        /// The first seven characters of the day string, in yyyy-mm form.
        /// </summary>
        [LogicName("创建时间的月份")]
        public string MonthOfCreateDate { get; set; }

        /// <summary>
        /// Order, arrival and entry times repeat the pattern of the raw timestamp plus derived day
        /// and month strings.
        /// </summary>
        [LogicName("订货时间")]
        public Nullable<DateTime> OrderTime { get; set; }

        [LogicName("订货时间的日期")]
        public string DayOfOrderTime { get; set; }

        [LogicName("订货时间的月份")]
        public string MonthOfOrderTime { get; set; }

        [LogicName("到货时间")]
        public Nullable<DateTime> ArriveTime { get; set; }

        [LogicName("到货时间的日期")]
        public string DayOfArriveTime { get; set; }

        [LogicName("到货时间的月份")]
        public string MonthOfArriveTime { get; set; }

        /// <summary>
        /// The timestamp at which the bill was posted, together with its derived day and month
        /// strings.
        /// </summary>
        [LogicName("入帐时间")]

        public Nullable<DateTime> EntryTime { get; set; }
        [LogicName("入帐时间的日期")]
        public string DayOfEntryTime { get; set; }
        [LogicName("入帐时间的月份")]
        public string MonthOfEntryTime { get; set; }
        [LogicName("订单号")]
        public Nullable<long> Order_ID { get; set; }
        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }
        /// <summary>
        /// The only key in this group that comes from the detail line rather than the bill.
        /// </summary>
        [LogicName("出库单号")]
        public Nullable<long> SaleOutStore_ID { get; set; }

        /// <summary>
        /// The bill's department, whose ancestry is exposed further down through the Dept_TreeDeep
        /// properties.
        /// </summary>
        [LogicName("销售部门ID")]
        [DFPrompt("销售部门")]
        public Nullable<long> Dept_ID { get; set; }

        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// Selected from Dept.Organization_ID and carries no label attribute.
        /// </summary>
        public Nullable<long> Dept_Organization_ID { get; set; }

        /// <summary>
        /// A non-nullable int read from Dept.Depth, shown alongside the per-level IDs and names.
        /// </summary>
        [LogicName("部门层级")]
        public int Dept_Depth { get; set; }
        /// <summary>
        /// The buyer's zone, not a zone stored on the bill.
        /// </summary>
        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public Nullable<long> Zone_ID { get; set; }
        [LogicName("销售地区")]

        public string Zone_Name { get; set; }

        /// <summary>
        /// Read from Zone.Depth; like the other depth properties it is declared as a plain int.
        /// </summary>
        [LogicName("地区层级")]
        public int Zone_Depth { get; set; }

        /// <summary>
        /// The buyer's class, resolved through Buyer.BuyerClass_ID.
        /// </summary>
        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public Nullable<long> BuyerClass_ID { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        [LogicName("客户分类层级")]
        public int BuyerClass_Depth { get; set; }
        /// <summary>
        /// The bill's staff member; the organization and name that follow come from the same joined
        /// row.
        /// </summary>
        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        public Nullable<long> Staff_ID { get; set; }

        public Nullable<long> Staff_Organization_ID { get; set; }

        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// Holds the same value as ID, since both are selected from Buyer.ID.
        /// </summary>
        [LogicName("${购货客户}ID")]
        [DFPrompt("${购货客户}")]
        public Nullable<long> Buyer_ID { get; set; }

        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        [LogicName("${购货客户}组织")]
        public Nullable<long> Buyer_Organization_ID { get; set; }

        /// <summary>
        /// The class of the line's goods, reached through Goods.GoodsClass_ID.
        /// </summary>
        [LogicName("存货分类ID")]
        [DFPrompt("存货分类")]
        public Nullable<long> GoodsClass_ID { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        [LogicName("存货分类层级")]
        public int GoodsClass_Depth { get; set; }
        /// <summary>
        /// Taken from Goods.ID, so it is NULL when the detail's goods reference matches no goods
        /// row.
        /// </summary>
        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public Nullable<long> Goods_ID { get; set; }
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }
        /// <summary>
        /// Unit names come from the goods record, while the matching quantities come from the
        /// detail line.
        /// </summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }
        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }
        [LogicName("规格")]
        public string Goods_Type { get; set; }
        /// <summary>
        /// The main-unit quantity stored on the line. RebatedPrice divides by UnitNum instead, so
        /// the two can differ.
        /// </summary>
        [LogicName("数量")]
        public Nullable<Money<decimal>> MainUnitNum { get; set; }
        [LogicName("辅单位数量")]
        public Nullable<Money<decimal>> SecondaryUnit1Num { get; set; }
        /// <summary>
        /// The stored unit price. Only RebatedPrice is computed in SQL.
        /// </summary>
        [LogicName("价格")]
        public Nullable<Money<Decimal>> Price { get; set; }
        /// <summary>
        /// Computed as RebatedMoney divided by UnitNum, and NULL when UnitNum is zero or NULL.
        /// </summary>
        [LogicName("折扣后价格")]
        public Nullable<Money<decimal>> RebatedPrice { get; set; }

        /// <summary>
        /// Money and RebatedMoney use Money over the 金额 type, while the prices and quantities use
        /// Money over decimal.
        /// </summary>
        [LogicName("金额")]
        public Nullable<Money<WPFFrameworks.金额>> Money { get; set; }
        [LogicName("折扣")]
        public Nullable<Money<decimal>> Rebate { get; set; }
        /// <summary>
        /// The stored discounted amount, which is also the numerator of RebatedPrice.
        /// </summary>
        [LogicName("折扣后金额")]
        public Nullable<Money<WPFFrameworks.金额>> RebatedMoney { get; set; }

        [LogicName("工艺描述")]
        public string TechnicalDescribe { get; set; }
        [LogicName("备注")]
        public string Remark { get; set; }
        /// <summary>
        /// Always NULL from this view, because its column is the null literal; the same holds for
        /// the two cost properties that follow.
        /// </summary>
        [LogicName("制造成本")]
        public Nullable<Money<decimal>> Factoryprice { get; set; }
        [LogicName("销售成本")]
        public Nullable<Money<decimal>> CostOfSales { get; set; }
        [LogicName("考核成本")]
        public Nullable<Money<decimal>> CostOfExamine { get; set; }
        /// <summary>
        /// Declared as a string although its name ends in _ID, and filled from
        /// AccountBill.BuyerOrder_ID.
        /// </summary>
        [LogicName("客户订单号")]
        public string BuyerOrder_ID { get; set; }
        /// <summary>
        /// The key of the goods' Catalog33 entry, reached through Goods.Catalog33_ID.
        /// </summary>
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public Nullable<long> Catalog33_ID { get; set; }
        /// <summary>
        /// Selected from Catalog33.Spell and carries no label attribute.
        /// </summary>
        public string Catalog33_Spell { get; set; }
        [LogicName("存货品牌名称")]
        [DFPrompt("存货品牌")]
        public string Catalog33_Name { get; set; }
        /// <summary>
        /// The key of the goods' Catalog34 entry, resolved the same way as Catalog33.
        /// </summary>
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public Nullable<long> Catalog34_ID { get; set; }
        public string Catalog34_Spell { get; set; }
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public string Catalog34_Name { get; set; }
        /// <summary>
        /// Raw ancestor slot IDs copied from the Dept row. They stay filled even when the level
        /// join finds no row.
        /// </summary>
        public Nullable<long> Dept_TreeDeep1ID { get; set; }
        public Nullable<long> Dept_TreeDeep2ID { get; set; }
        public Nullable<long> Dept_TreeDeep3ID { get; set; }
        public Nullable<long> Dept_TreeDeep4ID { get; set; }
        public Nullable<long> Dept_TreeDeep5ID { get; set; }
        public Nullable<long> Dept_TreeDeep6ID { get; set; }
        public Nullable<long> Dept_TreeDeep7ID { get; set; }
        public Nullable<long> Dept_TreeDeep8ID { get; set; }
        /// <summary>
        /// All eight level names share the LogicName 销售部门, so the label alone does not tell the
        /// levels apart; the property name carries the level.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }
        /// <summary>
        /// Slot IDs copied from the GoodsClass row of the line's goods, usable for filtering on a
        /// level by key.
        /// </summary>
        public Nullable<long> GoodsClass_TreeDeep1ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep2ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep3ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep4ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep5ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep6ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep7ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Every GoodsClass level name shares the LogicName 存货分类, and the level is known only from
        /// the property name.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep3Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }
        /// <summary>
        /// Slot IDs copied from the buyer's class row, NULL as a block when the bill has no buyer.
        /// </summary>
        public Nullable<long> BuyerClass_TreeDeep1ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep2ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep3ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep4ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep5ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep6ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep7ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Each BuyerClass level name carries the same LogicName 客户分类.
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }
        /// <summary>
        /// Slot IDs from the buyer's zone row.
        /// </summary>
        public Nullable<long> Zone_TreeDeep1ID { get; set; }
        public Nullable<long> Zone_TreeDeep2ID { get; set; }
        public Nullable<long> Zone_TreeDeep3ID { get; set; }
        public Nullable<long> Zone_TreeDeep4ID { get; set; }
        public Nullable<long> Zone_TreeDeep5ID { get; set; }
        public Nullable<long> Zone_TreeDeep6ID { get; set; }
        public Nullable<long> Zone_TreeDeep7ID { get; set; }
        public Nullable<long> Zone_TreeDeep8ID { get; set; }
        /// <summary>
        /// The zone level names carry a DFPrompt rather than a LogicName, all with the same text
        /// 销售地区.
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }
        /// <summary>
        /// Slot IDs copied from the Catalog33 row of the line's goods.
        /// </summary>
        public Nullable<long> Catalog33_TreeDeep1ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep2ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep3ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep4ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep5ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep6ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep7ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep8ID { get; set; }
        /// <summary>
        /// Catalog33 level names share the DFPrompt 存货品牌 across all eight levels.
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name { get; set; }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name { get; set; }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name { get; set; }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name { get; set; }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name { get; set; }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name { get; set; }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name { get; set; }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name { get; set; }
        /// <summary>
        /// Slot IDs copied from the Catalog34 row of the line's goods.
        /// </summary>
        public Nullable<long> Catalog34_TreeDeep1ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep2ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep3ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep4ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep5ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep6ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep7ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep8ID { get; set; }
        /// <summary>
        /// Catalog34 level names share the DFPrompt 产品线, and Catalog34_TreeDeep8Name is the last
        /// column appended in CreateView.
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name { get; set; }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name { get; set; }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name { get; set; }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name { get; set; }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name { get; set; }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name { get; set; }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name { get; set; }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name { get; set; }


    }
}
