/*
 * Builds one flat row per sales-order line for the framework. The SELECT starts from the order
 * line and joins its goods, goods class, two catalogs, order header, buyer, zone, buyer class,
 * department, staff, production unit, accounting unit, request line and out-store line. Each of
 * the five tree-shaped lookups is also joined eight more times, so one row carries the ID and the
 * name of every tree level. CreateView names its columns with aliases, and the properties below
 * carry the same names. A few properties have no SELECT column; their Join and ReferenceTo
 * attributes pair an ID column of this class with a field of another type.
 */
namespace FendaVan.Sale.BO.Views
{
   /// <summary>
   /// The class implements ICreateView, so the SQL returned by CreateView is where its rows come
   /// from. The LogicName attributes here and on the properties supply display names. The DataForm
   /// attributes are framework markers that this class never reads.
   /// </summary>
   [Forks.EnterpriseServices.LogicName("销售订单_存货明细_视图")]
    [Forks.EnterpriseServices.DataForm.DFClassAttribute]
    [Forks.EnterpriseServices.DomainObjects2.MapToView]
    public class Order_Detail_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Builds the view's SELECT. Every join but the tree-level joins is an inner join, so a
        /// line appears only when every other joined row exists. That covers the goods, goods class,
        /// both catalogs, order, buyer, production unit, accounting unit, zone, buyer class,
        /// department, staff, request line and out-store line. The tree-level joins are left joins,
        /// so a missing level leaves a null name.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // The root alias. Each string given to a JoinAlias is the name that the raw column
            // expressions after Build refer to as text. "Order_Detail.Unit" only resolves because
            // this alias is "Order_Detail", so renaming an alias means editing those strings too.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Order_Detail", typeof(FendaVan.Sale.BO.Order_Detail));
            // Goods and its class are reached from the order line through Goods_ID and then
            // GoodsClass_ID, and both joins are inner.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias2 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Goods", typeof(FendaVan.Sale.BO.Goods));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias3 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass", typeof(FendaVan.Sale.BO.GoodsClass));
            // Eight more aliases over GoodsClass, one per tree level. The same table is joined
            // nine times, so each copy needs its own alias to be told apart in ON clauses and
            // column expressions.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias4 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass1", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias5 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass2", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias6 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass3", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias7 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass4", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias8 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass5", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias9 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass6", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias10 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass7", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias11 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass8", typeof(FendaVan.Sale.BO.GoodsClass));
            // Catalog33 and Catalog34 are two separate references from Goods into the same Catalog
            // type. Catalog331 to Catalog338 hold the level rows of Catalog33, and Catalog341 to
            // Catalog348 hold those of Catalog34.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias12 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias13 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias14 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog331", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias15 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog332", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias16 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog333", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias17 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog334", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias18 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog335", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias19 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog336", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias20 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog337", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias21 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog338", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias22 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog341", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias23 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog342", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias24 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog343", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias25 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog344", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias26 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog345", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias27 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog346", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias28 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog347", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias29 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog348", typeof(FendaVan.WPFFrameworks.Catalog));
            // The header alias has a leading underscore, and every expression below writes
            // "_Order." to match it. ORDER is a reserved word in T-SQL, so an unquoted alias of
            // that name would not parse in the raw column strings.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias30 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("_Order", typeof(FendaVan.Sale.BO.Order));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias31 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Buyer", typeof(FendaVan.Sale.BO.Buyer));
            // The zone, buyer-class and department trees each get one alias for the row itself
            // plus eight for its levels, following the same pattern as GoodsClass.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias32 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias33 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone1", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias34 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone2", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias35 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone3", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias36 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone4", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias37 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone5", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias38 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone6", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias39 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone7", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias40 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Zone8", typeof(FendaVan.Sale.BO.Zone));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias41 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias42 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass1", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias43 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass2", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias44 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass3", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias45 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass4", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias46 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass5", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias47 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass6", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias48 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass7", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias49 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BuyerClass8", typeof(FendaVan.Sale.BO.BuyerClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias50 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias51 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept1", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias52 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept2", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias53 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept3", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias54 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept4", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias55 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept5", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias56 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept6", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias57 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept7", typeof(FendaVan.WPFFrameworks.Dept));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias58 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Dept8", typeof(FendaVan.WPFFrameworks.Dept));
            // Staff, ProductionUnit and AccountingUnit are single lookups with no tree levels.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias59 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Staff", typeof(FendaVan.WPFFrameworks.Staff));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias60 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("ProductionUnit", typeof(FendaVan.Sale.BO.ProductionUnit));
            // These two sources are other view classes, not tables. Their columns come from the
            // SQL that those views build, so a column renamed there breaks the expressions here
            // that read "OrderApply_Detail." or "SaleOutStore_Detail.".
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias61 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("OrderApply_Detail", typeof(FendaVan.Sale.BO.Views.OrderApply_Detail_View));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias62 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("SaleOutStore_Detail", typeof(FendaVan.Sale.BO.Views.SaleOutStore_DetailWithOrderDetailID_View));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias63 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("AccountingUnit", typeof(FendaVan.WPFFrameworks.AccountingUnit));
            // The query is rooted at the order line, so before any join multiplies it there is one
            // row per Order_Detail record.
            Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom dom = new Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom(alias);
            // Each join's ON condition refers only to aliases already placed in FROM, as SQL
            // Server requires. A join that is moved above the join for the alias it reads from
            // will fail when the SQL runs.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias2), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "Goods_ID", alias2, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias3), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias2, "GoodsClass_ID", alias3, "ID"));
            // Left join on TreeDeep1ID. A class whose level ID is null, or points to no row,
            // keeps the order line with a null level name. The same holds for levels 2–8 and for
            // every other tree joined below.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias4), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep1ID", alias4, "ID"));
            // Each level is joined from the class row's own TreeDeepNID, not from the level above,
            // so the eight lookups are independent. If the level-2 row is missing, the level-3
            // name can still resolve.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias5), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep2ID", alias5, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias6), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep3ID", alias6, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias7), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep4ID", alias7, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias8), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep5ID", alias8, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias9), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep6ID", alias9, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias10), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep7ID", alias10, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias11), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias3, "TreeDeep8ID", alias11, "ID"));
            // The brand catalog is an inner join on Goods.Catalog33_ID. Goods with a null or
            // dangling Catalog33_ID drop the order line from the view, even though the eight level
            // joins after it are left joins.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias12), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias2, "Catalog33_ID", alias12, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias14), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep1ID", alias14, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias15), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep2ID", alias15, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias16), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep3ID", alias16, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias17), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep4ID", alias17, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias18), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep5ID", alias18, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias19), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep6ID", alias19, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias20), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep7ID", alias20, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias21), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias12, "TreeDeep8ID", alias21, "ID"));
            // Catalog34 is joined only after all Catalog33 levels, although its alias was created
            // next to Catalog33. Its level joins read from alias13, the Catalog34 row, and not
            // from any Catalog33 alias.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias13), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias2, "Catalog34_ID", alias13, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias22), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep1ID", alias22, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias23), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep2ID", alias23, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias24), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep3ID", alias24, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias25), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep4ID", alias25, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias26), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep5ID", alias26, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias27), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep6ID", alias27, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias28), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep7ID", alias28, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias29), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias13, "TreeDeep8ID", alias29, "ID"));
            // The order header is joined before the buyer, units, department and staff, because
            // all of their ON conditions read foreign keys from "_Order".
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias30), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "Order_ID", alias30, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias31), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias30, "Buyer_ID", alias31, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias60), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias30, "ProductionUnit_ID", alias60, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias63), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias30, "AccountingUnit_ID", alias63, "ID"));
            // Zone and buyer class hang off the buyer, not off the order. A change of the buyer's
            // zone therefore changes the zone shown for that buyer's past orders too.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias32), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias31, "Zone_ID", alias32, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias33), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep1ID", alias33, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias34), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep2ID", alias34, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias35), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep3ID", alias35, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias36), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep4ID", alias36, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias37), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep5ID", alias37, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias38), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep6ID", alias38, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias39), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep7ID", alias39, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias40), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias32, "TreeDeep8ID", alias40, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias41), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias31, "BuyerClass_ID", alias41, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias42), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep1ID", alias42, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias43), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep2ID", alias43, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias44), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep3ID", alias44, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias45), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep4ID", alias45, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias46), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep5ID", alias46, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias47), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep6ID", alias47, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias48), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep7ID", alias48, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias49), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias41, "TreeDeep8ID", alias49, "ID"));
            // Department and staff come from the order header, so they reflect what was stored on
            // the order, not on the buyer.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias50), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias30, "Dept_ID", alias50, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias51), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep1ID", alias51, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias52), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep2ID", alias52, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias53), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep3ID", alias53, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias54), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep4ID", alias54, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias55), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep5ID", alias55, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias56), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep6ID", alias56, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias57), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep7ID", alias57, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias58), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias50, "TreeDeep8ID", alias58, "ID"));
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias59), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias30, "Staff_ID", alias59, "ID"));
            // The request line is reached from Order_Detail.OrderApply_Detail_ID. Because this
            // join is inner, a line whose OrderApply_Detail_ID is null or finds no row in the
            // request view is not in the result.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias61), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "OrderApply_Detail_ID", alias61, "ID"));
            // The join is keyed on Order_DetailID of the out-store view. A line with no out-store
            // row is kept with empty shipped fields. A line with several out-store rows appears
            // once per out-store row, repeating the order quantities and amounts.
            dom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin, new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(alias62), Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "ID", alias62, "Order_DetailID"));
            // Build renders the joined query for SQL Server 2005, and the cast expects a SelectDom
            // back; any other result type would throw InvalidCastException. The raw expressions
            // added next use T-SQL Convert and Left, so the target dialect must stay SQL Server.
            Forks.EnterpriseServices.SqlDoms.SelectDom dom2 = (Forks.EnterpriseServices.SqlDoms.SelectDom)dom.Build(Forks.Utils.Data.DbProviderType.SqlServer, Forks.Utils.Data.DbmsType.MSSQL2005);
            // Columns are added as literal SQL text and alias pairs. The alias (second argument)
            // is the name the matching property of this class carries.
            dom2.Columns.AddExpression("OrderApply_Detail.OrderTime", "OrderApplyTime");
            // Convert with style 23 renders the datetime as the ten-character ISO form yyyy-mm-dd,
            // which exactly fills nvarchar(10). A null request time gives a null string.
            dom2.Columns.AddExpression("(Convert(nvarchar(10),OrderApply_Detail.OrderTime, 23))", "DayOfOrderApplyTime");
            // Left(...,7) keeps the yyyy-mm prefix of that ten-character string, giving a month
            // key that sorts and groups as text.
            dom2.Columns.AddExpression("Left(Convert(nvarchar(10),OrderApply_Detail.OrderTime, 23),7)", "MonthOfOrderApplyTime");
            // BillID is the order header's ID, so every line of one order shares it.
            dom2.Columns.AddExpression("_Order.ID", "BillID");
            dom2.Columns.AddExpression("_Order.BillState", "BillState");
            dom2.Columns.AddExpression("_Order.SystemSign_ID", "SystemSign_ID");
            dom2.Columns.AddExpression("_Order.BuyerOrder_ID", "BuyerOrder_ID");
            dom2.Columns.AddExpression("_Order.OrderTime", "OrderTime");
            dom2.Columns.AddExpression("_Order.LoadTime", "LoadTime");
            // The header's Summary column is exposed under the alias OrderRemark.
            dom2.Columns.AddExpression("_Order.Summary", "OrderRemark");
            dom2.Columns.AddExpression("_Order.Labels", "Labels");
            dom2.Columns.AddExpression("_Order.TakeGoods_Type", "TakeGoods_Type");
            dom2.Columns.AddExpression("_Order.ProductionUnit_ID", "ProductionUnit_ID");
            dom2.Columns.AddExpression("ProductionUnit.Name", "ProductionUnit_Name");
            dom2.Columns.AddExpression("_Order.AccountingUnit_ID", "AccountingUnit_ID");
            dom2.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            dom2.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            dom2.Columns.AddExpression("_Order.BigBuyerPreOrder_ID", "BigBuyerPreOrder_ID");
            dom2.Columns.AddExpression("ProductionUnit.Organization_ID", "ProductionUnit_Organization_ID");
            // The day and month strings of OrderTime and ArriveTime are derived the same way as
            // those of the request time: style 23 for the day, then its first seven characters for
            // the month.
            dom2.Columns.AddExpression("(Convert(nvarchar(10),_Order.OrderTime, 23))", "DayOfOrderTime");
            dom2.Columns.AddExpression("Left(Convert(nvarchar(10),_Order.OrderTime, 23),7)", "MonthOfOrderTime");
            dom2.Columns.AddExpression("_Order.ArriveTime", "ArriveTime");
            dom2.Columns.AddExpression("(Convert(nvarchar(10),_Order.ArriveTime, 23))", "DayOfArriveTime");
            dom2.Columns.AddExpression("Left(Convert(nvarchar(10),_Order.ArriveTime, 23),7)", "MonthOfArriveTime");
            dom2.Columns.AddExpression("_Order.OrderApply_ID", "OrderApply_ID");
            dom2.Columns.AddExpression("_Order.DeliverAddress", "DeliverAddress");
            // The department's level IDs are read from the department row itself. The matching
            // level names come later from the Dept1 to Dept8 aliases, so an ID can be present
            // while its name is null when the level row is missing.
            dom2.Columns.AddExpression("Dept.ID", "Dept_ID");
            dom2.Columns.AddExpression("Dept.Name", "Dept_Name");
            dom2.Columns.AddExpression("Dept.Organization_ID", "Dept_Organization_ID");
            dom2.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            dom2.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            dom2.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            dom2.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            dom2.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            dom2.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            dom2.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            dom2.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // Zone.Depth is selected along with the zone row's own ID, name and level IDs.
            dom2.Columns.AddExpression("Zone.ID", "Zone_ID");
            dom2.Columns.AddExpression("Zone.Name", "Zone_Name");
            dom2.Columns.AddExpression("Zone.Depth", "Zone_Depth");
            dom2.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            dom2.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            dom2.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            dom2.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            dom2.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            dom2.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            dom2.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            dom2.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            dom2.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            dom2.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            dom2.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            dom2.Columns.AddExpression("Staff.ID", "Staff_ID");
            dom2.Columns.AddExpression("Staff.Name", "Staff_Name");
            dom2.Columns.AddExpression("Staff.Organization_ID", "Staff_Organization_ID");
            // Buyer.ID is selected twice, once as Buyer_ID and once as ID. The view's ID column
            // therefore holds the buyer's ID, and all lines of one buyer share that value.
            dom2.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            dom2.Columns.AddExpression("Buyer.ID", "ID");
            dom2.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            dom2.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            dom2.Columns.AddExpression("Buyer.Spell", "Buyer_Spell");
            dom2.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
            dom2.Columns.AddExpression("Buyer.ShopNumber", "Buyer_ShopNumber");
            // The buyer's Staff_ID2 is exposed as BuyerStaff_ID2. Its name is not selected here;
            // the BuyerStaff_Name2 property pairs this ID with Staff.
            dom2.Columns.AddExpression("Buyer.Staff_ID2", "BuyerStaff_ID2");
            dom2.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            dom2.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            dom2.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            dom2.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            dom2.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            dom2.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            dom2.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            dom2.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            dom2.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            dom2.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            dom2.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            dom2.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            dom2.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            dom2.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // Level names come from the left-joined level aliases, so each is null when its level
            // ID is null or points to no row. The level IDs above come straight from the catalog
            // row.
            dom2.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            dom2.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            dom2.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            dom2.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            dom2.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            dom2.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            dom2.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            dom2.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            dom2.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            dom2.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            dom2.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            dom2.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            dom2.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            dom2.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            dom2.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            dom2.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            dom2.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            dom2.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            dom2.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            dom2.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            dom2.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            dom2.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            dom2.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            dom2.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            dom2.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            dom2.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            dom2.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            dom2.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            dom2.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            dom2.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            dom2.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            dom2.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            dom2.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            dom2.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            dom2.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            dom2.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            dom2.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            dom2.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            dom2.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            dom2.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            dom2.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            dom2.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            dom2.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            dom2.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            dom2.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            dom2.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            dom2.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            dom2.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            dom2.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            dom2.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            dom2.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            dom2.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            dom2.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            dom2.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            dom2.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            dom2.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            dom2.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            dom2.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            dom2.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            // Goods columns describe the item as it is now, not as it was when the order was
            // taken. The same holds for the tax rate and unit ratios read from Goods.
            dom2.Columns.AddExpression("Goods.ID", "Goods_ID");
            dom2.Columns.AddExpression("Goods.Code", "Goods_Code");
            dom2.Columns.AddExpression("Goods.Name", "Goods_Name");
            dom2.Columns.AddExpression("Goods.Spell", "Goods_Spell");
            dom2.Columns.AddExpression("Goods.Type", "Goods_Type");
            dom2.Columns.AddExpression("Goods.DisplayName", "Goods_DisplayName");
            // The secondary unit name is read from Goods but aliased without the Goods_ prefix,
            // and the property is named to match.
            dom2.Columns.AddExpression("Goods.SecondaryUnit1", "SecondaryUnit1");
            dom2.Columns.AddExpression("Goods.SecondaryUnit1Ratio", "Goods_SecondaryUnit1Ratio");
            dom2.Columns.AddExpression("Goods.SecondaryUnit1RelativeRatio", "Goods_SecondaryUnit1RelativeRatio");
            dom2.Columns.AddExpression("Goods.TaxRate", "TaxRate");
            dom2.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            // The quoted unit is read from the order line, while the main and statistic units come
            // from Goods.
            dom2.Columns.AddExpression("Order_Detail.Unit", "Unit");
            dom2.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            dom2.Columns.AddExpression("Goods.StatisticUnitRatio", "StatisticUnitRatio");
            // The statistic quantity is computed in SQL as the goods ratio times the line's main
            // quantity. A ratio of 0.5 and a main quantity of 20 give 10, and if either value is
            // null the product is null.
            dom2.Columns.AddExpression("Goods.StatisticUnitRatio*Order_Detail.MainUnitNum", "StatisticUnitNum");
            // Request quantities and order quantities sit side by side, so one row can show both
            // what was asked for and what was ordered.
            dom2.Columns.AddExpression("OrderApply_Detail.UnitNum", "OrderApply_Detail_UnitNum");
            dom2.Columns.AddExpression("OrderApply_Detail.SecondaryUnit1Num", "OrderApply_Detail_SecondaryUnit1Num");
            dom2.Columns.AddExpression("Order_Detail.UnitNum", "Order_Detail_UnitNum");
            dom2.Columns.AddExpression("Order_Detail.SecondaryUnit1Num", "Order_Detail_SecondaryUnit1Num");
            dom2.Columns.AddExpression("Order_Detail.MainUnitNum", "Order_Detail_MainUnitNum");
            dom2.Columns.AddExpression("Order_Detail.Price", "Order_Detail_Price");
            dom2.Columns.AddExpression("Order_Detail.Money", "Order_Detail_Money");
            dom2.Columns.AddExpression("Order_Detail.TechnicalDescribe", "Order_Detail_TechnicalDescribe");
            dom2.Columns.AddExpression("Order_Detail.Remark", "Order_Detail_Remark");
            dom2.Columns.AddExpression("Order_Detail.IsPresent", "Order_Detail_IsPresent");
            // Out-store values come from the left-joined out-store view. They are null for lines
            // with no out-store row, and they vary between the repeated rows of a line that has
            // several.
            dom2.Columns.AddExpression("SaleOutStore_Detail.UnitNum", "SaleOutStore_Detail_UnitNum");
            dom2.Columns.AddExpression("SaleOutStore_Detail.SecondaryUnit1Num", "SaleOutStore_Detail_SecondaryUnit1Num");
            dom2.Columns.AddExpression("SaleOutStore_Detail.Price", "SaleOutStore_Detail_Price");
            dom2.Columns.AddExpression("SaleOutStore_Detail.Money", "SaleOutStore_Detail_Money");
            // HeadOffice_ID and OutStore_ID are taken from the header as bare IDs. Their names and
            // codes are filled through the Join and ReferenceTo attributes on the properties, not
            // through this SELECT.
            dom2.Columns.AddExpression("_Order.HeadOffice_ID", "HeadOffice_ID");
            dom2.Columns.AddExpression("_Order.OutStore_ID", "OutStore_ID");
            // The out-store row's LoadTime is aliased OutStoreLoadTime so that it does not clash
            // with the header's LoadTime column selected earlier.
            dom2.Columns.AddExpression("SaleOutStore_Detail.LoadTime", "OutStoreLoadTime");
            dom2.Columns.AddExpression("Order_Detail.RebatedMoney", "RebatedMoney");
            dom2.Columns.AddExpression("Order_Detail.Rebate", "Rebate");
            dom2.Columns.AddExpression("Order_Detail.PolicyPrice", "Order_Detail_PolicyPrice");
            dom2.Columns.AddExpression("_Order.CreateDate", "CreateDate");
            dom2.Columns.AddExpression("SaleOutStore_Detail.MainUnitNum", "SaleOutStore_Detail_MainUnitNum");
            // CreateUser_ID is the key that the CreateUser_Name property joins on.
            dom2.Columns.AddExpression("_Order.CreateUser_ID", "CreateUser_ID");
            // The finished SelectDom is returned as the framework's ISqlDom. Nothing in this
            // method runs the query; it only describes it.
            return dom2;
        }

        /// <summary>
        /// Filled from _Order.CreateUser_ID by the SELECT above.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("创建人")]
        public long? CreateUser_ID { get; set; }

        /// <summary>
        /// No column in CreateView is named CreateUser_Name. Its attributes pair CreateUser_ID of
        /// this class with ID of WpfUser and name that type's Name field as the value.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("创建人"), Forks.EnterpriseServices.DomainObjects2.Join("CreateUser_ID", "ID"), Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.WebPluginFramework.WpfUser), "Name")]
        public string CreateUser_Name { get; set; }

        /// <summary>
        /// TaxRate is read from the goods row, not stored on the order line.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("税率")]
        public Forks.Utils.Money<FendaVan.Sale.MoneyTemplate.税率>? TaxRate { get; set; }

        [Forks.EnterpriseServices.LogicName("创建时间")]
        public System.DateTime? CreateDate { get; set; }

        /// <summary>
        /// The policy price, rebate and rebated money come straight from the order line; nothing
        /// here derives one from another.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("政策单价")]
        public Forks.Utils.Money<decimal>? Order_Detail_PolicyPrice { get; set; }

        [Forks.EnterpriseServices.LogicName("折扣后金额")]
        public Forks.Utils.Money<FendaVan.WPFFrameworks.金额>? RebatedMoney { get; set; }

        [Forks.EnterpriseServices.LogicName("折扣")]
        public Forks.Utils.Money<decimal>? Rebate { get; set; }

        /// <summary>
        /// Receives the column aliased ID, which the SELECT fills from Buyer.ID. It is not the
        /// order line's own ID, so it does not single out a row.
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// The header's OutStore_ID, which OutStore_Name joins on to read the Store name.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("出货仓库ID"), Forks.EnterpriseServices.DataForm.DFPrompt("仓库")]
        public long? OutStore_ID { get; set; }

        /// <summary>
        /// Filled through the Join and ReferenceTo attributes from Store by OutStore_ID; CreateView
        /// selects no column of this name.
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Store), "Name"), Forks.EnterpriseServices.LogicName("出货仓库名称"), Forks.EnterpriseServices.DataForm.DFPrompt("仓库"), Forks.EnterpriseServices.DomainObjects2.Join("OutStore_ID", "ID")]
        public string OutStore_Name { get; set; }

        /// <summary>
        /// Comes from the left-joined out-store view, so the column is null for lines that have no
        /// out-store row.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("出库单发货时间")]
        public System.DateTime OutStoreLoadTime { get; set; }

        /// <summary>
        /// The quoted unit stored on the order line itself, as opposed to Goods_MainUnit and
        /// StatisticUnit, which come from Goods.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("报价单位")]
        public string Unit { get; set; }

        [Forks.EnterpriseServices.LogicName("辅单位"), Forks.EnterpriseServices.DataForm.DFPrompt("辅单位")]
        public string SecondaryUnit1 { get; set; }

        /// <summary>
        /// Holds the header's Summary column.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("摘要"), Forks.EnterpriseServices.DataForm.DFPrompt("摘要")]
        public string OrderRemark { get; set; }

        /// <summary>
        /// Raw header value wrapped as a NamedValue over its template type.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("提货方式")]
        public Forks.Utils.NamedValue<FendaVan.Sale.NamedValueTemplate.提货方式>? TakeGoods_Type { get; set; }

        [Forks.EnterpriseServices.LogicName("订单申请单号"), Forks.EnterpriseServices.DataForm.DFPrompt("订单申请单号")]
        public long? OrderApply_ID { get; set; }

        /// <summary>
        /// The order header ID. Group by it to collect the lines of one order.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("订单号"), Forks.EnterpriseServices.LogicName("订单号")]
        public long? BillID { get; set; }

        /// <summary>
        /// Taken from the request line, which the inner join guarantees exists for every row of
        /// this view.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单申请时间")]
        public System.DateTime? OrderApplyTime { get; set; }

        /// <summary>
        /// Holds the yyyy-mm-dd text built in SQL, not a DateTime.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单申请时间的日期")]
        public string DayOfOrderApplyTime { get; set; }

        /// <summary>
        /// Holds the yyyy-mm text built in SQL, suited to grouping by month.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单申请时间的月份")]
        public string MonthOfOrderApplyTime { get; set; }

        /// <summary>
        /// Declared without a nullable wrapper, unlike most other header fields here.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单状态")]
        public Forks.Utils.NamedValue<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> BillState { get; set; }

        /// <summary>
        /// A string, unlike the other long? IDs.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("客户订单ID"), Forks.EnterpriseServices.DataForm.DFPrompt("客户订单号")]
        public string BuyerOrder_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("系统标识")]
        public long? SystemSign_ID { get; set; }

        /// <summary>
        /// SystemSign_Name and SystemSign_Organization_ID are both filled from SystemSign through
        /// the SystemSign_ID join, not from the view's SELECT.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("系统标识"), Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.SystemSign), "Name"), Forks.EnterpriseServices.DomainObjects2.Join("SystemSign_ID", "ID")]
        public string SystemSign_Name { get; set; }

        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.SystemSign), "Organization_ID"), Forks.EnterpriseServices.DomainObjects2.Join("SystemSign_ID", "ID"), Forks.EnterpriseServices.LogicName("系统标识所属机构")]
        public long? SystemSign_Organization_ID { get; set; }

        /// <summary>
        /// The header's OrderTime, from which DayOfOrderTime and MonthOfOrderTime are derived in
        /// SQL.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订货时间")]
        public System.DateTime? OrderTime { get; set; }

        /// <summary>
        /// The header's LoadTime; the out-store row's time is carried separately in
        /// OutStoreLoadTime.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单发货时间")]
        public System.DateTime LoadTime { get; set; }

        [Forks.EnterpriseServices.LogicName("订单时间的日期")]
        public string DayOfOrderTime { get; set; }

        [Forks.EnterpriseServices.LogicName("订单时间的月份")]
        public string MonthOfOrderTime { get; set; }

        /// <summary>
        /// ArriveTime and its derived day and month strings follow the same pattern as OrderTime.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("到货时间")]
        public System.DateTime? ArriveTime { get; set; }

        [Forks.EnterpriseServices.LogicName("到货时间的日期")]
        public string DayOfArriveTime { get; set; }

        [Forks.EnterpriseServices.LogicName("到货时间的月份")]
        public string MonthOfArriveTime { get; set; }

        [Forks.EnterpriseServices.LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        /// <summary>
        /// Department fields come from the row reached through _Order.Dept_ID.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门"), Forks.EnterpriseServices.LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// Organization of the department row, selected as Dept.Organization_ID.
        /// </summary>
        public long? Dept_Organization_ID { get; set; }

        /// <summary>
        /// Zone and buyer class are those of the buyer reached through the order header.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售地区ID"), Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("销售地区")]
        public string Zone_Name { get; set; }

        [Forks.EnterpriseServices.LogicName("客户分类ID"), Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// Staff fields come from the row reached through _Order.Staff_ID.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售人员ID"), Forks.EnterpriseServices.DataForm.DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("销售人员")]
        public string Staff_Name { get; set; }

        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// Holds the same value as ID, since both are selected from Buyer.ID.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("${购货客户}ID"), Forks.EnterpriseServices.DataForm.DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        [Forks.EnterpriseServices.LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// Buyer.Spell is selected with no display name attached.
        /// </summary>
        public string Buyer_Spell { get; set; }

        [Forks.EnterpriseServices.LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("门店编号")]
        public string Buyer_ShopNumber { get; set; }

        /// <summary>
        /// Organization of the accounting unit joined through _Order.AccountingUnit_ID.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("会计单位组织")]
        public long? AccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// The header's HeadOffice_ID. The three HeadOffice properties after it join on it to read
        /// Name, Code and Organization_ID from HeadOffice.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("往来客户")]
        public long? HeadOffice_ID { get; set; }

        [Forks.EnterpriseServices.DomainObjects2.Join("HeadOffice_ID", "ID"), Forks.EnterpriseServices.LogicName("往来客户"), Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.HeadOffice), "Name")]
        public string HeadOffice_Name { get; set; }

        [Forks.EnterpriseServices.DomainObjects2.Join("HeadOffice_ID", "ID"), Forks.EnterpriseServices.LogicName("往来客户编号"), Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.HeadOffice), "Code")]
        public string HeadOffice_Code { get; set; }

        [Forks.EnterpriseServices.DomainObjects2.Join("HeadOffice_ID", "ID"), Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.HeadOffice), "Organization_ID")]
        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// Production and accounting unit IDs come from the header, and their names from the
        /// inner-joined unit rows.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("生产单位ID"), Forks.EnterpriseServices.DataForm.DFPrompt("生产单位")]
        public long? ProductionUnit_ID { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("生产单位"), Forks.EnterpriseServices.LogicName("生产单位名称")]
        public string ProductionUnit_Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("会计单位"), Forks.EnterpriseServices.LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("会计单位"), Forks.EnterpriseServices.LogicName("会计单位名称")]
        public string AccountingUnit_Name { get; set; }

        [Forks.EnterpriseServices.LogicName("生产单位组织")]
        public long? ProductionUnit_Organization_ID { get; set; }

        /// <summary>
        /// Header's BigBuyerPreOrder_ID, passed through unchanged.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("销售预报号"), Forks.EnterpriseServices.LogicName("销售预报ID")]
        public long? BigBuyerPreOrder_ID { get; set; }

        /// <summary>
        /// The goods class is the one the goods row currently points to.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货分类ID"), Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public long? GoodsClass_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        public string Goods_Spell { get; set; }

        /// <summary>
        /// Goods fields describe the item the order line points to.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货ID"), Forks.EnterpriseServices.DataForm.DFPrompt("存货")]
        public long? Goods_ID { get; set; }

        [Forks.EnterpriseServices.LogicName("存货编号")]
        public string Goods_Code { get; set; }

        [Forks.EnterpriseServices.LogicName("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// Filled from Goods.Type.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("规格")]
        public string Goods_Type { get; set; }

        [Forks.EnterpriseServices.LogicName("存货显示名称")]
        public string Goods_DisplayName { get; set; }

        /// <summary>
        /// Request-side quantities, next to the order-side quantities that follow.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单申请辅单位数量")]
        public Forks.Utils.Money<decimal>? OrderApply_Detail_SecondaryUnit1Num { get; set; }

        [Forks.EnterpriseServices.LogicName("订单辅单位数量")]
        public Forks.Utils.Money<decimal>? Order_Detail_SecondaryUnit1Num { get; set; }

        /// <summary>
        /// Main-unit quantity of the order line, also the factor in StatisticUnitNum.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("主数量")]
        public Forks.Utils.Money<decimal>? Order_Detail_MainUnitNum { get; set; }

        [Forks.EnterpriseServices.LogicName("订单申请报价数量")]
        public Forks.Utils.Money<decimal>? OrderApply_Detail_UnitNum { get; set; }

        [Forks.EnterpriseServices.LogicName("订单报价数量")]
        public Forks.Utils.Money<decimal>? Order_Detail_UnitNum { get; set; }

        [Forks.EnterpriseServices.LogicName("订单价格")]
        public Forks.Utils.Money<decimal>? Order_Detail_Price { get; set; }

        /// <summary>
        /// Order line amount as stored; nothing here computes it from price and quantity.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单金额")]
        public Forks.Utils.Money<FendaVan.WPFFrameworks.金额>? Order_Detail_Money { get; set; }

        /// <summary>
        /// A non-nullable bool read from Order_Detail.IsPresent.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("赠品")]
        public bool Order_Detail_IsPresent { get; set; }

        /// <summary>
        /// Out-store quantities, price and amount are null when the line has no out-store row.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("出库报价数量")]
        public Forks.Utils.Money<decimal>? SaleOutStore_Detail_UnitNum { get; set; }

        [Forks.EnterpriseServices.LogicName("出库辅单位数量")]
        public Forks.Utils.Money<decimal>? SaleOutStore_Detail_SecondaryUnit1Num { get; set; }

        [Forks.EnterpriseServices.LogicName("出库数量")]
        public Forks.Utils.Money<decimal>? SaleOutStore_Detail_MainUnitNum { get; set; }

        [Forks.EnterpriseServices.LogicName("出库价格")]
        public Forks.Utils.Money<decimal>? SaleOutStore_Detail_Price { get; set; }

        [Forks.EnterpriseServices.LogicName("出库金额")]
        public Forks.Utils.Money<FendaVan.WPFFrameworks.金额>? SaleOutStore_Detail_Money { get; set; }

        [Forks.EnterpriseServices.LogicName("工艺描述")]
        public string Order_Detail_TechnicalDescribe { get; set; }

        [Forks.EnterpriseServices.LogicName("备注")]
        public string Order_Detail_Remark { get; set; }

        /// <summary>
        /// The brand catalog, an inner join from Goods.Catalog33_ID.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货品牌ID"), Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }

        public string Catalog33_Spell { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌"), Forks.EnterpriseServices.LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// The second catalog, an inner join from Goods.Catalog34_ID.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线"), Forks.EnterpriseServices.LogicName("产品线ID")]
        public long? Catalog34_ID { get; set; }

        public string Catalog34_Spell { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线"), Forks.EnterpriseServices.LogicName("产品线名称")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// The DbColumn attribute gives this field a length of 1000; its value is the header's
        /// Labels column.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("标签"), Forks.EnterpriseServices.DomainObjects2.DbColumn(Length=1000)]
        public string Labels { get; set; }

        [Forks.EnterpriseServices.LogicName("统计单位")]
        public string StatisticUnit { get; set; }

        /// <summary>
        /// Copied from Goods; StatisticUnitNum is this ratio times Order_Detail_MainUnitNum.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("统计单位换算系数"), Forks.EnterpriseServices.DataForm.DFPrompt("换算系数")]
        public Forks.Utils.Money<decimal>? StatisticUnitRatio { get; set; }

        /// <summary>
        /// Computed in SQL, not in C#; if either factor is null the result is null.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("统计单位数量")]
        public Forks.Utils.Money<decimal>? StatisticUnitNum { get; set; }

        [Forks.EnterpriseServices.LogicName("主单位")]
        public string Goods_MainUnit { get; set; }

        /// <summary>
        /// The goods row's secondary-unit ratio, and after it the relative ratio, both read as
        /// stored.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("辅单位比例")]
        public Forks.Utils.Money<decimal>? Goods_SecondaryUnit1Ratio { get; set; }

        public Forks.Utils.Money<decimal>? Goods_SecondaryUnit1RelativeRatio { get; set; }

        /// <summary>
        /// The buyer's Staff_ID2. BuyerStaff_Name2 joins on it to read a Staff name.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("理货员")]
        public long? BuyerStaff_ID2 { get; set; }

        /// <summary>
        /// Filled from Staff by BuyerStaff_ID2 through the attributes, not by the SELECT.
        /// </summary>
        [Forks.EnterpriseServices.LogicName("理货员"), Forks.EnterpriseServices.DomainObjects2.Join("BuyerStaff_ID2", "ID"), Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        public string BuyerStaff_Name2 { get; set; }

        /// <summary>
        /// Department level IDs as stored on the department row; level N is TreeDeepNID.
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
        /// Each level name comes from its own left-joined alias (Dept1 to Dept8). All eight share
        /// the same DFPrompt value as Dept_ID.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }

        /// <summary>
        /// Goods-class level IDs, copied from the GoodsClass row.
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
        /// Goods-class level names, null where the level row is missing.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep3Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Buyer-class level IDs, copied from the BuyerClass row of the buyer.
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
        /// Buyer-class level names, each from its own left join.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Level IDs of the brand catalog row.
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
        /// Brand catalog level names, read from Catalog331 to Catalog338.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name { get; set; }

        /// <summary>
        /// Level IDs of the second catalog row.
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
        /// Level names of the second catalog, read from Catalog341 to Catalog348.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name { get; set; }

        /// <summary>
        /// Zone level IDs, copied from the buyer's zone row.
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
        /// Zone level names, each from its own left join on the zone row's TreeDeepNID.
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }

        [Forks.EnterpriseServices.DataForm.DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }
    }
}
