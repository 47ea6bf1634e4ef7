/*
 * Describes stock rows with their store, goods item, batch, goods class and two Catalog trees
 * flattened into one record, and the query that fills it. CreateView starts from StoreDetail rows
 * and joins each to its Goods row, batch, store, goods class and the Catalog33 and Catalog34 rows.
 * It then joins up to eight further GoodsClass or Catalog rows per tree, so their names come out
 * as flat TreeDeep columns. After the joins and a quantity filter are set, the query is built for
 * SQL Server, and output columns are added as expressions whose aliases match the property names
 * here. AccountingUnit_Name is not among those expressions and is tied to AccountingUnit through
 * its attributes instead.
 */
namespace FendaVan.Sale.BO.Views
{
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using System;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    using System.Data;
    using System.Linq;
    using Forks.EnterpriseServices;
    /// <summary>
    /// 库存数据类
    /// </summary>
    [DFClass(), LogicName("库存查询_视图"), MapToView()]
    public class StoreDetail_View : ICreateView
    {

        /// <summary>
        /// Filled from StoreDetail.ProductionDate. It stays nullable because the stock row itself
        /// may carry no date.
        /// </summary>
        [LogicName("生产日期")]
        public DateTime? ProductionDate { get; set; }

        /// <summary>
        /// Copied from StoreDetail.CargoSpace on the stock row. It is not taken from any joined
        /// table.
        /// </summary>
        [LogicName("货位")]
        public string CargoSpace { get; set; }

        /// <summary>
        /// 仓库ID
        /// </summary>
        [LogicName("仓库ID")]
        [DFPrompt("仓库")]

        public Nullable<long> Store_ID { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        [LogicName("仓库编号")]
        public String Store_Code { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        [LogicName("仓库名称")]
        public String Store_Name { get; set; }

        /// <summary>
        /// 仓库组织
        /// </summary>
        [LogicName("仓库组织")]
        public Nullable<long> Store_Organization_ID { get; set; }
        /// <summary>
        /// 存货分类ID
        /// </summary>
        [LogicName("存货分类ID")]
        [DFPrompt("存货分类")]

        public Nullable<long> GoodsClass_ID { get; set; }
        /// <summary>
        /// 存货分类
        /// </summary>
        [LogicName("存货分类")]

        public String GoodsClass_Name { get; set; }

        /// <summary>
        /// CreateView fills this from Goods.ID, the same source as Goods_ID. It is therefore the
        /// goods item's ID and not the stock row's, so stock rows for one item in different stores
        /// or batches share the same ID.
        /// </summary>
        public Nullable<long> ID { get; set; }
        /// <summary>
        /// 存货ID
        /// </summary>               
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public Nullable<long> Goods_ID { get; set; }
        /// <summary>
        /// 辅换算率中主单位比例
        /// </summary>
        [LogicName("辅换算率中主单位比例")]
        public Nullable<Money<Decimal>> Goods_SecondaryUnit1Ratio { get; set; }
        /// <summary>
        /// 辅换算率中辅单位比例
        /// </summary>
        [LogicName("辅换算率中辅单位比例")]
        public Nullable<Money<Decimal>> Goods_SecondaryUnit1RelativeRatio { get; set; }
        /// <summary>
        /// 存货编号
        /// </summary>
        [LogicName("存货编号")]
        public String Goods_Code { get; set; }
        /// <summary>
        /// 存货名称
        /// </summary>
        [LogicName("存货名称")]
        public String Goods_Name { get; set; }
        /// <summary>
        /// 存货显示名称
        /// </summary>
        [LogicName("存货显示名称")]
        public String Goods_DisplayName { get; set; }

        /// <summary>
        /// 存货规格
        /// </summary>
        [LogicName("存货规格")]
        public String Goods_Type { get; set; }
        /// <summary>
        /// 主单位
        /// </summary>
        [LogicName("主单位")]
        public String Goods_MainUnit { get; set; }
        /// <summary>
        /// 辅单位1
        /// </summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }
        /// <summary>
        /// 批号
        /// </summary>
        [LogicName("批号")]
        public Nullable<long> BatchNo_ID { get; set; }

        /// <summary>
        /// Read from the left-joined BatchNo row, while BatchNo_ID is read from the stock row. A
        /// BatchNo_ID that matches no BatchNo row still gives a null name.
        /// </summary>
        [LogicName("批号")]
        public String BatchNo_Name { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [LogicName("数量")]
        public Nullable<Money<Decimal>> MainUnitNum { get; set; }
        /// <summary>
        /// 二单位数量
        /// </summary>
        [LogicName("辅单位数量")]
        public Nullable<Money<Decimal>> SecondaryUnit1Num { get; set; }

        /// <summary>
        /// 存货品牌
        /// </summary>
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public Nullable<long> Catalog33_ID { get; set; }
        /// <summary>
        /// 存货品牌
        /// </summary>
        [LogicName("存货品牌名称")]
        [DFPrompt("存货品牌")]
        public String Catalog33_Name { get; set; }
        /// <summary>
        /// Filled from Catalog33.Spell. It has no LogicName attribute, unlike the Catalog33 ID and
        /// name beside it.
        /// </summary>
        public String Catalog33_Spell { get; set; }
        /// <summary>
        /// 存货产品线
        /// </summary>
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public Nullable<long> Catalog34_ID { get; set; }
        /// <summary>
        /// Filled from Catalog34.Spell. It has no LogicName or DFPrompt attribute, unlike
        /// Catalog34_ID and Catalog34_Name.
        /// </summary>
        public String Catalog34_Spell { get; set; }
        /// <summary>
        /// 存货产品线
        /// </summary>
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public String Catalog34_Name { get; set; }

        //新增统计单位
        [LogicName("统计单位")]
        public string Goods_StatisticUnit { get; set; }
        /// <summary>
        /// Computed in SQL as Goods.StatisticUnitRatio times StoreDetail.MainUnitNum. For example,
        /// a ratio of 0.5 and 40 in the main unit give 20. If either operand is null, SQL gives
        /// null here.
        /// </summary>
        [LogicName("统计数量")]
        public Nullable<Money<Decimal>> StatisticUnitNum { get; set; }

        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public Nullable<long> AccountingUnit_ID { get; set; }

        /// <summary>
        /// CreateView adds no column for this property. The ReferenceTo and Join attributes point
        /// it at AccountingUnit's Name by matching AccountingUnit_ID to AccountingUnit.ID.
        /// AccountingUnit_ID itself comes from Store.AccountingUnit_ID, not from the stock row.
        /// </summary>
        [LogicName("会计单位")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        [Join("AccountingUnit_ID", "ID")]
        public String AccountingUnit_Name { get; set; }

        /// <summary>
        /// Copied as raw IDs from the GoodsClass row of the goods item. TreeDeep1ID through
        /// TreeDeep8ID are also the keys of the eight left joins that supply the
        /// GoodsClass_TreeDeepNName columns.
        /// </summary>
        public Nullable<long> GoodsClass_TreeDeep1ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep2ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep3ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep4ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep5ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep6ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep7ID { get; set; }
        public Nullable<long> GoodsClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// Each TreeDeepNName is the Name of the GoodsClass row whose ID equals
        /// GoodsClass.TreeDeepNID. It is null when that ID is null or matches no row. All eight
        /// share the same LogicName, so only the property name tells the levels apart.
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
        /// Raw TreeDeep IDs from the Catalog33 row that the goods item points to through
        /// Goods.Catalog33_ID. They are the keys of the Catalog331 to Catalog338 left joins.
        /// </summary>
        public Nullable<long> Catalog33_TreeDeep1ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep2ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep3ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep4ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep5ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep6ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep7ID { get; set; }
        public Nullable<long> Catalog33_TreeDeep8ID { get; set; }

        /// <summary>
        /// Names from the Catalog rows aliased Catalog331 to Catalog338, each matched on the
        /// Catalog33 row's TreeDeepNID. Each name is null when that level's ID is null or
        /// unmatched.
        /// </summary>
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
        /// Raw TreeDeep IDs from the Catalog34 row that the goods item points to through
        /// Goods.Catalog34_ID. They are the keys of the Catalog341 to Catalog348 left joins.
        /// </summary>
        public Nullable<long> Catalog34_TreeDeep1ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep2ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep3ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep4ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep5ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep6ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep7ID { get; set; }
        public Nullable<long> Catalog34_TreeDeep8ID { get; set; }

        /// <summary>
        /// Names from the Catalog rows aliased Catalog341 to Catalog348, each matched on the
        /// Catalog34 row's TreeDeepNID. Each name is null when that level is empty.
        /// </summary>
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

        #region 视图设置
        /// <summary>
        /// Builds the SQL for this view. The root is StoreDetail, and every other table is
        /// inner-joined onto it, except the tree levels, which are left-joined. Column aliases are
        /// then added on the built SelectDom. Each alias must match a property name on this class
        /// exactly, or that property stays unfilled.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The string given to each JoinAlias is the table alias that the column expressions
            // below refer to, as in "Store.ID" or "GoodsClass3.Name". Renaming one here without
            // editing those strings breaks the matching expressions. The StoreDetail alias is the
            // root that every join hangs from.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("StoreDetail", typeof(FendaVan.Sale.BO.StoreDetail));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias2 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Goods", typeof(FendaVan.Sale.BO.Goods));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias3 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("BatchNo", typeof(FendaVan.Sale.BO.BatchNo));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias4 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass", typeof(FendaVan.Sale.BO.GoodsClass));
            // GoodsClass is joined nine times, once for the goods item's own class and once per
            // tree level. The distinct names GoodsClass1 to GoodsClass8 keep the copies apart in
            // the SQL, since reusing one alias for two joins of the same table would clash.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias5 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass1", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias6 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass2", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias7 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass3", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias8 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass4", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias9 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass5", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias10 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass6", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias11 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass7", typeof(FendaVan.Sale.BO.GoodsClass));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias12 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass8", typeof(FendaVan.Sale.BO.GoodsClass));
            // Catalog33 and Catalog34 are both the Catalog type, each joined once for itself and
            // eight times for its tree levels. That gives eighteen Catalog aliases, and the
            // trailing digit in names like Catalog335 is the TreeDeep level it resolves.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias13 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias14 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog331", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias15 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog332", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias16 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog333", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias17 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog334", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias18 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog335", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias19 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog336", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias20 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog337", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias21 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog338", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias22 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias23 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog341", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias24 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog342", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias25 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog343", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias26 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog344", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias27 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog345", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias28 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog346", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias29 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog347", typeof(FendaVan.WPFFrameworks.Catalog));
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias30 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog348", typeof(FendaVan.WPFFrameworks.Catalog));
            // Store is the last alias declared and, further down, the last table joined. The store
            // code, name, organization and accounting unit come from it.
            Forks.EnterpriseServices.DomainObjects2.JoinAlias alias31 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Store", typeof(FendaVan.Sale.BO.Store));

            // The query is rooted at StoreDetail, so each output row starts as one stock row.
            // Every join below matches a foreign key against the other table's ID column.
            DQueryDom queryDom = new DQueryDom(alias);
            // Every join but the batch and tree-level joins is an inner join. A stock row only
            // appears if all of these resolve: its goods item, class, both catalogs and the store.
            // The batch and TreeDeep level joins are left joins, so a row without a batch or a
            // null tree level leaves a null name.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQDmoSource(alias2), DQCondition.EQ(alias, "Goods_ID", alias2, "ID"));
            // BatchNo is matched on the stock row's own BatchNo_ID, not on the goods item. It is a
            // left join, so stock with no batch survives.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias3), DQCondition.EQ(alias, "BatchNo_ID", alias3, "ID"));
            // GoodsClass is reached through Goods.GoodsClass_ID, not through StoreDetail. Its
            // condition names the Goods alias, so this join has to stay after the Goods join. In
            // SQL an ON clause can only refer to tables already joined.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQDmoSource(alias4), DQCondition.EQ(alias2, "GoodsClass_ID", alias4, "ID"));
            // These eight joins all key on the goods class row's TreeDeep columns. They must
            // follow the GoodsClass join, and a missing level leaves only its own name null
            // without dropping the row.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias5), DQCondition.EQ(alias4, "TreeDeep1ID", alias5, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias6), DQCondition.EQ(alias4, "TreeDeep2ID", alias6, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias7), DQCondition.EQ(alias4, "TreeDeep3ID", alias7, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias8), DQCondition.EQ(alias4, "TreeDeep4ID", alias8, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias9), DQCondition.EQ(alias4, "TreeDeep5ID", alias9, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias10), DQCondition.EQ(alias4, "TreeDeep6ID", alias10, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias11), DQCondition.EQ(alias4, "TreeDeep7ID", alias11, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias12), DQCondition.EQ(alias4, "TreeDeep8ID", alias12, "ID"));
            // Catalog33 is an inner join on Goods.Catalog33_ID. A goods item whose Catalog33_ID is
            // null or unmatched removes its stock rows from the view entirely.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQDmoSource(alias13), DQCondition.EQ(alias2, "Catalog33_ID", alias13, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias14), DQCondition.EQ(alias13, "TreeDeep1ID", alias14, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias15), DQCondition.EQ(alias13, "TreeDeep2ID", alias15, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias16), DQCondition.EQ(alias13, "TreeDeep3ID", alias16, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias17), DQCondition.EQ(alias13, "TreeDeep4ID", alias17, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias18), DQCondition.EQ(alias13, "TreeDeep5ID", alias18, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias19), DQCondition.EQ(alias13, "TreeDeep6ID", alias19, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias20), DQCondition.EQ(alias13, "TreeDeep7ID", alias20, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias21), DQCondition.EQ(alias13, "TreeDeep8ID", alias21, "ID"));
            // Catalog34 is an inner join on Goods.Catalog34_ID. It has the same drop-the-row
            // effect as Catalog33 when that ID is null or unmatched.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQDmoSource(alias22), DQCondition.EQ(alias2, "Catalog34_ID", alias22, "ID"));
            // Tree levels for Catalog34, each keyed on the Catalog34 row (alias22) and therefore
            // placed after it.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias23), DQCondition.EQ(alias22, "TreeDeep1ID", alias23, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias24), DQCondition.EQ(alias22, "TreeDeep2ID", alias24, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias25), DQCondition.EQ(alias22, "TreeDeep3ID", alias25, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias26), DQCondition.EQ(alias22, "TreeDeep4ID", alias26, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias27), DQCondition.EQ(alias22, "TreeDeep5ID", alias27, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias28), DQCondition.EQ(alias22, "TreeDeep6ID", alias28, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias29), DQCondition.EQ(alias22, "TreeDeep7ID", alias29, "ID"));
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(alias30), DQCondition.EQ(alias22, "TreeDeep8ID", alias30, "ID"));
            // Store is matched on StoreDetail.Store_ID through an inner join, so stock whose store
            // row is missing does not appear. The store columns added after Build read from this
            // alias.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQDmoSource(alias31), DQCondition.EQ(alias, "Store_ID", alias31, "ID"));

            ((DQGroupCondition)queryDom.Where).Conditions.Add(DQCondition.Or(new IDQExpression[] { DQCondition.InEQ("MainUnitNum", 0), DQCondition.InEQ("SecondaryUnit1Num", 0) }));

            // The query already holds every join and the where filter above. That filter appends
            // an Or of two InEQ tests against 0, on MainUnitNum and on SecondaryUnit1Num, to the
            // DQGroupCondition behind Where. Build turns the query into a SelectDom for the
            // SqlClient provider and MsSql2005. The column expressions are then added to that
            // SelectDom as raw SQL text rather than through DQuery.
            SelectDom dom = (SelectDom)queryDom.Build(DbProviderType.SqlClient, DbmsType.MsSql2005);
            // Each AddExpression pairs an SQL expression over a JoinAlias name with an output
            // alias. The view fills the property whose name equals that alias, as the CreateView
            // summary says, so a typo in either string leaves a property empty or breaks the SQL.
            dom.Columns.AddExpression("Store.ID", "Store_ID");
            dom.Columns.AddExpression("Store.Code", "Store_Code");
            dom.Columns.AddExpression("Store.Name", "Store_Name");
            // AccountingUnit_ID comes from the store, not the stock row. AccountingUnit_Name's
            // Join attribute names this column, so removing it would leave that name without a
            // key.
            dom.Columns.AddExpression("Store.AccountingUnit_ID","AccountingUnit_ID");
            dom.Columns.AddExpression("Store.Organization_ID", "Store_Organization_ID");
            // The goods class ID and name are read from the GoodsClass alias reached through
            // Goods. They are not read from StoreDetail.
            dom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            dom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // The level names come from the left-joined GoodsClass1 to GoodsClass8 aliases. The
            // matching TreeDeepNID columns below come from the base GoodsClass row, so a level can
            // have an ID and still a null name when no row matches.
            dom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            dom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            dom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            dom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            dom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            dom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            dom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            dom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            dom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            dom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            dom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            dom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            dom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            dom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            dom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            dom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // Goods.ID is aliased twice, as ID and as Goods_ID. Both properties therefore always
            // carry the same value.
            dom.Columns.AddExpression("Goods.ID", "ID");
            dom.Columns.AddExpression("Goods.ID", "Goods_ID");
            dom.Columns.AddExpression("Goods.Code", "Goods_Code");
            dom.Columns.AddExpression("Goods.Name", "Goods_Name");
            dom.Columns.AddExpression("Goods.DisplayName", "Goods_DisplayName");
            dom.Columns.AddExpression("Goods.Type", "Goods_Type");
            dom.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            dom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            // The two unit ratios are passed through unchanged from the Goods row. CreateView does
            // no unit conversion with them.
            dom.Columns.AddExpression("Goods.SecondaryUnit1Ratio", "Goods_SecondaryUnit1Ratio");
            dom.Columns.AddExpression("Goods.SecondaryUnit1RelativeRatio", "Goods_SecondaryUnit1RelativeRatio");
            // Both quantities are read straight from the stock row. These are the same two columns
            // the where filter tests against zero.
            dom.Columns.AddExpression("StoreDetail.MainUnitNum", "MainUnitNum");
            dom.Columns.AddExpression("StoreDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            // BatchNo_ID comes from the stock row. BatchNo_Name comes from the joined BatchNo row.
            // The batch join is a left join, so BatchNo_Name is null for a row without a batch.
            dom.Columns.AddExpression("StoreDetail.BatchNo_ID", "BatchNo_ID");
            // CargoSpace and ProductionDate are read from the stock row, so two stock rows of one
            // goods item and batch can differ only in these fields.
            dom.Columns.AddExpression("StoreDetail.CargoSpace", "CargoSpace");
            dom.Columns.AddExpression("StoreDetail.ProductionDate", "ProductionDate");
            // BatchNo.Name reads from the left-joined BatchNo alias. It pairs with
            // StoreDetail.BatchNo_ID added three lines above.
            dom.Columns.AddExpression("BatchNo.Name", "BatchNo_Name");
            // Catalog33's own ID, name and spell come from the inner-joined Catalog33 alias, which
            // is always present for a row that reaches the output.
            dom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            dom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            // The eight Catalog33 level names come from Catalog331 to Catalog338, and the level
            // IDs follow from the base Catalog33 row.
            dom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            dom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            dom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            dom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            dom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            dom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            dom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            dom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            dom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            dom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            dom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            dom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            dom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            dom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            dom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            dom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            dom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // The Catalog34 block mirrors the Catalog33 block above: own ID and name, eight level
            // names, spell, then eight level IDs.
            dom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            dom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            dom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            dom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            dom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            dom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            dom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            dom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            dom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            dom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            dom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            dom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            dom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            dom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            dom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            dom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            dom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            dom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            dom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            //唯一统计单位
            dom.Columns.AddExpression("Goods.StatisticUnit", "Goods_StatisticUnit");
            // The multiplication runs in SQL on every output row, so StatisticUnitNum follows
            // MainUnitNum. For example, a ratio of 2 and a main quantity of 15 give 30, and a null
            // ratio gives null.
            dom.Columns.AddExpression("Goods.StatisticUnitRatio * StoreDetail.MainUnitNum", "StatisticUnitNum");
            
            // The built SelectDom is returned as ISqlDom. Each call declares fresh aliases and
            // builds the query again from scratch; nothing is cached on the class.
            return dom;
        }
        #endregion 视图设置
    }
}
