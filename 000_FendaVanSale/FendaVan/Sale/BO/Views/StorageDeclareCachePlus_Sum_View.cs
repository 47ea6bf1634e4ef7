/*
 * Builds a view that totals the per-line rows of StorageDeclareCachePlus_View by accounting unit,
 * goods and batch, and adds names, spell codes and tree-level IDs. CreateView left-joins the
 * goods, accounting-unit and batch tables onto the source view. It then uses one helper that both
 * selects a column and adds it to GROUP BY, so every descriptive column is also a grouping key.
 * Only the six quantity columns are aggregated, and the properties declared below must match the
 * column names the query produces.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>库存申报汇总_视图：库存申报_视图按会计单位、存货、批号合计，带存货、分类、品牌、产品线的名称和各级</summary>
    [DFClass, MapToView, LogicName("库存申报汇总_视图")]
    public class StorageDeclareCachePlus_Sum_View : ICreateView
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("会计单位")] public string AccountingUnit_Name { get; set; }
        [LogicName("会计单位所属机构")] public long? AccountingUnit_Organization_ID { get; set; }
        [LogicName("时点后已出库")] public Money<decimal>? AlreadyOutStore { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("批号")] public string BatchNo_Name { get; set; }
        [LogicName("可用库存")] public Money<decimal>? CanUsedStoreNum { get; set; }
        [LogicName("存货品牌ID")] public long? Catalog33_ID { get; set; }
        [LogicName("存货品牌名称")] public string Catalog33_Name { get; set; }
        [LogicName("存货品牌助记码")] public string Catalog33_Spell { get; set; }
        /// <summary>
        /// The eight TreeDeep levels of each tree are filled from goods fields of the same name by
        /// the loop in CreateView.
        /// </summary>
        [LogicName("存货品牌第1级")] public long? Catalog33_TreeDeep1ID { get; set; }
        [LogicName("存货品牌第2级")] public long? Catalog33_TreeDeep2ID { get; set; }
        [LogicName("存货品牌第3级")] public long? Catalog33_TreeDeep3ID { get; set; }
        [LogicName("存货品牌第4级")] public long? Catalog33_TreeDeep4ID { get; set; }
        [LogicName("存货品牌第5级")] public long? Catalog33_TreeDeep5ID { get; set; }
        [LogicName("存货品牌第6级")] public long? Catalog33_TreeDeep6ID { get; set; }
        [LogicName("存货品牌第7级")] public long? Catalog33_TreeDeep7ID { get; set; }
        [LogicName("存货品牌第8级")] public long? Catalog33_TreeDeep8ID { get; set; }
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("产品线名称")] public string Catalog34_Name { get; set; }
        [LogicName("产品线助记码")] public string Catalog34_Spell { get; set; }
        [LogicName("产品线第1级")] public long? Catalog34_TreeDeep1ID { get; set; }
        [LogicName("产品线第2级")] public long? Catalog34_TreeDeep2ID { get; set; }
        [LogicName("产品线第3级")] public long? Catalog34_TreeDeep3ID { get; set; }
        [LogicName("产品线第4级")] public long? Catalog34_TreeDeep4ID { get; set; }
        [LogicName("产品线第5级")] public long? Catalog34_TreeDeep5ID { get; set; }
        [LogicName("产品线第6级")] public long? Catalog34_TreeDeep6ID { get; set; }
        [LogicName("产品线第7级")] public long? Catalog34_TreeDeep7ID { get; set; }
        [LogicName("产品线第8级")] public long? Catalog34_TreeDeep8ID { get; set; }
        [LogicName("存货编号")] public string Goods_Code { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("主单位")] public string Goods_MainUnit { get; set; }
        [LogicName("存货名称")] public string Goods_Name { get; set; }
        [LogicName("存货助记码")] public string Goods_Spell { get; set; }
        [LogicName("规格")] public string Goods_Type { get; set; }
        [LogicName("存货分类ID")] public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类")] public string GoodsClass_Name { get; set; }
        [LogicName("存货分类第1级")] public long? GoodsClass_TreeDeep1ID { get; set; }
        [LogicName("存货分类第2级")] public long? GoodsClass_TreeDeep2ID { get; set; }
        [LogicName("存货分类第3级")] public long? GoodsClass_TreeDeep3ID { get; set; }
        [LogicName("存货分类第4级")] public long? GoodsClass_TreeDeep4ID { get; set; }
        [LogicName("存货分类第5级")] public long? GoodsClass_TreeDeep5ID { get; set; }
        [LogicName("存货分类第6级")] public long? GoodsClass_TreeDeep6ID { get; set; }
        [LogicName("存货分类第7级")] public long? GoodsClass_TreeDeep7ID { get; set; }
        [LogicName("存货分类第8级")] public long? GoodsClass_TreeDeep8ID { get; set; }
        [LogicName("生产完工数量")] public Money<decimal>? ProduceFinishNum { get; set; }
        [LogicName("帐存数量")] public Money<decimal>? StoreMainUnitNum { get; set; }
        [LogicName("合计数量")] public Money<decimal>? TotalNum { get; set; }
        [LogicName("待出库数量")] public Money<decimal>? WillOutMainUnitNum { get; set; }

        public ISqlDom CreateView()
        {
            // The source is the per-declaration-line view, so each group sums one or more of its
            // rows, one per declaration line of that unit, goods and batch.
            var cache = new JoinAlias("cache", typeof(StorageDeclareCachePlus_View));
            var goods = new JoinAlias("goods", typeof(Goods));
            var unit = new JoinAlias("unit", typeof(AccountingUnit));
            var batch = new JoinAlias("batch", typeof(BatchNo));
            var dom = new DQueryDom(cache);
            // Left joins keep cache rows whose goods, unit or batch row is missing; the joined
            // columns are then NULL, and GROUP BY puts those NULLs together in one group.
            dom.From.AddJoin(JoinType.Left, new DQDmoSource(goods), DQCondition.EQ(goods, "ID", cache, "Goods_ID"));
            dom.From.AddJoin(JoinType.Left, new DQDmoSource(unit), DQCondition.EQ(unit, "ID", cache, "AccountingUnit_ID"));
            dom.From.AddJoin(JoinType.Left, new DQDmoSource(batch), DQCondition.EQ(batch, "ID", cache, "BatchNo_ID"));
            // key adds the same field as an output column (aliased to name) and as a GROUP BY
            // expression; any plain column outside GROUP BY would be invalid next to the SUM
            // columns.
            Action<JoinAlias, string, string> key = (alias, field, name) =>
            {
                dom.Columns.Add(DQSelectColumn.Field(field, alias, name));
                dom.GroupBy.Expressions.Add(DQExpression.Field(alias, field));
            };
            key(cache, "AccountingUnit_ID", "AccountingUnit_ID");
            // Name and Organization_ID come from the unit row matched on ID = AccountingUnit_ID,
            // so grouping on them does not split a unit's rows further.
            key(unit, "Name", "AccountingUnit_Name");
            key(unit, "Organization_ID", "AccountingUnit_Organization_ID");
            key(cache, "BatchNo_ID", "BatchNo_ID");
            key(batch, "Name", "BatchNo_Name");
            key(cache, "Goods_ID", "Goods_ID");
            // Yields Goods_Code, Goods_Name, Goods_Spell, Goods_Type and Goods_MainUnit, matching
            // the property names above.
            foreach (var f in new[] { "Code", "Name", "Spell", "Type", "MainUnit" }) key(goods, f, "Goods_" + f);
            foreach (var tree in new[] { "GoodsClass", "Catalog33", "Catalog34" })
            {
                // Each tree's ID comes from the cache view, but its name, spell code and levels
                // come from the goods row. For example, "Catalog34" yields Catalog34_ID from cache
                // and Catalog34_Name, Catalog34_Spell and Catalog34_TreeDeep1ID to 8ID from goods.
                key(cache, tree + "_ID", tree + "_ID");
                key(goods, tree + "_Name", tree + "_Name");
                // GoodsClass gets no Spell column, matching the property list, which has
                // GoodsClass_Name but no GoodsClass_Spell.
                if (tree != "GoodsClass") key(goods, tree + "_Spell", tree + "_Spell");
                // Eight levels per tree, so the three trees add 24 level columns alongside 3 IDs,
                // 3 names and 2 spell codes.
                for (var i = 1; i <= 8; i++) key(goods, tree + "_TreeDeep" + i + "ID", tree + "_TreeDeep" + i + "ID");
            }
            // The source view computes CanUsedStoreNum per row from parts it never leaves NULL. So
            // its sum equals summed TotalNum minus the two summed outbound columns; for example,
            // rows 40 and 15 give 55.
            foreach (var f in new[] { "StoreMainUnitNum", "ProduceFinishNum", "TotalNum", "WillOutMainUnitNum", "AlreadyOutStore", "CanUsedStoreNum" })
                dom.Columns.Add(DQSelectColumn.Sum(cache, f));
            // The built DQueryDom is returned as the ICreateView SQL DOM from which the view is
            // created.
            return dom.Build();
        }
    }
}
