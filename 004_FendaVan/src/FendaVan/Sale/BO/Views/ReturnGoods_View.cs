/*
 * Builds the SQL SELECT behind a view over ReturnGoodsInStore bills, one row per
 * ReturnGoodsInStore_Detail line. CreateView roots a DQueryDom at the detail alias and joins the
 * bill header, goods, car, carrying, buyer, store, department, accounting unit, staff and two
 * WpfUser rows, plus eight ancestor levels each for the department, the goods class and two
 * catalogs. It keeps only bills whose BillState equals 单据状态.已审核. It then builds the query for SQL
 * Server into a SelectDom and appends raw SQL column expressions that refer to the join aliases by
 * name. Nothing is kept between calls; each call builds a new query.
 */
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils.Data;
using System;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// The class adds no members of its own; its only code is CreateView, the ICreateView member
    /// that returns the SQL defining the rows.
    /// </summary>
    [MapToView, LogicName("还货视图"), DFClass]
    public class ReturnGoods_View : LendAndReturnGoods_Union_View, ICreateView
    {
        
        #region ICreateView 成员

        /// <summary>
        /// Returns the built SelectDom rather than the DQueryDom, so the column list appended after
        /// Build is part of what callers get. The alias strings created first are used twice: as
        /// join sources, and as text inside the raw column expressions.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias names given here become the table prefixes in the generated SQL. Every
            // later AddExpression that reads a column does so through aReturnGood.Name and the
            // like, so a name change here carries through. The literal strings "car." and
            // "carrying." further down are the exception.
            var aReturnGood = new JoinAlias("ReturnGoodsInStore", typeof(ReturnGoodsInStore));
            var abuyer = new JoinAlias("buyer", typeof(Buyer));
            var aDetail = new JoinAlias("Detail", typeof(ReturnGoodsInStore_Detail));
            var aInStore = new JoinAlias("Store", typeof(Store));
            var aGoods = new JoinAlias("Goods", typeof(Goods));
            var aAccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            var aStaff = new JoinAlias("Staff", typeof(Staff));
            var aWpfUser = new JoinAlias("WpfUser", typeof(WpfUser));
            // WpfUser is joined twice under different aliases, because the header has two user
            // foreign keys. aWpfUser2 serves CreateUser_ID and aWpfUser serves CheckUser_ID, as
            // the joins below show; a single alias would force both keys onto the same user row.
            var aWpfUser2 = new JoinAlias("WpfUser2", typeof(WpfUser));
            var aDept = new JoinAlias("Dept", typeof(Dept));

            // Dept1 to Dept8 are separate aliases of Dept, one per ancestor level, so each level's
            // name can be selected in its own column. They are joined through the department's
            // TreeDeep1ID..TreeDeep8ID columns.
            var aDept1 = new JoinAlias("Dept1", typeof(Dept));
            var aDept2 = new JoinAlias("Dept2", typeof(Dept));
            var aDept3 = new JoinAlias("Dept3", typeof(Dept));
            var aDept4 = new JoinAlias("Dept4", typeof(Dept));
            var aDept5 = new JoinAlias("Dept5", typeof(Dept));
            var aDept6 = new JoinAlias("Dept6", typeof(Dept));
            var aDept7 = new JoinAlias("Dept7", typeof(Dept));
            var aDept8 = new JoinAlias("Dept8", typeof(Dept));

            var acar = new JoinAlias("car", typeof(FendaVan.Sale.BO.Car));
            var acarrying = new JoinAlias("carrying", typeof(FendaVan.Sale.BO.Carrying));
            var aGoodsClass = new JoinAlias("GoodsClass", typeof(FendaVan.Sale.BO.GoodsClass));

            // Eight GoodsClass aliases, one per ancestor level of the goods class, following the
            // same pattern as the department levels above.
            var aGoodsClass1 = new JoinAlias("GoodsClass1", typeof(FendaVan.Sale.BO.GoodsClass));
            var aGoodsClass2 = new JoinAlias("GoodsClass2", typeof(FendaVan.Sale.BO.GoodsClass));
            var aGoodsClass3 = new JoinAlias("GoodsClass3", typeof(FendaVan.Sale.BO.GoodsClass));
            var aGoodsClass4 = new JoinAlias("GoodsClass4", typeof(FendaVan.Sale.BO.GoodsClass));
            var aGoodsClass5 = new JoinAlias("GoodsClass5", typeof(FendaVan.Sale.BO.GoodsClass));
            var aGoodsClass6 = new JoinAlias("GoodsClass6", typeof(FendaVan.Sale.BO.GoodsClass));
            var aGoodsClass7 = new JoinAlias("GoodsClass7", typeof(FendaVan.Sale.BO.GoodsClass));
            var aGoodsClass8 = new JoinAlias("GoodsClass8", typeof(FendaVan.Sale.BO.GoodsClass));

            // Catalog33 and Catalog34 are two separate Catalog references held by Goods, each with
            // its own base alias and eight level aliases. The level alias names append the digit 1
            // to 8 to the base name.
            var aCatalog33 = new JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));

            var aCatalog331 = new JoinAlias("Catalog331", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog332 = new JoinAlias("Catalog332", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog333 = new JoinAlias("Catalog333", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog334 = new JoinAlias("Catalog334", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog335 = new JoinAlias("Catalog335", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog336 = new JoinAlias("Catalog336", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog337 = new JoinAlias("Catalog337", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog338 = new JoinAlias("Catalog338", typeof(FendaVan.WPFFrameworks.Catalog));

            var aCatalog34 = new JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));

            var aCatalog341 = new JoinAlias("Catalog341", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog342 = new JoinAlias("Catalog342", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog343 = new JoinAlias("Catalog343", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog344 = new JoinAlias("Catalog344", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog345 = new JoinAlias("Catalog345", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog346 = new JoinAlias("Catalog346", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog347 = new JoinAlias("Catalog347", typeof(FendaVan.WPFFrameworks.Catalog));
            var aCatalog348 = new JoinAlias("Catalog348", typeof(FendaVan.WPFFrameworks.Catalog));

            // The detail table is the root of the FROM clause, so the result has one row per
            // detail line, not per bill. Header fields are repeated on every line of the same
            // bill.
            DQueryDom dQuery = new DQueryDom(aDetail);
            // Each inner join here drops a detail line whose key is null or points at no row. A
            // line without existing Goods, a ReturnGoodsInStore header, Car, Carrying, Buyer,
            // Store, Dept, AccountingUnit, Staff, CreateUser or CheckUser does not appear in the
            // view.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aGoods), DQCondition.EQ(aDetail, "Goods_ID", aGoods, "ID"));
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aReturnGood), DQCondition.EQ(aDetail, "ReturnGoodsInStore_ID", aReturnGood, "ID"));

            // Car and Carrying hang off the header, not the detail. Every line of a bill therefore
            // shows the same car and carrying.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(acar), DQCondition.EQ(aReturnGood, "Car_ID", acar, "ID"));
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(acarrying), DQCondition.EQ(aReturnGood, "Carrying_ID", acarrying, "ID"));

            // Buyer is taken from the detail row's Buyer_ID, not from the header. Lines of one
            // bill can therefore carry different buyers.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(abuyer), DQCondition.EQ(aDetail, "Buyer_ID", abuyer, "ID"));
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aInStore), DQCondition.EQ(aReturnGood, "InStore_ID", aInStore, "ID"));
            // The department is the header's Dept_ID. It is the starting point of the eight level
            // joins that follow, so Dept must be joined before them.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aDept), DQCondition.EQ(aReturnGood, "Dept_ID", aDept, "ID"));
            // Every join in this method is inner except the level joins, which are left joins. A
            // department whose TreeDeep1ID..TreeDeep8ID do not all point at existing Dept rows
            // keeps the detail line, with a null name at each missing level. The same holds for
            // the GoodsClass and both catalog chains below.
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept1), DQCondition.EQ(aDept, "TreeDeep1ID", aDept1, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept2), DQCondition.EQ(aDept, "TreeDeep2ID", aDept2, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept3), DQCondition.EQ(aDept, "TreeDeep3ID", aDept3, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept4), DQCondition.EQ(aDept, "TreeDeep4ID", aDept4, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept5), DQCondition.EQ(aDept, "TreeDeep5ID", aDept5, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept6), DQCondition.EQ(aDept, "TreeDeep6ID", aDept6, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept7), DQCondition.EQ(aDept, "TreeDeep7ID", aDept7, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aDept8), DQCondition.EQ(aDept, "TreeDeep8ID", aDept8, "ID"));

            // These four joins read from the header. The two WpfUser joins mean a bill with no
            // CheckUser_ID set is dropped by the inner join, in addition to the BillState filter
            // below.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aAccountingUnit), DQCondition.EQ(aReturnGood, "AccountingUnit_ID", aAccountingUnit, "ID"));
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aStaff), DQCondition.EQ(aReturnGood, "Staff_ID", aStaff, "ID"));
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aWpfUser2), DQCondition.EQ(aReturnGood, "CreateUser_ID", aWpfUser2, "ID"));
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aWpfUser), DQCondition.EQ(aReturnGood, "CheckUser_ID", aWpfUser, "ID"));

            // GoodsClass is reached through Goods, so the goods join above must already be in
            // place. The inner join drops goods without an existing class, while its eight level
            // joins are left joins.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aGoodsClass), DQCondition.EQ(aGoods, "GoodsClass_ID", aGoodsClass, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass1), DQCondition.EQ(aGoodsClass, "TreeDeep1ID", aGoodsClass1, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass2), DQCondition.EQ(aGoodsClass, "TreeDeep2ID", aGoodsClass2, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass3), DQCondition.EQ(aGoodsClass, "TreeDeep3ID", aGoodsClass3, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass4), DQCondition.EQ(aGoodsClass, "TreeDeep4ID", aGoodsClass4, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass5), DQCondition.EQ(aGoodsClass, "TreeDeep5ID", aGoodsClass5, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass6), DQCondition.EQ(aGoodsClass, "TreeDeep6ID", aGoodsClass6, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass7), DQCondition.EQ(aGoodsClass, "TreeDeep7ID", aGoodsClass7, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aGoodsClass8), DQCondition.EQ(aGoodsClass, "TreeDeep8ID", aGoodsClass8, "ID"));

            // Catalog33 is joined inner from Goods, so goods lacking an existing Catalog33 are
            // excluded. Missing ancestor levels only blank their name columns.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aCatalog33), DQCondition.EQ(aGoods, "Catalog33_ID", aCatalog33, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog331), DQCondition.EQ(aCatalog33, "TreeDeep1ID", aCatalog331, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog332), DQCondition.EQ(aCatalog33, "TreeDeep2ID", aCatalog332, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog333), DQCondition.EQ(aCatalog33, "TreeDeep3ID", aCatalog333, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog334), DQCondition.EQ(aCatalog33, "TreeDeep4ID", aCatalog334, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog335), DQCondition.EQ(aCatalog33, "TreeDeep5ID", aCatalog335, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog336), DQCondition.EQ(aCatalog33, "TreeDeep6ID", aCatalog336, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog337), DQCondition.EQ(aCatalog33, "TreeDeep7ID", aCatalog337, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog338), DQCondition.EQ(aCatalog33, "TreeDeep8ID", aCatalog338, "ID"));

            // Catalog34 follows the same rule as Catalog33: an inner join on the goods key and
            // left joins for the eight levels. A line needs both catalogs to appear.
            dQuery.From.AddJoin(JoinType.Inner, new DQDmoSource(aCatalog34), DQCondition.EQ(aGoods, "Catalog34_ID", aCatalog34, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog341), DQCondition.EQ(aCatalog34, "TreeDeep1ID", aCatalog341, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog342), DQCondition.EQ(aCatalog34, "TreeDeep2ID", aCatalog342, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog343), DQCondition.EQ(aCatalog34, "TreeDeep3ID", aCatalog343, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog344), DQCondition.EQ(aCatalog34, "TreeDeep4ID", aCatalog344, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog345), DQCondition.EQ(aCatalog34, "TreeDeep5ID", aCatalog345, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog346), DQCondition.EQ(aCatalog34, "TreeDeep6ID", aCatalog346, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog347), DQCondition.EQ(aCatalog34, "TreeDeep7ID", aCatalog347, "ID"));
            dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(aCatalog348), DQCondition.EQ(aCatalog34, "TreeDeep8ID", aCatalog348, "ID"));

            // This is the only row filter. Bills in any other BillState are left out entirely,
            // whatever their lines contain.
            dQuery.Where.Conditions.Add(DQCondition.EQ(aReturnGood, "BillState", NameValueTemplate.单据状态.已审核));

            // The query is built for SQL Server (MsSql2005) before any columns are listed, and the
            // cast to SelectDom relies on Build returning one. The expressions below are raw T-SQL
            // text, using IsNull and cast, that is placed into the SELECT as written. A misspelled
            // alias or column in them is not caught here and only fails when the SQL runs.
            SelectDom select = (SelectDom)dQuery.Build(DbProviderType.SqlServer, DbmsType.MsSql2005);
            // Each AddExpression adds one output column: the SQL expression first, then the column
            // name exposed by the view. Renaming the second argument changes the column name seen
            // by anything reading the view.
            select.Columns.AddExpression(aReturnGood.Name + ".Carrying_ID", "Carrying_ID");
            select.Columns.AddExpression(aReturnGood.Name + ".Car_ID", "Car_ID");
            // These two use the literal alias strings "car" and "carrying" instead of acar.Name
            // and acarrying.Name. They break if those JoinAlias names are ever changed without
            // updating this text.
            select.Columns.AddExpression("car.Name", "Car_Name");
            select.Columns.AddExpression("carrying.Name", "Carrying_Name");
            // BillID is the header ID, so every line of one bill shares it. Date comes from
            // InStoreDate on the header.
            select.Columns.AddExpression(aReturnGood.Name + ".ID", "BillID");
            select.Columns.AddExpression(aReturnGood.Name + ".InStoreDate", "Date");
            select.Columns.AddExpression(aReturnGood.Name + ".BillState", "BillState");
            select.Columns.AddExpression(aReturnGood.Name + ".Remark", "Remark");
            // BillType is a constant for every row. GetID reads the type ID attached to
            // ReturnGoodsInStore, and the number is concatenated into the SQL and cast to
            // smallint, so the column's type is fixed regardless of the number's size.
            select.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(ReturnGoodsInStore)) + " as smallint)", "BillType");
            // Buyer, store, accounting unit, staff and department columns each expose ID, Name
            // and, where listed, Organization_ID. The Organization_ID columns are returned as
            // plain values; this select does not filter on them.
            select.Columns.AddExpression(abuyer.Name + ".ID", "Buyer_ID");
            select.Columns.AddExpression(abuyer.Name + ".Name", "Buyer_Name");
            select.Columns.AddExpression(abuyer.Name + ".Code", "Buyer_Code");
            select.Columns.AddExpression(abuyer.Name + ".Organization_ID", "Buyer_Organization_ID");
            select.Columns.AddExpression(aInStore.Name + ".ID", "Store_ID");
            select.Columns.AddExpression(aInStore.Name + ".Name", "Store_Name");
            select.Columns.AddExpression(aInStore.Name + ".Organization_ID", "Store_Organization_ID");
            // The Debit side is always the SQL literal null: detail amounts go only to the Credit
            // columns below.
            select.Columns.AddExpression("null", "Debit");
            select.Columns.AddExpression("null", "DebitPrice");
            select.Columns.AddExpression("null", "DebitNum");
            // Credit, CreditPrice and CreditNum are the detail Money, Price and MainUnitNum as
            // stored, with no sign change and no null replacement.
            select.Columns.AddExpression(aDetail.Name + ".Money", "Credit");
            select.Columns.AddExpression(aDetail.Name + ".Price", "CreditPrice");
            select.Columns.AddExpression(aDetail.Name + ".MainUnitNum", "CreditNum");
            // Balance is the detail Money negated, with null replaced by 0. Money 120 gives Credit
            // 120 and Balance -120. A null Money gives Credit null but Balance 0, since -1*null is
            // null and IsNull turns it into 0.
            select.Columns.AddExpression("IsNull(-1*" + aDetail.Name + ".Money,0)", "Balance");
            select.Columns.AddExpression("IsNull(-1*" + aDetail.Name + ".MainUnitNum,0)", "BalanceNum");
            // MainUnitNum in the output is the negated detail MainUnitNum, unlike CreditNum above
            // which keeps the stored sign. A line of 5 units shows CreditNum 5, BalanceNum -5 and
            // MainUnitNum -5. A null count becomes 0 in these columns but stays null in CreditNum.
            select.Columns.AddExpression("IsNull(-1*" + aDetail.Name + ".MainUnitNum,0)", "MainUnitNum");
            // SecondaryUnit1Num gets the same negate-and-default-to-0 treatment. There is no
            // credit column for the secondary unit.
            select.Columns.AddExpression("IsNull(-1*" + aDetail.Name + ".SecondaryUnit1Num,0)", "SecondaryUnit1Num");
            // The output ID column is the goods ID, not a detail or bill ID. Two lines for the
            // same goods, on one bill or on different bills, share the same ID value. ID is not a
            // row key; BillID together with the goods ID does not distinguish two lines of the
            // same goods on one bill either.
            select.Columns.AddExpression(aGoods.Name + ".ID", "ID");
            select.Columns.AddExpression(aGoods.Name + ".ID", "Goods_ID");
            select.Columns.AddExpression(aGoods.Name + ".Name", "Goods_Name");
            select.Columns.AddExpression(aGoods.Name + ".Code", "Goods_Code");
            select.Columns.AddExpression(aGoods.Name + ".Type", "Goods_Type");
            select.Columns.AddExpression(aGoods.Name + ".MainUnit", "Goods_MainUnit");
            select.Columns.AddExpression(aGoods.Name + ".SecondaryUnit1", "Goods_SecondaryUnit1");
            // Spell is taken from the goods row. The catalogs have their own Spell columns further
            // down.
            select.Columns.AddExpression(aGoods.Name + ".Spell", "Spell");
            select.Columns.AddExpression(aAccountingUnit.Name + ".ID", "AccountingUnit_ID");
            select.Columns.AddExpression(aAccountingUnit.Name + ".Name", "AccountingUnit_Name");
            select.Columns.AddExpression(aAccountingUnit.Name + ".Organization_ID", "AccountingUnit_Organization_ID");
            select.Columns.AddExpression(aStaff.Name + ".ID", "Staff_ID");
            select.Columns.AddExpression(aStaff.Name + ".Name", "Staff_Name");
            select.Columns.AddExpression(aStaff.Name + ".Organization_ID", "Staff_Organization_ID");
            select.Columns.AddExpression(aWpfUser2.Name + ".ID", "CreateUser_ID");
            select.Columns.AddExpression(aWpfUser2.Name + ".Name", "CreateUser_Name");
            select.Columns.AddExpression(aWpfUser.Name + ".ID", "CheckUser_ID");
            select.Columns.AddExpression(aWpfUser.Name + ".Name", "CheckUser_Name");
            // The department yields three kinds of columns: its own ID and Name, the names of its
            // eight ancestor levels, and the eight raw TreeDeep IDs.
            select.Columns.AddExpression(aDept.Name + ".ID", "Dept_ID");
            select.Columns.AddExpression(aDept.Name + ".Name", "Dept_Name");
            select.Columns.AddExpression(aDept.Name + ".Organization_ID", "Dept_Organization_ID");
            // Each level name comes from a left-joined alias. It is null when the department's
            // TreeDeepNID is null or points to no Dept row; the ID column for the same level can
            // then still hold a value.
            select.Columns.AddExpression(aDept1.Name + ".Name", "Dept_TreeDeep1Name");
            select.Columns.AddExpression(aDept2.Name + ".Name", "Dept_TreeDeep2Name");
            select.Columns.AddExpression(aDept3.Name + ".Name", "Dept_TreeDeep3Name");
            select.Columns.AddExpression(aDept4.Name + ".Name", "Dept_TreeDeep4Name");
            select.Columns.AddExpression(aDept5.Name + ".Name", "Dept_TreeDeep5Name");
            select.Columns.AddExpression(aDept6.Name + ".Name", "Dept_TreeDeep6Name");
            select.Columns.AddExpression(aDept7.Name + ".Name", "Dept_TreeDeep7Name");
            select.Columns.AddExpression(aDept8.Name + ".Name", "Dept_TreeDeep8Name");
            // These IDs are read straight from the department row, not from the joined level
            // aliases. They show what the department points to even when the level row is missing.
            select.Columns.AddExpression(aDept.Name + ".TreeDeep1ID", "Dept_TreeDeep1ID");
            select.Columns.AddExpression(aDept.Name + ".TreeDeep2ID", "Dept_TreeDeep2ID");
            select.Columns.AddExpression(aDept.Name + ".TreeDeep3ID", "Dept_TreeDeep3ID");
            select.Columns.AddExpression(aDept.Name + ".TreeDeep4ID", "Dept_TreeDeep4ID");
            select.Columns.AddExpression(aDept.Name + ".TreeDeep5ID", "Dept_TreeDeep5ID");
            select.Columns.AddExpression(aDept.Name + ".TreeDeep6ID", "Dept_TreeDeep6ID");
            select.Columns.AddExpression(aDept.Name + ".TreeDeep7ID", "Dept_TreeDeep7ID");
            select.Columns.AddExpression(aDept.Name + ".TreeDeep8ID", "Dept_TreeDeep8ID");
            // Catalog33 columns follow the department layout: ID, Name, eight level names, Spell,
            // then eight level IDs. Level names are null where the left join finds no row.
            select.Columns.AddExpression(aCatalog33.Name + ".ID", "Catalog33_ID");
            select.Columns.AddExpression(aCatalog33.Name + ".Name", "Catalog33_Name");
            select.Columns.AddExpression(aCatalog331.Name + ".Name", "Catalog33_TreeDeep1Name");
            select.Columns.AddExpression(aCatalog332.Name + ".Name", "Catalog33_TreeDeep2Name");
            select.Columns.AddExpression(aCatalog333.Name + ".Name", "Catalog33_TreeDeep3Name");
            select.Columns.AddExpression(aCatalog334.Name + ".Name", "Catalog33_TreeDeep4Name");
            select.Columns.AddExpression(aCatalog335.Name + ".Name", "Catalog33_TreeDeep5Name");
            select.Columns.AddExpression(aCatalog336.Name + ".Name", "Catalog33_TreeDeep6Name");
            select.Columns.AddExpression(aCatalog337.Name + ".Name", "Catalog33_TreeDeep7Name");
            select.Columns.AddExpression(aCatalog338.Name + ".Name", "Catalog33_TreeDeep8Name");
            // Spell is read from the catalog row itself, not from any level.
            select.Columns.AddExpression(aCatalog33.Name + ".Spell", "Catalog33_Spell");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep1ID", "Catalog33_TreeDeep1ID");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep2ID", "Catalog33_TreeDeep2ID");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep3ID", "Catalog33_TreeDeep3ID");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep4ID", "Catalog33_TreeDeep4ID");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep5ID", "Catalog33_TreeDeep5ID");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep6ID", "Catalog33_TreeDeep6ID");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep7ID", "Catalog33_TreeDeep7ID");
            select.Columns.AddExpression(aCatalog33.Name + ".TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // Catalog34 repeats the Catalog33 layout column for column, with its own aliases and
            // the Catalog34_ prefix.
            select.Columns.AddExpression(aCatalog34.Name + ".ID", "Catalog34_ID");
            select.Columns.AddExpression(aCatalog34.Name + ".Name", "Catalog34_Name");
            select.Columns.AddExpression(aCatalog341.Name + ".Name", "Catalog34_TreeDeep1Name");
            select.Columns.AddExpression(aCatalog342.Name + ".Name", "Catalog34_TreeDeep2Name");
            select.Columns.AddExpression(aCatalog343.Name + ".Name", "Catalog34_TreeDeep3Name");
            select.Columns.AddExpression(aCatalog344.Name + ".Name", "Catalog34_TreeDeep4Name");
            select.Columns.AddExpression(aCatalog345.Name + ".Name", "Catalog34_TreeDeep5Name");
            select.Columns.AddExpression(aCatalog346.Name + ".Name", "Catalog34_TreeDeep6Name");
            select.Columns.AddExpression(aCatalog347.Name + ".Name", "Catalog34_TreeDeep7Name");
            select.Columns.AddExpression(aCatalog348.Name + ".Name", "Catalog34_TreeDeep8Name");
            select.Columns.AddExpression(aCatalog34.Name + ".Spell", "Catalog34_Spell");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep1ID", "Catalog34_TreeDeep1ID");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep2ID", "Catalog34_TreeDeep2ID");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep3ID", "Catalog34_TreeDeep3ID");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep4ID", "Catalog34_TreeDeep4ID");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep5ID", "Catalog34_TreeDeep5ID");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep6ID", "Catalog34_TreeDeep6ID");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep7ID", "Catalog34_TreeDeep7ID");
            select.Columns.AddExpression(aCatalog34.Name + ".TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // GoodsClass has ID, Name, eight level names and eight level IDs, but no Spell column,
            // unlike the catalogs.
            select.Columns.AddExpression(aGoodsClass.Name + ".ID", "GoodsClass_ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".Name", "GoodsClass_Name");
            select.Columns.AddExpression(aGoodsClass1.Name + ".Name", "GoodsClass_TreeDeep1Name");
            select.Columns.AddExpression(aGoodsClass2.Name + ".Name", "GoodsClass_TreeDeep2Name");
            select.Columns.AddExpression(aGoodsClass3.Name + ".Name", "GoodsClass_TreeDeep3Name");
            select.Columns.AddExpression(aGoodsClass4.Name + ".Name", "GoodsClass_TreeDeep4Name");
            select.Columns.AddExpression(aGoodsClass5.Name + ".Name", "GoodsClass_TreeDeep5Name");
            select.Columns.AddExpression(aGoodsClass6.Name + ".Name", "GoodsClass_TreeDeep6Name");
            select.Columns.AddExpression(aGoodsClass7.Name + ".Name", "GoodsClass_TreeDeep7Name");
            select.Columns.AddExpression(aGoodsClass8.Name + ".Name", "GoodsClass_TreeDeep8Name");
            // As with the department, the TreeDeep IDs come from the goods class row, so they stay
            // populated even where the matching level name is null.
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            select.Columns.AddExpression(aGoodsClass.Name + ".TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // Only the SelectDom is returned. The DQueryDom and the aliases are dropped once Build
            // has produced the select, so further changes to the query must go through the
            // returned object.
            return select;

        }
        #endregion
    }
}
