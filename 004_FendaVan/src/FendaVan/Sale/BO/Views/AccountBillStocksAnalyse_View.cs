/*
 * Builds a SQL Server query over account bills and their detail lines and maps its columns onto
 * the properties of one view class. CreateView starts from the account bill and left-joins its
 * detail lines, the per-detail already-canceled totals, the credit policy, customers, staff,
 * accounting unit and goods. It also joins eight ancestor levels for each of six tree-shaped
 * classifications. It then filters on bill state and on canceled money against rebated money,
 * builds the query for MSSQL and appends raw SQL columns. Each alias is spelled like a property
 * below, including the derived due date, overdue days and remaining quantity and money.
 */
using System;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices;
using Forks.Utils;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// The MapToView and DFClass attributes hand this class to the framework as a view-backed
    /// data-form type. Its row source is the SQL that CreateView returns through the ICreateView
    /// interface. The properties below are the result columns, and most of them are filled by the
    /// alias of the same spelling in CreateView's column list.
    /// </summary>
    [MapToView]
    [LogicName("未核销完成存货分析_视图")]
    [DFClass]
    public class AccountBillStocksAnalyse_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Names of this view's fields, as the report pages pass them to queries and data forms.
        /// </summary>
        public static class _
        {
            /// <summary>
            /// Except for the Organization_ID entries, SystemSign_Name and the six bare
            /// classification names further down, each value here equals a column alias added in
            /// CreateView. Renaming a property or alias without updating its entry here breaks
            /// lookups that use these constants.
            /// </summary>
            public const string HeadOffice_ID = "HeadOffice_ID";
            public const string Buyer_ID = "Buyer_ID";
            public const string Goods_ID = "Goods_ID";
            public const string Dept_ID = "Dept_ID";
            public const string Staff_ID = "Staff_ID";
            public const string Zone_ID = "Zone_ID";
            public const string BuyerClass_ID = "BuyerClass_ID";
            public const string Catalog33_ID = "Catalog33_ID";
            public const string Catalog34_ID = "Catalog34_ID";
            public const string GoodsClass_ID = "GoodsClass_ID";
            public const string AccountUnit_ID = "AccountUnit_ID";
            public const string EntryTime = "EntryTime";
            public const string OrderTime = "OrderTime";
            public const string ExpirationDate = "ExpirationDate";
            public const string SystemSign_ID = "SystemSign_ID";
            public const string AccountBill_ID = "AccountBill_ID";
            /// <summary>
            /// This refers to the column that CreateView casts to nvarchar(max), so values looked
            /// up by this key arrive as strings.
            /// </summary>
            public const string SaleOutStore_IDs = "SaleOutStore_IDs";
            public const string Order_ID = "Order_ID";
            public const string BuyerOrder_ID = "BuyerOrder_ID";
            public const string BuyerReceiptBillNo = "BuyerReceiptBillNo";
            public const string AccountBillRemark = "AccountBillRemark";
            public const string Remark = "Remark";
            public const string TechnicalDescribe = "TechnicalDescribe";
            public const string SystemSign_Name = "SystemSign_Name";
            public const string Dept_Name = "Dept_Name";
            public const string Zone_Name = "Zone_Name";
            public const string Staff_Name = "Staff_Name";
            public const string BuyerClass_Name = "BuyerClass_Name";
            public const string HeadOffice_Name = "HeadOffice_Name";
            public const string Buyer_Name = "Buyer_Name";
            /// <summary>
            /// CreditDays holds the raw credit policy days, which may be null. ExpirationDate and
            /// ExpirationDays replace a null with 0 days instead.
            /// </summary>
            public const string CreditDays = "CreditDays";
            public const string GoodsClass_Name = "GoodsClass_Name";
            public const string Catalog33_Name = "Catalog33_Name";
            public const string Catalog34_Name = "Catalog34_Name";
            public const string Goods_Code = "Goods_Code";
            public const string Goods_Name = "Goods_Name";
            public const string Goods_Type = "Goods_Type";
            public const string SecondaryUnit1 = "SecondaryUnit1";
            public const string SecondaryUnit1Num = "SecondaryUnit1Num";
            public const string MainUnit = "MainUnit";
            public const string MainUnitNum = "MainUnitNum";
            public const string Price = "Price";
            public const string Money = "Money";
            public const string Rebate = "Rebate";
            public const string RebatedMoney = "RebatedMoney";
            /// <summary>
            /// UnCanceledNum and UnCanceledMoney, together with ExpirationDays and ExpirationDate
            /// above, are computed in SQL, not read from a stored column.
            /// </summary>
            public const string UnCanceledNum = "UnCanceledNum";
            public const string UnCanceledMoney = "UnCanceledMoney";
            public const string ExpirationDays = "ExpirationDays";
            public const string CreditMoney = "CreditMoney";
            /// <summary>
            /// Dept_Organization_ID, Staff_Organization_ID and SystemSign_Organization_ID have no
            /// expression in CreateView. Their properties carry ReferenceTo and Join attributes
            /// instead.
            /// </summary>
            public const string Dept_Organization_ID = "Dept_Organization_ID";
            public const string Staff_Organization_ID = "Staff_Organization_ID";
            public const string SystemSign_Organization_ID = "SystemSign_Organization_ID";
            /// <summary>
            /// Dept, BuyerClass, GoodsClass, Zone, Catalog33 and Catalog34 match no property of
            /// this class and no column alias in CreateView's select list.
            /// </summary>
            public const string Dept = "Dept";
            public const string BuyerClass = "BuyerClass";
            public const string GoodsClass = "GoodsClass";
            public const string Zone = "Zone";
            public const string Catalog33 = "Catalog33";
            public const string Catalog34 = "Catalog34";
            /// <summary>
            /// These two organization IDs do come from the select list: headOffice.Organization_ID
            /// and buyer.Organization_ID.
            /// </summary>
            public const string HeadOffice_Organization_ID = "HeadOffice_Organization_ID";
            public const string Buyer_Organization_ID = "Buyer_Organization_ID";
        }

        /// <summary>
        /// Assembles the view's SQL in two stages. First a DQueryDom declares the joins and the
        /// Where filter through the framework's query objects. Then Build turns it into an MSSQL
        /// SelectDom, and the select list is written as raw SQL text that refers to the join
        /// aliases by their string names. Because the columns are strings, a renamed alias here is
        /// not caught at compile time and only fails when the SQL runs.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first argument of each JoinAlias is the table alias used in the generated SQL.
            // The raw column expressions below, such as creditPolicy.CreditDays, depend on these
            // exact strings.
            JoinAlias saleCreditPolicy = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));
            // This joined source is another view class, not a table. Its AlreadyCanceledMoney and
            // AlreadyCanceledNum, keyed by AccountBill_Detail_ID, drive both the filter and the
            // UnCanceled columns.
            JoinAlias cancelAccount_AlreadyCanceledMoney_GoodsDetail_View = new JoinAlias("cancelAccount_goodsDetail", typeof(CancelAccount_AlreadyCanceledMoney_GoodsDetail_View));
            JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            JoinAlias accountBill_Detail = new JoinAlias("accountBill_Detail", typeof(AccountBill_Detail));
            JoinAlias headOffice = new JoinAlias("headOffice", typeof(HeadOffice));
            JoinAlias buyer = new JoinAlias("buyer", typeof(Buyer));
            // dept is the bill's own department. Dept1 to Dept8 are separate aliases of the same
            // Dept type so that each tree level can be joined independently. Zone, BuyerClass,
            // GoodsClass, Catalog33 and Catalog34 follow the same pattern below.
            JoinAlias dept = new JoinAlias("dept", typeof(Dept));
            JoinAlias dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias dept8 = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias staff = new JoinAlias("staff", typeof(Staff));
            JoinAlias zone = new JoinAlias("zone", typeof(Zone));
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone));
            JoinAlias buyerClass = new JoinAlias("buyerClass", typeof(BuyerClass));
            JoinAlias buyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias buyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias buyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias buyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias buyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias buyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias buyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias buyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            JoinAlias goods = new JoinAlias("goods", typeof(Goods));
            JoinAlias goodsClass = new JoinAlias("goodsClass", typeof(GoodsClass));
            JoinAlias goodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias goodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias goodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias goodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias goodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias goodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias goodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias goodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // The alias string is accountUnit, not accountingUnit. The column expressions use
            // accountUnit.ID and accountUnit.Name.
            JoinAlias accountingUnit = new JoinAlias("accountUnit", typeof(AccountingUnit));
            JoinAlias catalog33 = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias catalog331 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias catalog332 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias catalog333 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias catalog334 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias catalog335 = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias catalog336 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias catalog337 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias catalog338 = new JoinAlias("Catalog338", typeof(Catalog));
            JoinAlias catalog34 = new JoinAlias("Catalog34", typeof(Catalog));
            JoinAlias catalog341 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias catalog342 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias catalog343 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias catalog344 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias catalog345 = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias catalog346 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias catalog347 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias catalog348 = new JoinAlias("Catalog348", typeof(Catalog));
            // The account bill is the root source, so every other table is attached to it by the
            // left joins below. A bill with no detail lines still yields one row, with null
            // detail, goods and cancel columns.
            DQueryDom queryDom = new DQueryDom(accountBill);
            // Each detail line of a bill produces its own result row, so the view's grain is the
            // detail line, not the bill.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(accountBill_Detail), DQCondition.EQ(accountBill, "ID", accountBill_Detail, "AccountBill_ID"));
            // This is keyed on the detail line ID, not the bill ID, so canceled amounts are
            // matched per line. Each cancel-view row that matches a detail ID adds a result row. A
            // line with no matching row gets nulls, which the filter and the isnull columns treat
            // as nothing canceled.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(cancelAccount_AlreadyCanceledMoney_GoodsDetail_View), DQCondition.EQ(accountBill_Detail, "ID", cancelAccount_AlreadyCanceledMoney_GoodsDetail_View, "AccountBill_Detail_ID"));
            // The head office comes from the bill's HeadOffice_ID. The buyer in the next joins
            // comes from Buyer_ID, so the two customer columns can name different parties.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(headOffice), DQCondition.EQ(accountBill, "HeadOffice_ID", headOffice, "ID"));
            // This is a left join, so a bill whose SaleCreditPolicy_ID matches no policy keeps its
            // rows. CreditDays and CreditMoney come back null, and the due-date expressions then
            // fall back to 0 credit days.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(saleCreditPolicy), DQCondition.EQ(accountBill, "SaleCreditPolicy_ID", saleCreditPolicy, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyer), DQCondition.EQ(accountBill, "Buyer_ID", buyer, "ID"));
            // The department is taken from the bill itself. Later columns read dept.ID, so a
            // Dept_ID with no matching department yields a null Dept_ID column.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept), DQCondition.EQ(accountBill, "Dept_ID", dept, "ID"));
            // Dept holds the ancestor ID at each depth in TreeDeep1ID through TreeDeep8ID. Joining
            // each one back to Dept by ID fetches that ancestor's name without recursion. A level
            // whose ID is null gets null name columns from the left join.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept1), DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept2), DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept3), DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept4), DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept5), DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept6), DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept7), DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept8), DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));
            // The salesperson is the one stored on the bill.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(staff), DQCondition.EQ(accountBill, "Staff_ID", staff, "ID"));
            // Zone hangs off the buyer, not the bill, so it reflects the buyer record's current
            // zone. If no buyer row matches, zone and all its levels are null.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
            // Same eight-level ancestor lookup as for Dept, applied to the buyer's zone.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
            // Buyer class is also read from the buyer record, not from the bill.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass), DQCondition.EQ(buyer, "BuyerClass_ID", buyerClass, "ID"));
            // Eight ancestor levels of the buyer class, joined the same way as the department
            // levels.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass1), DQCondition.EQ(buyerClass, "TreeDeep1ID", buyerClass1, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass2), DQCondition.EQ(buyerClass, "TreeDeep2ID", buyerClass2, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass3), DQCondition.EQ(buyerClass, "TreeDeep3ID", buyerClass3, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass4), DQCondition.EQ(buyerClass, "TreeDeep4ID", buyerClass4, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass5), DQCondition.EQ(buyerClass, "TreeDeep5ID", buyerClass5, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass6), DQCondition.EQ(buyerClass, "TreeDeep6ID", buyerClass6, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass7), DQCondition.EQ(buyerClass, "TreeDeep7ID", buyerClass7, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass8), DQCondition.EQ(buyerClass, "TreeDeep8ID", buyerClass8, "ID"));
            // Goods come from the detail line. A bill without details therefore also has null
            // goods, goods class and both catalog chains.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(accountBill_Detail, "Goods_ID", goods, "ID"));
            // The goods class is read from the goods record and, like the catalogs below, depends
            // on the goods join above.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass), DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
            // Eight ancestor levels of the goods class.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass1), DQCondition.EQ(goodsClass, "TreeDeep1ID", goodsClass1, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass2), DQCondition.EQ(goodsClass, "TreeDeep2ID", goodsClass2, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass3), DQCondition.EQ(goodsClass, "TreeDeep3ID", goodsClass3, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass4), DQCondition.EQ(goodsClass, "TreeDeep4ID", goodsClass4, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass5), DQCondition.EQ(goodsClass, "TreeDeep5ID", goodsClass5, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass6), DQCondition.EQ(goodsClass, "TreeDeep6ID", goodsClass6, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass7), DQCondition.EQ(goodsClass, "TreeDeep7ID", goodsClass7, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass8), DQCondition.EQ(goodsClass, "TreeDeep8ID", goodsClass8, "ID"));
            // The bill's AccountingUnit_ID feeds the accountUnit alias. CreateView exposes it
            // under the AccountUnit_ID and AccountUnit_Name aliases.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(accountingUnit), DQCondition.EQ(accountBill, "AccountingUnit_ID", accountingUnit, "ID"));
            // Catalog33 and Catalog34 are two independent Catalog joins reached through different
            // goods columns. Each has its own eight-level ancestor chain.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog33), DQCondition.EQ(goods, "Catalog33_ID", catalog33, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog331), DQCondition.EQ(catalog33, "TreeDeep1ID", catalog331, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog332), DQCondition.EQ(catalog33, "TreeDeep2ID", catalog332, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog333), DQCondition.EQ(catalog33, "TreeDeep3ID", catalog333, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog334), DQCondition.EQ(catalog33, "TreeDeep4ID", catalog334, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog335), DQCondition.EQ(catalog33, "TreeDeep5ID", catalog335, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog336), DQCondition.EQ(catalog33, "TreeDeep6ID", catalog336, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog337), DQCondition.EQ(catalog33, "TreeDeep7ID", catalog337, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog338), DQCondition.EQ(catalog33, "TreeDeep8ID", catalog338, "ID"));
            // Second catalog chain, reached through goods.Catalog34_ID.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog34), DQCondition.EQ(goods, "Catalog34_ID", catalog34, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog341), DQCondition.EQ(catalog34, "TreeDeep1ID", catalog341, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog342), DQCondition.EQ(catalog34, "TreeDeep2ID", catalog342, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog343), DQCondition.EQ(catalog34, "TreeDeep3ID", catalog343, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog344), DQCondition.EQ(catalog34, "TreeDeep4ID", catalog344, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog345), DQCondition.EQ(catalog34, "TreeDeep5ID", catalog345, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog346), DQCondition.EQ(catalog34, "TreeDeep6ID", catalog346, "ID"));
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog347), DQCondition.EQ(catalog34, "TreeDeep7ID", catalog347, "ID"));
            // Last ancestor join. The two Where conditions follow, and after them Build produces
            // the SQL.
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog348), DQCondition.EQ(catalog34, "TreeDeep8ID", catalog348, "ID"));            
            (queryDom.Where as DQGroupCondition).Conditions.Add(DQCondition.Or(DQCondition.EQ(accountBill, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(accountBill, "BillState", NameValueTemplate.单据状态.已完毕)));
            (queryDom.Where as DQGroupCondition).Conditions.Add(DQCondition.Or(DQCondition.IsNull(DQExpression.Field(cancelAccount_AlreadyCanceledMoney_GoodsDetail_View, "AlreadyCanceledMoney")), DQCondition.LessThan(cancelAccount_AlreadyCanceledMoney_GoodsDetail_View, "AlreadyCanceledMoney", accountBill_Detail, "RebatedMoney")));            
            // The two Where conditions added just above keep bills whose BillState is either 已审核
            // or 已完毕. They also keep lines whose already-canceled money is null or below the
            // line's RebatedMoney. Example: RebatedMoney 500 with 200 canceled passes, and with
            // 500 canceled the line is dropped. A line with canceled money but a null RebatedMoney
            // fails the SQL comparison and is dropped too. Build targets MSSQL, which the later
            // dateadd, datediff, getdate and isnull expressions require. The cast assumes Build
            // returns a SelectDom, and an InvalidCastException is thrown otherwise.
            SelectDom dom = (SelectDom)queryDom.Build(DbProviderType.Default, DbmsType.MSSQL);
            // From here on, the select list is raw SQL text paired with an alias. The alias is
            // spelled like the matching property of this class, and the alias prefixes must equal
            // the JoinAlias strings declared above.
            dom.Columns.AddExpression("accountBill.ID", "AccountBill_ID");
            // The cast to nvarchar(max) gives the column a plain string type, matching the string
            // SaleOutStore_IDs property.
            dom.Columns.AddExpression("cast(accountBill.SaleOutStore_IDs  as nvarchar(max))", "SaleOutStore_IDs");
            dom.Columns.AddExpression("accountBill.Order_ID", "Order_ID");
            dom.Columns.AddExpression("accountBill.BuyerOrder_ID", "BuyerOrder_ID");
            dom.Columns.AddExpression("accountBill.BuyerReceiptBillNo", "BuyerReceiptBillNo");
            dom.Columns.AddExpression("accountBill.SystemSign_ID", "SystemSign_ID");
            dom.Columns.AddExpression("accountBill.EntryTime", "EntryTime");
            dom.Columns.AddExpression("accountBill.OrderTime", "OrderTime");
            // The bill remark is aliased AccountBillRemark so that it does not collide with the
            // detail line's Remark, which is selected further down under the alias Remark.
            dom.Columns.AddExpression("accountBill.Remark", "AccountBillRemark");
            // The due date is the entry time plus the policy's credit days, with a missing policy
            // or null days counted as 0. Example: with 30 credit days, a bill entered 40 days ago
            // is due 10 days ago. With no policy, the due date equals EntryTime. A null EntryTime
            // gives a null due date.
            dom.Columns.AddExpression("dateadd(D,isnull(creditPolicy.CreditDays,0),accountBill.EntryTime)", "ExpirationDate");
            // This counts calendar days from the due date to the server's current date, so the
            // value changes every day the view is read. Example: a due date 10 days ago gives 10,
            // one due in 5 days gives -5, and one due today gives 0. It repeats the due-date
            // formula instead of using the ExpirationDate alias, because SQL cannot refer to a
            // select alias in the same select list.
            dom.Columns.AddExpression("datediff(D,dateadd(D,isnull(creditPolicy.CreditDays,0),accountBill.EntryTime),getdate())", "ExpirationDays");
            // Unlike the two expressions above, this stays null when there is no policy.
            dom.Columns.AddExpression("creditPolicy.CreditDays", "CreditDays");
            dom.Columns.AddExpression("creditPolicy.CreditMoney", "CreditMoney");
            // Raw detail quantity, which may be null. UnCanceledNum below treats null as 0.
            dom.Columns.AddExpression("accountBill_Detail.MainUnitNum", "MainUnitNum");
            dom.Columns.AddExpression("accountBill_Detail.Price", "Price");
            dom.Columns.AddExpression("accountBill_Detail.Money", "Money");
            dom.Columns.AddExpression("accountBill_Detail.Rebate", "Rebate");
            // RebatedMoney is the basis both for the Where filter and for UnCanceledMoney.
            dom.Columns.AddExpression("accountBill_Detail.RebatedMoney", "RebatedMoney");
            dom.Columns.AddExpression("accountBill_Detail.TechnicalDescribe", "TechnicalDescribe");
            dom.Columns.AddExpression("accountBill_Detail.Remark", "Remark");
            // These two columns come from the joined cancel view and are null when a line has no
            // cancel record.
            dom.Columns.AddExpression("cancelAccount_goodsDetail.AlreadyCanceledNum", "AlreadyCanceledNum");
            dom.Columns.AddExpression("cancelAccount_goodsDetail.AlreadyCanceledMoney", "AlreadyCanceledMoney");
            // isnull makes the column 0 rather than null. This matches the SecondaryUnit1Num
            // property, which is not a nullable type.
            dom.Columns.AddExpression("isnull(accountBill_Detail.SecondaryUnit1Num,0)", "SecondaryUnit1Num");
            // Remaining quantity is the detail quantity minus the already-canceled quantity, with
            // each null counted as 0. Example: 100 shipped and 40 canceled gives 60. With no
            // cancel record, it equals the full quantity.
            dom.Columns.AddExpression("isnull(accountBill_Detail.MainUnitNum,0)-isnull(cancelAccount_goodsDetail.AlreadyCanceledNum,0)", "UnCanceledNum");
            // Remaining money is computed like the quantity. Example: 500 rebated and 200 canceled
            // gives 300. When the canceled money is not null, the Where filter has already
            // required it to be below RebatedMoney, so this is then above 0.
            dom.Columns.AddExpression("isnull(accountBill_Detail.RebatedMoney,0)-isnull(cancelAccount_goodsDetail.AlreadyCanceledMoney,0)", "UnCanceledMoney");
            // ID and name come from the joined accountUnit row, not from the bill's foreign key.
            // Both are null when no accounting unit matches.
            dom.Columns.AddExpression("accountUnit.ID", "AccountUnit_ID");
            dom.Columns.AddExpression("accountUnit.Name", "AccountUnit_Name");
            // Department ID and name come from the joined row, followed by the name of each of its
            // eight ancestor levels.
            dom.Columns.AddExpression("dept.ID", "Dept_ID");
            dom.Columns.AddExpression("dept.Name", "Dept_Name");
            // Each TreeDeepN name comes from the DeptN alias joined on the matching level ID. It
            // is null where that level ID is null.
            dom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            dom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            dom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            dom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            dom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            dom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            dom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            dom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // Level IDs are read straight from the department row, not from the DeptN aliases, so
            // an ID can be present even if its ancestor row is missing.
            dom.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            dom.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            dom.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            dom.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            dom.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            dom.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            dom.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            dom.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // Zone columns describe the buyer's zone, joined through buyer.Zone_ID.
            dom.Columns.AddExpression("zone.ID", "Zone_ID");
            dom.Columns.AddExpression("zone.Name", "Zone_Name");
            dom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            dom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            dom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            dom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            dom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            dom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            dom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            dom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            // Zone level IDs are read from the zone row itself.
            dom.Columns.AddExpression("zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            dom.Columns.AddExpression("zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            dom.Columns.AddExpression("zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            dom.Columns.AddExpression("zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            dom.Columns.AddExpression("zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            dom.Columns.AddExpression("zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            dom.Columns.AddExpression("zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            dom.Columns.AddExpression("zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // Buyer class columns, also reached through the buyer.
            dom.Columns.AddExpression("buyerClass.ID", "BuyerClass_ID");
            dom.Columns.AddExpression("buyerClass.Name", "BuyerClass_Name");
            dom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            dom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            dom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            dom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            dom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            dom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            dom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            dom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            dom.Columns.AddExpression("buyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            dom.Columns.AddExpression("buyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            dom.Columns.AddExpression("buyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            dom.Columns.AddExpression("buyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            dom.Columns.AddExpression("buyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            dom.Columns.AddExpression("buyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            dom.Columns.AddExpression("buyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            dom.Columns.AddExpression("buyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Head office columns include its Organization_ID, which backs the
            // HeadOffice_Organization_ID property.
            dom.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            dom.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            dom.Columns.AddExpression("headOffice.Organization_ID", "HeadOffice_Organization_ID");
            // Buyer ID, name and Organization_ID come from the joined buyer row.
            dom.Columns.AddExpression("buyer.ID", "Buyer_ID");
            dom.Columns.AddExpression("buyer.Name", "Buyer_Name");
            dom.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            // Goods class name and ancestors, joined through goods.
            dom.Columns.AddExpression("goodsClass.ID", "GoodsClass_ID");
            dom.Columns.AddExpression("goodsClass.Name", "GoodsClass_Name");
            dom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            dom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            dom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            dom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            dom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            dom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            dom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            dom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            dom.Columns.AddExpression("goodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            dom.Columns.AddExpression("goodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            dom.Columns.AddExpression("goodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            dom.Columns.AddExpression("goodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            dom.Columns.AddExpression("goodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            dom.Columns.AddExpression("goodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            dom.Columns.AddExpression("goodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            dom.Columns.AddExpression("goodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // Catalog33 columns include a Spell column alongside the ID, name and eight levels.
            dom.Columns.AddExpression("catalog33.ID", "Catalog33_ID");
            dom.Columns.AddExpression("catalog33.Name", "Catalog33_Name");
            dom.Columns.AddExpression("catalog33.Spell", "Catalog33_Spell");
            dom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            dom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            dom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            dom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            dom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            dom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            dom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            dom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            dom.Columns.AddExpression("catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            dom.Columns.AddExpression("catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            dom.Columns.AddExpression("catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            dom.Columns.AddExpression("catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            dom.Columns.AddExpression("catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            dom.Columns.AddExpression("catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            dom.Columns.AddExpression("catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            dom.Columns.AddExpression("catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // The Catalog34 block mirrors Catalog33, with its own Spell column and eight levels.
            dom.Columns.AddExpression("catalog34.ID", "Catalog34_ID");
            dom.Columns.AddExpression("catalog34.Name", "Catalog34_Name");
            dom.Columns.AddExpression("catalog34.Spell", "Catalog34_Spell");
            dom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            dom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            dom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            dom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            dom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            dom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            dom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            dom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            dom.Columns.AddExpression("catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            dom.Columns.AddExpression("catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            dom.Columns.AddExpression("catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            dom.Columns.AddExpression("catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            dom.Columns.AddExpression("catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            dom.Columns.AddExpression("catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            dom.Columns.AddExpression("catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            dom.Columns.AddExpression("catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // Goods columns come from the goods row joined through the detail line, including both
            // unit names.
            dom.Columns.AddExpression("goods.ID", "Goods_ID");
            dom.Columns.AddExpression("goods.Code", "Goods_Code");
            dom.Columns.AddExpression("goods.Name", "Goods_Name");
            dom.Columns.AddExpression("goods.Type", "Goods_Type");
            dom.Columns.AddExpression("goods.SecondaryUnit1", "SecondaryUnit1");
            dom.Columns.AddExpression("goods.MainUnit", "MainUnit");
            // Staff ID and name come from the joined staff row.
            dom.Columns.AddExpression("staff.ID", "Staff_ID");
            dom.Columns.AddExpression("staff.Name", "Staff_Name");
            // The returned SelectDom already has the joins and Where filter from Build plus every
            // column added above.
            return dom;
        }

        /// <summary>
        /// Copied from the credit policy's CreditMoney, and null when the bill has no matching
        /// policy.
        /// </summary>
        [LogicName("信用金额")]
        [DFPrompt("信用金额")]
        public Money<金额>? CreditMoney { get; set; }

        /// <summary>
        /// Read from buyer.Organization_ID in CreateView.
        /// </summary>
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// Read from headOffice.Organization_ID in CreateView.
        /// </summary>
        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// Taken from staff.ID, not from the bill's Staff_ID. It is null when the bill's staff row
        /// is not found.
        /// </summary>
        [LogicName("销售人员")]
        [DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }

        [DFPrompt("销售人员")]
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// No column in CreateView fills this. Its ReferenceTo and Join attributes describe
        /// Staff.Organization_ID reached by joining Staff_ID to Staff.ID.
        /// </summary>
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        [Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// Days past the due date at query time. It is positive when overdue, 0 on the due day and
        /// negative before it.
        /// </summary>
        [LogicName("超期天数")]
        [DFPrompt("超期天数")]
        public int? ExpirationDays { get; set; }

        /// <summary>
        /// EntryTime plus the credit days, with null credit days counted as 0.
        /// </summary>
        [LogicName("到期日期")]
        [DFPrompt("到期日期")]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Taken from goods.ID, so it is null for a bill without detail lines.
        /// </summary>
        [LogicName("存货")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }

        [DFPrompt("存货编号")]
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }

        [LogicName("存货名称")]
        [DFPrompt("存货名称")]
        public string Goods_Name { get; set; }
        [DFPrompt("规格")]
        [LogicName("规格")]
        public string Goods_Type { get; set; }

        [LogicName("辅单位")]
        [DFPrompt("辅单位")]
        public string SecondaryUnit1 { get; set; }

        /// <summary>
        /// Not nullable, which the isnull(...,0) in CreateView supports.
        /// </summary>
        [LogicName("辅单位数量")]
        [DFPrompt("辅单位数量")]
        public Money<decimal> SecondaryUnit1Num { get; set; }

        [DFPrompt("主单位")]
        [LogicName("主单位")]
        public string MainUnit { get; set; }

        /// <summary>
        /// Not nullable. It comes from the root bill's ID, which every row carries.
        /// </summary>
        [DFPrompt("帐单号")]
        [LogicName("帐单号")]
        public long AccountBill_ID { get; set; }

        /// <summary>
        /// Filled from the nvarchar(max) cast of the bill's SaleOutStore_IDs column.
        /// </summary>
        [DFPrompt("出库单号")]
        [LogicName("出库单号")]
        public string SaleOutStore_IDs { get; set; }

        [DFPrompt("订单号")]
        [LogicName("订单号")]
        public long? Order_ID { get; set; }

        [DFPrompt("客户订单号")]
        [LogicName("客户订单号")]
        public string BuyerOrder_ID { get; set; }

        [LogicName("客户验收单号")]
        [DFPrompt("客户验收单号")]
        public string BuyerReceiptBillNo { get; set; }

        /// <summary>
        /// The bill's own SystemSign_ID. SystemSign_Name and SystemSign_Organization_ID below
        /// resolve it through their Join attributes.
        /// </summary>
        [LogicName("单据类型")]
        public long? SystemSign_ID { get; set; }

        /// <summary>
        /// Has no select column in CreateView. Its attributes point to SystemSign.Name, joined on
        /// SystemSign_ID to SystemSign.ID.
        /// </summary>
        [ReferenceTo(typeof(SystemSign), "Name")]
        [LogicName("单据类型")]
        [Join("SystemSign_ID", "ID")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// Also has no select column. It resolves SystemSign.Organization_ID through the same
        /// SystemSign_ID join.
        /// </summary>
        [LogicName("系统标识所属机构")]
        [ReferenceTo(typeof(SystemSign), "Organization_ID")]
        [Join("SystemSign_ID", "ID")]
        public long? SystemSign_Organization_ID { get; set; }

        /// <summary>
        /// The starting point for ExpirationDate and ExpirationDays.
        /// </summary>
        [LogicName("入帐时间")]
        [DFPrompt("入帐时间")]
        public DateTime? EntryTime { get; set; }

        /// <summary>
        /// Declared as a non-nullable DateTime, unlike EntryTime, and filled from
        /// accountBill.OrderTime.
        /// </summary>
        [DFPrompt("订货时间")]
        [LogicName("订货时间")]
        public DateTime OrderTime { get; set; }

        /// <summary>
        /// The bill-level remark. The detail line's own remark is Remark further down.
        /// </summary>
        [DFPrompt("摘要")]
        [LogicName("摘要")]
        public string AccountBillRemark { get; set; }

        /// <summary>
        /// Raw detail quantity, possibly null, while UnCanceledNum counts a null as 0.
        /// </summary>
        [LogicName("数量")]
        [DFPrompt("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        [LogicName("价格")]
        [DFPrompt("价格")]
        public Money<decimal>? Price { get; set; }

        [LogicName("金额")]
        [DFPrompt("金额")]
        public Money<金额>? Money { get; set; }

        [DFPrompt("折扣")]
        [LogicName("折扣")]
        public Money<decimal>? Rebate { get; set; }

        /// <summary>
        /// The amount the Where filter compares with AlreadyCanceledMoney.
        /// </summary>
        [LogicName("折扣后金额")]
        [DFPrompt("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }

        [LogicName("工艺描述")]
        [DFPrompt("工艺描述")]
        public string TechnicalDescribe { get; set; }

        [DFPrompt("备注")]
        [LogicName("备注")]
        public string Remark { get; set; }

        /// <summary>
        /// Null when the line has no record in the cancel view.
        /// </summary>
        [LogicName("已核销数量")]
        [DFPrompt("已核销数量")]
        public Money<decimal>? AlreadyCanceledNum { get; set; }

        /// <summary>
        /// Null when the line has no cancel record, and such lines always pass the Where filter.
        /// </summary>
        [DFPrompt("已核销金额")]
        [LogicName("已核销金额")]
        public Money<金额>? AlreadyCanceledMoney { get; set; }

        /// <summary>
        /// MainUnitNum minus AlreadyCanceledNum, with each null taken as 0.
        /// </summary>
        [LogicName("未核销数量")]
        [DFPrompt("未核销数量")]
        public Money<decimal>? UnCanceledNum { get; set; }

        /// <summary>
        /// RebatedMoney minus AlreadyCanceledMoney, with each null taken as 0.
        /// </summary>
        [LogicName("未核销金额")]
        [DFPrompt("未核销金额")]
        public Money<金额>? UnCanceledMoney { get; set; }

        /// <summary>
        /// Filled from accountUnit.ID under the alias AccountUnit_ID, although the bill's column is
        /// named AccountingUnit_ID.
        /// </summary>
        [LogicName("会计单位")]
        [DFPrompt("会计单位")]
        public long? AccountUnit_ID { get; set; }

        [DFPrompt("会计单位")]
        [LogicName("会计单位")]
        public string AccountUnit_Name { get; set; }

        /// <summary>
        /// The department stored on the bill, read from the joined dept row.
        /// </summary>
        [LogicName("销售部门")]
        [DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }

        [LogicName("销售部门")]
        [DFPrompt("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// No select column fills this. Its attributes resolve Dept.Organization_ID by joining
        /// Dept_ID to Dept.ID.
        /// </summary>
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }

        /// <summary>
        /// The buyer's zone, not a zone stored on the bill.
        /// </summary>
        [LogicName("销售地区")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        [DFPrompt("销售地区")]
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// The buyer's class, reached through buyer.BuyerClass_ID.
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类")]
        public long? BuyerClass_ID { get; set; }

        [LogicName("客户分类")]
        [DFPrompt("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// From the bill's HeadOffice_ID, which may differ from Buyer_ID.
        /// </summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户")]
        public long? HeadOffice_ID { get; set; }

        [LogicName("往来客户")]
        [DFPrompt("往来客户")]
        public string HeadOffice_Name { get; set; }

        /// <summary>
        /// Null when there is no credit policy, even though the due-date columns count that case as
        /// 0 days.
        /// </summary>
        [LogicName("帐单信用期限")]
        [DFPrompt("帐单信用期限")]
        public int? CreditDays { get; set; }

        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public long? Buyer_ID { get; set; }

        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// Reached through the detail line's goods.
        /// </summary>
        [DFPrompt("存货分类")]
        [LogicName("存货分类")]
        public long? GoodsClass_ID { get; set; }

        [DFPrompt("存货分类")]
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// Catalog reached through goods.Catalog33_ID.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌")]
        public long? Catalog33_ID { get; set; }

        /// <summary>
        /// Filled from catalog33.Spell, and carries neither LogicName nor DFPrompt.
        /// </summary>
        public string Catalog33_Spell { get; set; }

        [DFPrompt("存货品牌")]
        [LogicName("存货品牌")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// Catalog reached through goods.Catalog34_ID.
        /// </summary>
        [LogicName("产品线")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }

        /// <summary>
        /// Filled from catalog34.Spell, and likewise has no LogicName or DFPrompt.
        /// </summary>
        public string Catalog34_Spell { get; set; }

        [DFPrompt("产品线")]
        [LogicName("产品线")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// Ancestor IDs of the bill's department at depths 1 to 8, copied from the department row's
        /// TreeDeepNID columns.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }

        public long? Dept_TreeDeep2ID { get; set; }

        public long? Dept_TreeDeep3ID { get; set; }

        public long? Dept_TreeDeep4ID { get; set; }

        public long? Dept_TreeDeep5ID { get; set; }

        public long? Dept_TreeDeep6ID { get; set; }

        public long? Dept_TreeDeep7ID { get; set; }

        public long? Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// Names of the department's ancestors at depths 1 to 8. Each is null where that depth's ID
        /// is null or has no matching row.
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
        /// Ancestor IDs of the goods class at depths 1 to 8.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }

        public long? GoodsClass_TreeDeep2ID { get; set; }

        public long? GoodsClass_TreeDeep3ID { get; set; }

        public long? GoodsClass_TreeDeep4ID { get; set; }

        public long? GoodsClass_TreeDeep5ID { get; set; }

        public long? GoodsClass_TreeDeep6ID { get; set; }

        public long? GoodsClass_TreeDeep7ID { get; set; }

        public long? GoodsClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// Names of the goods class ancestors, one per depth.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }

        [LogicName("存货分类")]
        public string  GoodsClass_TreeDeep2Name { get; set; }

        [LogicName("存货分类")]
        public string  GoodsClass_TreeDeep3Name { get; set; }

        [LogicName("存货分类")]
        public string  GoodsClass_TreeDeep4Name { get; set; }

        [LogicName("存货分类")]
        public string  GoodsClass_TreeDeep5Name { get; set; }

        [LogicName("存货分类")]
        public string  GoodsClass_TreeDeep6Name { get; set; }

        [LogicName("存货分类")]
        public string  GoodsClass_TreeDeep7Name { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Ancestor IDs of the buyer class at depths 1 to 8.
        /// </summary>
        public long? BuyerClass_TreeDeep1ID { get; set; }

        public long? BuyerClass_TreeDeep2ID { get; set; }

        public long? BuyerClass_TreeDeep3ID { get; set; }

        public long? BuyerClass_TreeDeep4ID { get; set; }

        public long? BuyerClass_TreeDeep5ID { get; set; }

        public long? BuyerClass_TreeDeep6ID { get; set; }

        public long? BuyerClass_TreeDeep7ID { get; set; }

        public long? BuyerClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// Names of the buyer class ancestors, one per depth.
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
        /// Ancestor IDs of the buyer's zone at depths 1 to 8.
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
        /// Zone level names carry only DFPrompt, where the department and class level names above
        /// carry only LogicName.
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
        /// Ancestor IDs of the Catalog33 entry at depths 1 to 8.
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }

        public long? Catalog33_TreeDeep2ID { get; set; }

        public long? Catalog33_TreeDeep3ID { get; set; }

        public long? Catalog33_TreeDeep4ID { get; set; }

        public long? Catalog33_TreeDeep5ID { get; set; }

        public long? Catalog33_TreeDeep6ID { get; set; }

        public long? Catalog33_TreeDeep7ID { get; set; }

        public long? Catalog33_TreeDeep8ID { get; set; }

        /// <summary>
        /// Catalog33 level names, each from the Catalog33N alias for that depth.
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
        /// Ancestor IDs of the Catalog34 entry at depths 1 to 8.
        /// </summary>
        public long? Catalog34_TreeDeep1ID { get; set; }

        public long? Catalog34_TreeDeep2ID { get; set; }

        public long? Catalog34_TreeDeep3ID { get; set; }

        public long? Catalog34_TreeDeep4ID { get; set; }

        public long? Catalog34_TreeDeep5ID { get; set; }

        public long? Catalog34_TreeDeep6ID { get; set; }

        public long? Catalog34_TreeDeep7ID { get; set; }

        public long? Catalog34_TreeDeep8ID { get; set; }

        /// <summary>
        /// Catalog34 level names, each from the Catalog34N alias for that depth.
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

        /// <summary>
        /// Deepest Catalog34 level. It is filled from the Catalog348 join, the last ancestor join
        /// added in CreateView.
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name { get; set; }
    }
}
