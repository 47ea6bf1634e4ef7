/*
 * Defines data shapes for a sales report and its per-user display settings. UnitSaleReportCache is
 * one flat report row. It carries its own keys (accounting unit, buyer, department, staff, goods),
 * entry time and sale figures, plus columns declared through Join and ReferenceTo attributes that
 * pull names and classification-tree levels from the referenced Buyer, Dept, Staff, Goods and
 * AccountingUnit types. ChartDefineSet_Catalog34 pairs a free-text Kind with a Catalog34_ID and
 * takes that line's name from Catalog in the same way. UserProfile stores, for each classification
 * hierarchy, a string and a NamedValue display-level setting, using the same family prefixes as
 * the row's columns.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using DataForm = Forks.EnterpriseServices.DataForm;

namespace QUASALIA.Report.BO
{
    /// <summary>
    /// Fields up to Profit belong to the row itself; every field after Profit is declared as a
    /// lookup through one of the ID keys, with the key property on this class named first in Join
    /// and the target's property named in ReferenceTo. The measures use two numeric types: Num,
    /// Price and Cost are Money&lt;decimal&gt;, while Money, NoTaxMoney, Fee and Profit are
    /// Money&lt;金额&gt;. Anything that fills or sums these fields has to keep that split.
    /// </summary>
    [Serializable]
    [LogicName("单位销售报表缓存")]
    [DmoTypeID(3520, 1)]
    [DFClass]
    [FendaVan.WebPluginFramework.BOClass]
    public class UnitSaleReportCache
    {
        /// <summary>
        /// Key for the AccountingUnit_Name lookup below, and the only member of its family. Like
        /// every ID key here it is nullable, so a row can exist without a value for it.
        /// </summary>
        public Nullable<long> AccountingUnit_ID { get; set; }
        /// <summary>
        /// 单据录入时间
        /// </summary>
        [LogicName("时间")]
        public Nullable<DateTime> EntryTime { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        [LogicName("日期")]
        public string DayOfEntryTime { get; set; }
        /// <summary>
        /// 月份
        /// </summary>
        [LogicName("月份")]
        public string MonthOfEntryTime { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public Nullable<long> Buyer_ID { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        public Nullable<long> Dept_ID { get; set; }
        /// <summary>
        /// 销售人员ID
        /// </summary>
        public Nullable<long> Staff_ID { get; set; }
        /// <summary>
        /// 存货ID
        /// </summary>
        public Nullable<long> Goods_ID { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public Nullable<Money<decimal>> Num { get; set; }
        /// <summary>
        /// 成交价
        /// </summary>
        public Nullable<Money<decimal>> Price { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public Nullable<Money<FendaVan.WPFFrameworks.金额>> Money { get; set; }
        /// <summary>
        /// 不含税金额
        /// </summary>
        public Nullable<Money<FendaVan.WPFFrameworks.金额>> NoTaxMoney { get; set; }
        /// <summary>
        /// 成本
        /// </summary>
        public Nullable<Money<decimal>> Cost { get; set; }
        /// <summary>
        /// 费用
        /// </summary>
        public Nullable<Money<FendaVan.WPFFrameworks.金额>> Fee { get; set; }
        /// <summary>
        /// 毛利
        /// </summary>
        public Nullable<Money<FendaVan.WPFFrameworks.金额>> Profit { get; set; }
        /// <summary>
        /// Resolved by matching AccountingUnit_ID to AccountingUnit.ID and reading Name; the row
        /// itself has no setter logic tying the two together.
        /// </summary>
        [LogicName("会计单位")]
        [Join("AccountingUnit_ID", "ID"), ReferenceTo(typeof(AccountingUnit), "Name")]
        public string AccountingUnit_Name { get; set; }
        /// <summary>
        /// First of the columns keyed by Buyer_ID. Zone and buyer-class columns are reached only
        /// through the buyer, so the row has no zone or class key of its own, and a change to
        /// Buyer_ID changes every one of them.
        /// </summary>
        [LogicName("客户")]
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Name")]
        public string Buyer_Name { get; set; }
        /// <summary>
        /// A second hop flattened on Buyer: the ReferenceTo names Buyer's own Zone_ID property, not
        /// a Zone type. These property names are plain strings, so renaming them on Buyer is not
        /// caught at compile time.
        /// </summary>
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_ID")]
        public Nullable<long> Zone_ID { get; set; }
        [LogicName("地区")]
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_Name")]
        public string Zone_Name { get; set; }
        /// <summary>
        /// Levels 1 through 8 of the buyer's zone tree, each read from the matching
        /// Zone_TreeDeepNID property on Buyer. The same eight-level block repeats for BuyerClass,
        /// Dept, GoodsClass, Catalog33 and Catalog34, so adding a level means adding a property in
        /// every family and on each source type.
        /// </summary>
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep1ID")]
        public Nullable<long> Zone_TreeDeep1ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep2ID")]
        public Nullable<long> Zone_TreeDeep2ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep3ID")]
        public Nullable<long> Zone_TreeDeep3ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep4ID")]
        public Nullable<long> Zone_TreeDeep4ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep5ID")]
        public Nullable<long> Zone_TreeDeep5ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep6ID")]
        public Nullable<long> Zone_TreeDeep6ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep7ID")]
        public Nullable<long> Zone_TreeDeep7ID { get; set; }
        /// <summary>
        /// Level 8 is the deepest level any family in this class exposes.
        /// </summary>
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "Zone_TreeDeep8ID")]
        public Nullable<long> Zone_TreeDeep8ID { get; set; }
        /// <summary>
        /// Buyer class follows the zone pattern exactly: an ID, a name and eight tree levels, all
        /// read from Buyer through the same Buyer_ID join.
        /// </summary>
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_ID")]
        public Nullable<long> BuyerClass_ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_Name")]
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep1ID")]
        public Nullable<long> BuyerClass_TreeDeep1ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep2ID")]
        public Nullable<long> BuyerClass_TreeDeep2ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep3ID")]
        public Nullable<long> BuyerClass_TreeDeep3ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep4ID")]
        public Nullable<long> BuyerClass_TreeDeep4ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep5ID")]
        public Nullable<long> BuyerClass_TreeDeep5ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep6ID")]
        public Nullable<long> BuyerClass_TreeDeep6ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep7ID")]
        public Nullable<long> BuyerClass_TreeDeep7ID { get; set; }
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Buyer), "BuyerClass_TreeDeep8ID")]
        public Nullable<long> BuyerClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Dept is joined directly on Dept_ID, so its ReferenceTo names are unprefixed (Name,
        /// TreeDeep1ID and so on), unlike the prefixed names flattened on Buyer and Goods.
        /// </summary>
        [LogicName("部门")]
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "Name")]
        public string Dept_Name { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep1ID")]
        public Nullable<long> Dept_TreeDeep1ID { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep2ID")]
        public Nullable<long> Dept_TreeDeep2ID { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep3ID")]
        public Nullable<long> Dept_TreeDeep3ID { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep4ID")]
        public Nullable<long> Dept_TreeDeep4ID { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep5ID")]
        public Nullable<long> Dept_TreeDeep5ID { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep6ID")]
        public Nullable<long> Dept_TreeDeep6ID { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep7ID")]
        public Nullable<long> Dept_TreeDeep7ID { get; set; }
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "TreeDeep8ID")]
        public Nullable<long> Dept_TreeDeep8ID { get; set; }
        /// <summary>
        /// Staff contributes only its Name, with no hierarchy columns, so it has no matching
        /// setting in UserProfile.
        /// </summary>
        [Join("Staff_ID", "ID"), ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// Goods_ID anchors three hierarchies: goods class, Catalog33 and Catalog34. Each is taken
        /// from the prefixed properties Goods exposes.
        /// </summary>
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Name")]
        [LogicName("存货")]
        public string Goods_Name { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_ID")]
        public Nullable<long> GoodsClass_ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_Name")]
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep1ID")]
        public Nullable<long> GoodsClass_TreeDeep1ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep2ID")]
        public Nullable<long> GoodsClass_TreeDeep2ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep3ID")]
        public Nullable<long> GoodsClass_TreeDeep3ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep4ID")]
        public Nullable<long> GoodsClass_TreeDeep4ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep5ID")]
        public Nullable<long> GoodsClass_TreeDeep5ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep6ID")]
        public Nullable<long> GoodsClass_TreeDeep6ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep7ID")]
        public Nullable<long> GoodsClass_TreeDeep7ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep8ID")]
        public Nullable<long> GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Catalog33 has the same shape as GoodsClass: its ID and Name come from Goods as
        /// Catalog33_ID and Catalog33_Name, and its levels come from Catalog33_TreeDeepNID.
        /// </summary>
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_ID")]
        public Nullable<long> Catalog33_ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_Name")]
        [LogicName("存货品牌")]
        public string Catalog33_Name { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep1ID")]
        public Nullable<long> Catalog33_TreeDeep1ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep2ID")]
        public Nullable<long> Catalog33_TreeDeep2ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep3ID")]
        public Nullable<long> Catalog33_TreeDeep3ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep4ID")]
        public Nullable<long> Catalog33_TreeDeep4ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep5ID")]
        public Nullable<long> Catalog33_TreeDeep5ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep6ID")]
        public Nullable<long> Catalog33_TreeDeep6ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep7ID")]
        public Nullable<long> Catalog33_TreeDeep7ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog33_TreeDeep8ID")]
        public Nullable<long> Catalog33_TreeDeep8ID { get; set; }
        /// <summary>
        /// Same ID as ChartDefineSet_Catalog34.Catalog34_ID. There the name is joined straight from
        /// Catalog on that ID, while here it is read from Goods' own Catalog34_Name.
        /// </summary>
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_ID")]
        public Nullable<long> Catalog34_ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_Name")]
        [LogicName("产品线")]
        public string Catalog34_Name { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep1ID")]
        public Nullable<long> Catalog34_TreeDeep1ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep2ID")]
        public Nullable<long> Catalog34_TreeDeep2ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep3ID")]
        public Nullable<long> Catalog34_TreeDeep3ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep4ID")]
        public Nullable<long> Catalog34_TreeDeep4ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep5ID")]
        public Nullable<long> Catalog34_TreeDeep5ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep6ID")]
        public Nullable<long> Catalog34_TreeDeep6ID { get; set; }
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep7ID")]
        public Nullable<long> Catalog34_TreeDeep7ID { get; set; }
        /// <summary>
        /// Last joined column; the row carries no subject hierarchy, even though UserProfile has a
        /// subject setting.
        /// </summary>
        [Join("Goods_ID", "ID"), ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "Catalog34_TreeDeep8ID")]
        public Nullable<long> Catalog34_TreeDeep8ID { get; set; }
    }

    #region ChartDefineSet_Catalog34 类型 [产品线]

    /// <summary>
    /// ChartDefineSet_Catalog34
    /// </summary>
    [Serializable]
    [LogicName("产品线")]
    [DataForm.DFClass]
    public class ChartDefineSet_Catalog34 :FendaVan.WPFFrameworks.Base
    {
        #region 属性

        #region Kind

        /// <summary>
        /// Kind
        /// </summary>
        [LogicName("名称")]
        public string Kind { get; set; }

        #endregion //Kind
        #region Catalog34_ID
       
        /// <summary>
        /// Catalog34_ID
        /// </summary>
        [LogicName("产品线号")]
        public long Catalog34_ID { get; set; }

        #endregion //Catalog34_ID
        #region Catalog34_Name
        
        /// <summary>
        /// Catalog34_Name
        /// </summary>
        [LogicName("产品线")]
        [ReferenceTo(typeof(Catalog), "Name")]
        [Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }

        #endregion //Catalog34_Name

        #endregion //属性
    }

    #endregion //类型


    /// <summary>
    /// Per-user settings built on UserProfileBase. It covers seven hierarchies: department, buyer
    /// class, zone, goods class, Catalog33, Catalog34 and subject. Each has two members: a string
    /// setting carrying a DFPrompt label and a nullable NamedValue setting, matched by name prefix.
    /// </summary>
    [Serializable]
    [DataForm.DFClass]
    [LogicName("个性设置")]
    public class UserProfile : FendaVan.WebPluginFramework.Profiles.UserProfileBase
    {
        /// <summary>
        /// Held as free text; nothing in this class parses or checks it, so its format is defined
        /// by whatever reads it. The DFPrompt gives the form label.
        /// </summary>
        [LogicName("部门显示级别")]
        [DataForm.DFPrompt("部门")]
        public string DeptTreeDepths { set; get; }
        [LogicName("客户分类显示级别")]
        [DataForm.DFPrompt("客户分类")]
        public string BuyerClassTreeDepths { get; set; }
        [LogicName("地区显示级别")]
        [DataForm.DFPrompt("地区")]
        public string ZoneTreeDepths { get; set; }
        /// <summary>
        /// Goods class, Catalog33 and Catalog34 settings correspond to the three hierarchies the
        /// report row reaches through Goods_ID.
        /// </summary>
        [LogicName("存货分类显示级别")]
        [DataForm.DFPrompt("存货分类")]
        public string GoodsClassTreeDepths { get; set; }
        [LogicName("存货品牌显示级别")]
        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33TreeDepths { get; set; }
        [LogicName("产品线显示级别")]
        [DataForm.DFPrompt("产品线")]
        public string Catalog34TreeDepths { get; set; }
        /// <summary>
        /// The only setting whose hierarchy has no columns in UnitSaleReportCache.
        /// </summary>
        [LogicName("科目显示级别")]
        [DataForm.DFPrompt("科目")]
        public string SubjectTreeDepths { get; set; }
        /// <summary>
        /// Typed counterparts of the string settings above, one per hierarchy, all using the 分类显示级别
        /// template. Being nullable, each can stay unset independently, and nothing in this class
        /// keeps it in step with its string twin.
        /// </summary>
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.分类显示级别>> Dept_TreeDepth { get; set; }
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.分类显示级别>> BuyerClass_TreeDepth { get; set; }
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.分类显示级别>> Zone_TreeDepth { get; set; }
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.分类显示级别>> GoodsClass_TreeDepth { get; set; }
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.分类显示级别>> Catalog33_TreeDepth { get; set; }
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.分类显示级别>> Catalog34_TreeDepth { get; set; }
        /// <summary>
        /// Pairs with SubjectTreeDepths; like it, it has no matching columns on the report row.
        /// </summary>
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.分类显示级别>> Subject_TreeDepth { get; set; }
    }

}
