/*
 * Builds a read-only row set for sales analysis. Each row is one sales bill detail line, widened
 * with data from its bill header, goods, store, car, three staff links, buyer and lookups.
 * CreateView first declares the joins on a DQueryDom with typed JoinAlias objects. It compiles
 * them into a SelectDom for SQL Server and then appends each output column as literal T-SQL that
 * names tables by their alias strings. The properties below carry those column names. Six trees
 * (goods class, two catalogs, zone, buyer class, dept) are each flattened into eight
 * ancestor-level id and name columns.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale.MoneyTemplate;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Through ICreateView, CreateView supplies the SELECT that this view type stands for. The
    /// public properties describe the result columns, with display text from LogicName and
    /// DFPrompt. A property is paired with a column by name: the second argument of an
    /// AddExpression call. A rename must be made on both sides to keep that pair. Properties such
    /// as Buyer_Name, SystemSign_Name and BatchNo_Name have no column in the select. They carry
    /// Join and ReferenceTo attributes that name a column of this view and a field of another type.
    /// </summary>
    [DmoTypeID(0xDC0, 0x04)]
    [MapToView]
    [LogicName("帐单(销售分析)_存货明细_视图")]
    [DFClass]
    public class AccountBill_Detail_Analyse_View : ICreateView
    {
        /// <summary>
        /// Builds the query in two stages. The joins are declared with JoinAlias objects and field
        /// names, and Build turns them into a SelectDom. The columns are then added as SQL text
        /// that refers to the alias strings, such as "AccountBill_Detail" or "Catalog331", never to
        /// the C# variable names. A new column therefore needs its table joined above under exactly
        /// the alias string its text uses. Each call creates fresh aliases and a fresh SelectDom
        /// and stores nothing on the instance.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias string given to each JoinAlias becomes the table alias in the generated
            // SQL. That is why the column texts further down can write
            // AccountBill_Detail.MainUnitNum or Goods.TaxRate directly.
            JoinAlias accountBill_Detail = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
            JoinAlias accountBill = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias saleKind = new JoinAlias("saleKind", typeof(SaleKind));
            JoinAlias goods = new JoinAlias("Goods", typeof(Goods));
            JoinAlias goodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // A type joined more than once needs its own alias for each join. GoodsClass1 to
            // GoodsClass8 are separate copies of GoodsClass, one per ancestor level. Each is
            // matched below to one TreeDeepNID column of the goods' own class.
            JoinAlias goodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias goodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias goodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias goodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias goodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias goodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias goodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias goodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));

            // Here the variable names and alias strings differ. catalog3 is the alias Catalog33
            // and catalog4 is Catalog34, with level copies Catalog331 to Catalog338 and Catalog341
            // to Catalog348. The SQL column text uses only the alias strings.
            JoinAlias catalog3 = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias catalog3_1 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias catalog3_2 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias catalog3_3 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias catalog3_4 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias catalog3_5 = new JoinAlias("Catalog335", typeof(Catalog));

            JoinAlias catalog3_6 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias catalog3_7 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias catalog3_8 = new JoinAlias("Catalog338", typeof(Catalog));

            // A second catalog tree, reached through Goods.Catalog34_ID, with the same eight-level
            // layout as Catalog33.
            JoinAlias catalog4 = new JoinAlias("Catalog34", typeof(Catalog));
            JoinAlias catalog4_1 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias catalog4_2 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias catalog4_3 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias catalog4_4 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias catalog4_5 = new JoinAlias("Catalog345", typeof(Catalog));

            JoinAlias catalog4_6 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias catalog4_7 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias catalog4_8 = new JoinAlias("Catalog348", typeof(Catalog));

            // Buyer is joined from the bill header. Zone and BuyerClass, with all their level
            // copies, hang off Buyer and not off the bill.
            JoinAlias buyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias zone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone));

            JoinAlias buyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias buyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias buyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias buyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias buyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias buyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias buyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias buyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias buyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));

            // Dept hangs off the bill header's own Dept_ID. Dept1 to Dept8 are its eight ancestor
            // levels.
            JoinAlias dept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias dept8 = new JoinAlias("Dept8", typeof(Dept));

            // Variable and alias names are crossed for staff. staff2 carries the alias Staff and
            // joins the bill's Staff_ID. staff carries Staff2 and joins Staff_ID2, and staff1
            // carries Staff3 and joins the detail's Staff_ID3. So the column text Staff.Name reads
            // the person behind Staff_ID, not the row joined through the variable named staff.
            JoinAlias staff2 = new JoinAlias("Staff", typeof(Staff));
            JoinAlias store = new JoinAlias("Store", typeof(Store));
            JoinAlias accountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias car = new JoinAlias("Car", typeof(Car));
            // Typed BasePrice_Detail. It is the only join below keyed on two columns, and the only
            // non-level join that is left rather than inner.
            JoinAlias basePrice = new JoinAlias("basePrice", typeof(BasePrice_Detail));
            JoinAlias headOffice = new JoinAlias("headOffice", typeof(HeadOffice));

            JoinAlias staff = new JoinAlias("Staff2", typeof(Staff));
            JoinAlias staff1 = new JoinAlias("Staff3", typeof(Staff));

            // Typed SaleCreditPolicy. Its CreditPolicy_ID field becomes the CreditPolicyNew_ID
            // column, which is then resolved to a name through the CreditPolicy type.
            JoinAlias creditPolicy = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));



            // The detail line is the root of the query, so each view row is one bill detail line.
            // The joins are inner except the TreeDeepN level and base price joins, so a line
            // appears only when every other referenced record below exists.
            DQueryDom dQuery = new DQueryDom(accountBill_Detail);
            // With an inner join, a detail line whose Goods_ID is null or matches no Goods row is
            // dropped from the view entirely. Each later inner join on a goods-derived key narrows
            // the rows again.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(goods),
                      DQCondition.EQ(accountBill_Detail, "Goods_ID", goods, "ID"));

            // GoodsClass is the goods' own class. Its TreeDeep1ID to TreeDeep8ID columns hold the
            // ancestor ids that the eight left joins below turn into names.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(goodsClass),
                      DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));

            // Every TreeDeepN join below is a left join. A row survives even when some of the
            // ancestor ids of its goods class, catalog, zone, buyer class and dept do not resolve
            // to existing rows. A null or dangling TreeDeepNID leaves a null name for that level.
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass1),
                      DQCondition.EQ(goodsClass, "TreeDeep1ID", goodsClass1, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass2),
                      DQCondition.EQ(goodsClass, "TreeDeep2ID", goodsClass2, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass3),
                      DQCondition.EQ(goodsClass, "TreeDeep3ID", goodsClass3, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass4),
                      DQCondition.EQ(goodsClass, "TreeDeep4ID", goodsClass4, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass5),
                      DQCondition.EQ(goodsClass, "TreeDeep5ID", goodsClass5, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass6),
                      DQCondition.EQ(goodsClass, "TreeDeep6ID", goodsClass6, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass7),
                      DQCondition.EQ(goodsClass, "TreeDeep7ID", goodsClass7, "ID"));
            // Level 8 is the deepest level joined for every tree in this view. Another level would
            // need a new alias, a join here, name and id expressions in the select, and matching
            // properties.
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(goodsClass8),
                      DQCondition.EQ(goodsClass, "TreeDeep8ID", goodsClass8, "ID"));

            // This join is inner, unlike the level joins. A goods row whose Catalog33_ID is null
            // or dangling takes all of its detail lines out of the view.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(catalog3),
                      DQCondition.EQ(goods, "Catalog33_ID", catalog3, "ID"));

            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_1),
                      DQCondition.EQ(catalog3, "TreeDeep1ID", catalog3_1, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_2),
                      DQCondition.EQ(catalog3, "TreeDeep2ID", catalog3_2, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_3),
                      DQCondition.EQ(catalog3, "TreeDeep3ID", catalog3_3, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_4),
                      DQCondition.EQ(catalog3, "TreeDeep4ID", catalog3_4, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_5),
                      DQCondition.EQ(catalog3, "TreeDeep5ID", catalog3_5, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_6),
                      DQCondition.EQ(catalog3, "TreeDeep6ID", catalog3_6, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_7),
                      DQCondition.EQ(catalog3, "TreeDeep7ID", catalog3_7, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog3_8),
                      DQCondition.EQ(catalog3, "TreeDeep8ID", catalog3_8, "ID"));

            // Also joined from goods and also inner, so a goods row needs both a valid
            // Catalog33_ID and a valid Catalog34_ID for its lines to appear.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(catalog4),
                      DQCondition.EQ(goods, "Catalog34_ID", catalog4, "ID"));

            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_1),
                      DQCondition.EQ(catalog4, "TreeDeep1ID", catalog4_1, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_2),
                      DQCondition.EQ(catalog4, "TreeDeep2ID", catalog4_2, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_3),
                      DQCondition.EQ(catalog4, "TreeDeep3ID", catalog4_3, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_4),
                      DQCondition.EQ(catalog4, "TreeDeep4ID", catalog4_4, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_5),
                      DQCondition.EQ(catalog4, "TreeDeep5ID", catalog4_5, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_6),
                      DQCondition.EQ(catalog4, "TreeDeep6ID", catalog4_6, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_7),
                      DQCondition.EQ(catalog4, "TreeDeep7ID", catalog4_7, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(catalog4_8),
                      DQCondition.EQ(catalog4, "TreeDeep8ID", catalog4_8, "ID"));

            // The header join. Every column text prefixed AccountBill reads from here, so all
            // detail lines of one bill share those values.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(accountBill),
                      DQCondition.EQ(accountBill_Detail, "AccountBill_ID", accountBill, "ID"));

            // A bill whose SaleKind_ID does not resolve hides all of its lines, because this join
            // is inner.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(saleKind),
                      DQCondition.EQ(accountBill, "SaleKind_ID", saleKind, "ID"));

            // AccountingUnit feeds the AccountingUnit_Name and AccountingUnit_Organization_ID
            // columns. The unit id itself is read from AccountBill.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(accountingUnit),
                      DQCondition.EQ(accountBill, "AccountingUnit_ID", accountingUnit, "ID"));


            // From here on, buyer, zone and buyer class data come from the buyer's master record
            // as it stands when the query runs, not from values stored on the bill.
            dQuery.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Inner,
                      new DQDmoSource(buyer),
                      DQCondition.EQ(accountBill, "Buyer_ID", buyer, "ID"));

            // Zone is reached through Buyer.Zone_ID. Moving a buyer to another zone therefore
            // changes the zone shown on every earlier bill line of that buyer.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(zone),
                      DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));

            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone1),
                      DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone2),
                      DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone3),
                      DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone4),
                      DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone5),
                      DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone6),
                      DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone7),
                      DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(zone8),
                      DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));

            // Like Zone, this is the buyer's current class, taken from Buyer.BuyerClass_ID. It is
            // not recorded per bill.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(buyerClass),
                      DQCondition.EQ(buyer, "BuyerClass_ID", buyerClass, "ID"));

            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass1),
                      DQCondition.EQ(buyerClass, "TreeDeep1ID", buyerClass1, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass2),
                      DQCondition.EQ(buyerClass, "TreeDeep2ID", buyerClass2, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass3),
                      DQCondition.EQ(buyerClass, "TreeDeep3ID", buyerClass3, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass4),
                      DQCondition.EQ(buyerClass, "TreeDeep4ID", buyerClass4, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass5),
                      DQCondition.EQ(buyerClass, "TreeDeep5ID", buyerClass5, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass6),
                      DQCondition.EQ(buyerClass, "TreeDeep6ID", buyerClass6, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass7),
                      DQCondition.EQ(buyerClass, "TreeDeep7ID", buyerClass7, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(buyerClass8),
                      DQCondition.EQ(buyerClass, "TreeDeep8ID", buyerClass8, "ID"));


            // Unlike Zone, the department comes from the bill header's own Dept_ID, so it stays
            // with the bill.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(dept),
                      DQCondition.EQ(accountBill, "Dept_ID", dept, "ID"));

            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept1),
                      DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept2),
                      DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept3),
                      DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept4),
                      DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept5),
                      DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept6),
                      DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept7),
                      DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            dQuery.From.AddJoin(JoinType.Left,
                      new DQDmoSource(dept8),
                      DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));

            // Alias Staff on the bill's Staff_ID, output as the Staff_ID and Staff_Name columns.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(staff2),
                      DQCondition.EQ(accountBill, "Staff_ID", staff2, "ID"));
            // Store and Car are keyed on the detail line, so lines of one bill can show different
            // stores and cars.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(store),
                      DQCondition.EQ(accountBill_Detail, "Store_ID", store, "ID"));
            // An inner join, so a detail line whose Car_ID is null or unmatched is left out of the
            // view.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(car),
                      DQCondition.EQ(accountBill_Detail, "Car_ID", car, "ID"));
            // Alias Staff2 on the bill's Staff_ID2, output as Staff_ID2 and Staff_Name2. If
            // Staff_ID2 does not resolve, all of the bill's lines are removed.
            dQuery.From.AddJoin(JoinType.Inner,
                     new DQDmoSource(staff),
                     DQCondition.EQ(accountBill, "Staff_ID2", staff, "ID"));

            // Alias Staff3 on the detail's own Staff_ID3, output as Staff_ID3 and Staff_Name3.
            // Lines of one bill can therefore differ here.
            dQuery.From.AddJoin(JoinType.Inner,
                     new DQDmoSource(staff1),
                     DQCondition.EQ(accountBill_Detail, "Staff_ID3", staff1, "ID"));

            // The base price row is matched on both price list and goods, so each detail line
            // meets at most one row per price list and goods pair. Because this is a left join,
            // a detail line whose goods has no row in its BasePrice list stays in the view with
            // null base price columns.
            dQuery.From.AddJoin(JoinType.Left,
               new DQDmoSource(basePrice),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.And(

               DQCondition.EQ(accountBill_Detail, "BasePrice_ID", basePrice, "BasePrice_ID"),
               DQCondition.EQ(accountBill_Detail, "Goods_ID", basePrice, "Goods_ID")));


            // Only filters rows: no column text reads the headOffice alias. HeadOffice_ID is taken
            // from AccountBill, and its code and name are reached through the Join and ReferenceTo
            // attributes on the properties.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(headOffice),
                      DQCondition.EQ(accountBill, "HeadOffice_ID", headOffice, "ID"));

            // The bill's SaleCreditPolicy_ID must resolve for its lines to appear. The matched
            // row's CreditPolicy_ID feeds the CreditPolicyNew_ID column.
            dQuery.From.AddJoin(JoinType.Inner,
                      new DQDmoSource(creditPolicy),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(accountBill, "SaleCreditPolicy_ID", creditPolicy, "ID"));

            // The result is cast to SelectDom so that raw columns can be appended. The cast throws
            // InvalidCastException if Build returns some other ISqlDom. The column text below is
            // T-SQL (Convert style 23, isnull, NULLIF, @@datefirst), so it only runs against SQL
            // Server.
            SelectDom selectDom = (SelectDom)dQuery.Build(DbProviderType.Sql2005, DbmsType.MsSql2000);

            // Each AddExpression pairs a SQL expression with an output column name, and that name
            // matches a property declared further down.
            selectDom.Columns.AddExpression("AccountBill.SaleKind_ID", "SaleKind_ID");
            selectDom.Columns.AddExpression("salekind.Name", "SaleKind_Name");
            // This is the bill header id, not the detail id, so all lines of one bill carry the
            // same value here.
            selectDom.Columns.AddExpression("AccountBill.ID", "AccountBill_ID");
            selectDom.Columns.AddExpression("AccountBill.Contract_ID", "Contract_ID");
            selectDom.Columns.AddExpression("AccountBill.AccountingUnit_ID", "AccountingUnit_ID");
            selectDom.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            selectDom.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            // Raw stored state value. The matching property reads it as NamedValue<单据状态>.
            selectDom.Columns.AddExpression("AccountBill.BillState", "BillState");
            selectDom.Columns.AddExpression("AccountBill.SystemSign_ID", "SystemSign_ID");
            selectDom.Columns.AddExpression("AccountBill.OrderTime", "OrderTime");
            selectDom.Columns.AddExpression("AccountBill.Summary", "BillRemark");
            selectDom.Columns.AddExpression("AccountBill.TransportType_ID", "TransportType_ID");
            selectDom.Columns.AddExpression("AccountBill.SourceBillType", "SourceBillType");
            selectDom.Columns.AddExpression("AccountBill.BuyerReceiptBillNo", "BuyerReceiptBillNo");
            // CAST to nvarchar without a length means at most 30 characters in T-SQL. The matching
            // SourceBillID property is a string.
            selectDom.Columns.AddExpression("cast(AccountBill.SourceBillID  as nvarchar)", "SourceBillID");
            // Convert style 23 renders yyyy-mm-dd, exactly ten characters. nvarchar(10) keeps the
            // whole date and drops the time of day, so grouping on this text groups rows by
            // calendar day. A null OrderTime gives null.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.OrderTime, 23))", "DayOfOrderTime");
            // The first seven characters of the style-23 text are yyyy-mm, so all rows of one
            // month share one value.
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.OrderTime, 23),7)", "MonthOfOrderTime");
            selectDom.Columns.AddExpression("AccountBill.CreateDate", "CreateDate");
            // Same day and month pattern as OrderTime, applied to CreateDate. CreateDate,
            // ArriveTime, EntryTime and LoadTime each get their own pair of text columns.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.CreateDate, 23))", "DayOfCreateDate");
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.CreateDate, 23),7)", "MonthOfCreateDate");
            selectDom.Columns.AddExpression("AccountBill.ArriveTime", "ArriveTime");
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.ArriveTime, 23))", "DayOfArriveTime");
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.ArriveTime, 23),7)", "MonthOfArriveTime");
            selectDom.Columns.AddExpression("AccountBill.EntryTime", "EntryTime");
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.EntryTime, 23))", "DayOfEntryTime");
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),7)", "MonthOfEntryTime");
            // The first four characters of the style-23 text, which is the year.
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),4)", "YearOfEntryTime");
            // Week range of EntryTime as "Monday～Sunday", both dates in yyyy-mm-dd. The term
            // (datepart(weekday,entrytime)+@@datefirst-2)%7 gives the same number whatever the
            // session's DATEFIRST setting is: Monday 0 through Sunday 6. For a Wednesday, n = 2,
            // so the start is the date minus 2 days and the end is the date plus 4 days. A Sunday
            // gives n = 6, so its range runs from six days earlier to the day itself.
            // The column is written unqualified as entrytime, so it binds only while no
            // other joined table has a column of that name. A null EntryTime yields null.
            selectDom.Columns.AddExpression("convert(nvarchar(10), dateadd(day,0-(datepart(weekday,entrytime)+@@datefirst-2)%7,entrytime),23)+'～'+convert(nvarchar(10),dateadd(day,6-(datepart(weekday,entrytime)+@@datefirst-2)%7,entrytime),23)", "WeekOfEntryTime");
            // Splits each month into three parts: days 1 to 10 end in 上旬, 11 to 20 in 中旬, and 21
            // onward in 下旬. A valid day is always at least 1, so a non-null EntryTime always
            // matches one branch. A null EntryTime matches none and, with no ELSE, yields null.
            // MONTH is cast without padding, so a single-digit month is written without a leading
            // zero. For example, day 15 takes the second branch and gets the 中旬 suffix.
            selectDom.Columns.AddExpression(@"CASE WHEN day(AccountBill.EntryTime) > 0 AND day(AccountBill.EntryTime)<= 10 
							THEN cast(YEAR(AccountBill.EntryTime)as nvarchar)+'年'+cast(MONTH(AccountBill.EntryTime)as nvarchar) + '月上旬' 
							WHEN day(AccountBill.EntryTime) > 10 AND day(AccountBill.EntryTime)<= 20 
							THEN cast(YEAR(AccountBill.EntryTime)as nvarchar)+'年'+cast(MONTH(AccountBill.EntryTime)as nvarchar) + '月中旬' 
							WHEN day(AccountBill.EntryTime) > 20 
							THEN cast(YEAR(AccountBill.EntryTime)as nvarchar)+'年'+cast(MONTH(AccountBill.EntryTime)as nvarchar) + '月下旬' END", "TenDaysOfEntryTime");
            // Order_ID and OrderType are copied from the header as stored. The property reads
            // OrderType as NamedValue<订单类型>.
            selectDom.Columns.AddExpression("AccountBill.Order_ID", "Order_ID");
            selectDom.Columns.AddExpression("AccountBill.OrderType", "OrderType");
            selectDom.Columns.AddExpression("AccountBill.DeliverAddress", "DeliverAddress");

            // Because of the inner join, Dept.ID always equals AccountBill.Dept_ID here.
            selectDom.Columns.AddExpression("Dept.ID", "Dept_ID");
            selectDom.Columns.AddExpression("Dept.Name", "Dept_Name");
            // Each level name comes from its own Dept1 to Dept8 join. The TreeDeepNID columns
            // below are read from the Dept row itself, so a level can have a non-null id and a
            // null name when no Dept row carries that id.
            selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // Raw ancestor ids from the line's department. Dept_TreeDeep2ID, for example, is the
            // id of the Dept row whose name appears in Dept_TreeDeep2Name when that row exists.
            selectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Zone of the buyer, not of the bill, with the same eight-level name and id layout as
            // Dept.
            selectDom.Columns.AddExpression("Zone.ID", "Zone_ID");
            selectDom.Columns.AddExpression("Zone.Name", "Zone_Name");
            selectDom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            selectDom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            selectDom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            selectDom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            selectDom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            selectDom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            selectDom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            selectDom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            selectDom.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            // Class of the buyer, with the same eight-level layout. Like Zone, it reflects the
            // buyer's current class.
            selectDom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            selectDom.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            selectDom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            selectDom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            selectDom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            selectDom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            selectDom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            selectDom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            selectDom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            selectDom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");


            // Alias Staff, the person behind the bill's Staff_ID.
            selectDom.Columns.AddExpression("Staff.ID", "Staff_ID");
            selectDom.Columns.AddExpression("Staff.Name", "Staff_Name");

            // The view's ID column is the buyer id, not the detail line id. Every line of every
            // bill for one buyer carries the same ID, so it does not identify a row.
            selectDom.Columns.AddExpression("Buyer.ID", "ID");
            selectDom.Columns.AddExpression("Buyer.ShopNumber", "ShopNumber");
            // Equal to the ID column because of the inner join on Buyer.ID = AccountBill.Buyer_ID.
            selectDom.Columns.AddExpression("AccountBill.Buyer_ID", "Buyer_ID");
            selectDom.Columns.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");
            // The buyer's own creation time from the Buyer row, unrelated to the bill's
            // CreateDate.
            selectDom.Columns.AddExpression("Buyer.CreateTime", "CreateTime");

            // The goods' class with its eight ancestor levels, in the same layout as Dept.
            selectDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            selectDom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            selectDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            selectDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            selectDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            selectDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            selectDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            selectDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            selectDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            selectDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Goods columns read the current goods master row, so later edits to a goods record
            // show up on earlier bill lines.
            selectDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            selectDom.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectDom.Columns.AddExpression("Goods.DisplayName", "Goods_DisplayName");
            selectDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            // The tax rate is read from the goods master, not stored per line. NotInclude_TaxPrice
            // and NotInclude_TaxMoney below use this current rate.
            selectDom.Columns.AddExpression("Goods.TaxRate", "TaxRate");
            selectDom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            selectDom.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");

            // Quantity in the statistic unit: the goods' StatisticUnitRatio times the line's
            // MainUnitNum. A null in either gives null. Example: a ratio of 0.5 and MainUnitNum 20
            // give 10.
            selectDom.Columns.AddExpression("Goods.StatisticUnitRatio*AccountBill_Detail.MainUnitNum", "StatisticUnitNum");

            // Price per statistic unit: RebatedMoney divided by the same product as
            // StatisticUnitNum. NULLIF turns a zero divisor into null, so a zero quantity yields
            // null instead of a divide-by-zero error. Example: RebatedMoney 100 over a statistic
            // quantity of 10 gives 10.
            selectDom.Columns.AddExpression("AccountBill_Detail.RebatedMoney/NULLIF(Goods.StatisticUnitRatio*AccountBill_Detail.MainUnitNum, 0)", "StatisticPrice");

            // The outbound store document is linked per detail line. Its type is read as
            // NamedValue<出库单类型>.
            selectDom.Columns.AddExpression("AccountBill_Detail.SaleOutStore_ID", "SaleOutStore_ID");
            selectDom.Columns.AddExpression("AccountBill_Detail.SaleOutStoreType", "SaleOutStoreType");
            // LoadTime is a header field. Its day and month text columns are added further down.
            selectDom.Columns.AddExpression("AccountBill.LoadTime", "LoadTime");

            // Alias Staff2, the bill's Staff_ID2. The properties label it 送货人员.
            selectDom.Columns.AddExpression("Staff2.ID", "Staff_ID2");
            selectDom.Columns.AddExpression("Staff2.Name", "Staff_Name2");
            // Alias Staff3, the detail line's Staff_ID3. The properties label it 司机.
            selectDom.Columns.AddExpression("Staff3.ID", "Staff_ID3");
            selectDom.Columns.AddExpression("Staff3.Name", "Staff_Name3");
            // Car is taken from the detail line. Its DriverTel is selected near the end.
            selectDom.Columns.AddExpression("Car.ID", "Car_ID");
            selectDom.Columns.AddExpression("Car.Name", "Car_Name");

            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.LoadTime, 23))", "DayOfLoadTime");
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.LoadTime, 23),7)", "MonthOfLoadTime");

            // The detail line's store. Store_Organization_ID supports filtering by the store's
            // organization.
            selectDom.Columns.AddExpression("Store.ID", "Store_ID");
            selectDom.Columns.AddExpression("Store.Code", "Store_Code");
            selectDom.Columns.AddExpression("Store.Name", "Store_Name");
            selectDom.Columns.AddExpression("Store.Organization_ID", "Store_Organization_ID");

            // The unit of the line. UnitNum is counted in this unit, and PolicyMoney and
            // BasePrice_Money multiply by UnitNum.
            selectDom.Columns.AddExpression("AccountBill_Detail.Unit", "Unit");
            selectDom.Columns.AddExpression("AccountBill_Detail.UnitNum", "UnitNum");//销售数量就是报价单位数量
            // Main-unit quantity. It is the basis for StatisticUnitNum and StatisticPrice, not
            // UnitNum.
            selectDom.Columns.AddExpression("AccountBill_Detail.MainUnitNum", "MainUnitNum");
            selectDom.Columns.AddExpression("AccountBill_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            selectDom.Columns.AddExpression("AccountBill_Detail.Price", "Price");
            selectDom.Columns.AddExpression("AccountBill_Detail.Money", "Money");//销售金额
            // Rebate is treated as a percentage in every expression below: it is divided by 100,
            // so 90 means 90 percent.
            selectDom.Columns.AddExpression("AccountBill_Detail.Rebate", "Rebate");
            selectDom.Columns.AddExpression("AccountBill_Detail.RebatedMoney", "RebatedMoney");//折后金额
            selectDom.Columns.AddExpression("AccountBill_Detail.PolicyPrice", "PolicyPrice");
            // Policy price times UnitNum, rounded to two places. Example: 3.333 × 3 = 9.999, which
            // rounds to 10.00. Either operand null gives null.
            selectDom.Columns.AddExpression("round(AccountBill_Detail.PolicyPrice *AccountBill_Detail.UnitNum ,2)", "PolicyMoney");//政策金额
            // The already rounded PolicyMoney is scaled by Rebate percent and rounded again.
            // Continuing the example, 10.00 × 85 / 100 = 8.50. A null Rebate gives null.
            selectDom.Columns.AddExpression("round(round(AccountBill_Detail.PolicyPrice *AccountBill_Detail.UnitNum ,2) *AccountBill_Detail.Rebate  / 100,2)", "RebatePolicyMoney");//折后政策金额
            // Rebate percent applied to UnitNum without rounding. Example: Rebate 90 on UnitNum 20
            // gives 18.
            selectDom.Columns.AddExpression("AccountBill_Detail.Rebate * AccountBill_Detail.UnitNum / 100", "RebateUnitNum");
            // Both sides are wrapped in isnull, so this column is never null. Example: Money 100
            // and RebatedMoney 90 give 10. A null RebatedMoney gives the full Money.
            selectDom.Columns.AddExpression("isnull(AccountBill_Detail.Money,0) - isnull(AccountBill_Detail.RebatedMoney,0)", "DiscountBalance");//折扣差异金额
            // Unit price without tax. A null or zero UnitNum returns 0 and avoids the division.
            // Otherwise RebatedMoney is divided by (1 + TaxRate/100) and then by UnitNum, without
            // rounding. Example: 113 at rate 13 gives 100, and over UnitNum 4 gives 25. A null
            // TaxRate makes this null, unlike the next column.
            selectDom.Columns.AddExpression("(case when IsNull(AccountBill_Detail.UnitNum, 0) = 0 then 0 else AccountBill_Detail.RebatedMoney / (1 + Goods.TaxRate/100)  / AccountBill_Detail.UnitNum end)", "NotInclude_TaxPrice");//不含税单价
            // A null TaxRate passes RebatedMoney through unchanged. Otherwise tax is removed and
            // the result rounded to two places, so 113 at rate 13 gives 100.00.
            selectDom.Columns.AddExpression("case when Goods.TaxRate is null then AccountBill_Detail.RebatedMoney else ROUND(AccountBill_Detail.RebatedMoney / (1 + Goods.TaxRate/100),2) end", "NotInclude_TaxMoney");//不含税金额

            selectDom.Columns.AddExpression("AccountBill_Detail.TechnicalDescribe", "TechnicalDescribe");
            selectDom.Columns.AddExpression("AccountBill_Detail.Remark", "Remark");
            selectDom.Columns.AddExpression("AccountBill_Detail.PriceSource", "PriceSource");
            // Read into a non-nullable bool property.
            selectDom.Columns.AddExpression("AccountBill_Detail.IsPresent", "IsPresent");

            // The brand catalog of the goods, with its eight ancestor levels, in the same layout
            // as Dept. Spell is selected here as well.
            selectDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            selectDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            selectDom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            selectDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            // Second catalog tree of the goods, laid out like Catalog33.
            selectDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            selectDom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            selectDom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            selectDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");

            // Null when the line has no matching base price row or that row has no price.
            selectDom.Columns.AddExpression("basePrice.Price", "BasePrice_Price");
            // BasePrice.Price times UnitNum, without rounding. It is null when the line has no
            // base price row.
            selectDom.Columns.AddExpression("basePrice.Price*AccountBill_Detail.UnitNum", "BasePrice_Money");
            // Money minus base money, with both sides wrapped in isnull. Example: Money 100 with a
            // base price of 8 on UnitNum 10 gives 100 − 80 = 20. A line without a base price row
            // gives the full Money, 100.
            selectDom.Columns.AddExpression("isnull(AccountBill_Detail.Money,0)-isnull(basePrice.Price*AccountBill_Detail.UnitNum,0)", "DiffMoney");
            // A constant: every row of this view carries 0 here. The property reads it as
            // NamedValue<帐单类型>.
            selectDom.Columns.AddExpression("0", "AccountBillType");
            // Read from the detail line's Car row, so it follows that car's current record.
            selectDom.Columns.AddExpression("Car.DriverTel", "DriverTel");


            // SaleOfferPrice and ShareExpense are per-line values copied as stored.
            selectDom.Columns.AddExpression("AccountBill_Detail.SaleOfferPrice", "SaleOfferPrice");

            selectDom.Columns.AddExpression("AccountBill_Detail.ShareExpense", "ShareExpense");
            // Header-level labels, shared by all lines of the bill.
            selectDom.Columns.AddExpression("AccountBill.Labels", "Labels");
            // Only the id is selected. The name is resolved through the Join and ReferenceTo
            // attributes on CheckOutManner_Name.
            selectDom.Columns.AddExpression("AccountBill.CheckOutManner_ID", "CheckOutManner_ID");
            selectDom.Columns.AddExpression("AccountBill.TakeGoods_Type", "TakeGoods_Type");

            // Bill-level invoicing state, the same on every line of a bill. It is 0 when both
            // InvoicedMoney and InvoicedUnitNum are null or 0. It is 2 when GoodsMoney ≤
            // InvoicedMoney and AllNum ≤ InvoicedUnitNum, and 1 otherwise. Example: GoodsMoney 100
            // with InvoicedMoney 40 gives 1, and with 100 invoiced and all units invoiced gives 2.
            // Nulls are compared as 0.
            selectDom.Columns.AddExpression("Case When ((IsNull(AccountBill.InvoicedMoney,0)=0) and IsNull(AccountBill.InvoicedUnitNum,0) = 0) then 0 when (IsNull(AccountBill.GoodsMoney,0) <= IsNull(AccountBill.InvoicedMoney,0) and (IsNull(AccountBill.AllNum,0) <= IsNull(AccountBill.InvoicedUnitNum,0))) then 2 else 1 end", "InvoiceState");
            // Taken from the joined SaleCreditPolicy row, not from the bill, so it depends on the
            // inner join on SaleCreditPolicy_ID above.
            selectDom.Columns.AddExpression("creditPolicy.CreditPolicy_ID", "CreditPolicyNew_ID");

            // Only the batch id is selected. BatchNo_Name resolves the name through its
            // attributes.
            selectDom.Columns.AddExpression("AccountBill_Detail.BatchNo_ID", "BatchNo_ID");
            // The SelectDom now holds every join and column. No filtering condition is added here.
            return selectDom;


        }

        /// <summary>
        /// 主数量
        /// </summary>
        [LogicName("主数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 主单位
        /// </summary>
        [LogicName("主单位")]
        [ReferenceTo(typeof(Goods), "MainUnit")]
        [Join("Goods_ID", "ID")]
        public string Goods_MainUnit { get; set; }

        /// <summary>
        /// Filled from Buyer.ID, so it repeats across all lines of one buyer and equals Buyer_ID.
        /// </summary>
        public long? ID { get; set; }

        /// <summary>
        /// 政策金额
        /// </summary>
        [LogicName("政策金额")]
        public Money<FendaVan.WPFFrameworks.金额>? PolicyMoney { get; set; }

        /// <summary>
        /// 折扣后政策金额
        /// </summary>
        [LogicName("折扣后政策金额")]
        public Money<FendaVan.WPFFrameworks.金额>? RebatePolicyMoney { get; set; }

        /// <summary>
        /// 政策单价
        /// </summary>
        [LogicName("政策单价")]
        public Money<decimal>? PolicyPrice { get; set; }

        /// <summary>
        /// Filled from Rebate × UnitNum / 100, without rounding.
        /// </summary>
        public Money<decimal>? RebateUnitNum { get; set; }

        /// <summary>
        /// 销售类型
        /// </summary>
        [LogicName("销售类型")]
        public long? SaleKind_ID { get; set; }

        /// <summary>
        /// 销售类型
        /// </summary>
        [LogicName("销售类型")]
        public string SaleKind_Name { get; set; }

        /// <summary>
        /// 来源单据号
        /// </summary>
        [LogicName("来源单据号")]
        public string SourceBillID { get; set; }
        /// <summary>
        /// 来源单据类型
        /// </summary>
        [LogicName("来源单据类型")]
        public string SourceBillType { get; set; }

        /// <summary>
        /// 价类
        /// </summary>
        [LogicName("价类")]
        [DFLookupTypeID(0x28)]
        public LookupValue PriceSource { get; set; }

        /// <summary>
        /// 赠品
        /// </summary>
        [LogicName("赠品")]
        public bool IsPresent { get; set; }

        /// <summary>
        /// 销售报价
        /// </summary>
        [LogicName("销售报价")]
        [DFPrompt("销售净价")]
        public Money<decimal>? SaleOfferPrice { get; set; }

        /// <summary>
        /// 运费单价
        /// </summary>
        [DFPrompt("价内费用")]
        [LogicName("运费单价")]
        public Money<decimal>? ShareExpense { get; set; }

        /// <summary>
        /// 帐单类型
        /// </summary>
        [LogicName("帐单类型")]
        public NamedValue<帐单类型> AccountBillType { get; set; }

        /// <summary>
        /// 销售底价
        /// </summary>
        [LogicName("销售底价")]
        public Money<decimal>? BasePrice_Price { get; set; }

        /// <summary>
        /// 底价金额
        /// </summary>
        [LogicName("底价金额")]
        public Money<FendaVan.WPFFrameworks.金额>? BasePrice_Money { get; set; }

        /// <summary>
        /// 差异金额
        /// </summary>
        [LogicName("差异金额")]
        public Money<FendaVan.WPFFrameworks.金额>? DiffMoney { get; set; }
        /// <summary>
        /// 不含税单价
        /// </summary>
        [LogicName("不含税单价")]
        public Money<decimal>? NotInclude_TaxPrice { get; set; }
        /// <summary>
        /// 不含税金额
        /// </summary>
        [LogicName("不含税金额")]
        public Money<FendaVan.WPFFrameworks.金额>? NotInclude_TaxMoney { get; set; }
        /// <summary>
        /// 帐单号
        /// </summary>
        [LogicName("帐单号")]
        public long? AccountBill_ID { get; set; }

        /// <summary>
        /// 合同号
        /// </summary>
        [LogicName("合同号")]
        public long? Contract_ID { get; set; }

        /// <summary>
        /// 会计单位ID
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// 送货人员
        /// </summary>
        [LogicName("送货人员")]
        public long? Staff_ID2 { get; set; }

        /// <summary>
        /// 送货人员
        /// </summary>
        [LogicName("送货人员")]
        public string Staff_Name2 { get; set; }

        /// <summary>
        /// 司机ID
        /// </summary>
        [DFPrompt("司机")]
        [LogicName("司机ID")]
        public long? Staff_ID3 { get; set; }

        /// <summary>
        /// 司机
        /// </summary>
        [DFPrompt("司机")]
        public string Staff_Name3 { get; set; }

        /// <summary>
        /// 运输车辆
        /// </summary>
        [DFPrompt("车辆")]
        [LogicName("运输车辆")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// 运输车辆
        /// </summary>
        [LogicName("运输车辆")]
        public string Car_Name { get; set; }

        /// <summary>
        /// 会计单位所属机构
        /// </summary>
        [LogicName("会计单位所属机构")]
        public long? AccountingUnit_Organization_ID { get; set; }


        /// <summary>
        /// 帐单状态
        /// </summary>
        [LogicName("帐单状态")]
        public NamedValue<单据状态> BillState { get; set; }

        /// <summary>
        /// 提货方式
        /// </summary>
        [LogicName("提货方式")]
        public NamedValue<提货方式>? TakeGoods_Type { get; set; }


        /// <summary>
        /// 系统标识
        /// </summary>
        [LogicName("系统标识")]
        public long? SystemSign_ID { get; set; }

        /// <summary>
        /// 系统标识
        /// </summary>
        [LogicName("系统标识")]
        [Join("SystemSign_ID", "ID")]
        [ReferenceTo(typeof(SystemSign), "Name")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// 系统标识所属机构
        /// </summary>
        [LogicName("系统标识所属机构")]
        [Join("SystemSign_ID", "ID")]
        [ReferenceTo(typeof(SystemSign), "Organization_ID")]
        public long? SystemSign_Organization_ID { get; set; }


        /// <summary>
        /// 创建时间
        /// </summary>
        [LogicName("创建时间")]
        public DateTime? CreateDate { get; set; }



        /// <summary>
        /// 创建时间的日期
        /// </summary>
        [LogicName("创建时间的日期")]
        public string DayOfCreateDate { get; set; }

        /// <summary>
        /// 创建时间的月份
        /// </summary>
        [LogicName("创建时间的月份")]
        public string MonthOfCreateDate { get; set; }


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
        /// 入帐时间
        /// </summary>
        [LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }


        /// <summary>
        /// 入帐时间的日期
        /// </summary>
        [DFPrompt("每日")]
        [LogicName("入帐时间的日期")]
        public string DayOfEntryTime { get; set; }

        /// <summary>
        /// 入帐时间的月份
        /// </summary>
        [DFPrompt("每月")]
        [LogicName("入帐时间的月份")]
        public string MonthOfEntryTime { get; set; }

        /// <summary>
        /// 入帐时间的年份
        /// </summary>
        [DFPrompt("每年")]
        [LogicName("入帐时间的年份")]
        public string YearOfEntryTime { get; set; }

        /// <summary>
        /// 入帐时间的周区间
        /// </summary>
        [DFPrompt("每周")]
        [LogicName("入帐时间的周区间")]
        public string WeekOfEntryTime { get; set; }

        /// <summary>
        /// 入帐时间的旬
        /// </summary>
        [DFPrompt("每旬")]
        [LogicName("入帐时间的旬")]
        public string TenDaysOfEntryTime { get; set; }

        /// <summary>
        /// 发货时间
        /// </summary>
        [LogicName("发货时间")]
        public DateTime? LoadTime { get; set; }

        /// <summary>
        /// 发货时间的日期
        /// </summary>
        [LogicName("发货时间的日期")]
        public string DayOfLoadTime { get; set; }

        /// <summary>
        /// 发货时间的月份
        /// </summary>
        [LogicName("发货时间的月份")]
        public string MonthOfLoadTime { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [LogicName("订单号")]
        public long? Order_ID { get; set; }


        /// <summary>
        /// 订单类型
        /// </summary>
        [LogicName("订单类型")]
        public NamedValue<订单类型>? OrderType { get; set; }

        /// <summary>
        /// 送货地址
        /// </summary>
        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        /// <summary>
        /// 出库单号
        /// </summary>
        [LogicName("出库单号")]
        public long? SaleOutStore_ID { get; set; }


        /// <summary>
        /// 出库单类型
        /// </summary>
        [LogicName("出库单类型")]
        public NamedValue<出库单类型>? SaleOutStoreType { get; set; }

        /// <summary>
        /// 仓库ID
        /// </summary>
        [DFPrompt("仓库")]
        [LogicName("仓库ID")]
        public long? Store_ID { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        [LogicName("仓库编号")]
        public string Store_Code { get; set; }


        /// <summary>
        /// 仓库名称
        /// </summary>
        [LogicName("仓库名称")]
        public string Store_Name { get; set; }

        /// <summary>
        /// 仓库组织
        /// </summary>
        [LogicName("仓库组织")]
        public long? Store_Organization_ID { get; set; }

        /// <summary>
        /// 销售部门ID
        /// </summary>
        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }

        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// 销售部门所属机构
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
        /// 销售地区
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
        /// 客户分类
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
        /// 销售人员
        /// </summary>
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// 销售人员所属机构
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// 销售客户
        /// </summary>
        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }


        /// <summary>
        /// 销售客户
        /// </summary>
        [Join("Buyer_ID", "ID")]
        [ReferenceTo(typeof(Buyer), "Code")]
        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        /// <summary>
        /// 销售客户
        /// </summary>
        [Join("Buyer_ID", "ID")]
        [LogicName("${购货客户}名称")]
        [ReferenceTo(typeof(Buyer), "Name")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// 销售客户
        /// </summary>
        [ReferenceTo(typeof(Buyer), "Organization_ID")]
        [Join("Buyer_ID", "ID")]
        [LogicName("${购货客户}所属机构")]
        public long? Buyer_Organization_ID { get; set; }


        /// <summary>
        /// 往来对象
        /// </summary>
        [LogicName("往来客户ID")]
        [DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }

        /// <summary>
        /// 往来对象
        /// </summary>
        [Join("HeadOffice_ID", "ID")]
        [LogicName("往来客户编号")]
        [ReferenceTo(typeof(HeadOffice), "Code")]
        public string HeadOffice_Code { get; set; }

        /// <summary>
        /// Has no column in the select. The name is looked up on HeadOffice through the
        /// HeadOffice_ID column of this view.
        /// </summary>
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Name")]
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }


        /// <summary>
        /// 客户手工创建时间
        /// </summary>
        [LogicName("购货客户手工创建时间")]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 存货分类ID
        /// </summary>
        [LogicName("存货分类ID")]
        [DFPrompt("存货分类")]
        public long? GoodsClass_ID { get; set; }

        /// <summary>
        /// 存货分类
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// 存货
        /// </summary>
        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// 存货编号
        /// </summary>
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }

        /// <summary>
        /// 存货
        /// </summary>
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// 存货显示名称
        /// </summary>
        [LogicName("存货显示名称")]
        public string Goods_DisplayName { get; set; }

        /// <summary>
        /// 辅单位
        /// </summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        [LogicName("规格")]
        public string Goods_Type { get; set; }

        /// <summary>
        /// 报价数量
        /// </summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        /// <summary>
        ///  辅单位数量
        /// </summary>
        [LogicName("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        [LogicName("价格")]
        public Money<decimal>? Price { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        [LogicName("金额")]
        public Money<FendaVan.WPFFrameworks.金额>? Money { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        [LogicName("折扣")]
        public Money<decimal>? Rebate { get; set; }

        /// <summary>
        /// 折扣后金额
        /// </summary>
        [LogicName("折扣后金额")]
        public Money<FendaVan.WPFFrameworks.金额>? RebatedMoney { get; set; }

        /// <summary>
        /// 折扣差异金额
        /// </summary>
        [LogicName("折扣差异金额")]
        public Money<FendaVan.WPFFrameworks.金额>? DiscountBalance { get; set; }


        /// <summary>
        /// 税率
        /// </summary>
        [LogicName("税率")]
        public Money<税率>? TaxRate { get; set; }

        /// <summary>
        /// 工艺描述
        /// </summary>
        [LogicName("工艺描述")]
        public string TechnicalDescribe { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [LogicName("备注")]
        public string Remark { get; set; }

        /// <summary>
        /// 单据摘要
        /// </summary>
        [LogicName("单据备注")]
        [DFPrompt("摘要")]
        public string BillRemark { get; set; }

        /// <summary>
        /// 约定结算方式ID
        /// </summary>
        [LogicName("约定结算方式")]
        public long? CheckOutManner_ID { get; set; }

        /// <summary>
        /// 约定结算方式
        /// </summary>
        [LogicName("约定结算方式")]
        [ReferenceTo(typeof(CheckOutManner), "Name")]
        [Join("CheckOutManner_ID", "ID")]
        public string CheckOutManner_Name { get; set; }

        /// <summary>
        /// 客户验收单号
        /// </summary>
        [LogicName("客户验收单号")]
        public string BuyerReceiptBillNo { get; set; }


        /// <summary>
        /// 存货品牌
        /// </summary>
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }


        /// <summary>
        /// 存货品牌拼音
        /// </summary>
        public string Catalog33_Spell { get; set; }


        /// <summary>
        /// 存货品牌名称
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// 产品线
        /// </summary>
        [DFPrompt("产品线")]
        [LogicName("产品线ID")]
        public long? Catalog34_ID { get; set; }

        /// <summary>
        /// 产品线拼音
        /// </summary>
        public string Catalog34_Spell { get; set; }

        /// <summary>
        /// 产品线名称
        /// </summary>
        [DFPrompt("产品线")]
        [LogicName("产品线名称")]
        public string Catalog34_Name { get; set; }
        /// <summary>
        /// 司机电话
        /// </summary>
        [LogicName("车辆电话")]
        public string DriverTel { get; set; }


        /// <summary>
        /// 标签
        /// </summary>
        [LogicName("标签")]
        public string Labels { get; set; }

        /// <summary>
        /// 统计单位
        /// </summary>
        [LogicName("统计单位")]
        public string StatisticUnit { get; set; }

        /// <summary>
        /// 统计单位数量
        /// </summary>
        [LogicName("统计单位数量")]
        public Money<decimal>? StatisticUnitNum { get; set; }
        /// <summary>
        /// 统计单位价格
        /// </summary>
        [LogicName("统计单位价格")]
        public Money<decimal>? StatisticPrice { get; set; }

        /// <summary>
        /// 开票状态
        /// </summary>
        [LogicName("开票状态")]
        public NamedValue<开票状态>? InvoiceState { get; set; }


        /// <summary>
        /// 运输方式ID
        /// </summary>
        [DFPrompt("运输方式")]
        [LogicName("运输方式ID")]
        public long? TransportType_ID { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        [LogicName("门店编号")]
        public string ShopNumber { get; set; }

        /// <summary>
        /// 运输方式
        /// </summary>
        [Join("TransportType_ID", "ID")]
        [ReferenceTo(typeof(TransportType), "Name")]
        [LogicName("运输方式")]
        public string TransportType_Name { get; set; }

        /// <summary>
        /// Raw ancestor ids of the bill's department, one per level, read from the Dept row itself.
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
        /// All eight level names share the display name 销售部门. Only the property name tells the
        /// levels apart, and each is null when its level id has no Dept row.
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
        /// Raw ancestor ids of the goods' class, read from the GoodsClass row.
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
        /// All eight level names share the display name 存货分类. Levels differ only by property name.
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
        /// Raw ancestor ids of the buyer's current class.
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
        /// All eight level names share the display name 客户分类. Each level is null when no BuyerClass
        /// row matches its id.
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
        /// Raw ancestor ids of the buyer's current zone.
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
        /// The zone levels carry DFPrompt rather than LogicName, and all eight share the prompt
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
        /// Raw ancestor ids of the Catalog33 row of the goods.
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
        /// All eight Catalog33 level names share the prompt 存货品牌.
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
        /// Raw ancestor ids of the Catalog34 row of the goods.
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
        /// All eight Catalog34 level names share the prompt 产品线.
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

        /// <summary>
        /// Filled from SaleCreditPolicy.CreditPolicy_ID, not from a field of the bill.
        /// </summary>
        public long? CreditPolicyNew_ID { get; set; }
        /// <summary>
        /// Has no column in the select. The name is looked up on CreditPolicy through
        /// CreditPolicyNew_ID.
        /// </summary>
        [Join("CreditPolicyNew_ID", "ID")]
        [LogicName("信用政策")]
        [ReferenceTo(typeof(CreditPolicy), "Name")]
        public string CreditPolicyNew_Name { get; set; }


        /// <summary>
        /// 客户订单号
        /// </summary>
        [ReferenceTo(typeof(AccountBill), "BuyerOrder_ID")]
        [Join("AccountBill_ID", "ID")]
        [LogicName("客户订单号")]
        public string BuyerOrder_ID { get; set; }



        /// <summary>
        /// 批号
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID { get; set; }

        /// <summary>
        /// 批号名称
        /// </summary>
        [ReferenceTo(typeof(BatchNo), "Name")]
        [LogicName("批号")]
        [Join("BatchNo_ID", "ID")]
        public string BatchNo_Name { get; set; }
    }
}
