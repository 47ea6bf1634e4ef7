/*
 * Describes report rows that set a sale's account-bill price against its sale-out-store price, and
 * supplies the SQL that produces those rows. CreateView starts from the
 * SalePriceDiff_Ralation_View source. It left-joins the account bill, buyer, goods, department,
 * zone and buyer class, and for each of the last three also joins eight ancestor levels. It then
 * filters on bill state, builds a SQL Server 2008 select and appends aliased columns. Those
 * aliases equal property names of SalePriceDiff_View; most remaining properties carry Join and
 * ReferenceTo attributes naming a key property here and a property of another type. The nested
 * Fields class repeats some property names as constants, so a rename must touch the property, its
 * column alias, its constant and any attribute that names it.
 */
using System;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Row type of the view whose SQL CreateView returns. Its properties fall into two groups:
    /// those whose names equal a column alias in CreateView, and those declared through Join and
    /// ReferenceTo attributes that are not in CreateView's column list.
    /// </summary>
    [MapToView]
    [LogicName("销售价格差异查询_视图")]
    [DFClass]
    public class SalePriceDiff_View : ICreateView
    {
        /// <summary>
        /// Names of this view's fields, as the report pages pass them to queries and data forms.
        /// </summary>
        public static class Fields
        {
            /// <summary>
            /// Each constant's value is identical to its identifier and to a property name below,
            /// so a typo here points a query at a field that does not exist. The list covers only
            /// some properties: keys such as Buyer_ID, Goods_ID and Dept_ID, and every tree-level
            /// property, have no constant.
            /// </summary>
            public const string EntryTime = "EntryTime";
            /// <summary>
            /// LoadTime is not among CreateView's column aliases; its property is declared through
            /// Join on SaleOutStore_ID and ReferenceTo SaleOutStore's LoadTime instead.
            /// </summary>
            public const string LoadTime = "LoadTime";
            public const string AccountBill_ID = "AccountBill_ID";
            public const string SaleOutStore_ID = "SaleOutStore_ID";
            public const string AccountingUnit_Name = "AccountingUnit_Name";
            public const string Dept_Name = "Dept_Name";
            public const string Zone_Name = "Zone_Name";
            public const string BuyerClass_Name = "BuyerClass_Name";
            public const string Staff_Name = "Staff_Name";
            public const string HeadOffice_Code = "HeadOffice_Code";
            public const string HeadOffice_Name = "HeadOffice_Name";
            public const string Buyer_Code = "Buyer_Code";
            public const string Buyer_Name = "Buyer_Name";
            public const string GoodsClass_Name = "GoodsClass_Name";
            public const string Catalog33_Name = "Catalog33_Name";
            public const string Catalog34_Name = "Catalog34_Name";
            public const string Goods_Code = "Goods_Code";
            public const string Goods_Name = "Goods_Name";
            public const string Goods_Type = "Goods_Type";
            public const string Goods_SecondaryUnit1 = "Goods_SecondaryUnit1";
            /// <summary>
            /// SecondaryUnit1Num, MainUnitNum and UnitNum are three quantities of the same line in
            /// different units, each copied unchanged from the source view column of the same name.
            /// </summary>
            public const string SecondaryUnit1Num = "SecondaryUnit1Num";
            public const string Goods_MainUnit = "Goods_MainUnit";
            public const string MainUnitNum = "MainUnitNum";
            public const string Unit = "Unit";
            public const string UnitNum = "UnitNum";
            /// <summary>
            /// The two prices and the two differences are read from the source view as they stand;
            /// CreateView computes none of them, so the formula for PriceDiff and MoneyDiff lives
            /// in SalePriceDiff_Ralation_View.
            /// </summary>
            public const string SaleOutStore_Price = "SaleOutStore_Price";
            public const string AccountBill_Price = "AccountBill_Price";
            public const string PriceDiff = "PriceDiff";
            public const string MoneyDiff = "MoneyDiff";
            /// <summary>
            /// The three organization IDs come from different places: Staff's through the
            /// Join/ReferenceTo pair on Staff_ID, Dept's directly from the Dept join's
            /// Organization_ID column in CreateView, and SystemSign's through the Join/ReferenceTo
            /// pair on SystemSign_ID.
            /// </summary>
            public const string Staff_Organization_ID = "Staff_Organization_ID";
            public const string Dept_Organization_ID = "Dept_Organization_ID";
            public const string SystemSign_Organization_ID = "SystemSign_Organization_ID";
        }

    	#region ICreateView 成员

        /// <summary>
        /// Assembles the select in two stages. The typed DQueryDom holds the source, the joins and
        /// the bill-state filter, and the SelectDom returned by Build then receives the output
        /// columns as raw "Alias.Column" text. Each call creates new query objects and keeps no
        /// state between calls.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first argument of each JoinAlias is the SQL alias that the column expressions
            // further down quote as text, such as "AccountBill.EntryTime"; the C# variable names
            // play no part in the SQL. Changing an alias string here without changing the matching
            // expressions breaks the select.
            JoinAlias AccountBillAlias1344 = new JoinAlias("AccountBill", typeof(AccountBill));
            // The root source: every result row starts as one row of SalePriceDiff_Ralation_View
            // under the alias AccountBillDetail_SaleOutStoreDetail_View. That row supplies the
            // bill and out-store IDs, goods, quantities, units, both prices and both differences.
            JoinAlias AccountBillDetail_SaleOutStoreDetail_ViewAlias1344 = new JoinAlias("AccountBillDetail_SaleOutStoreDetail_View", typeof(QUASALIA.Report.BO.Views.SalePriceDiff_Ralation_View));
            JoinAlias Buyer_A1124344 = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias Goods_A1124344 = new JoinAlias("Goods", typeof(Goods));
            // Zone is the buyer's own zone. Zone1 to Zone8 are separate aliases of the same table,
            // one per ancestor level, because each level has to join a different row to read its
            // Name.
            JoinAlias Zone_A1144344 = new JoinAlias("Zone", typeof(Zone));
            JoinAlias Zone_A1_A1144344 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias Zone_A2_A1144344 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias Zone_A3_A1144344 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias Zone_A4_A1144344 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias Zone_A5_A1144344 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias Zone_A6_A1144344 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias Zone_A7_A1144344 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias Zone_A8_A1144344 = new JoinAlias("Zone8", typeof(Zone));

            // Same pattern as Zone: the buyer's class plus eight aliases, one per ancestor level.
            JoinAlias BuyerClass_A1144344 = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias BuyerClass_A1_A1144344 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias BuyerClass_A2_A1144344 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias BuyerClass_A3_A1144344 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias BuyerClass_A4_A1144344 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias BuyerClass_A5_A1144344 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias BuyerClass_A6_A1144344 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias BuyerClass_A7_A1144344 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias BuyerClass_A8_A1144344 = new JoinAlias("BuyerClass8", typeof(BuyerClass));

            // Same pattern again for the bill's department and its eight ancestor levels.
            JoinAlias Dept_A1144344 = new JoinAlias("Dept", typeof(Dept));
            JoinAlias Dept_A1_A1144344 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias Dept_A2_A1144344 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias Dept_A3_A1144344 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias Dept_A4_A1144344 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias Dept_A5_A1144344 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias Dept_A6_A1144344 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias Dept_A7_A1144344 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias Dept_A8_A1144344 = new JoinAlias("Dept8", typeof(Dept));
            // Every join below is a left join, so a missing buyer, goods, zone, class or
            // department leaves NULL columns instead of dropping the row. The order matters: an ON
            // condition may refer only to aliases already joined. AccountBill must precede Buyer
            // and Dept, Buyer must precede Zone and BuyerClass, and each base tree alias must
            // precede its eight level aliases.
            DQueryDom dq1344 = new DQueryDom(AccountBillDetail_SaleOutStoreDetail_ViewAlias1344);
            // Links each source row to its bill through AccountBill_ID. The bill then supplies
            // entry time, system sign, accounting unit, staff, head office, buyer and department.
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(AccountBillAlias1344), DQCondition.EQ(AccountBillAlias1344, "ID", AccountBillDetail_SaleOutStoreDetail_ViewAlias1344, "AccountBill_ID"));
            // The buyer is taken from the bill header rather than from the source row. All rows
            // that share an AccountBill_ID therefore show the same buyer, zone and buyer class.
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Buyer_A1124344), DQCondition.EQ(AccountBillAlias1344, "Buyer_ID", Buyer_A1124344, "ID"));
            // Goods is joined from the source row, so each line gets its own goods. The select
            // takes only GoodsClass_ID, Catalog33_ID and Catalog34_ID from it.
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Goods_A1124344), DQCondition.EQ(AccountBillDetail_SaleOutStoreDetail_ViewAlias1344, "Goods_ID", Goods_A1124344, "ID"));
            // Zone is reached through the buyer, so its join depends on both the AccountBill and
            // Buyer joins above.
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A1144344), DQCondition.EQ(Buyer_A1124344, "Zone_ID", Zone_A1144344, "ID"));
            // Zone1 matches Zone.TreeDeep1ID, Zone2 matches TreeDeep2ID, and so on through level
            // 8. For example, if the buyer's zone has TreeDeep1ID 10 and TreeDeep2ID 25, Zone1 is
            // the row with ID 10 and Zone2 the row with ID 25. Their names become
            // Zone_TreeDeep1Name and Zone_TreeDeep2Name. A level ID that is NULL or has no
            // matching row leaves that name NULL.
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A1_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep1ID", Zone_A1_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A2_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep2ID", Zone_A2_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A3_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep3ID", Zone_A3_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A4_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep4ID", Zone_A4_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A5_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep5ID", Zone_A5_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A6_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep6ID", Zone_A6_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A7_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep7ID", Zone_A7_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_A8_A1144344), DQCondition.EQ(Zone_A1144344, "TreeDeep8ID", Zone_A8_A1144344, "ID"));
            // BuyerClass is also reached through the buyer, then expanded into eight ancestor
            // levels with the same TreeDeepNID pattern as Zone.
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A1144344), DQCondition.EQ(Buyer_A1124344, "BuyerClass_ID", BuyerClass_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A1_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep1ID", BuyerClass_A1_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A2_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep2ID", BuyerClass_A2_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A3_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep3ID", BuyerClass_A3_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A4_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep4ID", BuyerClass_A4_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A5_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep5ID", BuyerClass_A5_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A6_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep6ID", BuyerClass_A6_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A7_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep7ID", BuyerClass_A7_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_A8_A1144344), DQCondition.EQ(BuyerClass_A1144344, "TreeDeep8ID", BuyerClass_A8_A1144344, "ID"));
            // The department comes from the bill's Dept_ID, not from the staff member or the
            // buyer, and is expanded into eight levels like the other trees.
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A1144344), DQCondition.EQ(AccountBillAlias1344, "Dept_ID", Dept_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A1_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep1ID", Dept_A1_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A2_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep2ID", Dept_A2_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A3_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep3ID", Dept_A3_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A4_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep4ID", Dept_A4_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A5_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep5ID", Dept_A5_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A6_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep6ID", Dept_A6_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A7_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep7ID", Dept_A7_A1144344, "ID"));
            dq1344.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_A8_A1144344), DQCondition.EQ(Dept_A1144344, "TreeDeep8ID", Dept_A8_A1144344, "ID"));
            (dq1344.Where as DQGroupCondition).Conditions.Add(DQCondition.Or(DQCondition.EQ(AccountBillAlias1344, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(AccountBillAlias1344, "BillState", NameValueTemplate.单据状态.已完毕)));
            // The Where condition just above keeps rows whose bill BillState equals either
            // NameValueTemplate.单据状态.已审核 or 已完毕. Because that condition tests AccountBill, a
            // source row whose AccountBill_ID finds no bill has a NULL BillState and is dropped
            // despite the left join. Build renders the query for SQL Server 2008, and the explicit
            // cast throws if it returns another ISqlDom type.
            SelectDom select1344 = (SelectDom)dq1344.Build(DbProviderType.Sql, DbmsType.SqlServer2008);
            // From here on, each AddExpression appends one output column. The first argument is
            // raw SQL over the alias strings above; the second is the column name, which equals a
            // property name of this class. These first header columns come from the bill.
            select1344.Columns.AddExpression("AccountBill.EntryTime", "EntryTime");
            select1344.Columns.AddExpression("AccountBill.SystemSign_ID", "SystemSign_ID");
            select1344.Columns.AddExpression("AccountBill.AccountingUnit_ID", "AccountingUnit_ID");
            select1344.Columns.AddExpression("AccountBill.Staff_ID", "Staff_ID");
            select1344.Columns.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");
            select1344.Columns.AddExpression("AccountBill.Buyer_ID", "Buyer_ID");
            // Line-level values come from the source view rather than from the bill header.
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.Goods_ID", "Goods_ID");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.AccountBill_ID", "AccountBill_ID");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.SecondaryUnit1Num", "SecondaryUnit1Num");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.MainUnitNum", "MainUnitNum");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.AccountBill_Price", "AccountBill_Price");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.SaleOutStore_Price", "SaleOutStore_Price");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.PriceDiff", "PriceDiff");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.MoneyDiff", "MoneyDiff");
            // For each tree table the select emits the node's ID and Name and the eight ancestor
            // names from the level aliases. It also emits the eight ancestor IDs, read from the
            // node's own TreeDeepNID columns rather than from the level aliases.
            select1344.Columns.AddExpression("Dept.ID", "Dept_ID");
            select1344.Columns.AddExpression("Dept.Name", "Dept_Name");
            select1344.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            select1344.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            select1344.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            select1344.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            select1344.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            select1344.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            select1344.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            select1344.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            select1344.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            select1344.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            select1344.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            select1344.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            select1344.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            select1344.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            select1344.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            select1344.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // The department's organization is taken here from the joined Dept row, which is why
            // Dept_Organization_ID needs no Join attribute.
            select1344.Columns.AddExpression("Dept.Organization_ID", "Dept_Organization_ID");
            select1344.Columns.AddExpression("Zone.ID", "Zone_ID");
            select1344.Columns.AddExpression("Zone.Name", "Zone_Name");
            select1344.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            select1344.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            select1344.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            select1344.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            select1344.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            select1344.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            select1344.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            select1344.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            select1344.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            select1344.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            select1344.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            select1344.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            select1344.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            select1344.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            select1344.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            select1344.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // BuyerClass follows the same ID, Name, level-name and level-ID layout as Dept and
            // Zone.
            select1344.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            select1344.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            select1344.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            select1344.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            select1344.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            select1344.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            select1344.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            select1344.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            select1344.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            select1344.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            select1344.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Only classification keys are taken from Goods. Goods name, code, type and units are
            // declared through Join/ReferenceTo on Goods_ID and are not selected here.
            select1344.Columns.AddExpression("Goods.GoodsClass_ID", "GoodsClass_ID");
            select1344.Columns.AddExpression("Goods.Catalog33_ID", "Catalog33_ID");
            select1344.Columns.AddExpression("Goods.Catalog34_ID", "Catalog34_ID");
            // SaleOutStore_ID is also the key that LoadTime's Join attribute names, so removing
            // this column affects that property too.
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.SaleOutStore_ID", "SaleOutStore_ID");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.UnitNum", "UnitNum");
            select1344.Columns.AddExpression("AccountBillDetail_SaleOutStoreDetail_View.Unit", "Unit");

            // Only the SelectDom is returned; the DQueryDom serves only to build it.
            return select1344;
        }
    
    	#endregion

    	///<summary>
    	///报价数量
        ///</summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }
		
    	///<summary>
    	///报价单位
        ///</summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }
		
    	///<summary>
    	///入帐时间
        ///</summary>
        [LogicName("入帐时间")]
        public DateTime EntryTime { get; set; }
		
    	///<summary>
    	///帐单号
        ///</summary>
        [LogicName("帐单号")]
        public long? AccountBill_ID { get; set; }
		
    	///<summary>
    	///发货时间
        ///</summary>
        [Join("SaleOutStore_ID", "ID")]
        [ReferenceTo(typeof(SaleOutStore), "LoadTime")]
        [LogicName("发货时间")]
        public DateTime LoadTime { get; set; }
		
    	///<summary>
    	///销售出库单号
        ///</summary>
        [LogicName("销售出库单号")]
        public long? SaleOutStore_ID { get; set; }
		
    	///<summary>
    	///会计单位ID
        ///</summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }
		
    	///<summary>
    	///会计单位
        ///</summary>
        [Join("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }
		
        ///<summary>
    	///销售人员
        ///</summary>
        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        [DFNotEmpty]
        public long? Staff_ID { get; set; }
		
        ///<summary>
    	///销售人员
        ///</summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Name")]
        [LogicName("${销售人员}")]
        public string Staff_Name { get; set; }
		
        /// <summary>
        /// Not a CreateView column. Its attributes name Staff_ID as the key and Staff's
        /// Organization_ID as the value, the same key that Staff_Name uses.
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }
        
		
    	///<summary>
    	///往来客户ID
        ///</summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }
		
    	///<summary>
    	///往来客户名称
        ///</summary>
        [ReferenceTo(typeof(HeadOffice), "Name")]
        [Join("HeadOffice_ID", "ID")]
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }
		
    	///<summary>
    	///往来客户编号
        ///</summary>
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Code")]
        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }
		
    	///<summary>
    	///系统标识
        ///</summary>
        [LogicName("系统标识")]
        public long? SystemSign_ID { get; set; }
		
    	///<summary>
    	///系统标识
        ///</summary>
        [Join("SystemSign_ID", "ID")]
        [ReferenceTo(typeof(SystemSign), "Name")]
        [LogicName("系统标识")]
        public string SystemSign_Name { get; set; }
		        
        ///<summary>
    	///系统标识所属机构
        ///</summary>
        [Join("SystemSign_ID", "ID")]
        [ReferenceTo(typeof(SystemSign), "Organization_ID")]
        [LogicName("系统标识所属机构")]
        public long? SystemSign_Organization_ID { get; set; }
		
    	///<summary>
    	///${购货客户}ID
        ///</summary>
        [LogicName("${购货客户}ID")]
        [DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }
        
        ///<summary>
    	///${购货客户}编号
        ///</summary>
        [Join("Buyer_ID", "ID")]
        [ReferenceTo(typeof(Buyer), "Code")]
        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }
		
    	///<summary>
    	///${购货客户名称}
        ///</summary>
        [ReferenceTo(typeof(Buyer), "Name")]
        [Join("Buyer_ID", "ID")]
        [LogicName("${购货客户名称}")]
        public string Buyer_Name { get; set; }

        ///<summary>
        ///客户分类ID
        ///</summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }

        ///<summary>
        ///客户分类
        ///</summary>
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

		
    	///<summary>
    	///销售部门ID
        ///</summary>
        [LogicName("销售部门ID")]
        [DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }
		
    	///<summary>
    	///销售部门
        ///</summary>
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }
		        
        /// <summary>
        /// Has no Join or ReferenceTo attribute; its value is the Dept_Organization_ID column that
        /// CreateView selects from the bill's department.
        /// </summary>
        public long? Dept_Organization_ID { get; set; }
        
		
    	///<summary>
    	///存货ID
        ///</summary>
        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }
		
    	///<summary>
    	///存货名称
        ///</summary>
        [ReferenceTo(typeof(Goods), "Name")]
        [Join("Goods_ID", "ID")]
        [DFPrompt("存货名称")]
        [LogicName("${存货名称}")]
        public string Goods_Name { get; set; }
		
    	///<summary>
    	///${存货编号}
    	///</summary>
    	[LogicName("${存货编号}")]
    	[Join("Goods_ID", "ID")]
    	[ReferenceTo(typeof(Goods), "Code")]
    	public string Goods_Code { get; set; }
    	    	
    	///<summary>
    	///${存货规格}
    	///</summary>
    	[LogicName("${存货规格}")]
    	[Join("Goods_ID", "ID")]
    	[DFPrompt("规格")]
    	[ReferenceTo(typeof(Goods), "Type")]
    	public string Goods_Type { get; set; }
    	    	
    	///<summary>
    	///主单位
    	///</summary>
    	[LogicName("主单位")]
    	[Join("Goods_ID", "ID")]
    	[ReferenceTo(typeof(Goods), "MainUnit")]
    	public string Goods_MainUnit { get; set; }
    	    	
    	///<summary>
    	///辅单位数量
    	///</summary>
    	[LogicName("辅单位数量")]
    	[DFPrompt("辅数量")]
    	public Money<decimal>? SecondaryUnit1Num { get; set; }
    	    	
    	///<summary>
    	///辅单位
    	///</summary>
    	[LogicName("辅单位")]
    	[Join("Goods_ID", "ID")]
    	[ReferenceTo(typeof(Goods), "SecondaryUnit1")]
    	public string Goods_SecondaryUnit1 { get; set; }

    	///<summary>
    	///存货分类
        ///</summary>
        [LogicName("存货分类")]
        public long? GoodsClass_ID { get; set; }
		
    	///<summary>
    	///存货分类名称
        ///</summary>
        [Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "Name")]
        [DFPrompt("存货分类")]
        [LogicName("存货分类名称")]
        public string GoodsClass_Name { get; set; }
        
        /// <summary>
        /// Parent of the goods class, declared through GoodsClass_ID; CreateView selects only
        /// GoodsClass_ID itself.
        /// </summary>
        [Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "ParentID")]
        public long? GoodsClass_ParentID { get; set; }


    	///<summary>
    	///数量
        ///</summary>
        [LogicName("主单位数量")]
        [DFPrompt("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

		
    	///<summary>
    	///存货品牌ID
        ///</summary>
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }
		
    	///<summary>
    	///存货品牌名称
        ///</summary>
        [LogicName("存货品牌名称")]
        [Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "Name")]
        [DFPrompt("存货品牌")]
        public string Catalog33_Name { get; set; }
		        
        /// <summary>
        /// Parent ID of the Catalog row keyed by Catalog33_ID. Catalog33 and Catalog34 both
        /// reference the Catalog type and differ only in which key property they join on.
        /// </summary>
        [Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "ParentID")]
        public long? Catalog33_ParentID { get; set; }
        
    	///<summary>
    	///产品线ID
        ///</summary>
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }
		
    	///<summary>
    	///产品线名称
        ///</summary>
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        [Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "Name")]
        public string Catalog34_Name { get; set; }
		        
        /// <summary>
        /// Same as Catalog33_ParentID, but keyed by Catalog34_ID.
        /// </summary>
        [Join("Catalog34_ID", "ID")]
		[ReferenceTo(typeof(Catalog), "ParentID")]
        public long? Catalog34_ParentID { get; set; }


        ///<summary>
        ///销售区域ID
        ///</summary>
        [LogicName("销售区域ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        ///<summary>
        ///销售地区
        ///</summary>
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

    	///<summary>
    	///入帐单价
        ///</summary>
        [LogicName("入帐单价")]
        public Money<decimal>? AccountBill_Price { get; set; }
		
    	///<summary>
    	///出库单价
        ///</summary>
        [LogicName("出库单价")]
        public Money<decimal>? SaleOutStore_Price { get; set; }
		
    	///<summary>
    	///差异价格
        ///</summary>
        [LogicName("差异价格")]
        public Money<decimal>? PriceDiff { get; set; }
		
    	///<summary>
    	///差异金额
        ///</summary>
        [LogicName("差异金额")]
        public Money<decimal>? MoneyDiff { get; set; }
		
        /// <summary>
        /// Dept_TreeDeep1ID to Dept_TreeDeep8ID hold the department's ancestor IDs, copied by
        /// CreateView from the Dept row's own TreeDeepNID columns. Level N here pairs with
        /// Dept_TreeDeepNName below.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }
        
        public long? Dept_TreeDeep2ID { get; set; }
        
        public long? Dept_TreeDeep3ID { get; set; }
        
        public long? Dept_TreeDeep4ID { get; set; }
        
        public long? Dept_TreeDeep5ID { get; set; }
        
        public long? Dept_TreeDeep6ID { get; set; }
        
        public long? Dept_TreeDeep7ID { get; set; }
        
        /// <summary>
        /// Level 8 is the deepest level this view holds: CreateView joins exactly eight ancestor
        /// aliases per tree.
        /// </summary>
        public long? Dept_TreeDeep8ID { get; set; }
                
        /// <summary>
        /// Name of the level-1 ancestor department, from alias Dept1. All eight level names share
        /// the LogicName of Dept_Name.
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
        
        /// <summary>
        /// Level-8 department name from alias Dept8; it is NULL when Dept.TreeDeep8ID is NULL or
        /// matches no row.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }
		/// <summary>
		/// GoodsClass ancestor IDs are not selected by CreateView. Each is declared through
		/// GoodsClass_ID and GoodsClass's matching TreeDeepNID, and no level-name properties exist
		/// for goods classes.
		/// </summary>
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep1ID")]
        public long? GoodsClass_TreeDeep1ID { get; set; }
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep2ID")]
        public long? GoodsClass_TreeDeep2ID { get; set; }
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep3ID")]
        public long? GoodsClass_TreeDeep3ID { get; set; }
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep4ID")]
        public long? GoodsClass_TreeDeep4ID { get; set; }
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep5ID")]
        public long? GoodsClass_TreeDeep5ID { get; set; }
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep6ID")]
        public long? GoodsClass_TreeDeep6ID { get; set; }
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep7ID")]
        public long? GoodsClass_TreeDeep7ID { get; set; }
		[Join("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(GoodsClass), "TreeDeep8ID")]
        public long? GoodsClass_TreeDeep8ID { get; set; }
		
		/// <summary>
		/// Catalog33 ancestor IDs are declared through Catalog33_ID and Catalog's TreeDeepNID
		/// columns, not selected by CreateView, and have no level-name properties.
		/// </summary>
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep1ID")]
        public long? Catalog33_TreeDeep1ID { get; set; }
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep2ID")]
        public long? Catalog33_TreeDeep2ID { get; set; }
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep3ID")]
        public long? Catalog33_TreeDeep3ID { get; set; }
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep4ID")]
        public long? Catalog33_TreeDeep4ID { get; set; }
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep5ID")]
        public long? Catalog33_TreeDeep5ID { get; set; }
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep6ID")]
        public long? Catalog33_TreeDeep6ID { get; set; }
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep7ID")]
        public long? Catalog33_TreeDeep7ID { get; set; }
		[Join("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep8ID")]
        public long? Catalog33_TreeDeep8ID { get; set; }
		
		/// <summary>
		/// Same as the Catalog33 levels, but keyed by Catalog34_ID, so a line's two catalog trees
		/// are read independently.
		/// </summary>
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep1ID")]
        public long? Catalog34_TreeDeep1ID { get; set; }
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep2ID")]
        public long? Catalog34_TreeDeep2ID { get; set; }
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep3ID")]
        public long? Catalog34_TreeDeep3ID { get; set; }
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep4ID")]
        public long? Catalog34_TreeDeep4ID { get; set; }
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep5ID")]
        public long? Catalog34_TreeDeep5ID { get; set; }
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep6ID")]
        public long? Catalog34_TreeDeep6ID { get; set; }
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep7ID")]
        public long? Catalog34_TreeDeep7ID { get; set; }
		[Join("Catalog34_ID", "ID")]
        [ReferenceTo(typeof(Catalog), "TreeDeep8ID")]
        public long? Catalog34_TreeDeep8ID { get; set; }
		
		
		/// <summary>
		/// BuyerClass_TreeDeep1ID to 8ID carry no attributes; they are the BuyerClass.TreeDeepNID
		/// columns that CreateView selects.
		/// </summary>
		public long? BuyerClass_TreeDeep1ID { get; set; }
        public long? BuyerClass_TreeDeep2ID { get; set; }
        public long? BuyerClass_TreeDeep3ID { get; set; }
        public long? BuyerClass_TreeDeep4ID { get; set; }
        public long? BuyerClass_TreeDeep5ID { get; set; }
        public long? BuyerClass_TreeDeep6ID { get; set; }
        public long? BuyerClass_TreeDeep7ID { get; set; }
        /// <summary>
        /// Level 8 mirrors Dept_TreeDeep8ID: it is the last level, since CreateView joins
        /// BuyerClass1 to BuyerClass8 only.
        /// </summary>
        public long? BuyerClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Level names come from the aliases BuyerClass1 to BuyerClass8, and all eight share the
        /// LogicName of BuyerClass_Name.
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
        /// Zone_TreeDeep1ID to 8ID are the buyer zone's own TreeDeepNID columns, selected in
        /// CreateView without attributes here.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }
        public long? Zone_TreeDeep2ID { get; set; }
        public long? Zone_TreeDeep3ID { get; set; }
        public long? Zone_TreeDeep4ID { get; set; }
        public long? Zone_TreeDeep5ID { get; set; }
        public long? Zone_TreeDeep6ID { get; set; }
        public long? Zone_TreeDeep7ID { get; set; }
        public long? Zone_TreeDeep8ID { get; set; }
        /// <summary>
        /// Zone level names come from the aliases Zone1 to Zone8. Unlike the department and
        /// buyer-class level names, these carry DFPrompt rather than LogicName.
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
        /// <summary>
        /// Level-8 zone name from alias Zone8; it is NULL when Zone.TreeDeep8ID is NULL or has no
        /// matching row.
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }


	}
}
