/*
 * Builds the SQL Server query behind the stock-flow detail view and declares the shape of one row
 * of that view. CreateView starts from inventory movement detail rows aliased "StoreDetail". It
 * inner-joins goods, goods class, two catalogs, the catalog tree cache, store and accounting unit,
 * and left-joins batch numbers plus eight ancestor levels for each of the three trees. It then
 * builds a SelectDom and adds raw SQL column expressions to it. Each column alias is spelled the
 * same as one of the public properties below, so a column and its property must be renamed
 * together. The properties only hold values, and no code in this class reads them.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

using FendaVan.WPFFrameworks;


namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 视图：StoreFlow
    /// </summary>
    [DFClass]
    [LogicName("库存明细帐_视图")]
    [MapToView]
    public class StoreFlow_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// 创建动态视图
        /// </summary>
        /// <returns>如果没有返回null，否则返回创建的动态视图</returns>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // 物料明细表单
            var viRecordItemForm = new JoinAlias("StoreDetail", typeof(OutInStoreDetail));
            // 会计单位
            var viAccountingUnit = new JoinAlias("accountingUnit", typeof(AccountingUnit));
            // 存货档案
            var viGoodsDoc = new JoinAlias("Goods", typeof(Goods));
            // 批号
            var viGoodsBatch = new JoinAlias("BatchNo", typeof(BatchNo));
            // 存货分类
            var viGoodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // 存货目录
            var viGoodsCatalogOne = new JoinAlias("Catalog33", typeof(Catalog));
            // 生产型存货系列
            var viGoodsCatalogTwo = new JoinAlias("Catalog34", typeof(Catalog));
            // 目录缓冲
            var viCatalogTreeCache = new JoinAlias("CatalogTreeAppCache", typeof(CatalogTreeAppCache));
            // 仓库
            var viScmFormRecord = new JoinAlias("Store", typeof(Store));

            // 存货分类
            // 一级
            var gc1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            // 二级
            var gc2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            // 三级
            var gc3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            // 四级
            var gc4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            // 五级
            var gc5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            // 六级
            var gc6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            // 七级
            var gc7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            // 八级
            var gc8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));

            // Eight aliases for the ancestors of the Catalog33 catalog. The names "Catalog331" to
            // "Catalog338" appear again as plain text in the column expressions further down, so
            // renaming one here also means editing its column string, and the compiler will not
            // catch a mismatch.
            var c1 = new JoinAlias("Catalog331", typeof(Catalog));
            var c2 = new JoinAlias("Catalog332", typeof(Catalog));
            var c3 = new JoinAlias("Catalog333", typeof(Catalog));
            var c4 = new JoinAlias("Catalog334", typeof(Catalog));
            var c5 = new JoinAlias("Catalog335", typeof(Catalog));
            var c6 = new JoinAlias("Catalog336", typeof(Catalog));
            var c7 = new JoinAlias("Catalog337", typeof(Catalog));
            var c8 = new JoinAlias("Catalog338", typeof(Catalog));

            // Eight aliases for the ancestors of the Catalog34 catalog. As with the Catalog33 set,
            // the text "Catalog341" to "Catalog348" is repeated in the column strings and has to
            // stay identical to these names.
            var e1 = new JoinAlias("Catalog341", typeof(Catalog));
            var e2 = new JoinAlias("Catalog342", typeof(Catalog));
            var e3 = new JoinAlias("Catalog343", typeof(Catalog));
            var e4 = new JoinAlias("Catalog344", typeof(Catalog));
            var e5 = new JoinAlias("Catalog345", typeof(Catalog));
            var e6 = new JoinAlias("Catalog346", typeof(Catalog));
            var e7 = new JoinAlias("Catalog347", typeof(Catalog));
            var e8 = new JoinAlias("Catalog348", typeof(Catalog));
            //查询动态表达式
            var query = new DQueryDom(viRecordItemForm);
            // Every join below except the one to BatchNo and the 24 tree-level joins is an inner
            // join, so a detail row appears in the view only when its goods, class, both catalogs,
            // tree cache entry, store and accounting unit exist. A row whose batch ID has no match
            // in BatchNo is kept here with an empty batch name, and a missing tree level leaves a
            // null name.
            query.From.AddJoin(JoinType.INNEREQUIJOIN, new DQDmoSource(viGoodsDoc), DQCondition.EQ(viRecordItemForm, "Goods_ID", viGoodsDoc, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(viGoodsBatch), DQCondition.EQ(viRecordItemForm, "BatchNo_ID", viGoodsBatch, "ID"));
            // This condition reads Goods.GoodsClass_ID, so the join has to come after the Goods
            // join. The two catalog joins that follow depend on the Goods join in the same way.
            query.From.AddJoin(JoinType.INNEREQUIJOIN, new DQDmoSource(viGoodsClass), DQCondition.EQ(viGoodsDoc, "GoodsClass_ID", viGoodsClass, "ID"));
            // Because this is an inner join on Goods.Catalog33_ID, a goods item whose Catalog33_ID
            // is NULL matches no Catalog row, and its detail rows drop out of the view entirely.
            // The same holds for Catalog34_ID on the next join.
            query.From.AddJoin(JoinType.INNEREQUIJOIN, new DQDmoSource(viGoodsCatalogOne), DQCondition.EQ(viGoodsDoc, "Catalog33_ID", viGoodsCatalogOne, "ID"));
            query.From.AddJoin(JoinType.INNEREQUIJOIN, new DQDmoSource(viGoodsCatalogTwo), DQCondition.EQ(viGoodsDoc, "Catalog34_ID", viGoodsCatalogTwo, "ID"));
            // The cache row is matched on two columns at once: the detail's DmoTypeID against the
            // cache's DmoTypeID, and the detail's BillID against the cache's EntityID. If the
            // cache holds several rows for the same pair, each one produces its own output row,
            // and the same detail line then appears more than once.
            query.From.AddJoin(JoinType.INNEREQUIJOIN, new DQDmoSource(viCatalogTreeCache), DQCondition.And(DQCondition.EQ(viRecordItemForm, "DmoTypeID", viCatalogTreeCache, "DmoTypeID"), DQCondition.EQ(viRecordItemForm, "BillID", viCatalogTreeCache, "EntityID")));
            // Store.Name, Store.AccountingUnit_ID and Store.Organization_ID are all selected from
            // this alias, so they need the Store join to be present.
            query.From.AddJoin(JoinType.INNEREQUIJOIN, new DQDmoSource(viScmFormRecord), DQCondition.EQ(viRecordItemForm, "Store_ID", viScmFormRecord, "ID"));
            // The accounting unit is reached through the store, not through the detail row. The
            // condition reads the Store alias, so this join must stay after the Store join.
            query.From.AddJoin(JoinType.INNEREQUIJOIN, new DQDmoSource(viAccountingUnit), DQCondition.EQ(viScmFormRecord, "AccountingUnit_ID", viAccountingUnit, "ID"));
            
            // Each of the eight ancestor levels is joined on its own. Because these are left
            // joins, a class whose TreeDeepNID has no matching GoodsClass row keeps the detail
            // row with a null name at that level. A class with fewer than eight real levels
            // therefore gets null names at the deeper levels.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc1), DQCondition.EQ(viGoodsClass, "TreeDeep1ID", gc1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc2), DQCondition.EQ(viGoodsClass, "TreeDeep2ID", gc2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc3), DQCondition.EQ(viGoodsClass, "TreeDeep3ID", gc3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc4), DQCondition.EQ(viGoodsClass, "TreeDeep4ID", gc4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc5), DQCondition.EQ(viGoodsClass, "TreeDeep5ID", gc5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc6), DQCondition.EQ(viGoodsClass, "TreeDeep6ID", gc6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc7), DQCondition.EQ(viGoodsClass, "TreeDeep7ID", gc7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(gc8), DQCondition.EQ(viGoodsClass, "TreeDeep8ID", gc8, "ID"));

            // These ancestor joins read TreeDeepNID from the Catalog33 alias, not from GoodsClass.
            // Each level is joined on its own, so a NULL at level 3 does not stop level 4 from
            // resolving if TreeDeep4ID is set.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c1), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep1ID", c1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c2), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep2ID", c2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c3), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep3ID", c3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c4), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep4ID", c4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c5), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep5ID", c5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c6), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep6ID", c6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c7), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep7ID", c7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(c8), DQCondition.EQ(viGoodsCatalogOne, "TreeDeep8ID", c8, "ID"));


            // Same pattern for the Catalog34 alias. When copying a block of these lines, both the
            // source alias (viGoodsCatalogTwo) and the target alias (e1 to e8) must be changed, or
            // a level silently reads the wrong tree.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e1), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep1ID", e1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e2), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep2ID", e2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e3), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep3ID", e3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e4), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep4ID", e4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e5), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep5ID", e5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e6), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep6ID", e6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e7), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep7ID", e7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(e8), DQCondition.EQ(viGoodsCatalogTwo, "TreeDeep8ID", e8, "ID"));
            
            // Build is called only after every join has been added. All columns are then attached
            // to the resulting SelectDom as raw SQL text, which refers to the JoinAlias names as
            // strings. Because the target is MSSQLSERVER, the isnull and cast used in those
            // strings are T-SQL functions.
            var select = (SelectDom)query.Build(DbProviderType.DBProviderNormal, Forks.Utils.Data.DbmsType.MSSQLSERVER);

            // 选择列
            select.Columns.AddExpression("StoreDetail.BillID", "BillID");
            select.Columns.AddExpression("StoreDetail.SubID", "SubID");
            select.Columns.AddExpression("StoreDetail.Store_ID", "Store_ID");
            select.Columns.AddExpression("StoreDetail.Goods_ID", "Goods_ID");
            select.Columns.AddExpression("StoreDetail.BatchNo_ID", "BatchNo_ID");
            select.Columns.AddExpression("StoreDetail.CargoSpace", "CargoSpace");
            // The source column ProductionDate is exposed under the alias BeginProduceTime. That
            // alias, not the column name, is what matches the property of the same name.
            select.Columns.AddExpression("StoreDetail.ProductionDate", "BeginProduceTime");
            // This is the only ISNULL on a looked-up column. Because the join on BatchNo is a left
            // join, it gives an empty string both for a NULL Name and for a missing batch row.
            select.Columns.AddExpression("isnull(BatchNo.Name,'')", "BatchNo_Name");
            select.Columns.AddExpression("Store.Name", "Store_Name");
            // This is the same Store column that the accounting unit join compared against
            // AccountingUnit.ID. Since that join is an inner join, this value equals the joined
            // accounting unit's ID in every returned row.
            select.Columns.AddExpression("Store.AccountingUnit_ID", "AccountingUnit_ID");
            select.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            select.Columns.AddExpression("Goods.Code", "Goods_Code");
            select.Columns.AddExpression("Goods.Name", "Goods_Name");
            // Unit columns are read from Goods as they are stored, with no conversion.
            select.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            select.Columns.AddExpression("Goods.Type", "Goods_Type");
            select.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            // 统计单位
            select.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            // 存货显示名称
            select.Columns.AddExpression("Goods.DisplayName", "Goods_DisplayName");

            // By the inner join at the top, GoodsClass.ID always equals Goods.GoodsClass_ID for
            // the row.
            select.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            select.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // The raw ancestor IDs are selected next to the names joined further down. A level
            // whose ID is set but has no matching class row therefore shows an ID with a NULL
            // name, while an unset level shows both as NULL.
            select.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // BillTime and CreateDate both come from the detail row itself, not from any bill
            // header.
            select.Columns.AddExpression("StoreDetail.BillTime", "BillTime");
            select.Columns.AddExpression("StoreDetail.CreateDate", "CreateDate");
            // DmoTypeID is also one half of the cache join key used above.
            select.Columns.AddExpression("StoreDetail.DmoTypeID", "DmoTypeID");
            // Each side is cast to nvarchar(50) and wrapped in IsNull, so the result is never
            // NULL. For example, FlowFrom 'A' with FlowTo NULL gives 'A→', and both NULL gives
            // just '→'. Values longer than 50 characters are cut to 50 by the cast.
            select.Columns.AddExpression("IsNull(cast( StoreDetail.FlowFrom as nvarchar(50)),'') + '→' + IsNull(cast( StoreDetail.FlowTo as nvarchar(50)),'')", "Summary");
            // Increase, reduce and the stored MainUnitNum / SecondaryUnit1Num pass straight
            // through from the detail row. The balance columns are the values saved on that row;
            // nothing here sums them across rows.
            select.Columns.AddExpression("StoreDetail.MainUnitIncrease", "MainUnitIncrease");
            select.Columns.AddExpression("StoreDetail.SecondaryUnit1Increase", "SecondaryUnit1Increase");
            select.Columns.AddExpression("StoreDetail.MainUnitReduce", "MainUnitReduce");
            select.Columns.AddExpression("StoreDetail.SecondaryUnit1Reduce", "SecondaryUnit1Reduce");
            select.Columns.AddExpression("StoreDetail.MainUnitNum", "MainUnitBalance");
            select.Columns.AddExpression("StoreDetail.SecondaryUnit1Num", "SecondaryUnit1Balance");
            // The statistic-unit figures are the main-unit figures times Goods.StatisticUnitRatio.
            // For example, MainUnitNum 10 with a ratio of 2.5 gives 25. If either factor is NULL,
            // SQL arithmetic makes the product NULL.
            select.Columns.AddExpression("StoreDetail.MainUnitNum*Goods.StatisticUnitRatio", "StatisticUnitBalance");
            select.Columns.AddExpression("StoreDetail.MainUnitReduce*Goods.StatisticUnitRatio", "StatisticUnitReduce");
            select.Columns.AddExpression("StoreDetail.MainUnitIncrease*Goods.StatisticUnitRatio", "StatisticUnitIncrease");
            // Sort is copied from the detail row. The query adds no ORDER BY, so any ordering by
            // it is left to the caller.
            select.Columns.AddExpression("StoreDetail.Sort", "Sort");
            // The organization comes from the store, not from the detail row.
            select.Columns.AddExpression("Store.Organization_ID", "Store_Organization_ID");
            // Catalog33.ID equals Goods.Catalog33_ID by the inner join, and the same holds for
            // Catalog34.ID further down.
            select.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            select.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            select.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            select.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            select.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            select.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            select.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            select.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            select.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            select.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            select.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            select.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            select.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            select.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            select.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            select.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            select.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            select.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            select.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            select.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            select.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            select.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");

            // KindID and CatalogID come from the single cache row matched on DmoTypeID and BillID.
            select.Columns.AddExpression("CatalogTreeAppCache.KindID", "KindID");
            select.Columns.AddExpression("CatalogTreeAppCache.CatalogID", "CatalogID");

            // These names come from the left-joined ancestor aliases, so each one is NULL when its
            // TreeDeepNID is unset or points to no GoodsClass row.
            select.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            select.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            select.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            select.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            select.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            select.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            select.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            select.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");


            // Level names for Catalog33. Each string alias such as "Catalog331" must match a
            // JoinAlias created near the top.
            select.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            select.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            select.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            select.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            select.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            select.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            select.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            select.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");


            // Level names for Catalog34, drawn from aliases "Catalog341" to "Catalog348" in the
            // same way.
            select.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            select.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            select.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            select.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            select.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            select.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            select.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            select.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            
            
            // The caller receives the same object Build produced, now carrying every column added
            // above.
            return select;
        }



        #region 公共属性
        /// <summary>
        /// 获取或设置 存货显示名称
        /// </summary>
        [LogicName("存货显示名称")]
        public string Goods_DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 生产日期
        /// </summary>
        [DFPrompt("生产日期")]
        [LogicName("生产日期")]
        public DateTime? BeginProduceTime
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 创建时间
        /// </summary>
        [LogicName("创建时间")]
        public DateTime? CreateDate
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 货位
        /// </summary>
        [LogicName("货位")]
        public string CargoSpace
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 批号
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 批号
        /// </summary>
        [LogicName("批号")]
        public string BatchNo_Name
        {
            // Receives the isnull-wrapped batch name, so a row with no matching batch gets an
            // empty string here rather than null.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 仓库
        /// </summary>
        [LogicName("仓库")]
        public long? Store_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 仓库
        /// </summary>
        [LogicName("仓库")]
        public string Store_Name
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 存货
        /// </summary>
        [LogicName("存货")]
        public long? Goods_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 存货编号
        /// </summary>
        [LogicName("存货编号")]
        public string Goods_Code
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 存货名称
        /// </summary>
        [LogicName("存货名称")]
        public string Goods_Name
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 主单位
        /// </summary>
        [DFPrompt("主单位")]
        [LogicName("主单位")]
        public string Goods_MainUnit
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 存货规格
        /// </summary>
        [LogicName("存货规格")]
        [DFPrompt("规格")]
        public string Goods_Type
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 辅单位
        /// </summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1
        {
            get;
            set;
        }
        
        /// <summary>
        /// 获取或设置 存货分类
        /// </summary>
        [LogicName("存货分类")]
        public long? GoodsClass_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 存货分类
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_Name
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 日期
        /// </summary>
        [LogicName("日期")]
        public DateTime? BillTime
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 摘要
        /// </summary>
        [LogicName("摘要")]
        public string Summary
        {
            // Holds the 'FlowFrom→FlowTo' text. Both halves are wrapped in IsNull before
            // concatenation, so the query never yields null for it.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 统计单位
        /// </summary>
        [LogicName("统计单位")]
        public string StatisticUnit
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 增加
        /// </summary>
        [LogicName("增加")]
        public Forks.Utils.Money<decimal>? StatisticUnitIncrease
        {
            // Nullable because the product with StatisticUnitRatio is NULL whenever the ratio or
            // the main-unit value is NULL. The same applies to the reduce and balance figures.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 减少
        /// </summary>
        [LogicName("减少")]
        public Forks.Utils.Money<decimal>? StatisticUnitReduce
        {
            get;
            set;
        }

        /// <summary>
        /// Receives StoreDetail.MainUnitNum times Goods.StatisticUnitRatio, that is, the stored
        /// main-unit balance expressed in the statistic unit.
        /// </summary>
        public Forks.Utils.Money<decimal>? StatisticUnitBalance
        {
            get;
            set;
        }
        /// <summary>
        /// 获取或设置 增加
        /// </summary>
        [DFPrompt("主单位增加")]
        [LogicName("增加")]
        public Forks.Utils.Money<decimal>? MainUnitIncrease
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 增加
        /// </summary>
        [DFPrompt("辅单位增加")]
        [LogicName("增加")]
        public Forks.Utils.Money<decimal>? SecondaryUnit1Increase
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 减少
        /// </summary>
        [DFPrompt("主单位减少")]
        [LogicName("减少")]
        public Forks.Utils.Money<decimal>? MainUnitReduce
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 减少
        /// </summary>
        [DFPrompt("辅单位减少")]
        [LogicName("减少")]
        public Forks.Utils.Money<decimal>? SecondaryUnit1Reduce
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 余额
        /// </summary>
        [LogicName("主单位余额")]
        public Forks.Utils.Money<decimal>? MainUnitBalance
        {
            // Fed from StoreDetail.MainUnitNum under the alias MainUnitBalance. It is the figure
            // stored on the detail row, not a total.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 余额
        /// </summary>
        [LogicName("辅单位余额")]
        public Forks.Utils.Money<decimal>? SecondaryUnit1Balance
        {
            get;
            set;
        }

        /// <summary>
        /// Fed from Store.Organization_ID under the alias Store_Organization_ID.
        /// </summary>
        public long? Store_Organization_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Declared as a non-nullable int, unlike most fields here, and fed from StoreDetail.Sort.
        /// </summary>
        public int Sort
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 单号
        /// </summary>
        [LogicName("单号")]
        [DFPrompt("单号")]
        public long? BillID
        {
            get;
            set;
        }

        /// <summary>
        /// Fed from StoreDetail.SubID. Together with BillID it comes from the detail row, not from
        /// a bill header.
        /// </summary>
        public long? SubID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 单据类型
        /// </summary>
        [DmoTypeIDFormat]
        public short DmoTypeID
        {
            get;
            set;
        }

        /// <summary>
        /// Taken from the catalog tree cache row matched on DmoTypeID and BillID. CatalogID below
        /// comes from the same row.
        /// </summary>
        public long? KindID
        {
            get;
            set;
        }

        public long? CatalogID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 存货品牌
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌ID")]
        public long? Catalog33_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Fed from Catalog33.Spell. Catalog34_Spell further down is fed from Catalog34.Spell the
        /// same way.
        /// </summary>
        public string Catalog33_Spell
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 存货品牌
        /// </summary>
        [LogicName("存货品牌名称")]
        [DFPrompt("存货品牌")]
        public string Catalog33_Name
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 产品线
        /// </summary>
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID
        {
            get;
            set;
        }

        public string Catalog34_Spell
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 产品线
        /// </summary>
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public string Catalog34_Name
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public string AccountingUnit_Name
        {
            get;
            set;
        }

        /// <summary>
        /// The eight GoodsClass_TreeDeepNID fields receive the ancestor IDs copied from the goods
        /// class row. They can be set while the matching name field stays null if no class row has
        /// that ID.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep2ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep3ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep4ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep5ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep6ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep7ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// All eight level-name fields share the same LogicName, so only the property name tells
        /// which tree level each one holds.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep1Name
        {
            get;
            set;
        }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep2Name
        {
            get;
            set;
        }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep3Name
        {
            get;
            set;
        }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep4Name
        {
            get;
            set;
        }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep5Name
        {
            get;
            set;
        }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep6Name
        {
            get;
            set;
        }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep7Name
        {
            get;
            set;
        }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep8Name
        {
            get;
            set;
        }
        /// <summary>
        /// Ancestor IDs copied from the Catalog33 row, one field per level from 1 to 8.
        /// </summary>
        public long? Catalog33_TreeDeep1ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep2ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep3ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep4ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep5ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep6ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep7ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep8ID
        {
            get;
            set;
        }

        /// <summary>
        /// All eight Catalog33 level names share one DFPrompt and are null where the left join at
        /// that level found no catalog row.
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name
        {
            get;
            set;
        }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name
        {
            get;
            set;
        }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name
        {
            get;
            set;
        }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name
        {
            get;
            set;
        }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name
        {
            get;
            set;
        }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name
        {
            get;
            set;
        }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name
        {
            get;
            set;
        }
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name
        {
            get;
            set;
        }



        /// <summary>
        /// Ancestor IDs copied from the Catalog34 row, one field per level from 1 to 8.
        /// </summary>
        public long? Catalog34_TreeDeep1ID
        {
            get;
            set;
        }
        public long? Catalog34_TreeDeep2ID
        {
            get;
            set;
        }
        public long? Catalog34_TreeDeep3ID
        {
            get;
            set;
        }
        public long? Catalog34_TreeDeep4ID
        {
            get;
            set;
        }
        public long? Catalog34_TreeDeep5ID
        {
            get;
            set;
        }
        public long? Catalog34_TreeDeep6ID
        {
            get;
            set;
        }
        public long? Catalog34_TreeDeep7ID
        {
            get;
            set;
        }
        public long? Catalog34_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// Catalog34 level names, filled from aliases Catalog341 to Catalog348. Each one is null
        /// where that level's left join found no catalog row.
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name
        {
            get;
            set;
        }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name
        {
            get;
            set;
        }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name
        {
            get;
            set;
        }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name
        {
            get;
            set;
        }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name
        {
            get;
            set;
        }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name
        {
            get;
            set;
        }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name
        {
            get;
            set;
        }
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name
        {
            get;
            set;
        }
        #endregion
    }
}
