/*
 * Builds the SQL behind a query view and declares the row shape it fills. CreateView starts from
 * the OrderSaleOutStoreDifference_Union_View source and left-joins Goods, then GoodsClass,
 * Catalog33 and Catalog34 through Goods. It also left-joins Dept, BuyerClass and Zone on keys of
 * the source row, and joins each of those six tree types eight more times to fetch the names of
 * its ancestor levels. The statement is built for SQL Server, and its select list is then filled
 * with aliases that line up with properties declared below. Because all joins are left joins,
 * every source row is kept and unmatched lookups come back as NULL, which is why nearly all
 * properties are nullable. The order of the joins matters because each ON condition may only name
 * an alias joined before it.
 */
using System;
using System.Linq;

using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices;

using FendaVan.Sale;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;

using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices.SqlDoms;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// The attributes mark the class as mapped to a view and as a data-form class, and the
    /// LogicName text gives its display name. Apart from the CreateView factory, the class holds
    /// only auto-properties, so an instance carries one result row and no other state.
    /// </summary>
    [LogicName("订单与出库差异查询")]
    [MapToView]
    [DFClass]
    public class OrderSaleOutStoreDifference_View : FendaVan.WebPluginFramework.ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Returns the finished select statement and caches nothing, so each call builds a fresh
        /// join tree and column list. The work runs in three phases that must stay in this order:
        /// declare the aliases, add the joins to the DQueryDom, then build it into a SelectDom and
        /// append columns. The columns come last because they can only name aliases that the built
        /// FROM clause contains.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // The root alias names the source table in the generated FROM clause. The column
            // expressions further down spell this alias out as plain text, so renaming it means
            // updating those expressions as well.
            JoinAlias alias = new JoinAlias("orderSaleOutStoreDifference_Union_View", typeof(OrderSaleOutStoreDifference_Union_View));
            // Dept is joined nine times: once for the department on the source row and once for
            // each ancestor level. Each copy needs its own alias because SQL Server rejects two
            // table references with the same name in one FROM clause. The column expressions later
            // pick a level by this alias text, for example Dept3.Name for level 3.
            JoinAlias aliasDept = new JoinAlias("Dept", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep1IDDept = new JoinAlias("Dept1", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep2IDDept = new JoinAlias("Dept2", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep3IDDept = new JoinAlias("Dept3", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep4IDDept = new JoinAlias("Dept4", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep5IDDept = new JoinAlias("Dept5", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep6IDDept = new JoinAlias("Dept6", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep7IDDept = new JoinAlias("Dept7", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias aliastreeDeep8IDDept = new JoinAlias("Dept8", typeof(FendaVan.WPFFrameworks.Dept));
            // Catalog33 and Catalog34 are two separate uses of the same Catalog type, reached
            // through two different foreign keys on Goods. The digit after the base name is the
            // tree level, so Catalog335 is level 5 of the Catalog33 tree, not a catalog numbered
            // 335.
            JoinAlias aliasCatalog33 = new JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep1IDCatalog33 = new JoinAlias("Catalog331", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep2IDCatalog33 = new JoinAlias("Catalog332", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep3IDCatalog33 = new JoinAlias("Catalog333", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep4IDCatalog33 = new JoinAlias("Catalog334", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep5IDCatalog33 = new JoinAlias("Catalog335", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep6IDCatalog33 = new JoinAlias("Catalog336", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep7IDCatalog33 = new JoinAlias("Catalog337", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep8IDCatalog33 = new JoinAlias("Catalog338", typeof(FendaVan.WPFFrameworks.Catalog));
            // The second catalog tree, reached through Goods.Catalog34_ID, follows the same
            // pattern, with Catalog341 to Catalog348 holding its eight ancestor levels.
            JoinAlias aliasCatalog34 = new JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep1IDCatalog34 = new JoinAlias("Catalog341", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep2IDCatalog34 = new JoinAlias("Catalog342", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep3IDCatalog34 = new JoinAlias("Catalog343", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep4IDCatalog34 = new JoinAlias("Catalog344", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep5IDCatalog34 = new JoinAlias("Catalog345", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep6IDCatalog34 = new JoinAlias("Catalog346", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep7IDCatalog34 = new JoinAlias("Catalog347", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias aliastreeDeep8IDCatalog34 = new JoinAlias("Catalog348", typeof(FendaVan.WPFFrameworks.Catalog));
            // Goods is joined straight from the source on Goods_ID. GoodsClass and both catalog
            // trees are then reached through the Goods row, not through the source.
            JoinAlias aliasGoods = new JoinAlias("Goods", typeof(Goods));
            // GoodsClass follows the same nine-copy scheme as Dept. The plain alias is the class
            // assigned to the goods, and GoodsClass1 to GoodsClass8 are the ancestors at depths 1
            // to 8.
            JoinAlias aliasGoodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            JoinAlias treeDeep1IDGoodsClass = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias treeDeep2IDGoodsClass = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias treeDeep3IDGoodsClass = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias treeDeep4IDGoodsClass = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias treeDeep5IDGoodsClass = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias treeDeep6IDGoodsClass = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias treeDeep7IDGoodsClass = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias treeDeep8IDGoodsClass = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // The BuyerClass and Zone trees are joined from keys on the source row itself, so they
            // depend only on the root alias and not on Goods.
            JoinAlias aliasBuyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias treeDeep1IDBuyerClass = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias treeDeep2IDBuyerClass = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias treeDeep3IDBuyerClass = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias treeDeep4IDBuyerClass = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias treeDeep5IDBuyerClass = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias treeDeep6IDBuyerClass = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias treeDeep7IDBuyerClass = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias treeDeep8IDBuyerClass = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            // The Zone aliases mirror the BuyerClass ones: Zone without a suffix is the row's own
            // zone, and Zone1 to Zone8 are its ancestors.
            JoinAlias aliasZone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias treeDeep1IDZone = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias treeDeep2IDZone = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias treeDeep3IDZone = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias treeDeep4IDZone = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias treeDeep5IDZone = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias treeDeep6IDZone = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias treeDeep7IDZone = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias treeDeep8IDZone = new JoinAlias("Zone8", typeof(Zone));
            // The query document starts from the root alias, so the union source is the leftmost
            // table, and each AddJoin below extends the FROM clause in call order.
            Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom rdoc =
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom(alias);

            // Goods must be joined before any join whose condition mentions aliasGoods, because an
            // ON clause can only refer to tables on its left. A left join keeps a source row whose
            // Goods_ID is NULL or has no Goods row. In that case every Goods column is NULL, and
            // so is everything reached through Goods, because the later ON conditions compare
            // against NULL and never match.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliasGoods),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "Goods_ID", aliasGoods, "ID"));

            // The goods class is looked up through the GoodsClass_ID of the goods row, not through
            // a column of the source.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliasGoodsClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoods, "GoodsClass_ID", aliasGoodsClass, "ID"));
            // Each level join pairs a TreeDeepNID column on the goods class row with the ID of
            // another GoodsClass copy. For example, if the class row holds TreeDeep1ID 10 and
            // TreeDeep2ID 25, GoodsClass1 becomes class 10 and GoodsClass2 becomes class 25. Their
            // Name values then land in GoodsClass_TreeDeep1Name and GoodsClass_TreeDeep2Name.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep1IDGoodsClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep1ID", treeDeep1IDGoodsClass, "ID"));
            // Every level condition uses the base aliasGoodsClass on its left, never the previous
            // level copy. Each level is therefore fetched on its own, and a missing level 2 row
            // does not empty levels 3 to 8.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep2IDGoodsClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep2ID", treeDeep2IDGoodsClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep3IDGoodsClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep3ID", treeDeep3IDGoodsClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep4IDGoodsClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep4ID", treeDeep4IDGoodsClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep5IDGoodsClass),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep5ID", treeDeep5IDGoodsClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep6IDGoodsClass),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep6ID", treeDeep6IDGoodsClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep7IDGoodsClass),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep7ID", treeDeep7IDGoodsClass, "ID"));
            // The eighth level is the deepest one joined, and the view has no columns for any
            // level beyond it.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep8IDGoodsClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoodsClass, "TreeDeep8ID", treeDeep8IDGoodsClass, "ID"));



            // Catalog33 hangs off Goods the same way GoodsClass does, so a row without goods also
            // has no Catalog33 data.
            rdoc.From.AddJoin(JoinType.LeftJoin,
                   new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliasCatalog33),
                   Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoods, "Catalog33_ID", aliasCatalog33, "ID"));
            // The catalog levels are filled from the TreeDeepNID values on the Catalog33 row
            // itself. If that row holds NULL in TreeDeep3ID to TreeDeep8ID, Catalog333 to
            // Catalog338 match nothing and their names come back NULL.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep1IDCatalog33),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep1ID", aliastreeDeep1IDCatalog33, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep2IDCatalog33),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep2ID", aliastreeDeep2IDCatalog33, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep3IDCatalog33),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep3ID", aliastreeDeep3IDCatalog33, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep4IDCatalog33),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep4ID", aliastreeDeep4IDCatalog33, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep5IDCatalog33),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep5ID", aliastreeDeep5IDCatalog33, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep6IDCatalog33),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep6ID", aliastreeDeep6IDCatalog33, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep7IDCatalog33),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep7ID", aliastreeDeep7IDCatalog33, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep8IDCatalog33),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog33, "TreeDeep8ID", aliastreeDeep8IDCatalog33, "ID"));


            // Catalog34 is a second, independent tree reached through Goods.Catalog34_ID. It has
            // its own nine aliases, so its columns never mix with the Catalog33 ones, even though
            // both come from the Catalog type.
            rdoc.From.AddJoin(JoinType.LeftJoin,
                   new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliasCatalog34),
                   Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasGoods, "Catalog34_ID", aliasCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep1IDCatalog34),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep1ID", aliastreeDeep1IDCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep2IDCatalog34),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep2ID", aliastreeDeep2IDCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep3IDCatalog34),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep3ID", aliastreeDeep3IDCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep4IDCatalog34),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep4ID", aliastreeDeep4IDCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep5IDCatalog34),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep5ID", aliastreeDeep5IDCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep6IDCatalog34),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep6ID", aliastreeDeep6IDCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep7IDCatalog34),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep7ID", aliastreeDeep7IDCatalog34, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep8IDCatalog34),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasCatalog34, "TreeDeep8ID", aliastreeDeep8IDCatalog34, "ID"));

            // Unlike the goods trees, Dept is joined on the source row's own Dept_ID. The
            // department columns are therefore filled even when the goods lookup finds nothing.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliasDept),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "Dept_ID", aliasDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep1IDDept),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep1ID", aliastreeDeep1IDDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep2IDDept),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep2ID", aliastreeDeep2IDDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep3IDDept),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep3ID", aliastreeDeep3IDDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep4IDDept),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep4ID", aliastreeDeep4IDDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep5IDDept),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep5ID", aliastreeDeep5IDDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep6IDDept),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep6ID", aliastreeDeep6IDDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep7IDDept),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep7ID", aliastreeDeep7IDDept, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliastreeDeep8IDDept),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasDept, "TreeDeep8ID", aliastreeDeep8IDDept, "ID"));

            // BuyerClass is joined on the source's BuyerClass_ID, but the BuyerClass_ID column
            // selected later is read from this joined table, not from the source. For example, a
            // source key of 7 with no BuyerClass 7 gives NULL for BuyerClass_ID, BuyerClass_Name
            // and all eight level names.
            rdoc.From.AddJoin(JoinType.LeftJoin,
              new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliasBuyerClass),
              Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "BuyerClass_ID", aliasBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep1IDBuyerClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep1ID", treeDeep1IDBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep2IDBuyerClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep2ID", treeDeep2IDBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep3IDBuyerClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep3ID", treeDeep3IDBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep4IDBuyerClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep4ID", treeDeep4IDBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep5IDBuyerClass),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep5ID", treeDeep5IDBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep6IDBuyerClass),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep6ID", treeDeep6IDBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep7IDBuyerClass),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep7ID", treeDeep7IDBuyerClass, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep8IDBuyerClass),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasBuyerClass, "TreeDeep8ID", treeDeep8IDBuyerClass, "ID"));

            // Zone works like BuyerClass: it is joined on the source's Zone_ID, and the Zone_ID
            // and Zone_Name columns come from the joined Zone row.
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(aliasZone),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(alias, "Zone_ID", aliasZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep1IDZone),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep1ID", treeDeep1IDZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep2IDZone),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep2ID", treeDeep2IDZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep3IDZone),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep3ID", treeDeep3IDZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep4IDZone),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep4ID", treeDeep4IDZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep5IDZone),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep5ID", treeDeep5IDZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep6IDZone),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep6ID", treeDeep6IDZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
                new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep7IDZone),
                Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep7ID", treeDeep7IDZone, "ID"));
            rdoc.From.AddJoin(JoinType.LeftJoin,
               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(treeDeep8IDZone),
               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(aliasZone, "TreeDeep8ID", treeDeep8IDZone, "ID"));

            // Build turns the document into a SQL Server statement for the ADO.NET provider. The
            // explicit cast assumes Build returns a SelectDom and throws InvalidCastException
            // otherwise. The columns are added after this call, directly to the built statement as
            // SQL text, rather than through the DQueryDom.
            SelectDom selector = (SelectDom)rdoc.Build(DbProviderType.Adonet, DbmsType.SQLServer);

            // Each AddExpression pairs SQL text with a result alias. Aliases such as
            // OrderBillState and BillType match the names of properties declared below, so keep
            // the alias and the property name equal if either is renamed.
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.OrderBillState", "OrderBillState"); 
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.BillType", "BillType");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.OrderTime", "OrderTime");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.LoadTime", "LoadTime");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.ArriveTime", "ArriveTime");
            // Style 23 of SQL Server's CONVERT formats a date as yyyy-mm-dd, and nvarchar(10)
            // holds exactly those ten characters. The time of day is dropped, so two orders placed
            // on the same day at different hours share one value. A NULL time gives NULL.
            selector.Columns.AddExpression("(Convert(nvarchar(10),OrderSaleOutStoreDifference_Union_View.OrderTime, 23))", "DayOfOrderTime");
            selector.Columns.AddExpression("(Convert(nvarchar(10),OrderSaleOutStoreDifference_Union_View.LoadTime, 23))", "DayOfLoadTime");
            selector.Columns.AddExpression("(Convert(nvarchar(10),OrderSaleOutStoreDifference_Union_View.ArriveTime, 23))", "DayOfArriveTime");
            // These key columns pass through from the source unchanged. Their aliases are the keys
            // that the Join-attributed properties below refer to, such as Store_ID for Store_Name.
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Store_ID", "Store_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.AccountingUnit_ID", "AccountingUnit_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Order_ID", "Order_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.HeadOffice_ID", "HeadOffice_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Buyer_ID", "Buyer_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Dept_ID", "Dept_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Staff_ID", "Staff_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Goods_ID", "Goods_ID");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.SecondaryUnit1Num", "SecondaryUnit1Num");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.UnitNum", "UnitNum");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Unit", "Unit");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.Remark", "Remark");
            selector.Columns.AddExpression("OrderSaleOutStoreDifference_Union_View.SystemSign_ID", "SystemSign_ID");


            // From here on the expressions read joined aliases, so they are NULL for any source
            // row whose lookup found nothing.
            selector.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            // The statistic quantity is derived here rather than read from a column: it is the
            // goods' StatisticUnitRatio times the source's MainUnitNum. For example, a ratio of
            // 0.5 and a MainUnitNum of 12 give 6. If the goods row is missing or either factor is
            // NULL, the SQL product is NULL. MainUnitNum itself is not in the select list.
            selector.Columns.AddExpression("Goods.StatisticUnitRatio*OrderSaleOutStoreDifference_Union_View.MainUnitNum", "StatisticUnitNum");
            // The level names come from the per-level copies, while the level IDs below are read
            // from the base GoodsClass row. An ID can therefore be set while its name is NULL,
            // whenever that ancestor row is not found.
            selector.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            selector.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            selector.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            selector.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            selector.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            selector.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            selector.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            selector.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            selector.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selector.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selector.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selector.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selector.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selector.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selector.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selector.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Spell is read from the base Catalog33 row, which is the catalog entry assigned to
            // the goods, not from any level copy.
            selector.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            selector.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selector.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selector.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selector.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selector.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selector.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selector.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selector.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            selector.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selector.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selector.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selector.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selector.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selector.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selector.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selector.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");


            // The Catalog34 columns repeat the Catalog33 shape, using their own aliases for the
            // base row and the eight level copies.
            selector.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            selector.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            selector.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            selector.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            selector.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            selector.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            selector.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            selector.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            selector.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            selector.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selector.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selector.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selector.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selector.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selector.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selector.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selector.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // Department level names and IDs. The department's own Dept_ID passes through from the
            // source earlier, and Dept_Name is left to its Join-attributed property.
            selector.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selector.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selector.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selector.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selector.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selector.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selector.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selector.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            selector.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selector.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selector.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selector.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selector.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selector.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selector.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selector.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // For BuyerClass, and for Zone below, the node's own ID and Name are selected from the
            // joined table. The Dept and GoodsClass names, by contrast, are left to properties
            // with Join attributes.
            selector.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            selector.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            selector.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            selector.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            selector.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            selector.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            selector.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            selector.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            selector.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            selector.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            selector.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            selector.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            selector.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            selector.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            selector.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            selector.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            selector.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            selector.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");

            selector.Columns.AddExpression("Zone.ID", "Zone_ID");
            selector.Columns.AddExpression("Zone.Name", "Zone_Name");
            selector.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            selector.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            selector.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            selector.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            selector.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            selector.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            selector.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            selector.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            selector.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            selector.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            selector.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            selector.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            selector.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            selector.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            selector.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            selector.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            // The remaining columns come straight from the source with no arithmetic. RebatedMoney
            // is therefore whatever the source holds, not a product of Money and Rebate computed
            // in this query.
            selector.Columns.AddExpression("orderSaleOutStoreDifference_Union_View.BatchNo_ID", "BatchNo_ID");
            selector.Columns.AddExpression("orderSaleOutStoreDifference_Union_View.RebatedMoney", "RebatedMoney");
            selector.Columns.AddExpression("orderSaleOutStoreDifference_Union_View.Money", "Money");
            selector.Columns.AddExpression("orderSaleOutStoreDifference_Union_View.Rebate", "Rebate");
            selector.Columns.AddExpression("orderSaleOutStoreDifference_Union_View.TakeGoods_Type", "TakeGoods_Type");
            
            // The returned statement is the whole view definition. No filter or ordering is added
            // here, so narrowing the rows is left to whoever queries the view.
            return selector;
            #endregion
         }
       
      
        /// <summary>
        /// Filled from the OrderBillState column of the source, and typed with the 单据状态 template.
        /// </summary>
        [LogicName("订单单据状态")]
        public NamedValue<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> OrderBillState { get; set; }
        
        #region 缺省成员
        /// <summary>
        /// Passed through from the source column of the same name, and used as the key that
        /// SystemSign_Name joins on.
        /// </summary>
        [DFPrompt("系统标识")]
        [LogicName("系统标识ID")]
        public long? SystemSign_ID { get; set; }

        /// <summary>
        /// No column in CreateView produces this value; its attributes tie it to the SystemSign_ID
        /// key and the Name field of SystemSign. Most properties below that carry both Join and
        /// ReferenceTo work the same way, but the GoodsClass level IDs are an exception and also
        /// get a column.
        /// </summary>
        [ReferenceTo(typeof(SystemSign), "Name")]
        [Join("SystemSign_ID", "ID")]
        [LogicName("系统标识名称")]
        [DFPrompt("系统标识")]
        public string SystemSign_Name { get; set; }

        [LogicName("摘要")]
        public string Remark { get; set; }

        /// <summary>
        /// Read from the source's BillType column; it is non-nullable, unlike most properties in
        /// this class.
        /// </summary>
        [LogicName("单据类型")]
        [DmoTypeIDFormat]
        public short BillType { get; set; }

        /// <summary>
        /// The raw time properties are non-nullable DateTime values, while their DayOf counterparts
        /// hold the day-only text built by CONVERT in CreateView.
        /// </summary>
        [LogicName("订货时间")]
        public DateTime OrderTime { get; set; }

        [LogicName("到货时间")]
        public DateTime ArriveTime { get; set; }
                
        /// <summary>
        /// This holds the text form of ArriveTime cut to the day, so values compare and group as
        /// strings rather than as times.
        /// </summary>
        [LogicName("到货时间")]
        public string DayOfArriveTime { get; set; }

        [LogicName("发货时间")]
        public string DayOfLoadTime { get; set; }

        [LogicName("订货时间")]
        public string DayOfOrderTime { get; set; }

        [LogicName("发货时间")]
        public DateTime LoadTime { get; set; }

        /// <summary>
        /// The order key passes through from the source, and no name property joins on it.
        /// </summary>
        [LogicName("订单号")]
        public long? Order_ID { get; set; }

        [DFPrompt("会计单位")]
        [LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// Resolved through the AccountingUnit_ID key rather than selected in CreateView.
        /// </summary>
        [Join("AccountingUnit_ID", "ID")]
        [LogicName("会计单位")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        public string AccountingUnit_Name { get; set; }

        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }

        [ReferenceTo(typeof(HeadOffice), "Name")]
        [Join("HeadOffice_ID", "ID")]
        [LogicName("往来客户")]
        public string HeadOffice_Name { get; set; }

        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }

        [LogicName("${购货客户}")]
        [Join("Buyer_ID", "ID")]
        [ReferenceTo(typeof(Buyer), "Name")]
        public string Buyer_Name { get; set; }

              
        [Join("Store_ID", "ID")]
        [ReferenceTo(typeof(Store), "Name")]
        [LogicName("仓库")]
        public string Store_Name { get; set; }

        [DFPrompt("仓库")]
        [LogicName("仓库ID")]
        public long? Store_ID { get; set; }

        [DFPrompt("部门")]
        [LogicName("部门ID")]
        public long? Dept_ID { get; set; }

        [LogicName("部门名称")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// The department's Organization_ID, also reached through Dept_ID; it has no display
        /// attributes of its own.
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }

        [LogicName("经办人")]
        public long? Staff_ID { get; set; }

        [Join("Staff_ID", "ID")]
        [LogicName("经办人")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// The staff member's Organization_ID, reached through Staff_ID in the same way the
        /// department one is reached through Dept_ID.
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// Goods_ID is the hub for the goods-side properties: Goods_Code, Goods_Name, Goods_Type,
        /// SecondaryUnit1 and the class and catalog properties all join on it. CreateView uses the
        /// same key for its Goods join.
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        [ReferenceTo(typeof(Goods), "Code")]
        [LogicName("存货编号")]
        [Join("Goods_ID", "ID")]
        public string Goods_Code { get; set; }

        [Join("Goods_ID", "ID")]
        [LogicName("存货名称")]
        [ReferenceTo(typeof(Goods), "Name")]
        public string Goods_Name { get; set; }

        [ReferenceTo(typeof(Goods), "Type")]
        [Join("Goods_ID", "ID")]
        [LogicName("规格")]
        public string Goods_Type { get; set; }



        /// <summary>
        /// Unit comes from the source row itself, SecondaryUnit1 below from the goods record
        /// through Goods_ID, and StatisticUnit from the Goods join in CreateView.
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }

        [Join("Goods_ID", "ID")]
        [LogicName("辅单位")]
        [ReferenceTo(typeof(Goods), "SecondaryUnit1")]
        public string SecondaryUnit1 { get; set; }


        [LogicName("统计单位")]
        public string StatisticUnit { get; set; }
        /// <summary>
        /// Holds the product of Goods.StatisticUnitRatio and the source's MainUnitNum, computed in
        /// CreateView; it is NULL when the goods row or either factor is missing.
        /// </summary>
        [LogicName("统计单位数量")]
        public Money<decimal>? StatisticUnitNum { get; set; }
        [LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }
        /// <summary>
        /// Money and RebatedMoney use Money&lt;金额&gt;, while the quantities and Rebate use
        /// Money&lt;decimal&gt;. All are nullable, so a NULL from the source can be held.
        /// </summary>
        [LogicName("金额")]
        public Money<金额>? Money { get; set; }
        [LogicName("折扣")]
        public Money<decimal>? Rebate { get; set; }
        [LogicName("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }

        /// <summary>
        /// GoodsClass_ID and GoodsClass_Name read fields of the Goods record through Goods_ID, not
        /// the GoodsClass alias from CreateView, so they do not depend on that join.
        /// </summary>
        [DFPrompt("存货分类")]
        [ReferenceTo(typeof(Goods), "GoodsClass_ID")]
        [Join("Goods_ID", "ID")]
        [LogicName("存货分类ID")]
        public long? GoodsClass_ID { get; set; }

        [DFPrompt("存货分类")]
        [Join("Goods_ID", "ID")]
        [LogicName("存货分类名称")]
        [ReferenceTo(typeof(Goods), "GoodsClass_Name")]
        public string GoodsClass_Name { get; set; }
        /// <summary>
        /// Catalog33_ID and Catalog33_Name also come through Goods_ID. The level IDs and names
        /// further down come from CreateView's Catalog33 joins.
        /// </summary>
        [DFPrompt("存货品牌")]
        [Join("Goods_ID", "ID")]
        [LogicName("存货品牌ID")]
        [ReferenceTo(typeof(Goods), "Catalog33_ID")]
        public long? Catalog33_ID { get; set; }

        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "Catalog33_Name")]
        public string Catalog33_Name { get; set; }

        [DFPrompt("产品线")]
        [Join("Goods_ID", "ID")]
        [LogicName("产品线ID")]
        [ReferenceTo(typeof(Goods), "Catalog34_ID")]
        public long? Catalog34_ID { get; set; }

        [DFPrompt("产品线")]
        [Join("Goods_ID", "ID")]
        [LogicName("产品线名称")]
        [ReferenceTo(typeof(Goods), "Catalog34_Name")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// The batch key comes from the source, and BatchNo_Name resolves its name through it.
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID { get; set; }

        [Join("BatchNo_ID", "ID")]
        [LogicName("批号")]
        [ReferenceTo(typeof(BatchNo), "Name")]
        public string BatchNo_Name { get; set; }

        /// <summary>
        /// These level IDs are copied from the TreeDeep1ID to TreeDeep8ID columns of the base Dept
        /// row. Level N therefore holds the ancestor's ID even when that ancestor row was not found
        /// and the matching name is NULL.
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
        /// All eight department level names share one LogicName, so only the property name tells
        /// the levels apart.
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep1Name { get; set; }
        [LogicName("销售部门")]
        public String Dept_TreeDeep2Name { get; set; }
        [LogicName("销售部门")]
        public String Dept_TreeDeep3Name { get; set; }
        [LogicName("销售部门")]
        public String Dept_TreeDeep4Name { get; set; }
        [LogicName("销售部门")]
        public String Dept_TreeDeep5Name { get; set; }
        [LogicName("销售部门")]
        public String Dept_TreeDeep6Name { get; set; }
        [LogicName("销售部门")]
        public String Dept_TreeDeep7Name { get; set; }
        [LogicName("销售部门")]
        public String Dept_TreeDeep8Name { get; set; }

        /// <summary>
        /// These level IDs are selected in CreateView from the base GoodsClass row. They also carry
        /// Join and ReferenceTo attributes that point at Goods fields of the same name.
        /// </summary>
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep1ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep1ID { get; set; }
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep2ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep2ID { get; set; }
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep3ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep3ID { get; set; }
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep4ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep4ID { get; set; }
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep5ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep5ID { get; set; }
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep6ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep6ID { get; set; }
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep7ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep7ID { get; set; }
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep8ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<long> GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Names of goods class levels 1 to 8, filled from GoodsClass1.Name to GoodsClass8.Name.
        /// </summary>
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep1Name { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep2Name { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep3Name { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep4Name { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep5Name { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep6Name { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep7Name { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Catalog33 level IDs and names, filled from the base Catalog33 row and its eight level
        /// copies. The names carry a DFPrompt instead of a LogicName.
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }
        public long? Catalog33_TreeDeep2ID { get; set; }
        public long? Catalog33_TreeDeep3ID { get; set; }
        public long? Catalog33_TreeDeep4ID { get; set; }
        public long? Catalog33_TreeDeep5ID { get; set; }
        public long? Catalog33_TreeDeep6ID { get; set; }
        public long? Catalog33_TreeDeep7ID { get; set; }
        public long? Catalog33_TreeDeep8ID { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep1Name { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep2Name { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep3Name { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep4Name { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep5Name { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep6Name { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep7Name { get; set; }
        [DFPrompt("存货品牌")]
        public String Catalog33_TreeDeep8Name { get; set; }

        /// <summary>
        /// The Catalog34 counterpart of the block above, filled from Catalog34 and from Catalog341
        /// to Catalog348.
        /// </summary>
        public long? Catalog34_TreeDeep1ID { get; set; }
        public long? Catalog34_TreeDeep2ID { get; set; }
        public long? Catalog34_TreeDeep3ID { get; set; }
        public long? Catalog34_TreeDeep4ID { get; set; }
        public long? Catalog34_TreeDeep5ID { get; set; }
        public long? Catalog34_TreeDeep6ID { get; set; }
        public long? Catalog34_TreeDeep7ID { get; set; }
        public long? Catalog34_TreeDeep8ID { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep1Name { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep2Name { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep3Name { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep4Name { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep5Name { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep6Name { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep7Name { get; set; }
        [DFPrompt("产品线")]
        public String Catalog34_TreeDeep8Name { get; set; }

        /// <summary>
        /// Filled from BuyerClass.ID in CreateView rather than from the source column, so it is
        /// NULL whenever the source key has no matching buyer class.
        /// </summary>
        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }
        /// <summary>
        /// Taken from the Name of the buyer class row itself, while the level names below come from
        /// BuyerClass1 to BuyerClass8.
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep1Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep2Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep3Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep4Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep5Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep6Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep7Name { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Level IDs read from the base BuyerClass row; every level is NULL when the buyer class
        /// was not found.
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
        /// Zone_ID and Zone_Name come from the joined Zone row, so both are NULL when the source's
        /// Zone_ID has no Zone match.
        /// </summary>
        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }
        [LogicName("销售地区")]
        public String Zone_Name { get; set; }

        /// <summary>
        /// Zone level IDs are read from the TreeDeepNID columns of the base Zone row, with the
        /// names coming from Zone1 to Zone8.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }
        public long? Zone_TreeDeep2ID { get; set; }
        public long? Zone_TreeDeep3ID { get; set; }
        public long? Zone_TreeDeep4ID { get; set; }
        public long? Zone_TreeDeep5ID { get; set; }
        public long? Zone_TreeDeep6ID { get; set; }
        public long? Zone_TreeDeep7ID { get; set; }
        public long? Zone_TreeDeep8ID { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep1Name { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep2Name { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep3Name { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep4Name { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep5Name { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep6Name { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep7Name { get; set; }
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep8Name { get; set; }

        /// <summary>
        /// Read from the source's TakeGoods_Type column. It is nullable, so a row without a value
        /// keeps NULL rather than a default.
        /// </summary>
        [LogicName("提货方式")]
        public NamedValue<提货方式>? TakeGoods_Type { get; set; }
        #endregion
    }
}
