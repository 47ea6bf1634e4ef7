/*
 * Builds the database view behind sales gross-profit reporting, in which every row is one sales
 * bill detail line enriched with its bill, buyer, goods, warehouse, product line and the eight
 * ancestor levels of the department, buyer class and goods class trees. CreateView first declares
 * one join alias per table instance and left-joins them all onto the detail table. It then filters
 * to bills whose state equals the 已审核 template value, builds the query into a SelectDom and
 * appends raw SQL column expressions, including the computed money, cost and profit figures. Each
 * column alias matches a property below, so renaming either side alone breaks the mapping.
 */
using System;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.SqlDoms;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Mapped to a view rather than a table; the SQL comes from CreateView, and the properties
    /// receive the columns whose aliases carry the same names.
    /// </summary>
    [Forks.EnterpriseServices.DomainObjects2.MapToView]
    [Forks.EnterpriseServices.DataForm.DFClass]
    [Forks.EnterpriseServices.LogicName("正大销售毛利视图")]
    public class GrossProfit_View : ICreateView
    {
        /// <summary>
        /// Returns the SELECT behind the view. Joins and the WHERE filter must be added to
        /// dQueryDom before Build(), because the columns are only appended afterwards to the built
        /// SelectDom as plain SQL text.
        /// </summary>
        public ISqlDom CreateView()
        {
            // Each alias string is the table name used inside the raw column expressions further
            // down, so an alias and every expression that mentions it must be renamed together.
            JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            JoinAlias detail = new JoinAlias("detail", typeof(AccountBill_Detail));
            JoinAlias goods = new JoinAlias("goods", typeof(Goods));
            JoinAlias saleOutStore = new JoinAlias("saleOutStore", typeof(SaleOutStore));
            JoinAlias store = new JoinAlias("store", typeof(Store));
            JoinAlias catalog34 = new JoinAlias("catalog34", typeof(Catalog));
            JoinAlias goodsClass = new JoinAlias("goodsClass", typeof(GoodsClass));
            JoinAlias dept = new JoinAlias("dept", typeof(Dept));
            // Eight extra department instances, one per tree level, so that the name of each
            // ancestor department can be read in the same row.
            JoinAlias dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias dept8 = new JoinAlias("Dept8", typeof(Dept));
            // The bare BuyerClass alias is the buyer's own class; BuyerClass1 to BuyerClass8 are
            // its ancestors at tree levels one to eight.
            JoinAlias buyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias buyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias buyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias buyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias buyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias buyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias buyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias buyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias buyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            // Same per-level pattern as the department and buyer class aliases, applied to the
            // goods class tree.
            JoinAlias goodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias goodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias goodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias goodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias goodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias goodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias goodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias goodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // The variable is named customer, but its alias is "Buyer", and the column expressions
            // refer to it by that alias.
            JoinAlias customer = new JoinAlias("Buyer", typeof(Buyer));

            // The detail table is the root of the query, so the view yields one row per detail
            // line; every join below is a LEFT join and never removes a detail row by itself.
            Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom dQueryDom = new Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom(detail);
            // Links each detail line to its bill header. The header supplies the buyer,
            // department, entry time and the BillState used in the filter.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(accountBill)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(detail, "AccountBill_ID", accountBill, "ID"));
            // Buyer is reached through the bill header, not through the detail line.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(customer)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(accountBill, "Buyer_ID", customer, "ID"));
            // Goods provides the name, code and spec, the reference price and the TaxRate used in
            // the LeftMoney calculation.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goods)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(detail, "Goods_ID", goods, "ID"));
            // Joins the goods row's own class; this alias anchors the eight goods class level
            // joins further down.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
            // This join refers to the "Buyer" alias, so it has to come after the buyer join. The
            // same order rule holds for every join that refers to an alias joined earlier.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(customer, "BuyerClass_ID", buyerClass, "ID"));
            // Joins the level-one ancestor of the buyer's class through its TreeDeep1ID. When that
            // ID is null or matches no row, the left join keeps the detail row and
            // BuyerClass_TreeDeep1Name comes out null. Levels two to eight below work the same
            // way.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass1)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep1ID", buyerClass1, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass2)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep2ID", buyerClass2, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass3)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep3ID", buyerClass3, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass4)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep4ID", buyerClass4, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass5)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep5ID", buyerClass5, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass6)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep6ID", buyerClass6, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass7)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep7ID", buyerClass7, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(buyerClass8)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(buyerClass, "TreeDeep8ID", buyerClass8, "ID"));
            // Department comes from the bill header, and its alias anchors the eight department
            // level joins that follow.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(accountBill, "Dept_ID", dept, "ID"));
            // Dept1 to Dept8 resolve the department's TreeDeep1ID to TreeDeep8ID into rows whose
            // names fill Dept_TreeDeep1Name to Dept_TreeDeep8Name. A null level ID yields a null
            // name.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept1)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept2)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept3)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept4)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept5)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept6)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept7)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(dept8)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));
            // Same per-level resolution as for departments, here for the goods class tree, which
            // feeds GoodsClass_TreeDeep1Name to GoodsClass_TreeDeep8Name.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass1)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep1ID", goodsClass1, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass2)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep2ID", goodsClass2, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass3)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep3ID", goodsClass3, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass4)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep4ID", goodsClass4, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass5)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep5ID", goodsClass5, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass6)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep6ID", goodsClass6, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass7)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep7ID", goodsClass7, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goodsClass8)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goodsClass, "TreeDeep8ID", goodsClass8, "ID"));
            // The product line is read from the goods row's Catalog34_ID.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(catalog34)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goods, "Catalog34_ID", catalog34, "ID"));
            // The warehouse is reached in two steps: from the detail line to its sale-out-store
            // record, then from that record's Store_ID to the store. A detail line with no
            // SaleOutStore_ID gets null Store_ID and Store_Name.
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(saleOutStore)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(detail, "SaleOutStore_ID", saleOutStore, "ID"));
            dQueryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(store)
            , Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(saleOutStore, "Store_ID", store, "ID"));
            // Keeps only bills in the 已审核 state. The filter tests a column of the left-joined
            // bill, so a detail row with no matching bill has a null BillState, fails the equality
            // and drops out of the view.
            dQueryDom.Where.Conditions.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(accountBill, "BillState", NameValueTemplate.单据状态.已审核));


            // Build turns the joined query into a SelectDom. The cast assumes Build returns that
            // type here, and the raw expressions added from now on are written against the alias
            // names declared above.
            Forks.EnterpriseServices.SqlDoms.SelectDom select = (Forks.EnterpriseServices.SqlDoms.SelectDom)dQueryDom.Build();

            // The second argument of each AddExpression is the output column name, and it must
            // equal the name of a property on this class.
            select.Columns.AddExpression("accountBill.EntryTime", "EntryTime");
            select.Columns.AddExpression("accountBill.ID", "AccountBill_ID");
            select.Columns.AddExpression("accountBill.Buyer_ID", "Buyer_ID");
            // The view's ID column is the buyer's ID, not the detail or bill ID. It equals
            // Buyer_ID whenever the buyer row is found and is null when it is not.
            select.Columns.AddExpression("Buyer.ID", "ID");
            select.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            select.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            select.Columns.AddExpression("accountBill.HeadOffice_ID", "HeadOffice_ID");
            select.Columns.AddExpression("accountBill.AccountingUnit_ID", "AccountingUnit_ID");
            select.Columns.AddExpression("catalog34.ID", "Catalog34_ID");
            select.Columns.AddExpression("catalog34.Name", "Catalog34_Name");
            select.Columns.AddExpression("goods.Code", "Goods_Code");
            select.Columns.AddExpression("goods.ID", "Goods_ID");
            select.Columns.AddExpression("goods.Name", "Goods_Name");
            select.Columns.AddExpression("goods.DisplayName", "Goods_DisplayName");
            // The goods reference price is exposed as ReferedCostPrice, the unit cost used for the
            // ReferedCost and ReferedProfit columns below.
            select.Columns.AddExpression("goods.ReferedPrice", "ReferedCostPrice");
            select.Columns.AddExpression("goods.Type", "Goods_Type");
            select.Columns.AddExpression("goodsClass.ID", "GoodsClass_ID");
            select.Columns.AddExpression("goodsClass.Name", "GoodsClass_Name");
            select.Columns.AddExpression("goods.SecondaryUnit1", "SecondaryUnit1");
            select.Columns.AddExpression("store.ID", "Store_ID");
            select.Columns.AddExpression("store.Name", "Store_Name");


            // Both of these columns read detail.AvgCostPrice, so LastAvgCostPrice and
            // CurrentAvgCostPrice hold the same value in every row.
            select.Columns.AddExpression("detail.AvgCostPrice", "LastAvgCostPrice");
            select.Columns.AddExpression("detail.AvgCostPrice", "CurrentAvgCostPrice");
            select.Columns.AddExpression("detail.IsPresent", "IsPresent");

            select.Columns.AddExpression("detail.Price", "Price");
            select.Columns.AddExpression("detail.MainUnitNum", "MainUnitNum");
            select.Columns.AddExpression("detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            select.Columns.AddExpression("detail.Unit", "Unit");
            select.Columns.AddExpression("detail.UnitNum", "UnitNum");
            // Discounted amount: a null Rebate counts as 100, i.e. no discount. For example, Money
            // 200 with Rebate 90 gives 200*90*0.01 = 180, and with Rebate null it stays 200.
            select.Columns.AddExpression("detail.Money*isNull(detail.Rebate,100)*0.01", "Money");
            // Discounted amount with tax removed, where a null goods TaxRate counts as 0.
            // Continuing the example above, 180 with TaxRate 13 gives 180/1.13 ≈ 159.29, and with
            // TaxRate null it stays 180.
            select.Columns.AddExpression("detail.Money*isNull(detail.Rebate,100)*0.01/(1+isNull(goods.TaxRate,0)*0.01)", "LeftMoney");
            // Carried-over cost is the detail's average cost price times UnitNum, the quoted-unit
            // quantity, not MainUnitNum. For example, 12.5 * 10 = 125. If either operand is NULL,
            // SQL yields NULL.
            select.Columns.AddExpression("detail.AvgCostPrice*detail.UnitNum", "AvgCost");
            // Carried-over profit is the discounted amount from the Money column minus AvgCost; it
            // is not computed from LeftMoney, so tax is still included. With the figures above,
            // 180 - 125 = 55. A NULL cost makes the profit NULL.
            select.Columns.AddExpression("detail.Money*isNull(detail.Rebate,100)*0.01-detail.AvgCostPrice*detail.UnitNum", "AvgProfit");
            // Reference cost uses the goods reference price and also multiplies by UnitNum.
            select.Columns.AddExpression("goods.ReferedPrice*detail.UnitNum", "ReferedCost");
            // Reference profit is the discounted amount minus the reference cost. For example, 180
            // - 11*10 = 70; it is NULL when ReferedPrice or UnitNum is NULL.
            select.Columns.AddExpression("detail.Money*isNull(detail.Rebate,100)*0.01-goods.ReferedPrice*detail.UnitNum", "ReferedProfit");




            // Exposes the department's own level IDs so that rows can be grouped or filtered by
            // any ancestor department without further joins.
            select.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            select.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            select.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            select.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            select.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            select.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            select.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            select.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            select.Columns.AddExpression("Dept.ID", "Dept_ID");
            select.Columns.AddExpression("Dept.Name", "Dept_Name");
            // Names of the department's ancestors at each level, read from the Dept1 to Dept8
            // joins.
            select.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            select.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            select.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            select.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            select.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            select.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            select.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            select.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            select.Columns.AddExpression("Dept.Depth", "Dept_Depth");



            // Level IDs of the goods class tree, taken from the goods row's own class.
            select.Columns.AddExpression("goodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            select.Columns.AddExpression("goodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            select.Columns.AddExpression("goodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            select.Columns.AddExpression("goodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            select.Columns.AddExpression("goodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            select.Columns.AddExpression("goodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            select.Columns.AddExpression("goodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            select.Columns.AddExpression("goodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Ancestor goods class names, one per level alias.
            select.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            select.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            select.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            select.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            select.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            select.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            select.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            select.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");

            // The buyer's own class ID and name, followed by the names of its ancestors at each
            // level.
            select.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            select.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            select.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            select.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            select.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            select.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            select.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            select.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            select.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            select.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");

            // Level IDs of the buyer class tree, matching the BuyerClass_TreeDeepNID properties.
            select.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");

            // Returns the built SelectDom with its extra columns.
            return select;
        }
        /// <summary>
        /// Filled from the column aliased "ID", which is the buyer's ID and not a key of the detail
        /// line.
        /// </summary>
        public long? ID { get; set; }
        /// <summary>
        ///赠品
        /// </summary>
        [Forks.EnterpriseServices.LogicName("赠品")]
        public bool IsPresent { get; set; }
        /// <summary>
        ///购货客户
        /// </summary>
        [Forks.EnterpriseServices.LogicName("购货客户")]
        public long? Buyer_ID { get; set; }
        /// <summary>
        ///往来客户
        /// </summary>
        [Forks.EnterpriseServices.LogicName("往来客户")]
        public long? HeadOffice_ID { get; set; }
        /// <summary>
        ///入帐时间
        /// </summary>
        [Forks.EnterpriseServices.LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }

        /// <summary>
        ///会计单位
        /// </summary>
        [Forks.EnterpriseServices.LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }
        /// <summary>
        ///会计单位
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("AccountingUnit_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(AccountingUnit), "Name")]
        [Forks.EnterpriseServices.LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }


        /// <summary>
        /// 销售部门
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门ID")]
        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }
        /// <summary>
        /// Filled from Dept.Name, the department recorded on the bill header.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Not among the columns built in CreateView. The attributes join the selected Dept_ID to
        /// Dept.ID and reference its Organization_ID, so this property depends on Dept_ID remaining
        /// in the view.
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("Dept_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }



        /// <summary>
        ///账单号
        /// </summary>
        [Forks.EnterpriseServices.LogicName("账单号")]
        public long? AccountBill_ID { get; set; }
        /// <summary>
        /// The goods row's direct class, as opposed to the per-level ancestor classes further
        /// below.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货分类")]
        public long? GoodsClass_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        [Forks.EnterpriseServices.LogicName("存货规格")]
        public string Goods_Type { get; set; }

        [Forks.EnterpriseServices.LogicName("仓库")]
        public long? Store_ID { get; set; }
        [Forks.EnterpriseServices.LogicName("仓库")]
        public string Store_Name { get; set; }

        [Forks.EnterpriseServices.LogicName("产品线")]
        public long? Catalog34_ID { get; set; }
        [Forks.EnterpriseServices.LogicName("产品线")]
        public string Catalog34_Name { get; set; }
        /// <summary>
        /// 存货ID
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// 存货名称
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// 存货显示名
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货显示名称")]
        public string Goods_DisplayName { get; set; }


        /// <summary>
        /// 存货编号
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货编号")]
        public string Goods_Code { get; set; }

        /// <summary>
        /// 结转成本单价
        /// </summary>
        [Forks.EnterpriseServices.LogicName("结转成本单价")]
        public Money<decimal>? LastAvgCostPrice { get; set; }

        /// <summary>
        /// 本月成本单价
        /// </summary>
        [Forks.EnterpriseServices.LogicName("本月成本单价")]
        public Money<decimal>? CurrentAvgCostPrice { get; set; }


        /// <summary>
        /// 数量
        /// </summary>
        [Forks.EnterpriseServices.LogicName("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        [Forks.EnterpriseServices.LogicName("金额")]
        public Money<金额>? Money { get; set; }
        /// <summary>
        /// 折扣去税金额
        /// </summary>
        [Forks.EnterpriseServices.LogicName("折扣去税金额")]
        public Money<金额>? LeftMoney { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单价")]
        public Money<decimal>? Price { get; set; }


        [Forks.EnterpriseServices.DataForm.DFPrompt("辅单位")]
        [Forks.EnterpriseServices.LogicName("辅单位")]
        public string SecondaryUnit1 { get; set; }


        [Forks.EnterpriseServices.DataForm.DFPrompt("辅数量")]
        [Forks.EnterpriseServices.LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        /// <summary>
        /// 报价单位
        /// </summary>
        [Forks.EnterpriseServices.LogicName("报价单位")]
        public string Unit { get; set; }

        /// <summary>
        /// 报价数量
        /// </summary>
        [Forks.EnterpriseServices.LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }


        /// <summary>
        /// Unit reference price from goods.ReferedPrice, the basis of ReferedCost.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("参考成本单价")]
        public Money<金额>? ReferedCostPrice { get; set; }
        /// <summary>
        /// ReferedPrice * UnitNum; null when either factor is null.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("参考成本")]
        public Money<金额>? ReferedCost { get; set; }
        /// <summary>
        /// Discounted amount minus ReferedCost.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("参考利润")]
        public Money<金额>? ReferedProfit { get; set; }

        /// <summary>
        /// AvgCostPrice * UnitNum, computed in the view's SQL.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("结转成本")]
        public Money<金额>? AvgCost { get; set; }
        /// <summary>
        /// Discounted amount minus AvgCost; because it is based on the Money column, tax is still
        /// included.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("结转利润")]
        public Money<金额>? AvgProfit { get; set; }
        /// <summary>
        /// 客户分类
        /// </summary>
        [Forks.EnterpriseServices.LogicName("客户分类ID")]
        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }
        /// <summary>
        /// Name of the buyer's own class, before any level resolution.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }


        /// <summary>
        /// Department level IDs; they have no LogicName and are used as keys for grouping or
        /// filtering.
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
        /// Every department level name shares the same LogicName, so the level is told apart only
        /// by the property name.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }

        /// <summary>
        /// Goods class level IDs, copied directly from the goods class row.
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
        /// Ancestor goods class names, one per tree level; each is null where that level's ID is
        /// null or matches no row.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("1级存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }
        [Forks.EnterpriseServices.LogicName("2级存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }
        [Forks.EnterpriseServices.LogicName("3级存货分类")]
        public string GoodsClass_TreeDeep3Name { get; set; }
        [Forks.EnterpriseServices.LogicName("4级存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }
        [Forks.EnterpriseServices.LogicName("5级存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }
        [Forks.EnterpriseServices.LogicName("6级存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }
        [Forks.EnterpriseServices.LogicName("7级存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }
        [Forks.EnterpriseServices.LogicName("8级存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }


        /// <summary>
        /// Buyer class level IDs, copied from the buyer's class row.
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
        /// Ancestor buyer class names, filled through the BuyerClass1 to BuyerClass8 joins.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("1级客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }
        [Forks.EnterpriseServices.LogicName("2级客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }
        [Forks.EnterpriseServices.LogicName("3级客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }
        [Forks.EnterpriseServices.LogicName("4级客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }
        [Forks.EnterpriseServices.LogicName("5级客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }
        [Forks.EnterpriseServices.LogicName("6级客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }
        [Forks.EnterpriseServices.LogicName("7级客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }
        [Forks.EnterpriseServices.LogicName("8级客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Taken from the "Buyer" alias joined through the bill header's Buyer_ID.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("购货客户")]
        public string Buyer_Name { get; set; }
        [Forks.EnterpriseServices.LogicName("购货客户编码")]
        public string Buyer_Code { get; set; }
        /// <summary>
        /// Not built in CreateView. The attributes join the selected HeadOffice_ID to HeadOffice.ID
        /// and reference its Name, so HeadOffice_ID has to stay in the view.
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("HeadOffice_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(HeadOffice), "Name")]
        [Forks.EnterpriseServices.LogicName("往来客户")]
        public string HeadOffice_Name { get; set; }
        /// <summary>
        /// Same join as HeadOffice_Name above, here referencing the head office Code.
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("HeadOffice_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(HeadOffice), "Code")]
        [Forks.EnterpriseServices.LogicName("往来客户编码")]
        public string HeadOffice_Code { get; set; }
    }
}
