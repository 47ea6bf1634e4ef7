/*
 * Builds the SQL select statement behind a sales-analysis view, with one row per account bill
 * detail line. Each row also carries that line's bill, goods, buyer, department, staff, outbound
 * store record, store, car and base price data. CreateView first declares a named join alias for
 * every table it reaches. It then adds the joins and the where filter to a DQueryDom and calls
 * Build to turn that query into a SelectDom. Only after Build does it append the output columns,
 * written as SQL text that names the aliases by their string names. Every alias and query object
 * is created fresh on each call, so calls share no state.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DomainObjects2;
namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// Sales analysis view over account bill detail lines. It derives from UnitSaleAnalyse_View and
    /// implements ICreateView, whose single member CreateView supplies the statement. The class
    /// declares no fields of its own.
    /// </summary>
    [LogicName("帐单(销售分析)_存货明细_视图")]
    [MapToView]
    [DFClass]
    public class UnitSaleAnalyse_AccountBill_View : UnitSaleAnalyse_View,ICreateView
    {
        #region ICreateView 成员
        /// <summary>
        /// Returns the built SelectDom typed as ISqlDom. The steps run in a fixed order: aliases,
        /// joins, where condition, Build, then columns. Columns are appended to the SelectDom that
        /// Build returns, so they can only be added after Build. Each join's condition refers to
        /// aliases joined before it, so a join cannot be moved above the join that brings in the
        /// alias it reads.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first constructor argument is the alias text used in the generated SQL. The
            // column strings further down, such as AccountBill_Detail.Unit or Goods.TaxRate, refer
            // to these exact names. Renaming an alias therefore means editing every string that
            // uses it as well.
            JoinAlias AccountBill_DetailAlias = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
            JoinAlias AccountBillAlias = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias GoodsAlias = new JoinAlias("Goods", typeof(Goods));
            JoinAlias GoodsClassAlias = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // GoodsClass1 to GoodsClass8 all map the GoodsClass type under different names. Each
            // depth of the class path is joined as its own copy of the table, and each copy needs
            // its own alias so that its Name can be picked out in the select list.
            JoinAlias GoodsClass1Alias = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias GoodsClass2Alias = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias GoodsClass3Alias = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias GoodsClass4Alias = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias GoodsClass5Alias = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias GoodsClass6Alias = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias GoodsClass7Alias = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias GoodsClass8Alias = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // Catalog33 and Catalog34 are two separate catalog trees on the goods, reached through
            // Goods.Catalog33_ID and Goods.Catalog34_ID. Each tree has its own set of eight depth
            // aliases.
            JoinAlias Catalog33Alias = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias Catalog331Alias = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias Catalog332Alias = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias Catalog333Alias = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias Catalog334Alias = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias Catalog335Alias = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias Catalog336Alias = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias Catalog337Alias = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias Catalog338Alias = new JoinAlias("Catalog338", typeof(Catalog));
            JoinAlias Catalog34Alias = new JoinAlias("Catalog34", typeof(Catalog));
            JoinAlias Catalog341Alias = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias Catalog342Alias = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias Catalog343Alias = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias Catalog344Alias = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias Catalog345Alias = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias Catalog346Alias = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias Catalog347Alias = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias Catalog348Alias = new JoinAlias("Catalog348", typeof(Catalog));
            JoinAlias BuyerAlias = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias ZoneAlias = new JoinAlias("Zone", typeof(Zone));
            JoinAlias Zone1Alias = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias Zone2Alias = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias Zone3Alias = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias Zone4Alias = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias Zone5Alias = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias Zone6Alias = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias Zone7Alias = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias Zone8Alias = new JoinAlias("Zone8", typeof(Zone));
            JoinAlias BuyerClassAlias = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias BuyerClass1Alias = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias BuyerClass2Alias = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias BuyerClass3Alias = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias BuyerClass4Alias = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias BuyerClass5Alias = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias BuyerClass6Alias = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias BuyerClass7Alias = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias BuyerClass8Alias = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            JoinAlias DeptAlias = new JoinAlias("Dept", typeof(Dept));
            JoinAlias Dept1Alias = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias Dept2Alias = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias Dept3Alias = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias Dept4Alias = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias Dept5Alias = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias Dept6Alias = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias Dept7Alias = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias Dept8Alias = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias StaffAlias = new JoinAlias("Staff", typeof(Staff));
            JoinAlias Staff2Alias = new JoinAlias("Staff2", typeof(Staff));
            JoinAlias Staff3Alias = new JoinAlias("Staff3", typeof(Staff));
            // Named SaleOutStore but typed as AccountBill_Detail_Union_View. Its join matches both
            // SaleOutStore_ID and SaleOutStoreType against this view's ID and SaleOutStoreType, so
            // an ID alone cannot pair a line with a row of another type. LoadTime, DriverTel,
            // Store_ID, Car_ID, Staff_ID2 and Staff_ID3 are all read from it.
            JoinAlias SaleOutStoreAlias = new JoinAlias("SaleOutStore", typeof(AccountBill_Detail_Union_View));
            JoinAlias StoreAlias = new JoinAlias("Store", typeof(Store));
            JoinAlias AccountingUnitAlias = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias CarAlias = new JoinAlias("Car", typeof(Car));
            // The lower-case basePrice is the alias text used by the BasePrice_Price,
            // BasePrice_Money and DiffMoney expressions, so those strings must spell it the same
            // way. Its join matches both BasePrice_ID and Goods_ID, so each line picks the base
            // price detail for its own price list and goods. The join is inner, so a line with no
            // such row is left out of the view.
            JoinAlias basePriceAlias = new JoinAlias("basePrice", typeof(BasePrice_Detail));
            // The bill detail line is the root, so the view has one row per detail line,
            // multiplied only by the base price join. Every join added below but the TreeDeepNID
            // level joins is inner, so a line appears only when every other referenced row exists.
            // The where clause also keeps only lines whose InnerTransferIn_ID is null.
            DQueryDom dquery = new DQueryDom(AccountBill_DetailAlias);
            //------------------连接存货
            dquery.From.AddJoin(JoinType.Inner,
                 new DQDmoSource(GoodsAlias),
                 DQCondition.EQ(AccountBill_DetailAlias, "Goods_ID",
                 GoodsAlias, "ID")
                 );
            //------------------连接存货分类
            dquery.From.AddJoin(JoinType.Inner,
                 new DQDmoSource(GoodsClassAlias),
                 DQCondition.EQ(GoodsAlias, "GoodsClass_ID",
                 GoodsClassAlias, "ID")
                 );
            // Each TreeDeepNID join reads the ancestor at that depth of the goods class path.
            // Since these are left joins, a class with a null TreeDeepNID for any of the eight
            // depths keeps its lines, with a null name at that depth. The same rule holds for the
            // catalog, zone, buyer class and department trees below.
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass1Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep1ID",
                 GoodsClass1Alias, "ID")
                 );
            // Depth 2 of the goods class path. Every depth follows this pattern, and only the
            // TreeDeepNID column and the alias number change. Adding a ninth depth would need a
            // new alias, a join here, and matching name and ID columns in the select list.
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass2Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep2ID",
                 GoodsClass2Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass3Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep3ID",
                 GoodsClass3Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass4Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep4ID",
                 GoodsClass4Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass5Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep5ID",
                 GoodsClass5Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass6Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep6ID",
                 GoodsClass6Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass7Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep7ID",
                 GoodsClass7Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(GoodsClass8Alias),
                 DQCondition.EQ(GoodsClassAlias, "TreeDeep8ID",
                 GoodsClass8Alias, "ID")
                 );
            //---------------存货标准分类
            dquery.From.AddJoin(JoinType.Inner,
                 new DQDmoSource(Catalog33Alias),
                 DQCondition.EQ(GoodsAlias, "Catalog33_ID",
                 Catalog33Alias, "ID")
                 );
            // The depth joins for the Catalog33 tree hang off Catalog33 itself, not off Goods.
            // They can only resolve after the inner Catalog33 join above has matched.
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog331Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep1ID",
                 Catalog331Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog332Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep2ID",
                 Catalog332Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog333Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep3ID",
                 Catalog333Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog334Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep4ID",
                 Catalog334Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog335Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep5ID",
                 Catalog335Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog336Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep6ID",
                 Catalog336Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog337Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep7ID",
                 Catalog337Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog338Alias),
                 DQCondition.EQ(Catalog33Alias, "TreeDeep8ID",
                 Catalog338Alias, "ID")
                 );
            // Inner join: a goods row with no matching Catalog34 row drops all of its bill lines
            // from the view. The same happens when Catalog33 or the goods class is missing.
            dquery.From.AddJoin(JoinType.Inner,
                 new DQDmoSource(Catalog34Alias),
                 DQCondition.EQ(GoodsAlias, "Catalog34_ID",
                 Catalog34Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog341Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep1ID",
                 Catalog341Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog342Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep2ID",
                 Catalog342Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog343Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep3ID",
                 Catalog343Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog344Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep4ID",
                 Catalog344Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog345Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep5ID",
                 Catalog345Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog346Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep6ID",
                 Catalog346Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog347Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep7ID",
                 Catalog347Alias, "ID")
                 );
            dquery.From.AddJoin(JoinType.Left,
                 new DQDmoSource(Catalog348Alias),
                 DQCondition.EQ(Catalog34Alias, "TreeDeep8ID",
                 Catalog348Alias, "ID")
                 );
            //-------------连接帐单
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(AccountBillAlias),
                DQCondition.EQ(AccountBill_DetailAlias, "AccountBill_ID",
                AccountBillAlias, "ID")
                );
            // The accounting unit comes from the bill header. Every detail line of one bill
            // therefore shows the same AccountingUnit_Name and AccountingUnit_Organization_ID.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(AccountingUnitAlias),
                DQCondition.EQ(AccountBillAlias, "AccountingUnit_ID",
                AccountingUnitAlias, "ID")
                );
            // Buyer is joined from the bill header. The zone and buyer class joins that follow
            // read their keys from Buyer, so they must stay after this join.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(BuyerAlias),
                DQCondition.EQ(AccountBillAlias, "Buyer_ID",
                BuyerAlias, "ID")
                );
            // Zone is taken from the buyer row, not from the bill. The view is a live join, so a
            // change to a buyer's Zone_ID moves all of that buyer's earlier lines to the new zone
            // in this view.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(ZoneAlias),
                DQCondition.EQ(BuyerAlias, "Zone_ID",
                ZoneAlias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone1Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep1ID",
                Zone1Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone2Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep2ID",
                Zone2Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone3Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep3ID",
                Zone3Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone4Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep4ID",
                Zone4Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone5Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep5ID",
                Zone5Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone6Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep6ID",
                Zone6Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone7Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep7ID",
                Zone7Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Zone8Alias),
                DQCondition.EQ(ZoneAlias, "TreeDeep8ID",
                Zone8Alias, "ID")
                );
            // Buyer class likewise comes from the buyer row. This join is inner, so a buyer whose
            // BuyerClass_ID is null or matches no row loses all of its lines.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(BuyerClassAlias),
                DQCondition.EQ(BuyerAlias, "BuyerClass_ID",
                BuyerClassAlias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass1Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep1ID",
                BuyerClass1Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass2Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep2ID",
                BuyerClass2Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass3Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep3ID",
                BuyerClass3Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass4Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep4ID",
                BuyerClass4Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass5Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep5ID",
                BuyerClass5Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass6Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep6ID",
                BuyerClass6Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass7Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep7ID",
                BuyerClass7Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(BuyerClass8Alias),
                DQCondition.EQ(BuyerClassAlias, "TreeDeep8ID",
                BuyerClass8Alias, "ID")
                );
            // Department and staff are read from the bill header. The second and third staff
            // further down come from the outbound store record instead.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(DeptAlias),
                DQCondition.EQ(AccountBillAlias, "Dept_ID",
                DeptAlias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept1Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep1ID",
                Dept1Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept2Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep2ID",
                Dept2Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept3Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep3ID",
                Dept3Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept4Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep4ID",
                Dept4Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept5Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep5ID",
                Dept5Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept6Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep6ID",
                Dept6Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept7Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep7ID",
                Dept7Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Left,
                new DQDmoSource(Dept8Alias),
                DQCondition.EQ(DeptAlias, "TreeDeep8ID",
                Dept8Alias, "ID")
                );
            // The Staff alias is the bill's own staff. Staff2 and Staff3 are separate aliases of
            // the same type, so that three staff names can sit in one row.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(StaffAlias),
                DQCondition.EQ(AccountBillAlias, "Staff_ID",
                StaffAlias, "ID")
                );
            //-------------连接出库单
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(SaleOutStoreAlias),
                DQCondition.And(
                DQCondition.EQ(AccountBill_DetailAlias, "SaleOutStore_ID",
                SaleOutStoreAlias, "ID"),
                DQCondition.EQ(AccountBill_DetailAlias, "SaleOutStoreType",
                SaleOutStoreAlias, "SaleOutStoreType"))
                );
            // Store is reached through the outbound store record, so its key depends on the
            // SaleOutStore join above matching first.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(StoreAlias),
                DQCondition.EQ(SaleOutStoreAlias, "Store_ID",
                StoreAlias, "ID")
                );
            // Inner join on Car_ID: an outbound record whose Car_ID is null or matches no Car row
            // hides its bill lines from the view.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(CarAlias),
                DQCondition.EQ(SaleOutStoreAlias, "Car_ID",
                CarAlias, "ID")
                );
            // Staff_ID2 and Staff_ID3 are columns of the outbound store view. Both joins are
            // inner, so both must point at existing staff rows for the line to appear.
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(Staff2Alias),
                DQCondition.EQ(SaleOutStoreAlias, "Staff_ID2",
                Staff2Alias, "ID")
                );
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(Staff3Alias),
                DQCondition.EQ(SaleOutStoreAlias, "Staff_ID3",
                Staff3Alias, "ID")
                );
            //----------基本价
            dquery.From.AddJoin(JoinType.Inner,
                new DQDmoSource(basePriceAlias),
                DQCondition.And(
                DQCondition.EQ(AccountBill_DetailAlias, "BasePrice_ID",
                basePriceAlias, "BasePrice_ID"), 
                DQCondition.EQ(AccountBill_DetailAlias, "Goods_ID",
                basePriceAlias, "Goods_ID"))
                );
            //Where过滤
            ((DQGroupCondition)dquery.Where).Conditions.Add(DQCondition.IsNull(DQExpression.Field(AccountBill_DetailAlias, "InnerTransferIn_ID")));
            //--创建SQL
            SelectDom selectView = (SelectDom)dquery.Build(DbProviderType.Default);
            //--增加列
            selectView.Columns.AddExpression("AccountBill.ID", "AccountBill_ID");
            // The first argument is SQL text over the join aliases, and the second is the column
            // name in the view. Header fields such as Contract_ID and BillState repeat on every
            // detail line of the same bill.
            selectView.Columns.AddExpression("AccountBill.Contract_ID", "Contract_ID");
            selectView.Columns.AddExpression("AccountBill.AccountingUnit_ID", "AccountingUnit_ID");
            selectView.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            selectView.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            selectView.Columns.AddExpression("AccountBill.BillState", "BillState");
            selectView.Columns.AddExpression("AccountBill.SystemSign_ID", "SystemSign_ID");
            selectView.Columns.AddExpression("AccountBill.OrderTime", "OrderTime");
            // The bill's Summary is exposed as BillRemark. The detail line's own Remark is exposed
            // as Remark further down, so the two remark fields do not clash.
            selectView.Columns.AddExpression("AccountBill.Summary", "BillRemark");
            // Style 23 of Convert gives yyyy-mm-dd, so DayOfOrderTime is the order date without
            // its time. Taking the left seven characters then keeps yyyy-mm for MonthOfOrderTime.
            // The same pair recurs for CreateDate, ArriveTime, EntryTime and LoadTime. These
            // labels are text, and their fixed-width format makes string order match date order.
            selectView.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.OrderTime, 23))", "DayOfOrderTime");
            selectView.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.OrderTime, 23),7)", "MonthOfOrderTime");
            selectView.Columns.AddExpression("AccountBill.CreateDate", "CreateDate");
            selectView.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.CreateDate, 23))", "DayOfCreateDate");
            selectView.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.CreateDate, 23),7)", "MonthOfCreateDate");
            // Where ArriveTime is null, its day and month labels are null too, because Convert and
            // Left of null both give null. The same holds for the other date labels.
            selectView.Columns.AddExpression("AccountBill.ArriveTime", "ArriveTime");
            selectView.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.ArriveTime, 23))", "DayOfArriveTime");
            selectView.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.ArriveTime, 23),7)", "MonthOfArriveTime");
            selectView.Columns.AddExpression("AccountBill.EntryTime", "EntryTime");
            selectView.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.EntryTime, 23))", "DayOfEntryTime");
            selectView.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),7)", "MonthOfEntryTime");
            // Taking the left four characters keeps the yyyy part, which gives a year label for
            // the entry time. Order, create, arrive and load times get day and month labels but no
            // year.
            selectView.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),4)", "YearOfEntryTime");
            // Week label for the entry time, shaped as "first day～last day". The term
            // (datepart(weekday, x) + @@datefirst - 1) % 7 gives 0 for Sunday, 1 for Monday and so
            // on up to 6 for Saturday, whatever DATEFIRST the session uses. That keeps the label
            // stable across connections with different language or DATEFIRST settings. The start
            // is x - (n + 6) % 7 and the end is six days after it. For a Wednesday (n = 3) that is the Monday
            // two days before through the Sunday four days after. For a Sunday (n = 0) it is the
            // Monday six days before through that Sunday. Style 23 drops the time part, so only the calendar
            // day shows. The column reference entrytime is unqualified, so it relies on only one
            // joined source having a column of that name. The separator between the two dates is a
            // full-width tilde, and filters or reports that split this label must use the same
            // character.
            selectView.Columns.AddExpression("convert(nvarchar(10), dateadd(day,0-(datepart(weekday,entrytime)+@@datefirst+5)%7,entrytime),23)+'～'+convert(nvarchar(10),dateadd(day,6-(datepart(weekday,entrytime)+@@datefirst+5)%7,entrytime),23)", "WeekOfEntryTime");
            selectView.Columns.AddExpression("AccountBill.Order_ID", "Order_ID");
            selectView.Columns.AddExpression("AccountBill.OrderType", "OrderType");
            selectView.Columns.AddExpression("AccountBill.DeliverAddress", "DeliverAddress");
            // Dept_ID and Dept_Name describe the bill's own department. The eight name columns
            // that follow come from the left-joined depth aliases.
            selectView.Columns.AddExpression("Dept.ID", "Dept_ID");
            selectView.Columns.AddExpression("Dept.Name", "Dept_Name");
            selectView.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectView.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectView.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectView.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectView.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectView.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectView.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectView.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // The depth IDs are read from the Dept row itself, not from the depth joins. An ID can
            // therefore be present while the matching name column is null, when that TreeDeepNID
            // points at no existing department.
            selectView.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectView.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectView.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectView.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectView.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectView.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectView.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectView.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // The zone, buyer class and goods class blocks use the same layout as the department
            // block: the row's own ID and name, then eight depth names, then eight depth IDs taken
            // from the row itself.
            selectView.Columns.AddExpression("Zone.ID", "Zone_ID");
            selectView.Columns.AddExpression("Zone.Name", "Zone_Name");
            selectView.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            selectView.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            selectView.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            selectView.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            selectView.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            selectView.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            selectView.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            selectView.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            selectView.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            selectView.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            selectView.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            selectView.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            selectView.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            selectView.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            selectView.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            selectView.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            selectView.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            selectView.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            selectView.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            selectView.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            selectView.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            selectView.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            selectView.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            selectView.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            selectView.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            selectView.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            selectView.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Staff_ID and Staff_Name are the bill header's staff, joined through
            // AccountBill.Staff_ID.
            selectView.Columns.AddExpression("Staff.ID", "Staff_ID");
            selectView.Columns.AddExpression("Staff.Name", "Staff_Name");
            // Buyer_Organization_ID sits beside AccountingUnit_Organization_ID and
            // Store_Organization_ID, which gives the view three separate organization columns
            // taken from three different rows.
            selectView.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            selectView.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            selectView.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            selectView.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
            // GoodsClass is the goods' own class, reached through Goods.GoodsClass_ID. Its depth
            // names come from the left joins on its TreeDeepNID fields.
            selectView.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            selectView.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            selectView.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            selectView.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            selectView.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            selectView.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            selectView.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            selectView.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            selectView.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            selectView.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selectView.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // Goods_TaxRate is the same rate that the tax-free price and money columns below use
            // to strip tax from RebatedMoney.
            selectView.Columns.AddExpression("Goods.ID", "Goods_ID");
            selectView.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectView.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectView.Columns.AddExpression("Goods.Type", "Goods_Type");
            selectView.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            selectView.Columns.AddExpression("Goods.TaxRate", "Goods_TaxRate");
            // SaleOutStore_ID and SaleOutStoreType are read from the detail line. Because the join
            // requires both to equal the outbound record's values, on every row they match that
            // record's ID and type.
            selectView.Columns.AddExpression("AccountBill_Detail.SaleOutStore_ID", "SaleOutStore_ID");
            selectView.Columns.AddExpression("AccountBill_Detail.SaleOutStoreType", "SaleOutStoreType");
            selectView.Columns.AddExpression("SaleOutStore.LoadTime", "LoadTime");
            // Staff_ID2 and Staff_ID3 expose the joined staff IDs under the same names as the
            // outbound record columns they were joined on.
            selectView.Columns.AddExpression("Staff2.ID", "Staff_ID2");
            selectView.Columns.AddExpression("Staff2.Name", "Staff_Name2");
            selectView.Columns.AddExpression("Staff3.ID", "Staff_ID3");
            selectView.Columns.AddExpression("Staff3.Name", "Staff_Name3");
            selectView.Columns.AddExpression("Car.ID", "Car_ID");
            selectView.Columns.AddExpression("Car.Name", "Car_Name");
            // The LoadTime day and month labels come from the outbound record rather than the
            // bill, so they can differ from the order and entry labels of the same line.
            selectView.Columns.AddExpression("(Convert(nvarchar(10),SaleOutStore.LoadTime, 23))", "DayOfLoadTime");
            selectView.Columns.AddExpression("Left(Convert(nvarchar(10),SaleOutStore.LoadTime, 23),7)", "MonthOfLoadTime");
            selectView.Columns.AddExpression("Store.ID", "Store_ID");
            selectView.Columns.AddExpression("Store.Code", "Store_Code");
            selectView.Columns.AddExpression("Store.Name", "Store_Name");
            selectView.Columns.AddExpression("Store.Organization_ID", "Store_Organization_ID");

            // The quantity and money fields are copied from the detail line as stored. UnitNum is
            // the quantity used in the tax-free price and base price formulas below.
            selectView.Columns.AddExpression("AccountBill_Detail.Unit", "Unit");
            selectView.Columns.AddExpression("AccountBill_Detail.UnitNum", "UnitNum");
            selectView.Columns.AddExpression("AccountBill_Detail.MainUnitNum", "MainUnitNum");
            selectView.Columns.AddExpression("AccountBill_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            selectView.Columns.AddExpression("AccountBill_Detail.Price", "Price");
            selectView.Columns.AddExpression("AccountBill_Detail.Money", "Money");
            selectView.Columns.AddExpression("AccountBill_Detail.Rebate", "Rebate");
            selectView.Columns.AddExpression("AccountBill_Detail.RebatedMoney", "RebatedMoney");
            // Tax-free unit price: RebatedMoney divided by (1 + TaxRate/100), then by UnitNum. The
            // case returns 0 when UnitNum is null or 0, which avoids dividing by zero. Example:
            // RebatedMoney 113, TaxRate 13 and UnitNum 10 give 113 / 1.13 = 100, then 100 / 10 =
            // 10. With a null TaxRate and a non-zero UnitNum, the arithmetic gives null.
            selectView.Columns.AddExpression("(case when IsNull(AccountBill_Detail.UnitNum, 0) = 0 then 0 else AccountBill_Detail.RebatedMoney / (1 + Goods.TaxRate/100)  / AccountBill_Detail.UnitNum end)", "NotInclude_TaxPrice");
            // Tax-free amount. A null TaxRate returns RebatedMoney unchanged; otherwise the result
            // is RebatedMoney / (1 + TaxRate/100). For RebatedMoney 113 and TaxRate 13 that is
            // 100, and for TaxRate 0 it stays 113.
            selectView.Columns.AddExpression("case when Goods.TaxRate is null then AccountBill_Detail.RebatedMoney else AccountBill_Detail.RebatedMoney / (1 + Goods.TaxRate/100) end", "NotInclude_TaxMoney");
            selectView.Columns.AddExpression("AccountBill_Detail.TechnicalDescribe", "TechnicalDescribe");
            selectView.Columns.AddExpression("AccountBill_Detail.Remark", "Remark");

            // The Catalog33 block adds Spell beside Name, which the department, zone and class
            // blocks lack. The depth names and depth IDs otherwise follow the same layout.
            selectView.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            selectView.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            selectView.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            selectView.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selectView.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selectView.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selectView.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selectView.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selectView.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selectView.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selectView.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            selectView.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selectView.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selectView.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selectView.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selectView.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selectView.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selectView.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selectView.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            // The Catalog34 block mirrors Catalog33 column for column, using the 34 aliases and
            // Catalog34's own depth IDs.
            selectView.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            selectView.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            selectView.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            selectView.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            selectView.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            selectView.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            selectView.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            selectView.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            selectView.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            selectView.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            selectView.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            selectView.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selectView.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selectView.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selectView.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selectView.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selectView.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selectView.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selectView.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            //--基本价
            selectView.Columns.AddExpression("basePrice.Price", "BasePrice_Price");
            // The base price amount is the base price times UnitNum. A null UnitNum makes both
            // this column and DiffMoney null. Example: a base price of 10 and UnitNum 12 give 120.
            selectView.Columns.AddExpression("basePrice.Price*AccountBill_Detail.UnitNum", "BasePrice_Money");
            // DiffMoney subtracts the base price amount from the line's Money and treats a null
            // Money as 0. With Money 150, a base price of 10 and UnitNum 12, the result is 150 -
            // 120 = 30. With a null Money, it is -120.
            selectView.Columns.AddExpression("isnull(AccountBill_Detail.Money,0)-basePrice.Price*AccountBill_Detail.UnitNum", "DiffMoney");
            //--区别字段
            selectView.Columns.AddExpression("0", "AccountBillType");
            // AccountBillType is the literal 0 on every row, independent of any join. DriverTel
            // comes straight from the outbound record, not from the car or staff rows.
            selectView.Columns.AddExpression("SaleOutStore.DriverTel", "DriverTel");
            // SaleOfferPrice and ShareExpense are copied from the detail line as stored, and no
            // other column here is derived from them.
            selectView.Columns.AddExpression("AccountBill_Detail.SaleOfferPrice", "SaleOfferPrice");
            selectView.Columns.AddExpression("AccountBill_Detail.ShareExpense", "ShareExpense");
            //--总店属性
            selectView.Columns.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");
            
           //--返回
            return selectView;
        }
        #endregion
    }
}
