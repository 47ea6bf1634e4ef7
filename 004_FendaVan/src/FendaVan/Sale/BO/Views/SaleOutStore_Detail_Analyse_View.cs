/*
 * Builds a SQL Server query that returns one row per sale out-store detail line, and declares the
 * properties that receive its columns. CreateView starts a DQueryDom at the detail table and
 * left-joins the related tables: goods with its goods-class tree and two catalog trees, the
 * weighting view, and the out-store header. Through the header it reaches sale kind, buyer with
 * its zone and buyer-class trees, department tree, three staff roles, store, car, transport type
 * and checkout manner. The joins are fixed before Build, because Build turns the query into a
 * SelectDom. Raw T-SQL column expressions are then added to that SelectDom, and each expression's
 * alias matches a property name below. A few properties are never selected in CreateView; their
 * JoinAttribute and ReferenceTo attributes name a key property and a referenced type and field
 * instead.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.Sale.MoneyTemplate;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Every join in CreateView is a left join, so a detail line is kept even when its goods,
    /// header or any lookup row is missing. In that case the columns from the missing table come
    /// back null, which is why almost every property here is nullable.
    /// </summary>
    [MapToView()]
    [LogicName("销售出库单_存货明细_视图")]    
    [DFClass()]
    public class SaleOutStore_Detail_Analyse_View : ICreateView
    {
        /// <summary>
        /// Returns the finished SelectDom. The join graph is set up on a DQueryDom and built for MS
        /// SQL 2005. Every output column is then appended as a SQL expression string. Those strings
        /// refer to tables by the names given to the JoinAlias objects below, not by the C#
        /// variable names.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first argument of each JoinAlias is the table alias used in the generated SQL
            // and in the column strings, such as "SaleOutStore_Detail.UnitNum". Renaming one of
            // these strings also means changing every column expression that mentions it.
            JoinAlias SaleOutStore_Detail = new JoinAlias("SaleOutStore_Detail", typeof(SaleOutStore_Detail));
            // The weighting view is keyed by the detail line's own ID, so it adds at most the
            // columns of the matching weighting row to a detail line.
            JoinAlias weightingInfor = new JoinAlias("weightingInfor", typeof(WeightingInfor_View));
            JoinAlias saleOutStore = new JoinAlias("SaleOutStore", typeof(SaleOutStore));
            JoinAlias goods = new JoinAlias("Goods", typeof(Goods));
            // GoodsClass is declared nine times. The plain alias is the class the goods belongs
            // to, and GoodsClass1 to GoodsClass8 are separate copies of the same table, joined to
            // supply the class node at each tree depth.
            JoinAlias goodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            JoinAlias goodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias goodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias goodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias goodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias goodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias goodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias goodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias goodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // Catalog33 and Catalog34 both map to the same Catalog type. They differ only by which
            // foreign key on the goods row they are joined through, and each has eight depth
            // aliases like the goods-class tree.
            JoinAlias Catalog33 = new JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog331 = new JoinAlias("Catalog331", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog332 = new JoinAlias("Catalog332", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog333 = new JoinAlias("Catalog333", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog334 = new JoinAlias("Catalog334", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog335 = new JoinAlias("Catalog335", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog336 = new JoinAlias("Catalog336", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog337 = new JoinAlias("Catalog337", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog338 = new JoinAlias("Catalog338", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog34 = new JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog341 = new JoinAlias("Catalog341", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog342 = new JoinAlias("Catalog342", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog343 = new JoinAlias("Catalog343", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog344 = new JoinAlias("Catalog344", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog345 = new JoinAlias("Catalog345", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog346 = new JoinAlias("Catalog346", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog347 = new JoinAlias("Catalog347", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias Catalog348 = new JoinAlias("Catalog348", typeof(FendaVan.WPFFrameworks.Catalog));
            // Buyer is reached through the header, and its zone and buyer-class trees hang off the
            // buyer row, not off the out-store header.
            JoinAlias buyer = new JoinAlias("Buyer", typeof(Buyer));
            // Zone1 to Zone8 follow the buyer zone's TreeDeep1ID to TreeDeep8ID, in the same way
            // as the goods-class aliases.
            JoinAlias zone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone));
            // Nine aliases over BuyerClass, the buyer's own class plus one per tree depth.
            JoinAlias BO_Buyer_BuyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias BO_Buyer_BuyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            // Three aliases over Staff, because the header holds three separate staff keys:
            // Staff_ID, Staff_ID2 and Staff_ID3. Each role needs its own copy of the table so that
            // their names do not collide.
            JoinAlias staff = new JoinAlias("Staff", typeof(Staff));
            JoinAlias staff2 = new JoinAlias("Staff2", typeof(Staff));
            JoinAlias staff3 = new JoinAlias("Staff3", typeof(Staff));
            JoinAlias store = new JoinAlias("Store", typeof(Store));
            JoinAlias car = new JoinAlias("Car", typeof(Car));
            JoinAlias transportType = new JoinAlias("TransportType", typeof(TransportType));
            JoinAlias checkOutManner = new JoinAlias("CheckOutManner", typeof(CheckOutManner));
            // Dept is the header's department; Dept1 to Dept8 are its ancestors by depth.
            JoinAlias BO_Dept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias BO_Dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias BO_Dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias BO_Dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias BO_Dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias BO_Dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias BO_Dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias BO_Dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias BO_Dept8 = new JoinAlias("Dept8", typeof(Dept));
            // The SQL alias here is "saleKind", and the column expression later spells it
            // "salekind".
            JoinAlias salekind = new JoinAlias("saleKind", typeof(SaleKind));
            DQueryDom dQueryDom;
            SelectDom selectDom;

            // The detail table is the root of the query, so the row count follows the detail lines
            // and not the headers.
            dQueryDom = new DQueryDom(SaleOutStore_Detail);
            // Goods is joined before any goods-class or catalog alias because their conditions
            // read goods columns. In SQL an ON clause can only use tables joined before it, so if
            // the joins are emitted in the order added, a new join must come after every alias its
            // condition uses.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(SaleOutStore_Detail, "Goods_ID", goods, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(weightingInfor), DQCondition.EQ(SaleOutStore_Detail, "ID", weightingInfor, "ID"));
            // The goods-class row is found from Goods.GoodsClass_ID, and then each depth alias is
            // matched on that row's TreeDeepNID. When a TreeDeepNID is null, the matching left
            // join finds no row and that depth's name column is null.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass), DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass1), DQCondition.EQ(goodsClass, "TreeDeep1ID", goodsClass1, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass2), DQCondition.EQ(goodsClass, "TreeDeep2ID", goodsClass2, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass3), DQCondition.EQ(goodsClass, "TreeDeep3ID", goodsClass3, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass4), DQCondition.EQ(goodsClass, "TreeDeep4ID", goodsClass4, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass5), DQCondition.EQ(goodsClass, "TreeDeep5ID", goodsClass5, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass6), DQCondition.EQ(goodsClass, "TreeDeep6ID", goodsClass6, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass7), DQCondition.EQ(goodsClass, "TreeDeep7ID", goodsClass7, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass8), DQCondition.EQ(goodsClass, "TreeDeep8ID", goodsClass8, "ID"));
            // The first catalog tree is reached through Goods.Catalog33_ID; its depth aliases read
            // Catalog33's TreeDeep IDs, so Catalog33 must already be joined.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog33), DQCondition.EQ(goods, "Catalog33_ID", Catalog33, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog331), DQCondition.EQ(Catalog33, "TreeDeep1ID", Catalog331, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog332), DQCondition.EQ(Catalog33, "TreeDeep2ID", Catalog332, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog333), DQCondition.EQ(Catalog33, "TreeDeep3ID", Catalog333, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog334), DQCondition.EQ(Catalog33, "TreeDeep4ID", Catalog334, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog335), DQCondition.EQ(Catalog33, "TreeDeep5ID", Catalog335, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog336), DQCondition.EQ(Catalog33, "TreeDeep6ID", Catalog336, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog337), DQCondition.EQ(Catalog33, "TreeDeep7ID", Catalog337, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog338), DQCondition.EQ(Catalog33, "TreeDeep8ID", Catalog338, "ID"));
            // The second catalog tree is reached through Goods.Catalog34_ID and is laid out
            // exactly like the Catalog33 block.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog34), DQCondition.EQ(goods, "Catalog34_ID", Catalog34, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog341), DQCondition.EQ(Catalog34, "TreeDeep1ID", Catalog341, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog342), DQCondition.EQ(Catalog34, "TreeDeep2ID", Catalog342, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog343), DQCondition.EQ(Catalog34, "TreeDeep3ID", Catalog343, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog344), DQCondition.EQ(Catalog34, "TreeDeep4ID", Catalog344, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog345), DQCondition.EQ(Catalog34, "TreeDeep5ID", Catalog345, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog346), DQCondition.EQ(Catalog34, "TreeDeep6ID", Catalog346, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog347), DQCondition.EQ(Catalog34, "TreeDeep7ID", Catalog347, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Catalog348), DQCondition.EQ(Catalog34, "TreeDeep8ID", Catalog348, "ID"));

            // The header join links the detail's SaleOutStore_ID to SaleOutStore.ID. Every join
            // after it reads a header or buyer column, so it has to stay ahead of them.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(saleOutStore), DQCondition.EQ(SaleOutStore_Detail, "SaleOutStore_ID", saleOutStore, "ID"));
            // Sale kind comes from the header's SaleKind_ID.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(salekind), DQCondition.EQ(saleOutStore, "SaleKind_ID", salekind, "ID"));
            // Buyer comes from the header's Buyer_ID. The zone and buyer-class joins that follow
            // read buyer columns, so they depend on this join.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyer), DQCondition.EQ(saleOutStore, "Buyer_ID", buyer, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));//客户业务员对应的区域表
            // Each depth alias is matched on the buyer zone's TreeDeepNID, which turns the zone's
            // stored ancestor IDs into names.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
            // The buyer's class comes from Buyer.BuyerClass_ID, followed by its eight depth
            // levels.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass), DQCondition.EQ(buyer, "BuyerClass_ID", BO_Buyer_BuyerClass, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass1), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep1ID", BO_Buyer_BuyerClass1, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass2), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep2ID", BO_Buyer_BuyerClass2, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass3), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep3ID", BO_Buyer_BuyerClass3, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass4), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep4ID", BO_Buyer_BuyerClass4, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass5), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep5ID", BO_Buyer_BuyerClass5, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass6), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep6ID", BO_Buyer_BuyerClass6, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass7), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep7ID", BO_Buyer_BuyerClass7, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Buyer_BuyerClass8), DQCondition.EQ(BO_Buyer_BuyerClass, "TreeDeep8ID", BO_Buyer_BuyerClass8, "ID"));
            // The department comes from the header's Dept_ID, followed by its eight depth levels
            // matched on TreeDeep1ID to TreeDeep8ID.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept), DQCondition.EQ(saleOutStore, "Dept_ID", BO_Dept, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept1), DQCondition.EQ(BO_Dept, "TreeDeep1ID", BO_Dept1, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept2), DQCondition.EQ(BO_Dept, "TreeDeep2ID", BO_Dept2, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept3), DQCondition.EQ(BO_Dept, "TreeDeep3ID", BO_Dept3, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept4), DQCondition.EQ(BO_Dept, "TreeDeep4ID", BO_Dept4, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept5), DQCondition.EQ(BO_Dept, "TreeDeep5ID", BO_Dept5, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept6), DQCondition.EQ(BO_Dept, "TreeDeep6ID", BO_Dept6, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept7), DQCondition.EQ(BO_Dept, "TreeDeep7ID", BO_Dept7, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BO_Dept8), DQCondition.EQ(BO_Dept, "TreeDeep8ID", BO_Dept8, "ID"));
            // Single-level lookups from header keys: salesperson, store, car and transport type.
            // None of these has a depth tree.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(staff), DQCondition.EQ(saleOutStore, "Staff_ID", staff, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(store), DQCondition.EQ(saleOutStore, "Store_ID", store, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(car), DQCondition.EQ(saleOutStore, "Car_ID", car, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(transportType), DQCondition.EQ(saleOutStore, "TransportType_ID", transportType, "ID"));
            // The second and third staff aliases use the header's Staff_ID2 and Staff_ID3 keys.
            // Without separate aliases, all three roles would resolve to the same person.
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(staff2), DQCondition.EQ(saleOutStore, "Staff_ID2", staff2, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(staff3), DQCondition.EQ(saleOutStore, "Staff_ID3", staff3, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(checkOutManner), DQCondition.EQ(saleOutStore, "CheckOutManner_ID", checkOutManner, "ID"));//约定结算方式辅助数据

            // The SQL is built for MsSql2005. The column strings below use T-SQL only: Convert
            // style 23, Left, IsNull, datepart and @@datefirst. Columns are added to this built
            // SelectDom, after all the joins.
            selectDom = (SelectDom)dQueryDom.Build(DbProviderType.Default, DbmsType.MsSql2005);

            // The first argument of AddExpression is pasted into the select list as SQL text, and
            // the second is the result column name. That name must equal a property name of this
            // class for the value to land on it.
            selectDom.Columns.AddExpression("SaleOutStore.ID","SaleOutStore_ID");
            // The accounting unit is taken from the store, not from the header; its name is filled
            // through AccountingUnit_Name's attributes.
            selectDom.Columns.AddExpression("Store.AccountingUnit_ID", "AccountingUnit_ID");
            selectDom.Columns.AddExpression("SaleOutStore.BillState", "BillState");
            // The header's Summary column is returned under the name OutStoreRemark, so the
            // property name does not match the source column.
            selectDom.Columns.AddExpression("SaleOutStore.Summary", "OutStoreRemark");
            selectDom.Columns.AddExpression("SaleOutStore.Labels", "Labels");
            // These three package totals belong to the header. They repeat unchanged on every
            // detail line of the same bill.
            selectDom.Columns.AddExpression("SaleOutStore.WrappageAllNum", "WrappageAllNum");
            selectDom.Columns.AddExpression("SaleOutStore.Wrappage2AllNum", "Wrappage2AllNum");
            selectDom.Columns.AddExpression("SaleOutStore.Wrappage3AllNum", "Wrappage3AllNum");
            // The delivery person and driver come from the Staff2 and Staff3 aliases, each giving
            // an ID and a name.
            selectDom.Columns.AddExpression("Staff2.ID", "Staff_ID2");
            selectDom.Columns.AddExpression("Staff2.Name", "Staff_Name2");
            selectDom.Columns.AddExpression("Staff3.ID", "Staff_ID3");
            selectDom.Columns.AddExpression("Staff3.Name", "Staff_Name3");
            
            // Lock flag, system sign, load time, pick-up type and head office are copied from the
            // header as stored.
            selectDom.Columns.AddExpression("SaleOutStore.IsLocked", "IsLocked");
            selectDom.Columns.AddExpression("SaleOutStore.SystemSign_ID", "SystemSign_ID");
            selectDom.Columns.AddExpression("SaleOutStore.LoadTime", "LoadTime");
            selectDom.Columns.AddExpression("SaleOutStore.TakeGoods_Type", "TakeGoods_Type");
            selectDom.Columns.AddExpression("SaleOutStore.HeadOffice_ID", "HeadOffice_ID");
            // The checkout manner's ID is read from the joined row, not from the header key, so it
            // is null when no matching row exists.
            selectDom.Columns.AddExpression("CheckOutManner.ID", "CheckOutManner_ID");
            selectDom.Columns.AddExpression("CheckOutManner.Name", "CheckOutManner_Name");
            // The buyer's ID is exposed under the plain name ID, so the ID property holds the
            // buyer key, not the detail line's key. The same value is selected again as Buyer_ID
            // further down.
            selectDom.Columns.AddExpression("Buyer.ID", "ID");
            // Style 23 converts a datetime to the text yyyy-mm-dd, which fits exactly in
            // nvarchar(10). A null LoadTime gives null.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),SaleOutStore.LoadTime, 23))", "DayOfLoadTime");
            // Keeping the first 7 characters of the yyyy-mm-dd text leaves yyyy-mm, a month key
            // that sorts correctly as text.
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),SaleOutStore.LoadTime, 23),7)", "MonthOfLoadTime");
            // Keeping the first 4 characters leaves the four-digit year.
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),SaleOutStore.LoadTime, 23),4)", "YearOfLoadTime");
            // Adding @@datefirst cancels the server's DATEFIRST setting, so the offset is Monday=0
            // … Sunday=6 whatever the session's first day is. The range runs from the Monday to
            // the Sunday of that week. For example, a Wednesday gives offset 2, so the range
            // starts 2 days earlier and ends 4 days later. The two dates are joined with a
            // full-width tilde.
            selectDom.Columns.AddExpression("convert(nvarchar(10), dateadd(day,0-(datepart(weekday,LoadTime)+@@datefirst-2)%7,LoadTime),23)+'～'+convert(nvarchar(10),dateadd(day,6-(datepart(weekday,LoadTime)+@@datefirst-2)%7,LoadTime),23)", "WeekOfLoadTime");
            // Splits the month into three periods by day number: days 1 to 10 give 上旬, 11 to 20
            // give 中旬, and 21 onward give 下旬. For example, day 15 of month 3 yields the year, then
            // 年3月中旬. The month is cast from an integer, so it is not zero-padded, unlike
            // MonthOfLoadTime. A null LoadTime matches no branch and gives null.
            selectDom.Columns.AddExpression(@"CASE WHEN day(SaleOutStore.LoadTime) > 0 AND day(SaleOutStore.LoadTime)<= 10 
							THEN cast(YEAR(SaleOutStore.LoadTime)as nvarchar)+'年'+cast(MONTH(SaleOutStore.LoadTime)as nvarchar) + '月上旬' 
							WHEN day(SaleOutStore.LoadTime) > 10 AND day(SaleOutStore.LoadTime)<= 20 
							THEN cast(YEAR(SaleOutStore.LoadTime)as nvarchar)+'年'+cast(MONTH(SaleOutStore.LoadTime)as nvarchar) + '月中旬' 
							WHEN day(SaleOutStore.LoadTime) > 20 
							THEN cast(YEAR(SaleOutStore.LoadTime)as nvarchar)+'年'+cast(MONTH(SaleOutStore.LoadTime)as nvarchar) + '月下旬' END", "TenDaysOfLoadTime");

            // Creation date is returned raw and as day and month text, built the same way as the
            // load-time keys.
            selectDom.Columns.AddExpression("SaleOutStore.CreateDate", "CreateDate");
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),SaleOutStore.CreateDate, 23))", "DayOfCreateDate");
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),SaleOutStore.CreateDate, 23),7)", "MonthOfCreateDate");

            // Arrival time gets the same raw, day and month treatment, but no year, week or
            // ten-day keys.
            selectDom.Columns.AddExpression("SaleOutStore.ArriveTime", "ArriveTime");
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),SaleOutStore.ArriveTime, 23))", "DayOfArriveTime");
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),SaleOutStore.ArriveTime, 23),7)", "MonthOfArriveTime");
            // Order ID and delivery address are copied from the header as they are.
            selectDom.Columns.AddExpression("SaleOutStore.Order_ID", "Order_ID");
            selectDom.Columns.AddExpression("SaleOutStore.DeliverAddress", "DeliverAddress");
            // Transport type, car and store each give an ID and a name from their joined row, so
            // both are null when the lookup row is missing.
            selectDom.Columns.AddExpression("TransportType.ID", "TransportType_ID");
            selectDom.Columns.AddExpression("TransportType.Name", "TransportType_Name");
            selectDom.Columns.AddExpression("Car.ID", "Car_ID");
            selectDom.Columns.AddExpression("Car.Name", "Car_Name");
            selectDom.Columns.AddExpression("Store.ID", "Store_ID");
            selectDom.Columns.AddExpression("Store.Name", "Store_Name");
            
            // Organization IDs of the store, department, staff and buyer are each selected. They
            // are taken from the joined row and not from any header column.
            selectDom.Columns.AddExpression("Store.Organization_ID", "Store_Organization_ID");
            // For each tree the view returns the node's ID and name, the name at each depth from
            // the depth aliases, and the node's own TreeDeep1ID to TreeDeep8ID. This lets results
            // be grouped or filtered at any level.
            selectDom.Columns.AddExpression("Dept.ID", "Dept_ID");
            selectDom.Columns.AddExpression("Dept.Name", "Dept_Name");
            selectDom.Columns.AddExpression("Dept.Organization_ID", "Dept_Organization_ID");
            selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            selectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // The zone block follows the same pattern as the department block, but its node is the
            // buyer's zone.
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
            // Buyer-class block, following the same ID, name, depth-name and depth-ID pattern.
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
            // The salesperson comes from the header's Staff_ID via the Staff alias.
            selectDom.Columns.AddExpression("Staff.ID", "Staff_ID");
            selectDom.Columns.AddExpression("Staff.Name", "Staff_Name");
            selectDom.Columns.AddExpression("Staff.Organization_ID", "Staff_Organization_ID");
            // Buyer code, name, shop number and organization come from the buyer row; Buyer.ID is
            // selected a second time under this name.
            selectDom.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            selectDom.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            selectDom.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            selectDom.Columns.AddExpression("Buyer.ShopNumber", "Buyer_ShopNumber");
            selectDom.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
            // Goods-class block, following the same pattern as the other trees.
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
            // Goods fields come from the goods row, so a detail line whose goods row is missing
            // has all of them null.
            selectDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            selectDom.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            // The goods tax rate is a percentage; the expressions below divide it by 100, so 13
            // means 13%.
            selectDom.Columns.AddExpression("Goods.TaxRate", "TaxRate");
            selectDom.Columns.AddExpression("Goods.DisplayName", "Goods_DisplayName");
            selectDom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            selectDom.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            selectDom.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            // StatisticUnitNum is the goods' statistic ratio times the detail's main-unit
            // quantity. For example, ratio 0.5 and 20 main units give 10. The result is null if
            // either value is null.
            selectDom.Columns.AddExpression("Goods.StatisticUnitRatio*SaleOutStore_Detail.MainUnitNum", "StatisticUnitNum");
            // Quantities, prices and amounts below come straight from the detail line.
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Unit", "Unit");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.UnitNum", "UnitNum");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.MainUnitNum", "MainUnitNum");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Order_DetailUnitNum", "Order_DetailUnitNum");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Price", "Price");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Money", "Money");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Rebate", "Rebate");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.RebatedMoney", "RebatedMoney");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.CargoSpace", "CargoSpace");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.BeginProduceTime", "BeginProduceTime");
            // Net unit price equals the rebated amount with tax removed, divided by the quoted
            // quantity. A null or zero UnitNum returns 0 and so avoids dividing by zero. Example:
            // 113 rebated, 13% tax, 10 units gives 113 / 1.13 = 100, then 100 / 10 = 10. A null
            // TaxRate makes the whole division null here.
            selectDom.Columns.AddExpression("(case when IsNull(SaleOutStore_Detail.UnitNum,0) = 0 then 0 else SaleOutStore_Detail.RebatedMoney / (1 + Goods.TaxRate/100) / SaleOutStore_Detail.UnitNum end)", "NotInclude_TaxPrice");

            // Net amount equals RebatedMoney / (1 + TaxRate/100). When TaxRate is null the rebated
            // amount is returned unchanged. Example: 226 at 13% gives 200.
            selectDom.Columns.AddExpression("case when Goods.TaxRate is null then SaleOutStore_Detail.RebatedMoney else SaleOutStore_Detail.RebatedMoney / (1 + Goods.TaxRate/100) end", "NotInclude_TaxMoney");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.TechnicalDescribe", "TechnicalDescribe");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.Remark", "Remark");
            // Batch number and gift flag come from the detail; the batch name is filled through
            // BatchNo_Name's attributes.
            selectDom.Columns.AddExpression("SaleOutStore_Detail.BatchNo_ID", "BatchNo_ID");
            selectDom.Columns.AddExpression("SaleOutStore_Detail.IsPresent", "IsPresent");
            // Catalog33 block: the same pattern as the other trees, plus the node's Spell column.
            selectDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            selectDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            selectDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            selectDom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // Catalog34 block, laid out exactly like Catalog33.
            selectDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            selectDom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            selectDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            selectDom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // Remaining header fields are copied as stored: driver phone, flow state, buyer order
            // and creating user.
            selectDom.Columns.AddExpression("SaleOutStore.DriverTel", "DriverTel");
            selectDom.Columns.AddExpression("SaleOutStore.BillFlowState", "BillFlowState");
            selectDom.Columns.AddExpression("SaleOutStore.BuyerOrder_ID", "BuyerOrder_ID");
            selectDom.Columns.AddExpression("SaleOutStore.CreateUser_ID", "CreateUser_ID");
            // The policy price is a detail-line field, unlike the header fields around it.
            selectDom.Columns.AddExpression("SaleOutStore_Detail.PolicyPrice", "PolicyPrice");
            // The ID is read from the header, and the name from the salekind alias joined on it.
            selectDom.Columns.AddExpression("SaleOutStore.SaleKind_ID", "SaleKind_ID");
            selectDom.Columns.AddExpression("salekind.Name", "SaleKind_Name");
            // These values come from the weighting view joined on the detail ID, so they are null
            // when that view has no row for the line.
            selectDom.Columns.AddExpression("weightingInfor.RangWeight", "RangWeight");
            selectDom.Columns.AddExpression("weightingInfor.RangMoney", "RangMoney");

            // The caller receives the SelectDom with its joins and all the column expressions
            // added above.
            return selectDom;
        }

        /// <summary>
        /// Filled from the weighting view's RangWeight, so it stays null when no weighting row
        /// matches.
        /// </summary>
        [LogicName("让称重")]
        public decimal? RangWeight { get; set; }

        [LogicName("让称金额")]
        public Money<金额>? RangMoney { get; set; }
        
        /// <summary>
        /// The goods' tax rate as a percentage, the same value that the net price and net amount
        /// expressions divide by 100.
        /// </summary>
        [LogicName("税率")]
        public Money<税率>? TaxRate { get; set; }

        /// <summary>
        /// Main-unit quantity of the detail line. It is also multiplied by the statistic ratio to
        /// give StatisticUnitNum.
        /// </summary>
        [LogicName("主数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// Read from the goods row, not the detail line.
        /// </summary>
        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }

        /// <summary>
        /// The ID comes from the header's SaleKind_ID and so can be set even if the sale-kind row
        /// itself is missing.
        /// </summary>
        [LogicName("销售类型")]
        public long? SaleKind_ID { get; set; }

        /// <summary>
        /// Name from the joined sale-kind row.
        /// </summary>
        [LogicName("销售类型")]
        public string SaleKind_Name { get; set; }

        [LogicName("政策价格")]
        public Money<decimal>? PolicyPrice { get; set; }

        /// <summary>
        /// Taken from the detail line's BeginProduceTime.
        /// </summary>
        [LogicName("生产日期")]
        [DFPrompt("生产日期")]
        public DateTime? BeginProduceTime { get; set; }
        
        /// <summary>
        /// Taken from the store row, so it depends on the header's Store_ID.
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// Not among CreateView's columns. The attributes link AccountingUnit_ID to
        /// AccountingUnit.ID and name its Name field as the value.
        /// </summary>
        [LogicName("会计单位")]
        [JoinAttribute("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// Receives Buyer.ID, not the detail or header ID, because of the plain "ID" alias in
        /// CreateView.
        /// </summary>
        public long? ID { get; set; }

        /// <summary>
        /// Detail line's batch key, which BatchNo_Name's attributes use.
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID { get; set; }

        /// <summary>
        /// Declared as a non-nullable bool, unlike most properties here.
        /// </summary>
        [LogicName("赠品")]
        public bool IsPresent { get; set; }

        /// <summary>
        /// Not selected in CreateView. The attributes point from BatchNo_ID to BatchNo's Name.
        /// </summary>
        [LogicName("批号")]
        [JoinAttribute("BatchNo_ID", "ID")]
        [ReferenceTo(typeof(BatchNo), "Name")]
        public string BatchNo_Name { get; set; }

        /// <summary>
        /// Detail line's cargo space text.
        /// </summary>
        [LogicName("货位")]
        public string CargoSpace { get; set; }

        /// <summary>
        /// Header field, so it is the same on every line of a bill.
        /// </summary>
        [LogicName("车辆电话")]
        public string DriverTel { get; set; }

        /// <summary>
        /// Computed in SQL and 0 when the quoted quantity is null or zero.
        /// </summary>
        [LogicName("不含税单价")]
        public Money<decimal>? NotInclude_TaxPrice { get; set; }

        /// <summary>
        /// Computed in SQL; equals RebatedMoney when the goods has no tax rate.
        /// </summary>
        [LogicName("不含税金额")]
        public Money<金额>? NotInclude_TaxMoney { get; set; }

        /// <summary>
        /// Holds the header's Summary column under a different name.
        /// </summary>
        [LogicName("摘要")]
        [DFPrompt("摘要")]
        public string OutStoreRemark { get; set; }

        /// <summary>
        /// The out-store header's ID from the joined header row.
        /// </summary>
        [LogicName("出库单号")]
        public long? SaleOutStore_ID { get; set; }

        /// <summary>
        /// The header's bill state, typed as a NamedValue over 单据状态.
        /// </summary>
        [LogicName("出库单状态")]
        public NamedValue<单据状态> BillState { get; set; }

        /// <summary>
        /// Header flow state as text.
        /// </summary>
        [LogicName("单据流程状态")]
        public string BillFlowState { get; set; }

        /// <summary>
        /// Header key used by the two SystemSign properties that follow.
        /// </summary>
        [LogicName("系统标识")]
        public long? SystemSign_ID { get; set; }

        /// <summary>
        /// Not selected in CreateView. The attributes link SystemSign_ID to SystemSign and take its
        /// Name.
        /// </summary>
        [ReferenceTo(typeof(SystemSign), "Name")]
        [JoinAttribute("SystemSign_ID", "ID")]
        [LogicName("系统标识")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// Also resolved through SystemSign_ID, but this one takes SystemSign's Organization_ID
        /// field.
        /// </summary>
        [ReferenceTo(typeof(SystemSign), "Organization_ID")]
        [JoinAttribute("SystemSign_ID", "ID")]
        [LogicName("系统标识所属机构")]
        public long? SystemSign_Organization_ID { get; set; }

        /// <summary>
        /// Header lock flag, non-nullable like IsPresent.
        /// </summary>
        [LogicName("锁定状态")]
        public bool IsLocked { get; set; }
        
        /// <summary>
        /// The header's creation time. It has only day and month text forms.
        /// </summary>
        [LogicName("创建时间")]
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// yyyy-mm-dd text from Convert style 23.
        /// </summary>
        [LogicName("创建时间的日期")]
        public string DayOfCreateDate { get; set; }

        /// <summary>
        /// yyyy-mm text, the first seven characters of the day text.
        /// </summary>
        [LogicName("创建时间的月份")]
        public string MonthOfCreateDate { get; set; }

        /// <summary>
        /// The header's load time; the five text keys below are all derived from it in SQL.
        /// </summary>
        [LogicName("发货时间")]
        public DateTime? LoadTime { get; set; }

        /// <summary>
        /// yyyy-mm-dd text of LoadTime.
        /// </summary>
        [DFPrompt("每日")]
        [LogicName("发货时间的日期")]
        public string DayOfLoadTime { get; set; }

        /// <summary>
        /// yyyy-mm text of LoadTime.
        /// </summary>
        [DFPrompt("每月")]
        [LogicName("发货时间的月份")]
        public string MonthOfLoadTime { get; set; }

        /// <summary>
        /// Four-digit year text of LoadTime.
        /// </summary>
        [DFPrompt("每年")]
        [LogicName("发货时间的年份")]
        public string YearOfLoadTime { get; set; }

        /// <summary>
        /// Two yyyy-mm-dd dates, Monday and Sunday, joined by a full-width tilde.
        /// </summary>
        [DFPrompt("每周")]
        [LogicName("发货时间的周区间")]
        public string WeekOfLoadTime { get; set; }

        /// <summary>
        /// Year, month and a 上旬, 中旬 or 下旬 suffix; the month is not zero-padded.
        /// </summary>
        [LogicName("每旬")]
        public string TenDaysOfLoadTime { get; set; }
        
        /// <summary>
        /// The header's arrival time, with day and month text forms below.
        /// </summary>
        [LogicName("到货时间")]
        public DateTime? ArriveTime { get; set; }

        /// <summary>
        /// yyyy-mm-dd text of ArriveTime.
        /// </summary>
        [LogicName("到货时间的日期")]
        public string DayOfArriveTime { get; set; }

        /// <summary>
        /// yyyy-mm text of ArriveTime.
        /// </summary>
        [LogicName("到货时间的月份")]
        public string MonthOfArriveTime { get; set; }

        /// <summary>
        /// Read from the joined checkout-manner row, so it is null when that row is missing.
        /// </summary>
        [LogicName("约定结算方式ID")]
        [DFPrompt("约定结算方式")]
        public long? CheckOutManner_ID { get; set; }

        /// <summary>
        /// Name of the same checkout-manner row.
        /// </summary>
        [DFPrompt("约定结算方式")]
        [LogicName("约定结算方式名称")]
        public string CheckOutManner_Name { get; set; }

        /// <summary>
        /// Header's Order_ID.
        /// </summary>
        [LogicName("订单号")]
        public long? Order_ID { get; set; }

        /// <summary>
        /// Header's TakeGoods_Type, typed as a nullable NamedValue over 提货方式.
        /// </summary>
        [LogicName("提货方式")]
        public NamedValue<提货方式>? TakeGoods_Type { get; set; }

        /// <summary>
        /// Header's delivery address text.
        /// </summary>
        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        /// <summary>
        /// From the joined transport-type row.
        /// </summary>
        [LogicName("运输方式ID")]
        [DFPrompt("运输方式")]
        public long? TransportType_ID { get; set; }

        /// <summary>
        /// Name from the same transport-type row.
        /// </summary>
        [LogicName("运输方式")]
        public string TransportType_Name { get; set; }

        /// <summary>
        /// From the Staff2 alias, reached through the header's Staff_ID2.
        /// </summary>
        [LogicName("送货人员")]
        public long? Staff_ID2 { get; set; }

        /// <summary>
        /// Name from the same Staff2 row.
        /// </summary>
        [LogicName("送货人员")]
        public string Staff_Name2 { get; set; }

        /// <summary>
        /// From the Staff3 alias, reached through the header's Staff_ID3.
        /// </summary>
        [DFPrompt("司机")]
        [LogicName("司机ID")]
        public long? Staff_ID3 { get; set; }

        /// <summary>
        /// Name from the same Staff3 row.
        /// </summary>
        [LogicName("司机")]
        public string Staff_Name3 { get; set; }

        /// <summary>
        /// From the joined car row.
        /// </summary>
        [LogicName("车辆ID")]
        [DFPrompt("车辆")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// Name from the same car row.
        /// </summary>
        [LogicName("车辆")]
        public string Car_Name { get; set; }

        /// <summary>
        /// From the joined store row, which also supplies AccountingUnit_ID.
        /// </summary>
        [LogicName("仓库ID")]
        [DFPrompt("仓库")]
        public long? Store_ID { get; set; }

        /// <summary>
        /// Name from the same store row.
        /// </summary>
        [LogicName("仓库")]
        public string Store_Name { get; set; }

        /// <summary>
        /// Store's organization, one of the four organization IDs selected.
        /// </summary>
        [LogicName("仓库组织")]
        public long? Store_Organization_ID { get; set; }

        /// <summary>
        /// From the header's department row.
        /// </summary>
        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }

        /// <summary>
        /// Name of the header's department, with its depth names further down.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// The department's organization; it has no LogicName or DFPrompt attribute.
        /// </summary>
        public long? Dept_Organization_ID { get; set; }

        /// <summary>
        /// The buyer's zone, not a header zone, so it changes only with the buyer.
        /// </summary>
        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public long? Zone_ID { get; set; }

        /// <summary>
        /// Name of the buyer's zone.
        /// </summary>
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// The buyer's class, reached through Buyer.BuyerClass_ID.
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }

        /// <summary>
        /// Name of the buyer's class.
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// Salesperson from the header's Staff_ID.
        /// </summary>
        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// Name of the same salesperson.
        /// </summary>
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// Salesperson's organization; it has no attributes.
        /// </summary>
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// The same buyer key that the ID property also receives.
        /// </summary>
        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }

        /// <summary>
        /// Buyer code from the joined buyer row.
        /// </summary>
        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        /// <summary>
        /// Buyer name from the joined buyer row.
        /// </summary>
        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }
        
        /// <summary>
        /// Buyer's organization ID.
        /// </summary>
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// The buyer's ShopNumber field.
        /// </summary>
        [LogicName("门店编号")]
        public string Buyer_ShopNumber { get; set; }

        /// <summary>
        /// The header's HeadOffice_ID, the only property here marked DFNotEmpty.
        /// </summary>
        [DFPrompt("往来客户")]
        [DFNotEmpty]
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }

        /// <summary>
        /// Not selected in CreateView. The attributes resolve HeadOffice_ID to HeadOffice's Code.
        /// </summary>
        [ReferenceTo(typeof(HeadOffice), "Code")]
        [JoinAttribute("HeadOffice_ID", "ID")]
        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }

        /// <summary>
        /// Resolved the same way, taking HeadOffice's Name.
        /// </summary>
        [ReferenceTo(typeof(HeadOffice), "Name")]
        [JoinAttribute("HeadOffice_ID", "ID")]
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }

        /// <summary>
        /// The class of the line's goods, read from the joined goods-class row.
        /// </summary>
        [DFPrompt("存货分类")]
        [LogicName("存货分类ID")]
        public long? GoodsClass_ID { get; set; }

        /// <summary>
        /// Name of that goods class.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// Read from the goods row, so it is null when the detail's goods row is missing.
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// Goods code from the goods row.
        /// </summary>
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }

        /// <summary>
        /// Goods name from the goods row.
        /// </summary>
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// Goods display name from the goods row.
        /// </summary>
        [LogicName("存货显示名称")]
        public string Goods_DisplayName { get; set; }

        /// <summary>
        /// Read from the goods definition, not the detail line.
        /// </summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        /// <summary>
        /// Unit chosen on the detail line, which UnitNum is counted in.
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }

        /// <summary>
        /// Holds Goods.Type.
        /// </summary>
        [LogicName("规格")]
        public string Goods_Type { get; set; }

        /// <summary>
        /// The denominator of NotInclude_TaxPrice; when it is zero or null, that price is 0.
        /// </summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        /// <summary>
        /// Detail quantity in the secondary unit.
        /// </summary>
        [LogicName("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// Detail field Order_DetailUnitNum, copied as stored.
        /// </summary>
        [LogicName("计划报价数量")]
        public Money<decimal>? Order_DetailUnitNum { get; set; }

        /// <summary>
        /// Detail price as stored, not recomputed here.
        /// </summary>
        [LogicName("价格")]
        public Money<decimal>? Price { get; set; }

        /// <summary>
        /// Detail amount before rebate.
        /// </summary>
        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// Detail rebate as stored.
        /// </summary>
        [LogicName("折扣")]
        public Money<decimal>? Rebate { get; set; }

        /// <summary>
        /// The amount the two tax-exclusive columns are derived from.
        /// </summary>
        [LogicName("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }

        /// <summary>
        /// Detail technical description text.
        /// </summary>
        [LogicName("工艺描述")]
        public string TechnicalDescribe { get; set; }

        /// <summary>
        /// The detail line's remark, separate from the header summary in OutStoreRemark.
        /// </summary>
        [LogicName("备注")]
        public string Remark { get; set; }

        /// <summary>
        /// Header labels; DbColumn sets its length to 1000.
        /// </summary>
        [LogicName("标签")]
        [DbColumn(Length=1000)]
        public string Labels { get; set; }

        /// <summary>
        /// First catalog node of the goods, from Goods.Catalog33_ID.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌ID")]
        public long? Catalog33_ID { get; set; }

        /// <summary>
        /// Spell field of the Catalog33 node; it has no attributes.
        /// </summary>
        public string Catalog33_Spell { get; set; }

        /// <summary>
        /// Name of the Catalog33 node.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// Second catalog node of the goods, from Goods.Catalog34_ID.
        /// </summary>
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }

        /// <summary>
        /// Spell field of the Catalog34 node, also without attributes.
        /// </summary>
        public string Catalog34_Spell { get; set; }

        /// <summary>
        /// Name of the Catalog34 node.
        /// </summary>
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// Read from Goods.StatisticUnit.
        /// </summary>
        [LogicName("统计单位")]
        public string StatisticUnit { get; set; }

        /// <summary>
        /// Ratio times main-unit quantity, computed in SQL.
        /// </summary>
        [LogicName("统计单位数量")]
        public Money<decimal>? StatisticUnitNum { get; set; }

        /// <summary>
        /// WrappageAllNum, Wrappage2AllNum and Wrappage3AllNum share one LogicName and come from
        /// three separate header columns.
        /// </summary>
        [LogicName("包装物数量")]
        public Money<decimal>? WrappageAllNum { get; set; }

        [LogicName("包装物数量")]
        public Money<decimal>? Wrappage2AllNum { get; set; }

        [LogicName("包装物数量")]
        public Money<decimal>? Wrappage3AllNum { get; set; }

        /// <summary>
        /// Declared as a string although its name ends in ID; it is copied from the header.
        /// </summary>
        [LogicName("客户订单号")]
        public string BuyerOrder_ID { get; set; }

        /// <summary>
        /// Header's creating user, the key that CreateUser_Name resolves.
        /// </summary>
        [LogicName("创建人")]
        public long? CreateUser_ID { get; set; }

        /// <summary>
        /// Not selected in CreateView. The attributes resolve CreateUser_ID to WpfUser's Name.
        /// </summary>
        [LogicName("创建人")]
        [JoinAttribute("CreateUser_ID", "ID")]
        [ReferenceTo(typeof(WpfUser), "Name")]
        public string CreateUser_Name { get; set; }

        /// <summary>
        /// The department node's stored ancestor IDs for depths 1 to 8, copied from the Dept row.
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
        /// All eight department depth names share one LogicName; they come from the Dept1 to Dept8
        /// aliases.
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
        /// Goods-class ancestor IDs for each depth, copied from the GoodsClass row.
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
        /// Goods-class names for each depth, from the GoodsClass1 to GoodsClass8 aliases.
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
        /// Buyer-class ancestor IDs for each depth.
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
        /// Buyer-class names for each depth, from BuyerClass1 to BuyerClass8.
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
        /// Ancestor IDs of the buyer's zone for each depth.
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
        /// The zone depth names carry DFPrompt instead of LogicName, unlike the department,
        /// goods-class and buyer-class depth names.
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
        /// Ancestor IDs of the Catalog33 node for each depth.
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
        /// Catalog33 depth names from Catalog331 to Catalog338, each prompted with the same text.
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
        /// Ancestor IDs of the Catalog34 node for each depth.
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
        /// Catalog34 depth names from Catalog341 to Catalog348, each prompted with the same text.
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
