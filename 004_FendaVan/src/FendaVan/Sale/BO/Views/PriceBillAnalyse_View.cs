/*
 * Builds a database view that pairs each sales bill detail line carrying a price bill reference
 * with that price bill's per-goods terms and the bill's sold price, and works out the money
 * difference between them. CreateView roots a query at AccountBill_Detail and left-joins the price
 * bill, its goods line, the bill header, buyer, department, zone, buyer class, head office, staff,
 * goods, goods class and two Catalog trees. Each tree table is joined eight more times, once per
 * depth, so one ancestor name per level can be selected. It keeps only bills in one of two states,
 * builds the query for SQL Server, then appends named columns whose aliases are spelled like the
 * properties declared below. Dept_Organization_ID and Staff_Organization_ID get no column here and
 * rely on their Join and ReferenceTo attributes instead.
 */
using System;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices;
using FendaVan.WPFFrameworks;
using FendaVan.Sale;
using FendaVan.Sale.BO;

namespace FendaVan.Sale.BO.Views
{
	/// <summary>
	/// 创建报价单跟销售商品关系视图
	/// </summary>
	[MapToView]
	[DFClass]
	[LogicName("促销效果分析_视图")]
	public class PriceBillAnalyse_View : ICreateView
	{
		/// <summary>
		/// Returns the finished SelectDom, so the steps run in a fixed order. First the aliases are
		/// declared, then the joins are added to a DQueryDom in dependency order, then the filters
		/// go on its Where group, and then the query is built. Output columns are added only after
		/// the build, as raw SQL text on the built select, so they never pass through the DQueryDom
		/// layer. Each call builds a fresh query from nothing and keeps no state between calls.
		/// </summary>
		public ISqlDom CreateView()
		{
#region 表及视图别名
			// Each JoinAlias pairs an entity type with the alias name used in the generated SQL.
			// The column texts added after the build quote these names literally (for example
			// "PriceBill.Remark"). Renaming an alias string therefore means editing every column
			// expression that mentions it.
			JoinAlias PriceBill_Type = new JoinAlias("PriceBill", typeof(PriceBill));
			// This alias is the query root passed to the DQueryDom constructor, so the view has
			// one row per matching AccountBill_Detail row, times any duplicate matches from the
			// joins.
			JoinAlias Account_Bill_Detail_Type = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
			JoinAlias Account_Bill_Type = new JoinAlias("AccountBill", typeof(AccountBill));
			// The alias name "PriceBill_Goods" differs from the C# variable name. The column texts
			// rely on the string, not on the variable.
			JoinAlias Price_Bill_b_Goods_Type = new JoinAlias("PriceBill_Goods", typeof(PriceBill_Goods));
			JoinAlias Buyer_Type = new JoinAlias("Buyer", typeof(Buyer));
			// The plain Dept alias is the bill's own department. The eight aliases after it are
			// further copies of the same Dept table. A table joined more than once needs a
			// distinct alias for each copy, or the SQL could not tell the copies apart.
			JoinAlias Dept_Type = new JoinAlias("Dept", typeof(Dept));
			// Dept1 is the copy joined through Dept.TreeDeep1ID. The digit in each alias matches
			// the TreeDeepN column it is joined on, which fixes the depths available here at
			// eight.
			JoinAlias Dept_TreeDeep1Type = new JoinAlias("Dept1", typeof(Dept));
			JoinAlias Dept_TreeDeep2Type = new JoinAlias("Dept2", typeof(Dept));
			JoinAlias Dept_TreeDeep3Type = new JoinAlias("Dept3", typeof(Dept));
			JoinAlias Dept_TreeDeep4Type = new JoinAlias("Dept4", typeof(Dept));
			JoinAlias Dept_TreeDeep5Type = new JoinAlias("Dept5", typeof(Dept));
			JoinAlias Dept_TreeDeep6Type = new JoinAlias("Dept6", typeof(Dept));
			JoinAlias Dept_TreeDeep7Type = new JoinAlias("Dept7", typeof(Dept));
			// Dept8 is the deepest level joined. A department path longer than eight levels has no
			// alias, so it would get no ancestor column in this view.
			JoinAlias Dept_TreeDeep8Type = new JoinAlias("Dept8", typeof(Dept));
			// Zone and its eight copies follow the same pattern as Dept, but the base Zone is
			// reached through the buyer rather than the bill.
			JoinAlias Zone_Type = new JoinAlias("Zone", typeof(Zone));
			JoinAlias Zone_TreeDeep1Type = new JoinAlias("Zone1", typeof(Zone));
			JoinAlias Zone_TreeDeep2Type = new JoinAlias("Zone2", typeof(Zone));
			JoinAlias Zone_TreeDeep3Type = new JoinAlias("Zone3", typeof(Zone));
			JoinAlias Zone_TreeDeep4Type = new JoinAlias("Zone4", typeof(Zone));
			JoinAlias Zone_TreeDeep5Type = new JoinAlias("Zone5", typeof(Zone));
			JoinAlias Zone_TreeDeep6Type = new JoinAlias("Zone6", typeof(Zone));
			JoinAlias Zone_TreeDeep7Type = new JoinAlias("Zone7", typeof(Zone));
			JoinAlias Zone_TreeDeep8Type = new JoinAlias("Zone8", typeof(Zone));
			// BuyerClass and its eight depth copies are likewise reached through the buyer.
			JoinAlias BuyerClass_Type = new JoinAlias("BuyerClass", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep1Type = new JoinAlias("BuyerClass1", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep2Type = new JoinAlias("BuyerClass2", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep3Type = new JoinAlias("BuyerClass3", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep4Type = new JoinAlias("BuyerClass4", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep5Type = new JoinAlias("BuyerClass5", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep6Type = new JoinAlias("BuyerClass6", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep7Type = new JoinAlias("BuyerClass7", typeof(BuyerClass));
			JoinAlias BuyerClass_TreeDeep8Type = new JoinAlias("BuyerClass8", typeof(BuyerClass));
			// HeadOffice is joined once with no depth copies, because only its own ID, code, name
			// and organization are selected.
			JoinAlias HeadOffice_Type = new JoinAlias("HeadOffice", typeof(HeadOffice));
			// Staff is joined once. Only its ID and name become columns.
			JoinAlias Staff_Type = new JoinAlias("Staff", typeof(Staff));
			// Goods is the goods row for the detail line. It is the parent for the GoodsClass and
			// both Catalog joins.
			JoinAlias Goods_Type = new JoinAlias("Goods", typeof(Goods));
			// GoodsClass and its eight copies give the goods classification path.
			JoinAlias GoodsClass_Type = new JoinAlias("GoodsClass", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep1Type = new JoinAlias("GoodsClass1", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep2Type = new JoinAlias("GoodsClass2", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep3Type = new JoinAlias("GoodsClass3", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep4Type = new JoinAlias("GoodsClass4", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep5Type = new JoinAlias("GoodsClass5", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep6Type = new JoinAlias("GoodsClass6", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep7Type = new JoinAlias("GoodsClass7", typeof(GoodsClass));
			JoinAlias GoodsClass_TreeDeep8Type = new JoinAlias("GoodsClass8", typeof(GoodsClass));
			// Two Catalog trees share the Catalog entity type, told apart by the prefixes
			// Catalog33 and Catalog34. Their depth aliases append the level digit, so "Catalog331"
			// is level 1 of Catalog33 and "Catalog341" is level 1 of Catalog34. Since levels run
			// only from 1 to 8, each of these names points to one tree and one level.
			JoinAlias Catalog33_Type = new JoinAlias("Catalog33", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep1Type = new JoinAlias("Catalog331", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep2Type = new JoinAlias("Catalog332", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep3Type = new JoinAlias("Catalog333", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep4Type = new JoinAlias("Catalog334", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep5Type = new JoinAlias("Catalog335", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep6Type = new JoinAlias("Catalog336", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep7Type = new JoinAlias("Catalog337", typeof(Catalog));
			JoinAlias Catalog33_TreeDeep8Type = new JoinAlias("Catalog338", typeof(Catalog));
			// The second Catalog tree is reached through Goods.Catalog34_ID instead of
			// Catalog33_ID. Otherwise it mirrors the Catalog33 aliases.
			JoinAlias Catalog34_Type = new JoinAlias("Catalog34", typeof(Catalog));
			JoinAlias Catalog34_TreeDeep1Type = new JoinAlias("Catalog341", typeof(Catalog));
			JoinAlias Catalog34_TreeDeep2Type = new JoinAlias("Catalog342", typeof(Catalog));
			JoinAlias Catalog34_TreeDeep3Type = new JoinAlias("Catalog343", typeof(Catalog));
			JoinAlias Catalog34_TreeDeep4Type = new JoinAlias("Catalog344", typeof(Catalog));
			JoinAlias Catalog34_TreeDeep5Type = new JoinAlias("Catalog345", typeof(Catalog));
			JoinAlias Catalog34_TreeDeep6Type = new JoinAlias("Catalog346", typeof(Catalog));
			JoinAlias Catalog34_TreeDeep7Type = new JoinAlias("Catalog347", typeof(Catalog));
			// This is the last alias. Each alias declared here is used in exactly one join below,
			// apart from the root alias, which the DQueryDom constructor takes.
			JoinAlias Catalog34_TreeDeep8Type = new JoinAlias("Catalog348", typeof(Catalog));
#endregion
			// The DQueryDom starts from AccountBill_Detail. Every later join hangs off this alias
			// or off a table joined before it, because SQL lets a join condition name only aliases
			// already in the FROM list.
			var view = new DQueryDom(Account_Bill_Detail_Type);
			// Every join in this method is a LEFT OUTER JOIN, so a detail line is kept even when
			// the related row is missing, and that row's columns come back null. The Where clause
			// added later drops lines with no PriceBill_ID. Even so, a PriceBill_ID that matches
			// no PriceBill row still keeps the line, with null price bill columns.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(PriceBill_Type), DQCondition.EQ(Account_Bill_Detail_Type, "PriceBill_ID", PriceBill_Type, "ID"));
			// The promotion goods line must match on both the price bill and the goods of the
			// detail line. For example, a detail with PriceBill_ID 5 and Goods_ID 9 joins only the
			// PriceBill_Goods row with PriceBill_ID 5 and Goods_ID 9. If the price bill has no
			// line for that goods, the promotion columns are null. If it has two such lines, the
			// detail row appears twice.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Price_Bill_b_Goods_Type), DQCondition.And(DQCondition.EQ(Account_Bill_Detail_Type, "PriceBill_ID", Price_Bill_b_Goods_Type, "PriceBill_ID"), DQCondition.EQ(Account_Bill_Detail_Type, "Goods_ID", Price_Bill_b_Goods_Type, "Goods_ID")));
			// The bill header is needed before the buyer, department, head office and staff joins,
			// because each of them reads a foreign key from AccountBill. It also carries the
			// BillState used in the filter.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Account_Bill_Type), DQCondition.EQ(Account_Bill_Detail_Type, "AccountBill_ID", Account_Bill_Type, "ID"));
			// Buyer comes from the bill header. It must be joined before Zone and BuyerClass,
			// whose conditions read Buyer columns.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Buyer_Type), DQCondition.EQ(Account_Bill_Type, "Buyer_ID", Buyer_Type, "ID"));
			// The department comes from the bill header, not from the buyer.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_Type), DQCondition.EQ(Account_Bill_Type, "Dept_ID", Dept_Type, "ID"));
			// Each depth copy is matched on the base row's TreeDeepNID. For example, if Dept has
			// TreeDeep1ID 100 and TreeDeep2ID 120, then Dept1 is the Dept row with ID 100 and
			// Dept2 is the one with ID 120. When a TreeDeepNID is null, as at depths beyond the
			// department's own path, that copy's columns are null.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep1Type), DQCondition.EQ(Dept_Type, "TreeDeep1ID", Dept_TreeDeep1Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep2Type), DQCondition.EQ(Dept_Type, "TreeDeep2ID", Dept_TreeDeep2Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep3Type), DQCondition.EQ(Dept_Type, "TreeDeep3ID", Dept_TreeDeep3Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep4Type), DQCondition.EQ(Dept_Type, "TreeDeep4ID", Dept_TreeDeep4Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep5Type), DQCondition.EQ(Dept_Type, "TreeDeep5ID", Dept_TreeDeep5Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep6Type), DQCondition.EQ(Dept_Type, "TreeDeep6ID", Dept_TreeDeep6Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep7Type), DQCondition.EQ(Dept_Type, "TreeDeep7ID", Dept_TreeDeep7Type, "ID"));
			// The eighth depth closes the department ancestor joins. Every depth copy joins on the
			// base Dept alias, not on the previous depth.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Dept_TreeDeep8Type), DQCondition.EQ(Dept_Type, "TreeDeep8ID", Dept_TreeDeep8Type, "ID"));
			// The zone is taken from the buyer's Zone_ID, so a bill with no matching buyer row
			// also gets null zone columns at every depth.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_Type), DQCondition.EQ(Buyer_Type, "Zone_ID", Zone_Type, "ID"));
			// The zone depth copies follow the same TreeDeepNID rule as the department copies.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep1Type), DQCondition.EQ(Zone_Type, "TreeDeep1ID", Zone_TreeDeep1Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep2Type), DQCondition.EQ(Zone_Type, "TreeDeep2ID", Zone_TreeDeep2Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep3Type), DQCondition.EQ(Zone_Type, "TreeDeep3ID", Zone_TreeDeep3Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep4Type), DQCondition.EQ(Zone_Type, "TreeDeep4ID", Zone_TreeDeep4Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep5Type), DQCondition.EQ(Zone_Type, "TreeDeep5ID", Zone_TreeDeep5Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep6Type), DQCondition.EQ(Zone_Type, "TreeDeep6ID", Zone_TreeDeep6Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep7Type), DQCondition.EQ(Zone_Type, "TreeDeep7ID", Zone_TreeDeep7Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Zone_TreeDeep8Type), DQCondition.EQ(Zone_Type, "TreeDeep8ID", Zone_TreeDeep8Type, "ID"));
			// The buyer class is also read from the buyer, not from the bill header.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_Type), DQCondition.EQ(Buyer_Type, "BuyerClass_ID", BuyerClass_Type, "ID"));
			// Buyer class depth joins use BuyerClass.TreeDeepNID, one copy per level.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep1Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep1ID", BuyerClass_TreeDeep1Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep2Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep2ID", BuyerClass_TreeDeep2Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep3Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep3ID", BuyerClass_TreeDeep3Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep4Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep4ID", BuyerClass_TreeDeep4Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep5Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep5ID", BuyerClass_TreeDeep5Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep6Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep6ID", BuyerClass_TreeDeep6Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep7Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep7ID", BuyerClass_TreeDeep7Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(BuyerClass_TreeDeep8Type), DQCondition.EQ(BuyerClass_Type, "TreeDeep8ID", BuyerClass_TreeDeep8Type, "ID"));
			// The head office is read from the bill header's HeadOffice_ID.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(HeadOffice_Type), DQCondition.EQ(Account_Bill_Type, "HeadOffice_ID", HeadOffice_Type, "ID"));
			// Staff is read from the bill header's Staff_ID. Only its ID and name are selected,
			// and the Staff_Organization_ID property is resolved through its own attributes, not
			// by this join.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Staff_Type), DQCondition.EQ(Account_Bill_Type, "Staff_ID", Staff_Type, "ID"));
			// Goods is joined on the detail line's Goods_ID, not through PriceBill_Goods. Goods
			// data therefore appears even when no promotion line matches.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Goods_Type), DQCondition.EQ(Account_Bill_Detail_Type, "Goods_ID", Goods_Type, "ID"));
			// The goods class comes from the Goods row, so it depends on the Goods join above.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_Type), DQCondition.EQ(Goods_Type, "GoodsClass_ID", GoodsClass_Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep1Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep1ID", GoodsClass_TreeDeep1Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep2Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep2ID", GoodsClass_TreeDeep2Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep3Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep3ID", GoodsClass_TreeDeep3Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep4Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep4ID", GoodsClass_TreeDeep4Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep5Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep5ID", GoodsClass_TreeDeep5Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep6Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep6ID", GoodsClass_TreeDeep6Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep7Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep7ID", GoodsClass_TreeDeep7Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(GoodsClass_TreeDeep8Type), DQCondition.EQ(GoodsClass_Type, "TreeDeep8ID", GoodsClass_TreeDeep8Type, "ID"));
			// The first catalog tree is selected by Goods.Catalog33_ID.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_Type), DQCondition.EQ(Goods_Type, "Catalog33_ID", Catalog33_Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep1Type), DQCondition.EQ(Catalog33_Type, "TreeDeep1ID", Catalog33_TreeDeep1Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep2Type), DQCondition.EQ(Catalog33_Type, "TreeDeep2ID", Catalog33_TreeDeep2Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep3Type), DQCondition.EQ(Catalog33_Type, "TreeDeep3ID", Catalog33_TreeDeep3Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep4Type), DQCondition.EQ(Catalog33_Type, "TreeDeep4ID", Catalog33_TreeDeep4Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep5Type), DQCondition.EQ(Catalog33_Type, "TreeDeep5ID", Catalog33_TreeDeep5Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep6Type), DQCondition.EQ(Catalog33_Type, "TreeDeep6ID", Catalog33_TreeDeep6Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep7Type), DQCondition.EQ(Catalog33_Type, "TreeDeep7ID", Catalog33_TreeDeep7Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog33_TreeDeep8Type), DQCondition.EQ(Catalog33_Type, "TreeDeep8ID", Catalog33_TreeDeep8Type, "ID"));
			// The second catalog tree is selected by Goods.Catalog34_ID, with its own eight depth
			// copies below.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_Type), DQCondition.EQ(Goods_Type, "Catalog34_ID", Catalog34_Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep1Type), DQCondition.EQ(Catalog34_Type, "TreeDeep1ID", Catalog34_TreeDeep1Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep2Type), DQCondition.EQ(Catalog34_Type, "TreeDeep2ID", Catalog34_TreeDeep2Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep3Type), DQCondition.EQ(Catalog34_Type, "TreeDeep3ID", Catalog34_TreeDeep3Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep4Type), DQCondition.EQ(Catalog34_Type, "TreeDeep4ID", Catalog34_TreeDeep4Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep5Type), DQCondition.EQ(Catalog34_Type, "TreeDeep5ID", Catalog34_TreeDeep5Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep6Type), DQCondition.EQ(Catalog34_Type, "TreeDeep6ID", Catalog34_TreeDeep6Type, "ID"));
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep7Type), DQCondition.EQ(Catalog34_Type, "TreeDeep7ID", Catalog34_TreeDeep7Type, "ID"));
			// This is the last join. Because it names Catalog34_Type, it must stay after the
			// Catalog34 join.
			view.From.AddJoin(JoinType.LEFT_OUTER_JOIN, new DQDmoSource(Catalog34_TreeDeep8Type), DQCondition.EQ(Catalog34_Type, "TreeDeep8ID", Catalog34_TreeDeep8Type, "ID"));
			(view.Where as DQGroupCondition).Conditions.Add(DQCondition.Or(DQCondition.EQ(Account_Bill_Type, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕), DQCondition.EQ(Account_Bill_Type, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核)));
			(view.Where as DQGroupCondition).Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(Account_Bill_Detail_Type, "PriceBill_ID")));
			// The two conditions added just above go into the Where group before this call: the
			// bill's BillState must be 已完毕 or 已审核, and the detail's PriceBill_ID must not be null.
			// Build then turns the query into a SelectDom for an OLEDB provider against MSSQL, and
			// the cast assumes that is the type returned. Columns added after this point are raw
			// SQL text, so they must be valid for SQL Server.
			SelectDom ret = (SelectDom)view.Build(Forks.Utils.Data.DbProviderType.OLEDB, Forks.Utils.Data.DbmsType.MSSQL);
			// The detail's PriceBill_ID is published as BillID. Because of the not-null filter it
			// is set on every row, even when the PriceBill join found nothing.
			ret.Columns.AddExpression("AccountBill_Detail.PriceBill_ID", "BillID");
			// Remark, Buyer_Names and ManFillID come from the PriceBill header and are null when
			// no PriceBill row matched.
			ret.Columns.AddExpression("PriceBill.Remark", "Remark");
			ret.Columns.AddExpression("PriceBill.Buyer_Names", "Buyer_Names");
			ret.Columns.AddExpression("PriceBill.ManFillID", "ManFillID");
			// The promotion period and terms come from the goods-level PriceBill_Goods row, so
			// they can differ between goods on the same price bill.
			ret.Columns.AddExpression("PriceBill_Goods.BeginDate", "BeginDate");
			ret.Columns.AddExpression("PriceBill_Goods.EndDate", "EndDate");
			// Price is the promotion price from PriceBill_Goods. It is published under its own
			// alias, separate from the detail's GoodsPrice.
			ret.Columns.AddExpression("PriceBill_Goods.Price", "Price");
			ret.Columns.AddExpression("PriceBill_Goods.LimitNum", "LimitNum");
			ret.Columns.AddExpression("PriceBill_Goods.LimitManner", "LimitManner");
			// GoodsPrice is the price recorded on the detail line itself.
			ret.Columns.AddExpression("AccountBill_Detail.GoodsPrice", "GoodsPrice");
			// The difference is worked out in SQL per row as quantity times sold price minus
			// promotion price. For example, UnitNum 10, GoodsPrice 12.5 and Price 10 give 10 × 2.5
			// = 25. If the sold price is below the promotion price the result is negative. If any
			// operand is null, such as when no PriceBill_Goods row matched, SQL arithmetic makes
			// the whole value null.
			ret.Columns.AddExpression("AccountBill_Detail.UnitNum * (AccountBill_Detail.GoodsPrice - PriceBill_Goods.Price)", "PriceBillMoney");
			// Goods_ID is read from the joined Goods row, not from the detail's Goods_ID column.
			ret.Columns.AddExpression("Goods.ID", "Goods_ID");
			ret.Columns.AddExpression("Goods.Code", "Goods_Code");
			ret.Columns.AddExpression("Goods.Name", "Goods_Name");
			// The goods Type column is published as Goods_Type.
			ret.Columns.AddExpression("Goods.Type", "Goods_Type");
			ret.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
			// The quantities and unit come straight from the detail line, so they are present
			// whatever the other joins found.
			ret.Columns.AddExpression("AccountBill_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
			ret.Columns.AddExpression("AccountBill_Detail.Unit", "Unit");
			// This is the same UnitNum that multiplies the price difference in PriceBillMoney.
			ret.Columns.AddExpression("AccountBill_Detail.UnitNum", "UnitNum");
			// Contract_ID and the header fields below come from the joined AccountBill and are
			// null when no header row matched.
			ret.Columns.AddExpression("AccountBill.Contract_ID", "Contract_ID");
			// The bill ID is read from the joined header row, not from
			// AccountBill_Detail.AccountBill_ID.
			ret.Columns.AddExpression("AccountBill.ID", "AccountBill_ID");
			// Two bill times are published: the order time and the entry time.
			ret.Columns.AddExpression("AccountBill.OrderTime", "AccountBill_OrderTime");
			ret.Columns.AddExpression("AccountBill.EntryTime", "AccountBill_EntryTime");
			// The head office columns include Organization_ID, published as
			// HeadOffice_Organization_ID.
			ret.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
			ret.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
			ret.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
			ret.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");
			// Each tree table publishes the same set of columns: its own ID and name, eight
			// ancestor names from the depth copies, and eight ancestor IDs read from the base row.
			ret.Columns.AddExpression("Dept.ID", "Dept_ID");
			ret.Columns.AddExpression("Dept.Name", "Dept_Name");
			// Ancestor names come from the depth aliases (Dept1 to Dept8), each being that level's
			// Dept row.
			ret.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
			ret.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
			ret.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
			ret.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
			ret.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
			ret.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
			ret.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
			ret.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
			// The ancestor IDs are taken from Dept.TreeDeepNID on the base row, not from DeptN.ID.
			// The two agree whenever the depth join matched. When no row had that ID, the ID is
			// still published while the matching name column is null.
			ret.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
			ret.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
			ret.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
			ret.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
			ret.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
			ret.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
			ret.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
			ret.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
			// The zone columns repeat the department pattern, using the Zone and Zone1 to Zone8
			// aliases.
			ret.Columns.AddExpression("Zone.ID", "Zone_ID");
			ret.Columns.AddExpression("Zone.Name", "Zone_Name");
			ret.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
			ret.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
			ret.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
			ret.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
			ret.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
			ret.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
			ret.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
			ret.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
			// Zone ancestor IDs are read from the base Zone row.
			ret.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
			ret.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
			ret.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
			ret.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
			ret.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
			ret.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
			ret.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
			ret.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
			// The buyer class columns follow the same ID, name, depth-name and depth-ID layout.
			ret.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
			ret.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
			ret.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
			ret.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
			ret.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
			ret.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
			ret.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
			ret.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
			ret.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
			ret.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
			// BuyerClass ancestor IDs also come from the base row's TreeDeepNID columns.
			ret.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
			ret.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
			ret.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
			ret.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
			ret.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
			ret.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
			ret.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
			ret.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
			// The buyer columns include Organization_ID, published as Buyer_Organization_ID.
			ret.Columns.AddExpression("Buyer.ID", "Buyer_ID");
			ret.Columns.AddExpression("Buyer.Code", "Buyer_Code");
			ret.Columns.AddExpression("Buyer.Name", "Buyer_Name");
			ret.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
			// Only the staff ID and name are selected. There is no organization column for staff
			// here.
			ret.Columns.AddExpression("Staff.ID", "Staff_ID");
			ret.Columns.AddExpression("Staff.Name", "Staff_Name");
			// The goods class columns repeat the tree layout, using the GoodsClass1 to GoodsClass8
			// aliases.
			ret.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
			ret.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
			ret.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
			ret.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
			ret.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
			ret.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
			ret.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
			ret.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
			ret.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
			ret.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
			// GoodsClass ancestor IDs come from the base GoodsClass row.
			ret.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
			ret.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
			ret.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
			ret.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
			ret.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
			ret.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
			ret.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
			ret.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
			// Unlike the other trees, the Catalog trees also publish a Spell column for the base
			// row.
			ret.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
			ret.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
			ret.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
			// Catalog33 ancestor names come from the Catalog331 to Catalog338 aliases.
			ret.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
			ret.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
			ret.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
			ret.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
			ret.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
			ret.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
			ret.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
			ret.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
			// Catalog33 ancestor IDs are read from the base Catalog33 row.
			ret.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
			ret.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
			ret.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
			ret.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
			ret.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
			ret.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
			ret.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
			ret.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
			// The Catalog34 block mirrors Catalog33, including its Spell column.
			ret.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
			ret.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
			ret.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
			ret.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
			ret.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
			ret.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
			ret.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
			ret.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
			ret.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
			ret.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
			ret.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
			// Catalog34 ancestor IDs are read from the base Catalog34 row.
			ret.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
			ret.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
			ret.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
			ret.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
			ret.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
			ret.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
			ret.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
			ret.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
			// TempField gets a constant SQL null on every row, since no table column feeds it.
			ret.Columns.AddExpression("null","TempField");
			// The SelectDom is returned with its columns added. The view's output is defined by
			// this object and not by the DQueryDom it was built from.
			return ret;
		}


		#region Properties
		/// <summary>
		/// 原价格
		/// </summary>
		[LogicName("原价格")]
		public Money<decimal>? GoodsPrice { get; set; }

		/// <summary>
		/// 促销差异金额
		/// </summary>
		[LogicName("促销差异金额")]
		public Money<decimal>? PriceBillMoney { get; set; }

		/// <summary>
		/// 帐单ID
		/// </summary>
		[LogicName("帐单ID")]
		[DFPrompt("帐单号")]
		public long? AccountBill_ID { get; set; }

		/// <summary>
		/// 销售合同ID
		/// </summary>
		[DFPrompt("合同号")]
		[LogicName("销售合同ID")]
		public long? Contract_ID { get; set; }

		/// <summary>
		/// 促销价格
		/// </summary>
		[LogicName("促销价格")]
		public Money<decimal>? Price { get; set; }

		/// <summary>
		/// 促销总量
		/// </summary>
		[LogicName("促销总量")]
		public Money<decimal>? LimitNum { get; set; }

		/// <summary>
		/// 限量方式
		/// </summary>
		[LogicName("限量方式")]
		public NamedValue<FendaVan.Sale.NamedValueTemplate.限量方式>? LimitManner { get; set; }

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
		/// 报价单位数量
		/// </summary>
		[LogicName("报价单位数量")]
		[DFPrompt("数量")]
		public Money<decimal>? UnitNum { get; set; }

		/// <summary>
		/// 辅单位数量
		/// </summary>
		[LogicName("辅单位数量")]
		public Money<decimal>? SecondaryUnit1Num { get; set; }

		/// <summary>
		/// 促销单ID
		/// </summary>
		[DFPrompt("促销单号")]
		[LogicName("促销单ID")]
		public long? BillID { get; set; }

		/// <summary>
		/// 记录手工单的单号
		/// </summary>
		[DFPrompt("签呈号")]
		[LogicName("记录手工单的单号")]
		public string ManFillID { get; set; }

		/// <summary>
		/// 促销开始时间
		/// </summary>
		[LogicName("促销开始时间")]
		public DateTime? BeginDate { get; set; }

		/// <summary>
		/// 促销结束时间
		/// </summary>
		[LogicName("促销结束时间")]
		public DateTime? EndDate { get; set; }

		/// <summary>
		/// 摘要
		/// </summary>
		[DbColumnAttribute(Length = 100)]
		[LogicName("摘要")]
		public string Remark { get; set; }

		/// <summary>
		/// 订货时间
		/// </summary>
		[DFPrompt("订货时间")]
		[LogicName("订货时间")]
		public DateTime? AccountBill_OrderTime { get; set; }

		/// <summary>
		/// 入帐时间
		/// </summary>
		[DFPrompt("入帐时间")]
		[LogicName("入帐时间")]
		public DateTime? AccountBill_EntryTime { get; set; }

		/// <summary>
		/// ${购货客户}
		/// </summary>
		[DFPrompt("${购货客户}")]
		[LogicName("${购货客户}名称")]
		public string Buyer_Names { get; set; }

		/// <summary>
		/// 存货ID
		/// </summary>
		[DFPrompt("存货")]
		[LogicName("存货ID")]
		public long Goods_ID { get; set; }

		/// <summary>
		/// 存货编号
		/// </summary>
		[LogicName("存货编号")]
		public string Goods_Code { get; set; }

		/// <summary>
		/// 存货名称
		/// </summary>
		[LogicName("存货名称")]
		public string Goods_Name { get; set; }

		/// <summary>
		/// 规格
		/// </summary>
		[LogicName("规格")]
		public string Goods_Type { get; set; }

		/// <summary>
		/// 往来客户ID
		/// </summary>
		[DFPrompt("往来客户")]
		[LogicName("往来客户ID")]
		public long? HeadOffice_ID { get; set; }

		/// <summary>
		/// 往来客户编号
		/// </summary>
		[LogicName("往来客户编号")]
		public string HeadOffice_Code { get; set; }

		/// <summary>
		/// 往来客户名称
		/// </summary>
		[LogicName("往来客户名称")]
		public string HeadOffice_Name { get; set; }

		/// <summary>
		/// 往来客户组织
		/// </summary>
		[LogicName("往来客户组织")]
		public long? HeadOffice_Organization_ID { get; set; }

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
		/// hidden字段
		/// </summary>
		[ReferenceToAttribute(typeof(FendaVan.WPFFrameworks.Dept), "Organization_ID")]
		[Join("Dept_ID", "ID")]
		public long? Dept_Organization_ID { get; set; }

		/// <summary>
		/// 销售地区ID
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
		/// 客户分类ID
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
		/// ${购货客户}ID
		/// </summary>
		[DFPrompt("${购货客户}")]
		[LogicName("${购货客户}ID")]
		public long? Buyer_ID { get; set; }

		/// <summary>
		/// ${购货客户}编号
		/// </summary>
		[LogicName("${购货客户}编号")]
		public string Buyer_Code { get; set; }

		/// <summary>
		/// ${购货客户}名称
		/// </summary>
		[LogicName("${购货客户}名称")]
		public string Buyer_Name { get; set; }

		/// <summary>
		/// ${购货客户}组织
		/// </summary>
		[LogicName("${购货客户}组织")]
		public long? Buyer_Organization_ID { get; set; }

		/// <summary>
		/// 销售人员ID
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
		/// hidden字段
		/// </summary>
		[ReferenceToAttribute(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
		[Join("Staff_ID", "ID")]
		public long? Staff_Organization_ID { get; set; }

		/// <summary>
		/// 存货分类ID
		/// </summary>
		[DFPrompt("存货分类")]
		[LogicName("存货分类ID")]
		public long? GoodsClass_ID { get; set; }

		/// <summary>
		/// 存货分类
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_Name { get; set; }

		/// <summary>
		/// 存货品牌ID
		/// </summary>
		[DFPrompt("存货品牌")]
		[LogicName("存货品牌ID")]
		public long? Catalog33_ID { get; set; }

		/// <summary>
		/// 存货品牌编码助记符
		/// </summary>
		public string Catalog33_Spell { get; set; }

		/// <summary>
		/// 存货品牌
		/// </summary>
		[DFPrompt("存货品牌")]
		[LogicName("存货品牌名称")]
		public string Catalog33_Name { get; set; }

		/// <summary>
		/// 产品线ID
		/// </summary>
		[DFPrompt("产品线")]
		[LogicName("产品线ID")]
		public long? Catalog34_ID { get; set; }

		/// <summary>
		/// 产品线编码助记符
		/// </summary>
		public string Catalog34_Spell { get; set; }

		/// <summary>
		/// 产品线
		/// </summary>
		[DFPrompt("产品线")]
		[LogicName("产品线名称")]
		public string Catalog34_Name { get; set; }

		/// <summary>
		/// 临时属性
		/// </summary>
		[LogicName("临时属性")]
		public string TempField { get; set; }

		/// <summary>
		/// 销售部门路径1ID
		/// </summary>
		public long? Dept_TreeDeep1ID { get; set; }

		/// <summary>
		/// 销售部门路径2ID
		/// </summary>
		public long? Dept_TreeDeep2ID { get; set; }

		/// <summary>
		/// 销售部门路径3ID
		/// </summary>
		public long? Dept_TreeDeep3ID { get; set; }

		/// <summary>
		/// 销售部门路径4ID
		/// </summary>
		public long? Dept_TreeDeep4ID { get; set; }

		/// <summary>
		/// 销售部门路径5ID
		/// </summary>
		public long? Dept_TreeDeep5ID { get; set; }

		/// <summary>
		/// 销售部门路径6ID
		/// </summary>
		public long? Dept_TreeDeep6ID { get; set; }

		/// <summary>
		/// 销售部门路径7ID
		/// </summary>
		public long? Dept_TreeDeep7ID { get; set; }

		/// <summary>
		/// 销售部门路径8ID
		/// </summary>
		public long? Dept_TreeDeep8ID { get; set; }

		/// <summary>
		/// 销售部门路径1
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep1Name { get; set; }

		/// <summary>
		/// 销售部门路径2
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep2Name { get; set; }

		/// <summary>
		/// 销售部门路径3
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep3Name { get; set; }

		/// <summary>
		/// 销售部门路径4
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep4Name { get; set; }

		/// <summary>
		/// 销售部门路径5
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep5Name { get; set; }

		/// <summary>
		/// 销售部门路径6
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep6Name { get; set; }

		/// <summary>
		/// 销售部门路径7
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep7Name { get; set; }

		/// <summary>
		/// 销售部门路径8
		/// </summary>
		[LogicName("销售部门")]
		public string Dept_TreeDeep8Name { get; set; }

		/// <summary>
		/// 存货分类路径1ID
		/// </summary>
		public long? GoodsClass_TreeDeep1ID { get; set; }

		/// <summary>
		/// 存货分类路径2ID
		/// </summary>
		public long? GoodsClass_TreeDeep2ID { get; set; }

		/// <summary>
		/// 存货分类路径3ID
		/// </summary>
		public long? GoodsClass_TreeDeep3ID { get; set; }

		/// <summary>
		/// 存货分类路径4ID
		/// </summary>
		public long? GoodsClass_TreeDeep4ID { get; set; }

		/// <summary>
		/// 存货分类路径5ID
		/// </summary>
		public long? GoodsClass_TreeDeep5ID { get; set; }

		/// <summary>
		/// 存货分类路径6ID
		/// </summary>
		public long? GoodsClass_TreeDeep6ID { get; set; }

		/// <summary>
		/// 存货分类路径7ID
		/// </summary>
		public long? GoodsClass_TreeDeep7ID { get; set; }

		/// <summary>
		/// 存货分类路径8ID
		/// </summary>
		public long? GoodsClass_TreeDeep8ID { get; set; }

		/// <summary>
		/// 存货分类路径1
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep1Name { get; set; }

		/// <summary>
		/// 存货分类路径2
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep2Name { get; set; }

		/// <summary>
		/// 存货分类路径3
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep3Name { get; set; }

		/// <summary>
		/// 存货分类路径4
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep4Name { get; set; }

		/// <summary>
		/// 存货分类路径5
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep5Name { get; set; }

		/// <summary>
		/// 存货分类路径6
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep6Name { get; set; }

		/// <summary>
		/// 存货分类路径7
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep7Name { get; set; }

		/// <summary>
		/// 存货分类路径8
		/// </summary>
		[LogicName("存货分类")]
		public string GoodsClass_TreeDeep8Name { get; set; }

		/// <summary>
		/// 客户分类路径1ID
		/// </summary>
		public long? BuyerClass_TreeDeep1ID { get; set; }

		/// <summary>
		/// 客户分类路径2ID
		/// </summary>
		public long? BuyerClass_TreeDeep2ID { get; set; }

		/// <summary>
		/// 客户分类路径3ID
		/// </summary>
		public long? BuyerClass_TreeDeep3ID { get; set; }

		/// <summary>
		/// 客户分类路径4ID
		/// </summary>
		public long? BuyerClass_TreeDeep4ID { get; set; }

		/// <summary>
		/// 客户分类路径5ID
		/// </summary>
		public long? BuyerClass_TreeDeep5ID { get; set; }

		/// <summary>
		/// 客户分类路径6ID
		/// </summary>
		public long? BuyerClass_TreeDeep6ID { get; set; }

		/// <summary>
		/// 客户分类路径7ID
		/// </summary>
		public long? BuyerClass_TreeDeep7ID { get; set; }

		/// <summary>
		/// 客户分类路径8ID
		/// </summary>
		public long? BuyerClass_TreeDeep8ID { get; set; }

		/// <summary>
		/// 客户分类路径1
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep1Name { get; set; }

		/// <summary>
		/// 客户分类路径2
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep2Name { get; set; }

		/// <summary>
		/// 客户分类路径3
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep3Name { get; set; }

		/// <summary>
		/// 客户分类路径4
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep4Name { get; set; }

		/// <summary>
		/// 客户分类路径5
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep5Name { get; set; }

		/// <summary>
		/// 客户分类路径6
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep6Name { get; set; }

		/// <summary>
		/// 客户分类路径7
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep7Name { get; set; }

		/// <summary>
		/// 客户分类路径8
		/// </summary>
		[LogicName("客户分类")]
		public string BuyerClass_TreeDeep8Name { get; set; }

		/// <summary>
		/// 销售地区路径1ID
		/// </summary>
		public long? Zone_TreeDeep1ID { get; set; }

		/// <summary>
		/// 销售地区路径2ID
		/// </summary>
		public long? Zone_TreeDeep2ID { get; set; }

		/// <summary>
		/// 销售地区路径3ID
		/// </summary>
		public long? Zone_TreeDeep3ID { get; set; }

		/// <summary>
		/// 销售地区路径4ID
		/// </summary>
		public long? Zone_TreeDeep4ID { get; set; }

		/// <summary>
		/// 销售地区路径5ID
		/// </summary>
		public long? Zone_TreeDeep5ID { get; set; }

		/// <summary>
		/// 销售地区路径6ID
		/// </summary>
		public long? Zone_TreeDeep6ID { get; set; }

		/// <summary>
		/// 销售地区路径7ID
		/// </summary>
		public long? Zone_TreeDeep7ID { get; set; }

		/// <summary>
		/// 销售地区路径8ID
		/// </summary>
		public long? Zone_TreeDeep8ID { get; set; }

		/// <summary>
		/// 销售地区路径1
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep1Name { get; set; }

		/// <summary>
		/// 销售地区路径2
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep2Name { get; set; }

		/// <summary>
		/// 销售地区路径3
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep3Name { get; set; }

		/// <summary>
		/// 销售地区路径4
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep4Name { get; set; }

		/// <summary>
		/// 销售地区路径5
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep5Name { get; set; }

		/// <summary>
		/// 销售地区路径6
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep6Name { get; set; }

		/// <summary>
		/// 销售地区路径7
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep7Name { get; set; }

		/// <summary>
		/// 销售地区路径8
		/// </summary>
		[DFPrompt("销售地区")]
		public string Zone_TreeDeep8Name { get; set; }

		/// <summary>
		/// 存货品牌路径1ID
		/// </summary>
		public long? Catalog33_TreeDeep1ID { get; set; }

		/// <summary>
		/// 存货品牌路径2ID
		/// </summary>
		public long? Catalog33_TreeDeep2ID { get; set; }

		/// <summary>
		/// 存货品牌路径3ID
		/// </summary>
		public long? Catalog33_TreeDeep3ID { get; set; }

		/// <summary>
		/// 存货品牌路径4ID
		/// </summary>
		public long? Catalog33_TreeDeep4ID { get; set; }

		/// <summary>
		/// 存货品牌路径5ID
		/// </summary>
		public long? Catalog33_TreeDeep5ID { get; set; }

		/// <summary>
		/// 存货品牌路径6ID
		/// </summary>
		public long? Catalog33_TreeDeep6ID { get; set; }

		/// <summary>
		/// 存货品牌路径7ID
		/// </summary>
		public long? Catalog33_TreeDeep7ID { get; set; }

		/// <summary>
		/// 存货品牌路径8ID
		/// </summary>
		public long? Catalog33_TreeDeep8ID { get; set; }

		/// <summary>
		/// 存货品牌路径1
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep1Name { get; set; }

		/// <summary>
		/// 存货品牌路径2
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep2Name { get; set; }

		/// <summary>
		/// 存货品牌路径3
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep3Name { get; set; }

		/// <summary>
		/// 存货品牌路径4
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep4Name { get; set; }

		/// <summary>
		/// 存货品牌路径5
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep5Name { get; set; }

		/// <summary>
		/// 存货品牌路径6
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep6Name { get; set; }

		/// <summary>
		/// 存货品牌路径7
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep7Name { get; set; }

		/// <summary>
		/// 存货品牌路径8
		/// </summary>
		[DFPrompt("存货品牌")]
		public string Catalog33_TreeDeep8Name { get; set; }

		/// <summary>
		/// 产品线路径1ID
		/// </summary>
		public long? Catalog34_TreeDeep1ID { get; set; }

		/// <summary>
		/// 产品线路径2ID
		/// </summary>
		public long? Catalog34_TreeDeep2ID { get; set; }

		/// <summary>
		/// 产品线路径3ID
		/// </summary>
		public long? Catalog34_TreeDeep3ID { get; set; }

		/// <summary>
		/// 产品线路径4ID
		/// </summary>
		public long? Catalog34_TreeDeep4ID { get; set; }

		/// <summary>
		/// 产品线路径5ID
		/// </summary>
		public long? Catalog34_TreeDeep5ID { get; set; }

		/// <summary>
		/// 产品线路径6ID
		/// </summary>
		public long? Catalog34_TreeDeep6ID { get; set; }

		/// <summary>
		/// 产品线路径7ID
		/// </summary>
		public long? Catalog34_TreeDeep7ID { get; set; }

		/// <summary>
		/// 产品线路径8ID
		/// </summary>
		public long? Catalog34_TreeDeep8ID { get; set; }

		/// <summary>
		/// 产品线路径1
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep1Name { get; set; }

		/// <summary>
		/// 产品线路径2
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep2Name { get; set; }

		/// <summary>
		/// 产品线路径3
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep3Name { get; set; }

		/// <summary>
		/// 产品线路径4
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep4Name { get; set; }

		/// <summary>
		/// 产品线路径5
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep5Name { get; set; }

		/// <summary>
		/// 产品线路径6
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep6Name { get; set; }

		/// <summary>
		/// 产品线路径7
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep7Name { get; set; }

		/// <summary>
		/// 产品线路径8
		/// </summary>
		[DFPrompt("产品线")]
		public string Catalog34_TreeDeep8Name { get; set; }
		#endregion
	}
}
