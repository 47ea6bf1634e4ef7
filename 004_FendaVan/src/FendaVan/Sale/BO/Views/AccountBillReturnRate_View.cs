/*
 * Builds a read-only reporting view with one row per account bill detail line. CreateView starts a
 * query at AccountBill_Detail and left-joins the bill header, staff, department, buyer, goods,
 * accounting unit, sale-out-store and store. For each of six tree-shaped references it adds eight
 * further joins that turn TreeDeep1ID to TreeDeep8ID into names. It keeps only bills whose
 * BillState is 已审核 or 已完毕. The method holds no state: joins and the filter go in before Build, and
 * output columns are appended afterward to the built SelectDom, named to match the properties
 * declared below.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using System.Security.Cryptography;
using Forks.Utils;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;
namespace FendaVan.Sale.BO.Views
{
/// <summary>
/// Each public property is one output column of the view, and its name matches the alias passed as
/// the second argument to AddExpression in CreateView; Goods_Code, for example, receives
/// goods.Code. SystemSign_Name is the exception: no select column feeds it, and its attributes
/// declare it instead as the Name of the SystemSign row whose ID equals SystemSign_ID.
/// </summary>
[MapToView]
[LogicName("退货率计算_视图")]
[DFClass]
public class AccountBillReturnRate_View : FendaVan.WebPluginFramework.ICreateView
{
/// <summary>
/// Builds the SQL in three stages: declare aliases, add joins and the state filter to a DQueryDom,
/// then call Build and append explicit output columns to the resulting SelectDom. The method reads
/// no instance state, so each call constructs a fresh query object.
/// </summary>
public ISqlDom CreateView()
{
                          //视图引用的数据模型对象列表
          JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
          // The detail line is the root of the query, so the view yields rows at detail
          // granularity: a bill with three detail lines produces three rows, each repeating the
          // bill's header columns.
          JoinAlias accountBillDetail = new JoinAlias("accountBillDetail", typeof(AccountBill_Detail));
          JoinAlias staff = new JoinAlias("staff", typeof(Staff));
          JoinAlias dept = new JoinAlias("dept", typeof(Dept));
          JoinAlias buyer = new JoinAlias("buyer", typeof(Buyer));
          JoinAlias buyerClass = new JoinAlias("buyerClass", typeof(BuyerClass));
          JoinAlias zone = new JoinAlias("zone", typeof(Zone));
          JoinAlias goods = new JoinAlias("goods", typeof(Goods));
          JoinAlias goodsClass = new JoinAlias("goodsClass", typeof(GoodsClass));
          // Both catalog aliases map to the same Catalog type. Separate alias names let the query
          // join that table twice, once through goods.Catalog33_ID and once through
          // goods.Catalog34_ID, without their columns colliding.
          JoinAlias catalog33 = new JoinAlias("catalog33", typeof(Catalog));
          JoinAlias catalog34 = new JoinAlias("catalog34", typeof(Catalog));
          JoinAlias saleOutStore = new JoinAlias("saleOutStore", typeof(SaleOutStore));
          JoinAlias accountingUnit = new JoinAlias("accountingUnit", typeof(AccountingUnit));
          JoinAlias store = new JoinAlias("store", typeof(Store));
          // GoodsClass1 to GoodsClass8 are extra copies of GoodsClass, one per TreeDeepN column of
          // the item's own goodsClass row. The trailing digit is the level N used in its join and
          // in the GoodsClass_TreeDeepNName column it feeds.
          JoinAlias GoodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
          JoinAlias GoodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
          JoinAlias GoodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
          JoinAlias GoodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
          JoinAlias GoodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
          JoinAlias GoodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
          JoinAlias GoodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
          JoinAlias GoodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
          // For catalog aliases the digit after 33 or 34 gives the level: Catalog331 to Catalog338
          // resolve catalog33's TreeDeep1ID to TreeDeep8ID, and Catalog341 to Catalog348 do the
          // same for catalog34.
          JoinAlias Catalog331 = new JoinAlias("Catalog331", typeof(Catalog));
          JoinAlias Catalog332 = new JoinAlias("Catalog332", typeof(Catalog));
          JoinAlias Catalog333 = new JoinAlias("Catalog333", typeof(Catalog));
          JoinAlias Catalog334 = new JoinAlias("Catalog334", typeof(Catalog));
          JoinAlias Catalog335 = new JoinAlias("Catalog335", typeof(Catalog));
          JoinAlias Catalog336 = new JoinAlias("Catalog336", typeof(Catalog));
          JoinAlias Catalog337 = new JoinAlias("Catalog337", typeof(Catalog));
          JoinAlias Catalog338 = new JoinAlias("Catalog338", typeof(Catalog));
          JoinAlias Catalog341 = new JoinAlias("Catalog341", typeof(Catalog));
          JoinAlias Catalog342 = new JoinAlias("Catalog342", typeof(Catalog));
          JoinAlias Catalog343 = new JoinAlias("Catalog343", typeof(Catalog));
          JoinAlias Catalog344 = new JoinAlias("Catalog344", typeof(Catalog));
          JoinAlias Catalog345 = new JoinAlias("Catalog345", typeof(Catalog));
          JoinAlias Catalog346 = new JoinAlias("Catalog346", typeof(Catalog));
          JoinAlias Catalog347 = new JoinAlias("Catalog347", typeof(Catalog));
          JoinAlias Catalog348 = new JoinAlias("Catalog348", typeof(Catalog));
          // BuyerClass1 to BuyerClass8 resolve the levels of buyerClass, which itself hangs off
          // buyer rather than off the bill.
          JoinAlias BuyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
          JoinAlias BuyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
          JoinAlias BuyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
          JoinAlias BuyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
          JoinAlias BuyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
          JoinAlias BuyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
          JoinAlias BuyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
          JoinAlias BuyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
          // Dept1 to Dept8 resolve the levels of the dept row taken from the bill header.
          JoinAlias Dept1 = new JoinAlias("Dept1", typeof(Dept));
          JoinAlias Dept2 = new JoinAlias("Dept2", typeof(Dept));
          JoinAlias Dept3 = new JoinAlias("Dept3", typeof(Dept));
          JoinAlias Dept4 = new JoinAlias("Dept4", typeof(Dept));
          JoinAlias Dept5 = new JoinAlias("Dept5", typeof(Dept));
          JoinAlias Dept6 = new JoinAlias("Dept6", typeof(Dept));
          JoinAlias Dept7 = new JoinAlias("Dept7", typeof(Dept));
          JoinAlias Dept8 = new JoinAlias("Dept8", typeof(Dept));
          // Zone1 to Zone8 resolve the levels of zone, which is reached through buyer.Zone_ID. All
          // nine zone aliases therefore stay null for a bill with no buyer.
          JoinAlias Zone1 = new JoinAlias("Zone1", typeof(Zone));
          JoinAlias Zone2 = new JoinAlias("Zone2", typeof(Zone));
          JoinAlias Zone3 = new JoinAlias("Zone3", typeof(Zone));
          JoinAlias Zone4 = new JoinAlias("Zone4", typeof(Zone));
          JoinAlias Zone5 = new JoinAlias("Zone5", typeof(Zone));
          JoinAlias Zone6 = new JoinAlias("Zone6", typeof(Zone));
          JoinAlias Zone7 = new JoinAlias("Zone7", typeof(Zone));
          JoinAlias Zone8 = new JoinAlias("Zone8", typeof(Zone));
                  
          // Every join below is a LEFT join, so a missing or unmatched reference, such as a null
          // Goods_ID or an unknown Staff_ID, does not drop the detail row; it only leaves that
          // alias's columns null. A detail row would be repeated only if an ID column matched more
          // than one row on the joined side.
          DQueryDom dQuery = new DQueryDom(accountBillDetail);
          // Links each detail to its header through AccountBill_ID. Although this is a left join,
          // the BillState equality filter added later rejects rows where no header matched,
          // because a null BillState never compares equal. In effect this join behaves like an
          // inner join.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(accountBill), DQCondition.EQ(accountBill, "ID", accountBillDetail, "AccountBill_ID"));
          // Staff, dept and buyer are taken from the bill header, not the detail line, so every
          // detail row of a bill shows the same staff, department and buyer.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(staff), DQCondition.EQ(accountBill,"Staff_ID",staff,"ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(dept), DQCondition.EQ(accountBill,"Dept_ID",dept,"ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(buyer), DQCondition.EQ(accountBill,"Buyer_ID",buyer,"ID"));
          // Buyer class and zone chain off buyer, which is joined first so these conditions can
          // refer to it. When the bill has no buyer, both stay null, along with all their level
          // aliases.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass), DQCondition.EQ(buyer, "BuyerClass_ID", buyerClass, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
          // Goods comes from the detail line, so items can differ from row to row within one bill.
          // goodsClass and both catalogs below chain off this alias.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(goods), DQCondition.EQ(accountBillDetail, "Goods_ID", goods, "ID"));        
          // The two Catalog joins use different foreign keys on goods. Swapping Catalog33_ID and
          // Catalog34_ID here would swap every Catalog33_* and Catalog34_* column in the output.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(catalog33), DQCondition.EQ(goods, "Catalog33_ID", catalog33, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(catalog34), DQCondition.EQ(goods, "Catalog34_ID", catalog34, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(goodsClass), DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
          // This join has a second condition: the detail's SaleOutStoreType must equal 销售出库单. Take
          // a detail with SaleOutStore_ID 40 but another type: saleOutStore matches nothing, so
          // store matches nothing either. SaleOutStore_ID, LoadTime, Order_ID, Store_ID and
          // Store_Name all come out null, while the detail row itself is kept.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(saleOutStore), DQCondition.And(
                    DQCondition.EQ(accountBillDetail, "SaleOutStore_ID", saleOutStore, "ID"),
                    DQCondition.EQ(accountBillDetail,"SaleOutStoreType",NamedValueTemplate.出库单类型.销售出库单)));
          // The accounting unit is read from the bill header, like staff and dept.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(accountingUnit), DQCondition.EQ(accountBill,"AccountingUnit_ID",accountingUnit,"ID"));
          // Store is reached only through saleOutStore. It is filled only for details whose
          // sale-out-store join matched, which means rows of type 销售出库单.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(store), DQCondition.EQ(saleOutStore,"Store_ID",store,"ID"));
          // Each level join takes the TreeDeepNID stored on the item's goodsClass row and finds
          // the GoodsClass row with that ID. Example: goodsClass has TreeDeep1ID 5, TreeDeep2ID 12
          // and null for levels 3 to 8. GoodsClass1 matches row 5 and GoodsClass2 matches row 12;
          // GoodsClass3 to GoodsClass8 match nothing, so names 3 to 8 come out null. Exposing a
          // ninth level would need another alias, join and column.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass1), DQCondition.EQ(goodsClass, "TreeDeep1ID", GoodsClass1, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass2), DQCondition.EQ(goodsClass, "TreeDeep2ID", GoodsClass2, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass3), DQCondition.EQ(goodsClass, "TreeDeep3ID", GoodsClass3, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass4), DQCondition.EQ(goodsClass, "TreeDeep4ID", GoodsClass4, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass5), DQCondition.EQ(goodsClass, "TreeDeep5ID", GoodsClass5, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass6), DQCondition.EQ(goodsClass, "TreeDeep6ID", GoodsClass6, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass7), DQCondition.EQ(goodsClass, "TreeDeep7ID", GoodsClass7, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass8), DQCondition.EQ(goodsClass, "TreeDeep8ID", GoodsClass8, "ID"));
          // Same level lookup for catalog33, writing into Catalog33_TreeDeepNName. The conditions
          // reference catalog33, so they come after its join on goods.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog331), DQCondition.EQ(catalog33, "TreeDeep1ID", Catalog331, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog332), DQCondition.EQ(catalog33, "TreeDeep2ID", Catalog332, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog333), DQCondition.EQ(catalog33, "TreeDeep3ID", Catalog333, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog334), DQCondition.EQ(catalog33, "TreeDeep4ID", Catalog334, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog335), DQCondition.EQ(catalog33, "TreeDeep5ID", Catalog335, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog336), DQCondition.EQ(catalog33, "TreeDeep6ID", Catalog336, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog337), DQCondition.EQ(catalog33, "TreeDeep7ID", Catalog337, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog338), DQCondition.EQ(catalog33, "TreeDeep8ID", Catalog338, "ID"));
          // Same level lookup for catalog34. Mixing up catalog33 and catalog34 in these conditions
          // would attach one catalog's level names to the other catalog's columns.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog341), DQCondition.EQ(catalog34, "TreeDeep1ID", Catalog341, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog342), DQCondition.EQ(catalog34, "TreeDeep2ID", Catalog342, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog343), DQCondition.EQ(catalog34, "TreeDeep3ID", Catalog343, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog344), DQCondition.EQ(catalog34, "TreeDeep4ID", Catalog344, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog345), DQCondition.EQ(catalog34, "TreeDeep5ID", Catalog345, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog346), DQCondition.EQ(catalog34, "TreeDeep6ID", Catalog346, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog347), DQCondition.EQ(catalog34, "TreeDeep7ID", Catalog347, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog348), DQCondition.EQ(catalog34, "TreeDeep8ID", Catalog348, "ID"));
          // Level lookup for zone. Because zone itself comes through buyer, these stay null
          // whenever the bill has no buyer or the buyer has no Zone_ID.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone1), DQCondition.EQ(zone, "TreeDeep1ID", Zone1, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone2), DQCondition.EQ(zone, "TreeDeep2ID", Zone2, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone3), DQCondition.EQ(zone, "TreeDeep3ID", Zone3, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone4), DQCondition.EQ(zone, "TreeDeep4ID", Zone4, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone5), DQCondition.EQ(zone, "TreeDeep5ID", Zone5, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone6), DQCondition.EQ(zone, "TreeDeep6ID", Zone6, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone7), DQCondition.EQ(zone, "TreeDeep7ID", Zone7, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Zone8), DQCondition.EQ(zone, "TreeDeep8ID", Zone8, "ID"));
          // Level lookup for buyerClass, which also depends on the buyer join having matched.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass1), DQCondition.EQ(buyerClass, "TreeDeep1ID", BuyerClass1, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass2), DQCondition.EQ(buyerClass, "TreeDeep2ID", BuyerClass2, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass3), DQCondition.EQ(buyerClass, "TreeDeep3ID", BuyerClass3, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass4), DQCondition.EQ(buyerClass, "TreeDeep4ID", BuyerClass4, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass5), DQCondition.EQ(buyerClass, "TreeDeep5ID", BuyerClass5, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass6), DQCondition.EQ(buyerClass, "TreeDeep6ID", BuyerClass6, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass7), DQCondition.EQ(buyerClass, "TreeDeep7ID", BuyerClass7, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass8), DQCondition.EQ(buyerClass, "TreeDeep8ID", BuyerClass8, "ID"));
          // Level lookup for the bill's department, completing the eight-level pattern used for
          // all six tree-shaped references.
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept1), DQCondition.EQ(dept, "TreeDeep1ID", Dept1, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept2), DQCondition.EQ(dept, "TreeDeep2ID", Dept2, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept3), DQCondition.EQ(dept, "TreeDeep3ID", Dept3, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept4), DQCondition.EQ(dept, "TreeDeep4ID", Dept4, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept5), DQCondition.EQ(dept, "TreeDeep5ID", Dept5, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept6), DQCondition.EQ(dept, "TreeDeep6ID", Dept6, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept7), DQCondition.EQ(dept, "TreeDeep7ID", Dept7, "ID"));
          dQuery.From.AddJoin(JoinType.Left, new DQDmoSource(Dept8), DQCondition.EQ(dept, "TreeDeep8ID", Dept8, "ID"));

          ((DQGroupCondition)dQuery.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(accountBill, "BillState", NameValueTemplate.单据状态.已审核),
                         DQCondition.EQ(accountBill, "BillState", NameValueTemplate.单据状态.已完毕)));
          // At this point the WHERE group holds one OR condition: BillState equals 已审核 or 已完毕, so
          // bills in any other state contribute no rows. Build turns the DQueryDom into a SQL
          // Server DOM. The cast expects a SelectDom and throws InvalidCastException for anything
          // else. Joins and filters must be in place before this call, because the columns below
          // are added to the built SelectDom, not to dQuery.
          SelectDom selectDom =(SelectDom)dQuery.Build(DbProviderType.Sql2000, DbmsType.SqlServer);
          // Output columns are written as alias.column text, using the exact strings given to the
          // JoinAlias constructors, including case (accountBill, GoodsClass1, Catalog331).
          // Renaming an alias string without updating these expressions leaves them naming an
          // alias the query no longer defines. The second argument is the output column name,
          // which matches the property of the same name.
          selectDom.Columns.AddExpression("accountBill.ID", "AccountBill_ID");
          selectDom.Columns.AddExpression("accountBill.SystemSign_ID", "SystemSign_ID");
          // EntryTime, OrderTime, CreateDate and ArriveTime all come from the bill header and
          // repeat unchanged on each of its detail rows.
          selectDom.Columns.AddExpression("accountBill.EntryTime", "EntryTime");
          selectDom.Columns.AddExpression("accountBill.OrderTime", "OrderTime");
          selectDom.Columns.AddExpression("accountBill.CreateDate", "CreateDate");
          selectDom.Columns.AddExpression("accountBill.ArriveTime", "ArriveTime");
          // Contract_ID is exposed as a raw ID; no join in this query resolves it to a name.
          selectDom.Columns.AddExpression("accountBill.Contract_ID", "Contract_ID");
          selectDom.Columns.AddExpression("accountBill.Remark", "Remark");
          selectDom.Columns.AddExpression("accountBill.Labels", "Labels");//标签
          // From here the columns come from the detail row itself. Unit, UnitNum, Money, Price,
          // Rebate and RebatedMoney vary per line, unlike the header fields above.
          selectDom.Columns.AddExpression("accountBillDetail.Unit", "Unit");
          selectDom.Columns.AddExpression("accountBillDetail.UnitNum", "UnitNum");
          selectDom.Columns.AddExpression("accountBillDetail.Money", "Money");
          selectDom.Columns.AddExpression("accountBillDetail.TechnicalDescribe", "TechnicalDescribe");
          // The detail's Remark is given the output name DetailRemark because the header's Remark
          // already uses the name Remark. This lets both appear in one row under distinct names.
          selectDom.Columns.AddExpression("accountBillDetail.Remark", "DetailRemark");
          selectDom.Columns.AddExpression("accountBillDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
          selectDom.Columns.AddExpression("accountBillDetail.Price", "Price");
          selectDom.Columns.AddExpression("accountBillDetail.Rebate", "Rebate");
          selectDom.Columns.AddExpression("accountBillDetail.RebatedMoney", "RebatedMoney");
          // Accounting unit, store and sale-out-store columns can each be null independently of
          // the detail values, since each comes from a left join. Store_ID and SaleOutStore_ID are
          // null for any detail not of type 销售出库单.
          selectDom.Columns.AddExpression("accountingUnit.ID","AccountingUnit_ID");
          selectDom.Columns.AddExpression("accountingUnit.Name","AccountingUnit_Name");
          selectDom.Columns.AddExpression("accountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
          selectDom.Columns.AddExpression("store.ID", "Store_ID");
          selectDom.Columns.AddExpression("store.Name", "Store_Name");
          selectDom.Columns.AddExpression("saleOutStore.ID", "SaleOutStore_ID");
          selectDom.Columns.AddExpression("saleOutStore.LoadTime", "LoadTime");
          selectDom.Columns.AddExpression("saleOutStore.Order_ID", "Order_ID");
          // Goods columns are null when the detail's Goods_ID is null or unmatched. SecondaryUnit1
          // comes from goods, while SecondaryUnit1Num above comes from the detail.
          selectDom.Columns.AddExpression("goods.ID", "Goods_ID");
          selectDom.Columns.AddExpression("goods.Name", "Goods_Name");
          selectDom.Columns.AddExpression("goods.Type", "Goods_Type");
          selectDom.Columns.AddExpression("goods.Code", "Goods_Code");
          selectDom.Columns.AddExpression("goods.SecondaryUnit1", "SecondaryUnit1");
          // GoodsClass_ID and its name describe the item's own class. The TreeDeepNID columns
          // after them are raw level IDs copied from that same row, and the TreeDeepNName columns
          // are the names found by the GoodsClass1 to GoodsClass8 joins.
          selectDom.Columns.AddExpression("goodsClass.ID", "GoodsClass_ID");
          selectDom.Columns.AddExpression("goodsClass.Name", "GoodsClass_Name");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
          selectDom.Columns.AddExpression("goodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
          // Each name column lines up with the ID column of the same level.
          // GoodsClass_TreeDeep2Name is non-null only if GoodsClass_TreeDeep2ID is non-null and
          // matches a GoodsClass row.
          selectDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
          selectDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
          selectDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
          selectDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
          selectDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
          selectDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
          selectDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
          selectDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");

          // Staff, buyer and dept each expose an Organization_ID from their own row, as does the
          // accounting unit. The query does not compare these values with each other.
          selectDom.Columns.AddExpression("staff.ID","Staff_ID");
          selectDom.Columns.AddExpression("staff.Name", "Staff_Name");
          selectDom.Columns.AddExpression("staff.Organization_ID", "Staff_Organization_ID");
          selectDom.Columns.AddExpression("buyer.ID", "Buyer_ID");
          selectDom.Columns.AddExpression("buyer.Name", "Buyer_Name");
          selectDom.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
          // Dept follows the same layout as goods class: its own ID and name, then eight raw level
          // IDs, then eight level names.
          selectDom.Columns.AddExpression("dept.ID", "Dept_ID");
          selectDom.Columns.AddExpression("dept.Name", "Dept_Name");
          selectDom.Columns.AddExpression("dept.Organization_ID", "Dept_Organization_ID");
          selectDom.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
          selectDom.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
          selectDom.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
          selectDom.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
          selectDom.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
          selectDom.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
          selectDom.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
          selectDom.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");
          // Level names are read from the Dept1 to Dept8 aliases; the dept row's own name appears
          // only as Dept_Name.
          selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
          selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
          selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
          selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
          selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
          selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
          selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
          selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
          // Buyer class columns are null whenever buyer is missing, because buyerClass is joined
          // through buyer.
          selectDom.Columns.AddExpression("buyerClass.ID", "BuyerClass_ID");
          selectDom.Columns.AddExpression("buyerClass.Name", "BuyerClass_Name");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
          selectDom.Columns.AddExpression("buyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
          // Buyer class level names are read from BuyerClass1 to BuyerClass8, matching the joins
          // on buyerClass's TreeDeep columns.
          selectDom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
          selectDom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
          selectDom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
          selectDom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
          selectDom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
          selectDom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
          selectDom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
          selectDom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
          // Zone columns depend on buyer.Zone_ID rather than on anything stored on the bill.
          selectDom.Columns.AddExpression("zone.ID", "Zone_ID");
          selectDom.Columns.AddExpression("zone.Name", "Zone_Name");
          
          selectDom.Columns.AddExpression("zone.TreeDeep1ID", "Zone_TreeDeep1ID");
          selectDom.Columns.AddExpression("zone.TreeDeep2ID", "Zone_TreeDeep2ID");
          selectDom.Columns.AddExpression("zone.TreeDeep3ID", "Zone_TreeDeep3ID");
          selectDom.Columns.AddExpression("zone.TreeDeep4ID", "Zone_TreeDeep4ID");
          selectDom.Columns.AddExpression("zone.TreeDeep5ID", "Zone_TreeDeep5ID");
          selectDom.Columns.AddExpression("zone.TreeDeep6ID", "Zone_TreeDeep6ID");
          selectDom.Columns.AddExpression("zone.TreeDeep7ID", "Zone_TreeDeep7ID");
          selectDom.Columns.AddExpression("zone.TreeDeep8ID", "Zone_TreeDeep8ID");
          // Zone level names come from Zone1 to Zone8. Only Zone_Name is the name of the buyer's
          // own zone row.
          selectDom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
          selectDom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
          selectDom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
          selectDom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
          selectDom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
          selectDom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
          selectDom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
          selectDom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");

          // Catalog33 adds a Spell column next to ID and Name, then the same eight level IDs and
          // names. The catalog34 block below mirrors it with its own aliases.
          selectDom.Columns.AddExpression("catalog33.ID", "Catalog33_ID");
          selectDom.Columns.AddExpression("catalog33.Name", "Catalog33_Name");
          selectDom.Columns.AddExpression("catalog33.Spell", "Catalog33_Spell");
          selectDom.Columns.AddExpression("catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
          selectDom.Columns.AddExpression("catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
          selectDom.Columns.AddExpression("catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
          selectDom.Columns.AddExpression("catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
          selectDom.Columns.AddExpression("catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
          selectDom.Columns.AddExpression("catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
          selectDom.Columns.AddExpression("catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
          selectDom.Columns.AddExpression("catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
          // Catalog33 level names are read from Catalog331 to Catalog338.
          selectDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
          selectDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
          selectDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
          selectDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
          selectDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
          selectDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
          selectDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
          selectDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
          // This block must use the catalog34 and Catalog341 to Catalog348 aliases. Copying the
          // catalog33 block without changing the prefixes would duplicate catalog33's values under
          // Catalog34_* names.
          selectDom.Columns.AddExpression("catalog34.ID", "Catalog34_ID");
          selectDom.Columns.AddExpression("catalog34.Name", "Catalog34_Name");
          selectDom.Columns.AddExpression("catalog34.Spell", "Catalog34_Spell");
          selectDom.Columns.AddExpression("catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
          selectDom.Columns.AddExpression("catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
          selectDom.Columns.AddExpression("catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
          selectDom.Columns.AddExpression("catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
          selectDom.Columns.AddExpression("catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
          selectDom.Columns.AddExpression("catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
          selectDom.Columns.AddExpression("catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
          selectDom.Columns.AddExpression("catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
          // Catalog34 level names come from Catalog341 to Catalog348, matching the joins on
          // catalog34's TreeDeep columns.
          selectDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
          selectDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
          selectDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
          selectDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
          selectDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
          selectDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
          selectDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
          selectDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
          
          // Each call builds its own DQueryDom and SelectDom, so nothing constructed here is
          // shared between calls.
          return selectDom;
}
/// <summary>
/// 仓库
/// </summary>
[LogicName("仓库")]
[DFPrompt("仓库")]
public
 long?
 Store_ID{get;set;}
/// <summary>
/// 仓库名称
/// </summary>
[LogicName("仓库")]
[DFPrompt("仓库名称")]
public
 string
 Store_Name{get;set;}
/// <summary>
/// 存货分类ID
/// </summary>
[LogicName("存货分类ID")]
[DFPrompt("存货分类")]
public
 long?
 GoodsClass_ID{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
[DFPrompt("存货分类")]
public
 string
 GoodsClass_Name{get;set;}
/// <summary>
/// 折扣后金额
/// </summary>
[DFPrompt("折扣后金额")]
[LogicName("折扣后金额")]
public
 Money<金额>
?RebatedMoney{get;set;}
/// <summary>
/// 折扣
/// </summary>
[LogicName("折扣")]
[DFPrompt("折扣")]
public
 Money<decimal>
?Rebate{get;set;}
/// <summary>
/// 单价
/// </summary>
[LogicName("单价")]
[DFPrompt("单价")]
public
 Money<decimal>
?Price{get;set;}
/// <summary>
/// 报价单位
/// </summary>
[LogicName("报价单位")]
public
 string
 Unit{get;set;}
/// <summary>
/// 辅单位数量
/// </summary>
[DFPrompt("辅单位数量")]
[LogicName("辅单位数量")]
public
 Money<decimal>
?SecondaryUnit1Num{get;set;}
/// <summary>
/// 辅单位
/// </summary>
[DFPrompt("辅单位")]
[LogicName("辅单位")]
public
 string
 SecondaryUnit1{get;set;}
/// <summary>
/// Filled from accountingUnit.Organization_ID. It is null when the bill's AccountingUnit_ID is null
/// or matches no accounting unit.
/// </summary>
public
 long?
 AccountingUnit_Organization_ID{get;set;}
/// <summary>
/// Filled from buyer.Organization_ID. It is null for bills without a matching buyer, which also
/// nulls every buyer class and zone column.
/// </summary>
public
 long?
 Buyer_Organization_ID{get;set;}
/// <summary>
/// 摘要
/// </summary>
[DFPrompt("摘要")]
[LogicName("摘要")]
public
 string
 Remark{get;set;}
/// <summary>
/// 标签
/// </summary>
[LogicName("标签")]
public
 string
 Labels{get;set;}
/// <summary>
/// 备注
/// </summary>
[DFPrompt("备注")]
[LogicName("备注")]
public
 string
 DetailRemark{get;set;}
/// <summary>
/// 工艺描述
/// </summary>
[DFPrompt("工艺描述")]
[LogicName("工艺描述")]
public
 string
 TechnicalDescribe{get;set;}
/// <summary>
/// 合同号
/// </summary>
[DFPrompt("合同号")]
[LogicName("合同号")]
public
 long?
 Contract_ID{get;set;}
/// <summary>
/// 到货时间
/// </summary>
[DFPrompt("到货时间")]
[LogicName("到货时间")]
public
 DateTime?
 ArriveTime{get;set;}
/// <summary>
/// 会计单位
/// </summary>
[LogicName("会计单位")]
public
 long?
 AccountingUnit_ID{get;set;}
/// <summary>
/// 会计单位
/// </summary>
[LogicName("会计单位")]
[DFPrompt("会计单位")]
public
 string
 AccountingUnit_Name{get;set;}
/// <summary>
/// 创建时间
/// </summary>
[DFPrompt("创建时间")]
[LogicName("创建时间")]
public
 DateTime?
 CreateDate{get;set;}
/// <summary>
/// 订货时间
/// </summary>
[DFPrompt("订货时间")]
[LogicName("订货时间")]
public
 DateTime?
 OrderTime{get;set;}
/// <summary>
/// 出库单ID
/// </summary>
[DFPrompt("出库单号")]
[LogicName("出库单ID")]
public
 long?
 SaleOutStore_ID{get;set;}
/// <summary>
/// 发货时间
/// </summary>
[DFPrompt("发货时间")]
[LogicName("发货时间")]
public
 DateTime?
 LoadTime{get;set;}
/// <summary>
/// 订单号
/// </summary>
[DFPrompt("订单号")]
[LogicName("订单号")]
public
 long?
 Order_ID{get;set;}
/// <summary>
/// 入帐时间
/// </summary>
[LogicName("入帐时间")]
[DFPrompt("入帐时间")]
public
 DateTime?
 EntryTime{get;set;}
/// <summary>
/// Filled from staff.Organization_ID, the organization of the staff row referenced by the bill
/// header.
/// </summary>
public
 long?
 Staff_Organization_ID{get;set;}
/// <summary>
/// Filled from dept.Organization_ID. It comes from the bill header, so it is the same on every
/// detail row of a bill.
/// </summary>
public
 long?
 Dept_Organization_ID{get;set;}
/// <summary>
/// 报价数量
/// </summary>
[LogicName("报价数量")]
public
 Money<decimal>
?UnitNum{get;set;}
/// <summary>
/// 金额
/// </summary>
[LogicName("金额")]
[DFPrompt("金额")]
public
 Money<FendaVan.WPFFrameworks.金额>
?Money{get;set;}
/// <summary>
/// 存货名称ID
/// </summary>
[DFPrompt("存货")]
[LogicName("存货名称ID")]
public
 long?
 Goods_ID{get;set;}
/// <summary>
/// 存货名称
/// </summary>
[DFPrompt("存货名称")]
[LogicName("存货名称")]
public
 string
 Goods_Name{get;set;}
/// <summary>
/// 存货规格
/// </summary>
[DFPrompt("存货规格")]
[LogicName("存货规格")]
public
 string
 Goods_Type{get;set;}
/// <summary>
/// Filled from goods.Code. It is null when the detail line's Goods_ID is null or has no goods row.
/// </summary>
public
 string
 Goods_Code{get;set;}
/// <summary>
/// 帐单号
/// </summary>
[DFPrompt("帐单号")]
[LogicName("帐单号")]
public
 long?
 AccountBill_ID{get;set;}
/// <summary>
/// 系统标识
/// </summary>
[LogicName("系统标识")]
public
 long?
 SystemSign_ID{get;set;}
/// <summary>
/// 系统标识
/// </summary>
[Join("SystemSign_ID", "ID")]
[LogicName("系统标识")]
[ReferenceTo(typeof(SystemSign), "Name")]
public
 string
 SystemSign_Name{get;set;}
/// <summary>
/// 经办人
/// </summary>
[LogicName("经办人")]
[DFPrompt("销售人员")]
public
 long?
 Staff_ID{get;set;}
/// <summary>
/// 销售人员
/// </summary>
[DFPrompt("销售人员")]
[LogicName("经办人")]
public
 string
 Staff_Name{get;set;}
/// <summary>
/// 购货客户ID
/// </summary>
[DFPrompt("购货客户")]
[LogicName("购货客户ID")]
public
 long?
 Buyer_ID{get;set;}
/// <summary>
/// 购货客户
/// </summary>
[LogicName("购货客户")]
[DFPrompt("购货客户")]
public
 string
 Buyer_Name{get;set;}
/// <summary>
/// 购货分类ID
/// </summary>
[LogicName("购货分类ID")]
[DFPrompt("客户分类")]
public
 long?
 BuyerClass_ID{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[DFPrompt("客户分类")]
[LogicName("购货分类")]
public
 string
 BuyerClass_Name{get;set;}
/// <summary>
/// 部门ID
/// </summary>
[DFPrompt("销售部门")]
[LogicName("部门ID")]
public
 long?
 Dept_ID{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[DFPrompt("销售部门")]
[LogicName("部门")]
public
 string
 Dept_Name{get;set;}
/// <summary>
/// 地区ID
/// </summary>
[DFPrompt("销售地区")]
[LogicName("地区ID")]
public
 long?
 Zone_ID{get;set;}
/// <summary>
/// 地区
/// </summary>
[LogicName("地区")]
[DFPrompt("销售地区")]
public
 string
 Zone_Name{get;set;}
/// <summary>
/// 存货品牌ID
/// </summary>
[LogicName("存货品牌ID")]
[DFPrompt("存货品牌")]
public
 long?
 Catalog33_ID{get;set;}
/// <summary>
/// Filled from catalog33.Spell; it is null whenever the catalog33 join finds no row.
/// </summary>
public
 string
 Catalog33_Spell{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[LogicName("存货品牌名称")]
[DFPrompt("存货品牌")]
public
 string
 Catalog33_Name{get;set;}
/// <summary>
/// 产品线ID
/// </summary>
[LogicName("产品线ID")]
[DFPrompt("产品线")]
public
 long?
 Catalog34_ID{get;set;}
/// <summary>
/// Filled from catalog34.Spell, the counterpart of Catalog33_Spell for goods.Catalog34_ID.
/// </summary>
public
 string
 Catalog34_Spell{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[LogicName("产品线名称")]
[DFPrompt("产品线")]
public
 string
 Catalog34_Name{get;set;}
/// <summary>
/// Raw level ID copied from dept.TreeDeep1ID. Dept_TreeDeep1Name is the Name of the Dept row with
/// this ID, so a null here always gives a null name.
/// </summary>
public
 long?
 Dept_TreeDeep1ID{get;set;}
public
 long?
 Dept_TreeDeep2ID{get;set;}
public
 long?
 Dept_TreeDeep3ID{get;set;}
public
 long?
 Dept_TreeDeep4ID{get;set;}
public
 long?
 Dept_TreeDeep5ID{get;set;}
public
 long?
 Dept_TreeDeep6ID{get;set;}
public
 long?
 Dept_TreeDeep7ID{get;set;}
/// <summary>
/// The eighth level is the deepest department level the view exposes; no alias beyond Dept8 is
/// joined.
/// </summary>
public
 long?
 Dept_TreeDeep8ID{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep1Name{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep2Name{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep3Name{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep4Name{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep5Name{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep6Name{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep7Name{get;set;}
/// <summary>
/// 销售部门
/// </summary>
[LogicName("销售部门")]
public
 string
 Dept_TreeDeep8Name{get;set;}
/// <summary>
/// Copied from goodsClass.TreeDeep1ID and used as the join key for GoodsClass1, whose Name becomes
/// GoodsClass_TreeDeep1Name.
/// </summary>
public
 long?
 GoodsClass_TreeDeep1ID{get;set;}
public
 long?
 GoodsClass_TreeDeep2ID{get;set;}
public
 long?
 GoodsClass_TreeDeep3ID{get;set;}
public
 long?
 GoodsClass_TreeDeep4ID{get;set;}
public
 long?
 GoodsClass_TreeDeep5ID{get;set;}
public
 long?
 GoodsClass_TreeDeep6ID{get;set;}
public
 long?
 GoodsClass_TreeDeep7ID{get;set;}
/// <summary>
/// Last goods class level. A value here paired with a null GoodsClass_TreeDeep8Name means the ID
/// matched no GoodsClass row.
/// </summary>
public
 long?
 GoodsClass_TreeDeep8ID{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep1Name{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep2Name{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep3Name{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep4Name{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep5Name{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep6Name{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep7Name{get;set;}
/// <summary>
/// 存货分类
/// </summary>
[LogicName("存货分类")]
public
 string
 GoodsClass_TreeDeep8Name{get;set;}
/// <summary>
/// Copied from buyerClass.TreeDeep1ID. Every level is null when the bill has no buyer or the buyer
/// has no matching class.
/// </summary>
public
 long?
 BuyerClass_TreeDeep1ID{get;set;}
public
 long?
 BuyerClass_TreeDeep2ID{get;set;}
public
 long?
 BuyerClass_TreeDeep3ID{get;set;}
public
 long?
 BuyerClass_TreeDeep4ID{get;set;}
public
 long?
 BuyerClass_TreeDeep5ID{get;set;}
public
 long?
 BuyerClass_TreeDeep6ID{get;set;}
public
 long?
 BuyerClass_TreeDeep7ID{get;set;}
/// <summary>
/// Eighth buyer class level, resolved by the BuyerClass8 join.
/// </summary>
public
 long?
 BuyerClass_TreeDeep8ID{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep1Name{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep2Name{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep3Name{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep4Name{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep5Name{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep6Name{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep7Name{get;set;}
/// <summary>
/// 客户分类
/// </summary>
[LogicName("客户分类")]
public
 string
 BuyerClass_TreeDeep8Name{get;set;}
/// <summary>
/// Copied from zone.TreeDeep1ID; the matching name comes from the Zone1 join.
/// </summary>
public
 long?
 Zone_TreeDeep1ID{get;set;}
public
 long?
 Zone_TreeDeep2ID{get;set;}
public
 long?
 Zone_TreeDeep3ID{get;set;}
public
 long?
 Zone_TreeDeep4ID{get;set;}
public
 long?
 Zone_TreeDeep5ID{get;set;}
public
 long?
 Zone_TreeDeep6ID{get;set;}
public
 long?
 Zone_TreeDeep7ID{get;set;}
/// <summary>
/// Eighth zone level, resolved by Zone8; it is null whenever zone itself is unmatched.
/// </summary>
public
 long?
 Zone_TreeDeep8ID{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep1Name{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep2Name{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep3Name{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep4Name{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep5Name{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep6Name{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep7Name{get;set;}
/// <summary>
/// 地区
/// </summary>
[DFPrompt("销售地区")]
public
 string
 Zone_TreeDeep8Name{get;set;}
/// <summary>
/// Copied from catalog33.TreeDeep1ID and looked up through Catalog331.
/// </summary>
public
 long?
 Catalog33_TreeDeep1ID{get;set;}
public
 long?
 Catalog33_TreeDeep2ID{get;set;}
public
 long?
 Catalog33_TreeDeep3ID{get;set;}
public
 long?
 Catalog33_TreeDeep4ID{get;set;}
public
 long?
 Catalog33_TreeDeep5ID{get;set;}
public
 long?
 Catalog33_TreeDeep6ID{get;set;}
public
 long?
 Catalog33_TreeDeep7ID{get;set;}
/// <summary>
/// Eighth catalog33 level, looked up through Catalog338.
/// </summary>
public
 long?
 Catalog33_TreeDeep8ID{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep1Name{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep2Name{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep3Name{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep4Name{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep5Name{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep6Name{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep7Name{get;set;}
/// <summary>
/// 存货品牌名称
/// </summary>
[DFPrompt("存货品牌")]
public
 string
 Catalog33_TreeDeep8Name{get;set;}
/// <summary>
/// Copied from catalog34.TreeDeep1ID and looked up through Catalog341, not through any Catalog33x
/// alias.
/// </summary>
public
 long?
 Catalog34_TreeDeep1ID{get;set;}
public
 long?
 Catalog34_TreeDeep2ID{get;set;}
public
 long?
 Catalog34_TreeDeep3ID{get;set;}
public
 long?
 Catalog34_TreeDeep4ID{get;set;}
public
 long?
 Catalog34_TreeDeep5ID{get;set;}
public
 long?
 Catalog34_TreeDeep6ID{get;set;}
public
 long?
 Catalog34_TreeDeep7ID{get;set;}
/// <summary>
/// Eighth catalog34 level, looked up through Catalog348. This is the last column the view declares.
/// </summary>
public
 long?
 Catalog34_TreeDeep8ID{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep1Name{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep2Name{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep3Name{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep4Name{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep5Name{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep6Name{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep7Name{get;set;}
/// <summary>
/// 产品线名称
/// </summary>
[DFPrompt("产品线")]
public
 string
 Catalog34_TreeDeep8Name{get;set;}
}
}
