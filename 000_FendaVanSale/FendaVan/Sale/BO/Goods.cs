/*
 * Goods master record holding barcode, display name, unit names and conversion ratios, reference
 * price and tax rate. It also declares projections read through joins on three keys. Catalog33_ID
 * (brand) and Catalog34_ID (product line) both point into Catalog, and each exposes a name,
 * parent, spell code and eight tree levels. GoodsClass_ID points into GoodsClass and exposes a
 * name and eight tree levels.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.MoneyTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>存货</summary>
    [Serializable, DFClass, LogicName("存货"), DmoTypeID(1536, 2)]
    public class Goods : BaseInfo
    {
        [LogicName("条码")] public string BarCode { get; set; }
        /// <summary>
        /// Catalog33_ID and Catalog34_ID both join into the same Catalog type; only the key named
        /// in each Join keeps the brand and product-line projections apart.
        /// </summary>
        [LogicName("存货品牌ID")] public long? Catalog33_ID { get; set; }
        [LogicName("存货品牌名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog33_ID", "ID")]
        public string Catalog33_Name { get; set; }
        /// <summary>
        /// Direct parent id of the brand node, read from Catalog.ParentID, in addition to the
        /// fixed-depth levels below.
        /// </summary>
        [LogicName("存货品牌上级"), ReferenceTo(typeof(Catalog), "ParentID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_ParentID { get; set; }
        /// <summary>
        /// Each TreeDeepN property reads the brand Catalog row's TreeDeepN column, for N from 1 to
        /// 8.
        /// </summary>
        [LogicName("存货品牌第1级"), ReferenceTo(typeof(Catalog), "TreeDeep1ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep1ID { get; set; }
        [LogicName("存货品牌第2级"), ReferenceTo(typeof(Catalog), "TreeDeep2ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep2ID { get; set; }
        [LogicName("存货品牌第3级"), ReferenceTo(typeof(Catalog), "TreeDeep3ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep3ID { get; set; }
        [LogicName("存货品牌第4级"), ReferenceTo(typeof(Catalog), "TreeDeep4ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep4ID { get; set; }
        [LogicName("存货品牌第5级"), ReferenceTo(typeof(Catalog), "TreeDeep5ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep5ID { get; set; }
        [LogicName("存货品牌第6级"), ReferenceTo(typeof(Catalog), "TreeDeep6ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep6ID { get; set; }
        [LogicName("存货品牌第7级"), ReferenceTo(typeof(Catalog), "TreeDeep7ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep7ID { get; set; }
        [LogicName("存货品牌第8级"), ReferenceTo(typeof(Catalog), "TreeDeep8ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep8ID { get; set; }
        /// <summary>
        /// Product-line key; its projections mirror the brand ones, joined on Catalog34_ID instead.
        /// </summary>
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("产品线名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }
        [LogicName("产品线上级"), ReferenceTo(typeof(Catalog), "ParentID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_ParentID { get; set; }
        [LogicName("产品线第1级"), ReferenceTo(typeof(Catalog), "TreeDeep1ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep1ID { get; set; }
        [LogicName("产品线第2级"), ReferenceTo(typeof(Catalog), "TreeDeep2ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep2ID { get; set; }
        [LogicName("产品线第3级"), ReferenceTo(typeof(Catalog), "TreeDeep3ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep3ID { get; set; }
        [LogicName("产品线第4级"), ReferenceTo(typeof(Catalog), "TreeDeep4ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep4ID { get; set; }
        [LogicName("产品线第5级"), ReferenceTo(typeof(Catalog), "TreeDeep5ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep5ID { get; set; }
        [LogicName("产品线第6级"), ReferenceTo(typeof(Catalog), "TreeDeep6ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep6ID { get; set; }
        [LogicName("产品线第7级"), ReferenceTo(typeof(Catalog), "TreeDeep7ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep7ID { get; set; }
        [LogicName("产品线第8级"), ReferenceTo(typeof(Catalog), "TreeDeep8ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep8ID { get; set; }
        [LogicName("显示名称")] public string DisplayName { get; set; }
        /// <summary>
        /// Goods class key; the GoodsClass projections give a name and eight tree levels but,
        /// unlike the catalog keys, no parent id or spell code.
        /// </summary>
        [LogicName("存货分类ID")] public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类"), ReferenceTo(typeof(GoodsClass), "Name"), Join("GoodsClass_ID", "ID")]
        public string GoodsClass_Name { get; set; }
        [LogicName("存货分类第1级"), ReferenceTo(typeof(GoodsClass), "TreeDeep1ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep1ID { get; set; }
        [LogicName("存货分类第2级"), ReferenceTo(typeof(GoodsClass), "TreeDeep2ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep2ID { get; set; }
        [LogicName("存货分类第3级"), ReferenceTo(typeof(GoodsClass), "TreeDeep3ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep3ID { get; set; }
        [LogicName("存货分类第4级"), ReferenceTo(typeof(GoodsClass), "TreeDeep4ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep4ID { get; set; }
        [LogicName("存货分类第5级"), ReferenceTo(typeof(GoodsClass), "TreeDeep5ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep5ID { get; set; }
        [LogicName("存货分类第6级"), ReferenceTo(typeof(GoodsClass), "TreeDeep6ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep6ID { get; set; }
        [LogicName("存货分类第7级"), ReferenceTo(typeof(GoodsClass), "TreeDeep7ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep7ID { get; set; }
        [LogicName("存货分类第8级"), ReferenceTo(typeof(GoodsClass), "TreeDeep8ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// MainUnit, SecondaryUnit1 and StatisticUnit are unit names stored as text; each of the
        /// two alternates pairs with ratio fields below.
        /// </summary>
        [LogicName("主单位")] public string MainUnit { get; set; }
        /// <summary>
        /// Reference price uses the 金额 money type, while the ratios use plain decimal money.
        /// </summary>
        [LogicName("参考价格")] public Money<金额>? ReferedPrice { get; set; }
        [LogicName("辅单位")] public string SecondaryUnit1 { get; set; }
        /// <summary>
        /// SecondaryUnit1Ratio and SecondaryUnit1RelativeRatio are stored separately; nothing in
        /// this class derives one from the other.
        /// </summary>
        [LogicName("辅单位换算率")] public Money<decimal>? SecondaryUnit1Ratio { get; set; }
        [LogicName("辅单位相对比率")] public Money<decimal>? SecondaryUnit1RelativeRatio { get; set; }
        [LogicName("统计单位")] public string StatisticUnit { get; set; }
        /// <summary>
        /// Statistic unit coefficient, held as decimal money like the secondary-unit ratios.
        /// </summary>
        [LogicName("统计单位换算系数")] public Money<decimal>? StatisticUnitRatio { get; set; }
        /// <summary>
        /// Tax rate uses the 税率 money template.
        /// </summary>
        [LogicName("税率")] public Money<税率>? TaxRate { get; set; }
        /// <summary>
        /// Type holds the specification text (规格), not a .NET type.
        /// </summary>
        [LogicName("规格")] public string Type { get; set; }
        /// <summary>
        /// Spell codes come from Catalog.Spell through the same brand and product-line joins as the
        /// names above.
        /// </summary>
        [LogicName("存货品牌助记码"), ReferenceTo(typeof(Catalog), "Spell"), Join("Catalog33_ID", "ID")] public string Catalog33_Spell { get; set; }
        [LogicName("产品线助记码"), ReferenceTo(typeof(Catalog), "Spell"), Join("Catalog34_ID", "ID")] public string Catalog34_Spell { get; set; }
    }
}
