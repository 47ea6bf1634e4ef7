/*
 * Lists the detail lines of account bills that are in one of two bill states and whose canceled
 * money on the cancel goods-detail view equals the line's rebated money, enriched with buyer,
 * department, staff, goods and catalog data. CreateView builds the query in three stages. It
 * declares one join alias per table use, chains the joins and the filter conditions onto a query
 * rooted at the account bill, then builds a SQL Server select and appends each output column as
 * raw SQL text under an explicit alias. Those aliases are the names of the properties declared
 * after the method, so each result row fills one instance of the class. Six hierarchies
 * (department, zone, buyer class, goods class and two catalogs) are each flattened into eight
 * level IDs and eight level names.
 */
namespace FendaVan.Sale.BO.Views
{
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using System;
    using System.Runtime.CompilerServices;
    using Forks.Utils;
    using Forks.Utils.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WPFFrameworks.NameValueTemplate;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;

    /// <summary>
    /// The class pairs a query builder (CreateView, required by ICreateView) with one property per
    /// output column. The only link shown between a property and its column is their shared name,
    /// so renaming either side breaks the pairing. Several properties have no column and rely on
    /// Join and ReferenceTo attributes instead.
    /// </summary>
    [MapToView, DFClass, LogicName("已核销完成存货分析_视图")]
    public class AccountBillStocksAnalyseChecked_View : ICreateView
    {
        /// <summary>
        /// Builds the view's SELECT. Every join below but the TreeDeepN level joins is an inner
        /// join, so a line appears only when every other referenced row exists. That includes the
        /// bill's credit policy, salesperson and accounting unit, the buyer's zone and class, and
        /// the goods' class and both catalogs.
        /// </summary>
        public ISqlDom CreateView()
        {

            // Each JoinAlias pairs an alias string with a mapped type. The strings matter twice.
            // The join conditions use these objects, but the column expressions after Build name
            // the same tables by writing the alias text. Renaming an alias here therefore means
            // editing every column string that uses it.
            JoinAlias cancelDateView = new JoinAlias("cancelDateView", typeof(AccountBill_CancelDateView));
            JoinAlias cancelAccount = new JoinAlias("cancelAccount", typeof(CancelAccount));
            // The cancel goods-detail view is matched per bill detail line through
            // AccountBill_Detail_ID, while the cancel date view below is matched per bill.
            // Together they decide how many times a detail line repeats in the output.
            JoinAlias cancelAccountGoodsDetail = new JoinAlias("cancelAccount_goodsDetail", typeof(CancelAccount_AlreadyCanceledMoney_GoodsDetail_View));
            // accountBill is the root passed to DQueryDom below, and every other alias hangs off
            // it directly or through a chain. No output row exists without an account bill row.
            JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            JoinAlias accountBillDetail = new JoinAlias("accountBill_Detail", typeof(AccountBill_Detail));
            JoinAlias headOffice = new JoinAlias("headOffice", typeof(HeadOffice));
            JoinAlias buyer = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias dept = new JoinAlias("dept", typeof(Dept));
            // Dept1 to Dept8 are eight separate aliases of the same Dept type, one per TreeDeepN
            // level of the bill's department. A single alias could not return eight different
            // level names on one row. The zone, buyer class, goods class and both catalog groups
            // below repeat this pattern.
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
            JoinAlias accountUnit = new JoinAlias("accountUnit", typeof(AccountingUnit));
            // Catalog33 and Catalog34 are both Catalog aliases, reached through two different
            // goods columns (Catalog33_ID and Catalog34_ID). Each goods row therefore yields two
            // independent catalog chains, each with its own eight levels.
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
            // creditPolicy feeds only the CreditDays and CreditMoney columns. Its join is kept as
            // long as those columns are selected.
            JoinAlias creditPolicy = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));
            // The query starts from accountBill, and each AddJoin appends one more table. Each
            // join condition reads only aliases introduced earlier in this sequence: Dept1 reads
            // dept, zone reads buyer, and cancelAccount reads cancelDateView. When reordering,
            // keep each join after the one that introduces the alias its condition uses.
            DQueryDom dQueryObj = new DQueryDom(accountBill);
            // Joining the detail table turns the result into one row per bill detail line. A bill
            // with no detail lines contributes nothing.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(accountBillDetail), DQCondition.EQ(accountBill, "ID", accountBillDetail, "AccountBill_ID"));
            // Each detail line is matched to its rows in the canceled-money goods-detail view. If
            // that view holds two rows for one detail ID, the line appears twice. A line with no
            // row there is dropped.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(cancelAccountGoodsDetail), DQCondition.EQ(accountBillDetail, "ID", cancelAccountGoodsDetail, "AccountBill_Detail_ID"));
            // Worked example of row counts: take a bill with 3 detail lines, each having one
            // goods-detail row, and 2 cancel date rows for the bill. It yields 3 × 2 = 6 rows
            // before filtering, with each line paired with each cancel account.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(cancelDateView), DQCondition.EQ(cancelDateView, "AccountBill_ID", accountBill, "ID"));
            // cancelAccount is reached only through the cancel date view's CancelAccount_ID, so
            // this join has to follow the cancelDateView join. It supplies the ReckonAccounts_ID
            // and ReckonAccounts_Time columns.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(cancelAccount), DQCondition.EQ(cancelDateView, "CancelAccount_ID", cancelAccount, "ID"));
            // headOffice is joined on the bill's HeadOffice_ID and feeds only the HeadOffice_*
            // columns.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(headOffice), DQCondition.EQ(accountBill, "HeadOffice_ID", headOffice, "ID"));
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(creditPolicy), DQCondition.EQ(accountBill, "SaleCreditPolicy_ID", creditPolicy, "ID"));
            // buyer is the parent of the zone and buyer class chains below. Those joins read its
            // Zone_ID and BuyerClass_ID, so this join must come first.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(buyer), DQCondition.EQ(accountBill, "Buyer_ID", buyer, "ID"));
            // dept is the bill's department. Its TreeDeep1ID to TreeDeep8ID columns drive the
            // eight level joins that follow and are also selected unchanged as the
            // Dept_TreeDeepNID columns.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(dept), DQCondition.EQ(accountBill, "Dept_ID", dept, "ID"));
            // Each level join is a left join on the node's TreeDeepN ID. A null ID never equals
            // anything, so a level ID that does not resolve to an existing Dept row leaves a null
            // name for that level. The same holds for the zone, buyer class, goods class and
            // catalog chains below.
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept1), DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept2), DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            // Worked example for the level columns: a dept row has TreeDeep1ID 10, TreeDeep2ID 25,
            // and TreeDeep3ID to TreeDeep8ID null. It gives Dept_TreeDeep1Name from Dept row 10
            // and Dept_TreeDeep2Name from row 25. The other six name columns are null, and the row
            // itself is kept.
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept3), DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept4), DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept5), DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept6), DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept7), DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(dept8), DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));
            // staff is joined straight from the bill's Staff_ID, not through the buyer, and has no
            // level chain.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(staff), DQCondition.EQ(accountBill, "Staff_ID", staff, "ID"));
            // zone follows the buyer row's Zone_ID rather than any column of the bill. Its eight
            // level joins read zone, not buyer.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
            // buyerClass likewise follows the buyer row's BuyerClass_ID, and its eight level joins
            // read buyerClass.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(buyerClass), DQCondition.EQ(buyer, "BuyerClass_ID", buyerClass, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass1), DQCondition.EQ(buyerClass, "TreeDeep1ID", buyerClass1, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass2), DQCondition.EQ(buyerClass, "TreeDeep2ID", buyerClass2, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass3), DQCondition.EQ(buyerClass, "TreeDeep3ID", buyerClass3, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass4), DQCondition.EQ(buyerClass, "TreeDeep4ID", buyerClass4, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass5), DQCondition.EQ(buyerClass, "TreeDeep5ID", buyerClass5, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass6), DQCondition.EQ(buyerClass, "TreeDeep6ID", buyerClass6, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass7), DQCondition.EQ(buyerClass, "TreeDeep7ID", buyerClass7, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass8), DQCondition.EQ(buyerClass, "TreeDeep8ID", buyerClass8, "ID"));
            // goods comes from the detail line rather than the bill. The goods class and both
            // catalog chains below can therefore differ from line to line within one bill.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(goods), DQCondition.EQ(accountBillDetail, "Goods_ID", goods, "ID"));
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(goodsClass), DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass1), DQCondition.EQ(goodsClass, "TreeDeep1ID", goodsClass1, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass2), DQCondition.EQ(goodsClass, "TreeDeep2ID", goodsClass2, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass3), DQCondition.EQ(goodsClass, "TreeDeep3ID", goodsClass3, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass4), DQCondition.EQ(goodsClass, "TreeDeep4ID", goodsClass4, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass5), DQCondition.EQ(goodsClass, "TreeDeep5ID", goodsClass5, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass6), DQCondition.EQ(goodsClass, "TreeDeep6ID", goodsClass6, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass7), DQCondition.EQ(goodsClass, "TreeDeep7ID", goodsClass7, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass8), DQCondition.EQ(goodsClass, "TreeDeep8ID", goodsClass8, "ID"));
            // The accounting unit depends only on accountBill. It can sit anywhere after the root
            // even though it appears between the goods class and catalog chains.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(accountUnit), DQCondition.EQ(accountBill, "AccountingUnit_ID", accountUnit, "ID"));
            // Catalog33 is reached through the goods row's Catalog33_ID, and its eight level joins
            // read catalog33. The Catalog34 chain below mirrors it through Catalog34_ID.
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(catalog33), DQCondition.EQ(goods, "Catalog33_ID", catalog33, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog331), DQCondition.EQ(catalog33, "TreeDeep1ID", catalog331, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog332), DQCondition.EQ(catalog33, "TreeDeep2ID", catalog332, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog333), DQCondition.EQ(catalog33, "TreeDeep3ID", catalog333, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog334), DQCondition.EQ(catalog33, "TreeDeep4ID", catalog334, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog335), DQCondition.EQ(catalog33, "TreeDeep5ID", catalog335, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog336), DQCondition.EQ(catalog33, "TreeDeep6ID", catalog336, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog337), DQCondition.EQ(catalog33, "TreeDeep7ID", catalog337, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog338), DQCondition.EQ(catalog33, "TreeDeep8ID", catalog338, "ID"));
            dQueryObj.From.AddJoin(JoinType.Join, new DQDmoSource(catalog34), DQCondition.EQ(goods, "Catalog34_ID", catalog34, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog341), DQCondition.EQ(catalog34, "TreeDeep1ID", catalog341, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog342), DQCondition.EQ(catalog34, "TreeDeep2ID", catalog342, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog343), DQCondition.EQ(catalog34, "TreeDeep3ID", catalog343, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog344), DQCondition.EQ(catalog34, "TreeDeep4ID", catalog344, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog345), DQCondition.EQ(catalog34, "TreeDeep5ID", catalog345, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog346), DQCondition.EQ(catalog34, "TreeDeep6ID", catalog346, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog347), DQCondition.EQ(catalog34, "TreeDeep7ID", catalog347, "ID"));
            dQueryObj.From.AddJoin(JoinType.Left, new DQDmoSource(catalog348), DQCondition.EQ(catalog34, "TreeDeep8ID", catalog348, "ID"));
            // The cast assumes the query's Where is a DQGroupCondition; any other runtime type
            // makes it throw InvalidCastException. Conditions are appended to its Conditions
            // collection rather than replacing Where.
            var collection = ((DQGroupCondition)dQueryObj.Where).Conditions;
            // The two state tests are wrapped in one Or. A bill passes when its BillState equals
            // either 单据状态.已审核 or 单据状态.已完毕. A bill in any other state drops out together with all
            // its lines.
            IDQExpression[] expressions = new IDQExpression[] { DQCondition.EQ(accountBill, "BillState", 单据状态.已审核), DQCondition.EQ(accountBill, "BillState", 单据状态.已完毕) };
            // The next statement adds the money test to the same group. A line is kept only when
            // AlreadyCanceledMoney on the cancel goods-detail view equals RebatedMoney on the
            // detail. For example, with RebatedMoney 100, AlreadyCanceledMoney 60 drops the line
            // and AlreadyCanceledMoney 100 keeps it.
            collection.Add(DQCondition.Or(expressions));
            ((DQGroupCondition)dQueryObj.Where).Conditions.Add(DQCondition.EQ(cancelAccountGoodsDetail, "AlreadyCanceledMoney", accountBillDetail, "RebatedMoney"));
            // Build produces the statement for SQL Server, and the cast to SelectDom exposes its
            // Columns collection. The output columns are added only after this call, directly on
            // the built statement rather than through dQueryObj.
            SelectDom dom = (SelectDom)dQueryObj.Build(DbProviderType.SqlServer, DbmsType.SqlMerge);
            // Each AddExpression takes SQL text and a column alias. The alias is the name of the
            // property the value fills, and the text refers to tables by the alias strings given
            // to the JoinAlias objects above. The first two columns come from the cancel account
            // under ReckonAccounts names.
            dom.Columns.AddExpression("cancelAccount.ID", "ReckonAccounts_ID");
            dom.Columns.AddExpression("cancelAccount.CancelAccount_Time", "ReckonAccounts_Time");
            // AccountBill_ID takes the root table's ID and is declared as a non-nullable long,
            // unlike most ID properties.
            dom.Columns.AddExpression("accountBill.ID", "AccountBill_ID");
            dom.Columns.AddExpression("accountBill.BuyerOrder_ID", "BuyerOrder_ID");
            dom.Columns.AddExpression("accountBill.BuyerReceiptBillNo", "BuyerReceiptBillNo");
            dom.Columns.AddExpression("accountBill.SystemSign_ID", "SystemSign_ID");
            dom.Columns.AddExpression("accountBill.EntryTime", "EntryTime");
            dom.Columns.AddExpression("accountBill.Remark", "AccountBillRemark");
            // The columns from here through Remark are read per detail line. RebatedMoney is the
            // value the money filter compared against AlreadyCanceledMoney.
            dom.Columns.AddExpression("accountBill_Detail.SaleOutstore_ID", "SaleOutstore_ID");
            dom.Columns.AddExpression("accountBill_Detail.MainUnitNum", "MainUnitNum");
            dom.Columns.AddExpression("accountBill_Detail.Price", "Price");
            dom.Columns.AddExpression("accountBill_Detail.Money", "Money");
            dom.Columns.AddExpression("accountBill_Detail.Rebate", "Rebate");
            dom.Columns.AddExpression("accountBill_Detail.RebatedMoney", "RebatedMoney");
            dom.Columns.AddExpression("accountBill_Detail.TechnicalDescribe", "TechnicalDescribe");
            dom.Columns.AddExpression("accountBill_Detail.Remark", "Remark");
            // These two columns come from the cancel goods-detail view. AlreadyCanceledMoney is
            // the value matched against RebatedMoney, while AlreadyCanceledNum is selected but
            // never filtered on.
            dom.Columns.AddExpression("cancelAccount_goodsDetail.AlreadyCanceledNum", "AlreadyCanceledNum");
            dom.Columns.AddExpression("cancelAccount_goodsDetail.AlreadyCanceledMoney", "AlreadyCanceledMoney");
            // SQL Server's ISNULL turns a missing secondary-unit quantity into 0, which fits the
            // non-nullable SecondaryUnit1Num property. The other detail quantities and amounts
            // pass through unchanged into nullable properties.
            dom.Columns.AddExpression("isnull(accountBill_Detail.SecondaryUnit1Num,0)", "SecondaryUnit1Num");
            dom.Columns.AddExpression("accountUnit.ID", "AccountUnit_ID");
            dom.Columns.AddExpression("accountUnit.Name", "AccountUnit_Name");
            // Each hierarchy block selects the node's ID and Name, the eight level names from the
            // left-joined aliases, and the node's eight stored TreeDeepN IDs. Comparing
            // Dept_TreeDeepNID with Dept_TreeDeepNName tells two cases apart. An unset level has
            // both values null, while a level whose ID finds no Dept row keeps the ID and has a
            // null name.
            dom.Columns.AddExpression("dept.ID", "Dept_ID");
            dom.Columns.AddExpression("dept.Name", "Dept_Name");
            dom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            dom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            dom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            dom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            dom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            dom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            dom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            dom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // The level IDs are read from dept itself, not from the Dept1 to Dept8 aliases. They
            // are filled even when a level join finds nothing.
            dom.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            dom.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            dom.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            dom.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            dom.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            dom.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            dom.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            dom.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // The zone block mirrors the dept block. Its names come from Zone1 to Zone8 and its
            // level IDs from zone.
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
            dom.Columns.AddExpression("zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            dom.Columns.AddExpression("zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            dom.Columns.AddExpression("zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            dom.Columns.AddExpression("zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            dom.Columns.AddExpression("zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            dom.Columns.AddExpression("zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            dom.Columns.AddExpression("zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            dom.Columns.AddExpression("zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // The buyer class block follows the same layout, with names from BuyerClass1 to
            // BuyerClass8 and level IDs from buyerClass.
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
            // The head office, credit policy and buyer columns follow. HeadOffice_Organization_ID
            // and Buyer_Organization_ID each take their own table's Organization_ID.
            dom.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            dom.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            dom.Columns.AddExpression("creditPolicy.CreditDays", "CreditDays");
            dom.Columns.AddExpression("creditPolicy.CreditMoney", "CreditMoney");
            dom.Columns.AddExpression("headOffice.Organization_ID", "HeadOffice_Organization_ID");
            dom.Columns.AddExpression("buyer.ID", "Buyer_ID");
            dom.Columns.AddExpression("buyer.Name", "Buyer_Name");
            dom.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            // The goods class block uses the same layout. Because goods comes from the detail
            // line, these values can change between lines of one bill.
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
            // Besides ID, Name and the level columns, each catalog block also selects Spell, which
            // fills Catalog33_Spell or Catalog34_Spell.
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
            // The goods columns close the list. SecondaryUnit1 and MainUnit come from the goods
            // row, while the matching quantities come from the detail line.
            dom.Columns.AddExpression("goods.ID", "Goods_ID");
            dom.Columns.AddExpression("goods.Code", "Goods_Code");
            dom.Columns.AddExpression("goods.Name", "Goods_Name");
            dom.Columns.AddExpression("goods.Type", "Goods_Type");
            dom.Columns.AddExpression("goods.SecondaryUnit1", "SecondaryUnit1");
            dom.Columns.AddExpression("goods.MainUnit", "MainUnit");
            dom.Columns.AddExpression("staff.ID", "Staff_ID");
            dom.Columns.AddExpression("staff.Name", "Staff_Name");
            // No ordering or grouping is added to the returned statement. Each joined combination
            // that passes the filters becomes one row.
            return dom;
        }

        /// <summary>
        /// HeadOffice_ID and HeadOffice_Name carry the same label text. Each ID and Name pair below
        /// shares one label as well, with the ID holding the key and the Name the text selected
        /// beside it.
        /// </summary>
        [LogicName("往来客户"), DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }
        [DFPrompt("往来客户"), LogicName("往来客户")]
        public string HeadOffice_Name { get; set; }
        /// <summary>
        /// The goods properties take the goods table's ID, Code, Name and Type, renamed with a
        /// Goods_ prefix.
        /// </summary>
        [DFPrompt("存货"), LogicName("存货")]
        public long? Goods_ID { get; set; }
        [DFPrompt("存货编号"), LogicName("存货编号")]
        public string Goods_Code { get; set; }
        [LogicName("存货名称"), DFPrompt("存货名称")]
        public string Goods_Name { get; set; }
        [DFPrompt("规格"), LogicName("规格")]
        public string Goods_Type { get; set; }
        [DFPrompt("购货客户"), LogicName("购货客户")]
        public long? Buyer_ID { get; set; }
        [DFPrompt("购货客户"), LogicName("购货客户")]
        public string Buyer_Name { get; set; }
        /// <summary>
        /// These two organization IDs are selected from headOffice and buyer. Dept_Organization_ID
        /// and Staff_Organization_ID below have no select column.
        /// </summary>
        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }
        [DFPrompt("销售部门"), LogicName("销售部门")]
        public long? Dept_ID { get; set; }
        [DFPrompt("销售部门"), LogicName("销售部门")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Dept_Organization_ID has no column in CreateView. Its Join attribute pairs this view's
        /// Dept_ID with Dept's ID, and ReferenceTo names Dept's Organization_ID as the value.
        /// </summary>
        [ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }
        [DFPrompt("销售地区"), LogicName("销售地区")]
        public long? Zone_ID { get; set; }
        [LogicName("销售地区"), DFPrompt("销售地区")]
        public string Zone_Name { get; set; }
        [LogicName("客户分类"), DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }
        [DFPrompt("客户分类"), LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }
        [LogicName("销售人员"), DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }
        [LogicName("销售人员"), DFPrompt("销售人员")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// Staff_Organization_ID uses the same attribute pattern as Dept_Organization_ID, linked
        /// through Staff_ID and Staff's Organization_ID.
        /// </summary>
        [ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        [LogicName("存货品牌"), DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }
        /// <summary>
        /// Catalog33_Spell has no LogicName or DFPrompt, unlike the ID and Name beside it. It is
        /// filled from catalog33.Spell.
        /// </summary>
        public string Catalog33_Spell { get; set; }
        [DFPrompt("存货品牌"), LogicName("存货品牌")]
        public string Catalog33_Name { get; set; }
        [LogicName("产品线"), DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }
        public string Catalog34_Spell { get; set; }
        [DFPrompt("产品线"), LogicName("产品线")]
        public string Catalog34_Name { get; set; }
        [LogicName("存货分类"), DFPrompt("存货分类")]
        public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类"), DFPrompt("存货分类")]
        public string GoodsClass_Name { get; set; }
        [LogicName("会计单位"), DFPrompt("会计单位")]
        public long? AccountUnit_ID { get; set; }
        [DFPrompt("会计单位"), LogicName("会计单位")]
        public string AccountUnit_Name { get; set; }
        /// <summary>
        /// EntryTime comes from the bill, so every line of one bill shares it.
        /// </summary>
        [DFPrompt("入帐时间"), LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }
        /// <summary>
        /// ReckonAccounts_Time is a non-nullable DateTime filled from the cancel account's
        /// CancelAccount_Time. When a bill is paired with several cancel accounts, each copy of a
        /// line carries its own account's time.
        /// </summary>
        [DFPrompt("核销时间"), LogicName("核销时间")]
        public DateTime ReckonAccounts_Time { get; set; }
        /// <summary>
        /// SystemSign_ID is selected from the bill. SystemSign_Name and SystemSign_Organization_ID
        /// have no select column and link through it to SystemSign using Join and ReferenceTo.
        /// </summary>
        [LogicName("单据类系")]
        public long? SystemSign_ID { get; set; }
        [Join("SystemSign_ID", "ID"), ReferenceTo(typeof(SystemSign), "Name"), LogicName("单据类系")]
        public string SystemSign_Name { get; set; }
        [ReferenceTo(typeof(SystemSign), "Organization_ID"), Join("SystemSign_ID", "ID"), LogicName("系统标识所属机构")]
        public long? SystemSign_Organization_ID { get; set; }
        /// <summary>
        /// The same AccountBill_ID repeats on every line of the bill and on each cancel account
        /// pairing. It cannot serve alone as a row key.
        /// </summary>
        [LogicName("帐单号"), DFPrompt("帐单号")]
        public long AccountBill_ID { get; set; }
        /// <summary>
        /// SaleOutstore_ID is read per detail line, so lines of one bill can carry different
        /// values.
        /// </summary>
        [LogicName("销售出库单号"), DFPrompt("销售出库单号")]
        public long? SaleOutstore_ID { get; set; }
        [LogicName("客户订单号"), DFPrompt("客户订单号")]
        public string BuyerOrder_ID { get; set; }
        [LogicName("客户验收单号"), DFPrompt("客户验收单号")]
        public string BuyerReceiptBillNo { get; set; }
        /// <summary>
        /// AccountBillRemark comes from accountBill.Remark and Remark from
        /// accountBill_Detail.Remark. Separate column aliases keep the two same-named source
        /// columns apart.
        /// </summary>
        [LogicName("摘要"), DFPrompt("摘要")]
        public string AccountBillRemark { get; set; }
        [LogicName("工艺描述"), DFPrompt("工艺描述")]
        public string TechnicalDescribe { get; set; }
        [LogicName("备注"), DFPrompt("备注")]
        public string Remark { get; set; }
        /// <summary>
        /// ReckonAccounts_ID is the cancel account's ID, reached through the cancel date view's
        /// CancelAccount_ID.
        /// </summary>
        [LogicName("核销单号"), DFPrompt("核销单号")]
        public long? ReckonAccounts_ID { get; set; }
        /// <summary>
        /// AlreadyCanceledNum uses Money&lt;decimal&gt;? like the other quantities. The amounts
        /// AlreadyCanceledMoney, Money and RebatedMoney use Money&lt;金额&gt;?.
        /// </summary>
        [LogicName("已核销数量"), DFPrompt("已核销数量")]
        public Money<decimal>? AlreadyCanceledNum { get; set; }
        [DFPrompt("已核销金额"), LogicName("已核销金额")]
        public Money<金额>? AlreadyCanceledMoney { get; set; }
        [DFPrompt("辅单位"), LogicName("辅单位")]
        public string SecondaryUnit1 { get; set; }
        /// <summary>
        /// SecondaryUnit1Num is the only non-nullable Money property. The isnull wrapper in
        /// CreateView supplies 0 when the detail column is null.
        /// </summary>
        [DFPrompt("辅单位数量"), LogicName("辅单位数量")]
        public Money<decimal> SecondaryUnit1Num { get; set; }
        [DFPrompt("主单位"), LogicName("主单位")]
        public string MainUnit { get; set; }
        /// <summary>
        /// MainUnitNum, Price, Money, Rebate and RebatedMoney are read per detail line from
        /// accountBill_Detail under unchanged names.
        /// </summary>
        [LogicName("数量"), DFPrompt("数量")]
        public Money<decimal>? MainUnitNum { get; set; }
        [DFPrompt("价格"), LogicName("价格")]
        public Money<decimal>? Price { get; set; }
        [DFPrompt("金额"), LogicName("金额")]
        public Money<金额>? Money { get; set; }
        [DFPrompt("折扣"), LogicName("折扣")]
        public Money<decimal>? Rebate { get; set; }
        [LogicName("折扣后金额"), DFPrompt("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }
        /// <summary>
        /// The eight Dept_TreeDeepNID properties hold the level IDs read from dept. They carry no
        /// labels, unlike the name properties that follow.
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
        /// Each Dept_TreeDeepNName shares the department label. The digit N names the alias that
        /// filled it; for example, Dept_TreeDeep3Name comes from Dept3, joined on dept.TreeDeep3ID.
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
        /// The goods class level IDs are read from goodsClass and can differ between lines of one
        /// bill.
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
        /// Each GoodsClass_TreeDeepNName is filled from alias GoodsClassN and is null when that
        /// level has no matching row.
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
        /// The buyer class level IDs are read from buyerClass, which follows the buyer, so every
        /// line of one bill shares them.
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
        /// Each BuyerClass_TreeDeepNName is filled from alias BuyerClassN through
        /// buyerClass.TreeDeepNID.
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
        /// The zone level IDs come from the buyer's zone row, so every line of one bill shares
        /// them.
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
        /// The zone and both catalog level names carry only DFPrompt. The dept, goods class and
        /// buyer class level names carry only LogicName.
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
        /// The Catalog33 level IDs are read from catalog33, which follows each line's goods.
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
        /// Each Catalog33_TreeDeepNName is filled from alias Catalog33N through
        /// catalog33.TreeDeepNID.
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
        /// The Catalog34 level IDs are read from catalog34, reached through the goods row's
        /// Catalog34_ID.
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
        /// Each Catalog34_TreeDeepNName is filled from alias Catalog34N through
        /// catalog34.TreeDeepNID and is null when that level finds no row.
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
