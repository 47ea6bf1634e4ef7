/*
 * Declares the column set of the delivery-difference union view and, through GetChildViewType, the
 * child view types that make it up. Plain properties such as Goods_ID, Buyer_ID or the date
 * buckets line up with child columns of the same name. DeliverGoodsDiff_AccountBillReturn_View
 * shows this by aliasing its SELECT columns to these names. Properties marked Join and ReferenceTo
 * pair an ID property of this class with a field of another type, which gives codes and names for
 * those IDs.
 */
namespace FendaVan.Sale.BO.Views {
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.Utils;
    using System;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    
    [LogicName("送货差异_帐单退货_视图"), DFClass, MapToView]
    public class DeliverGoodsDiff_Union_View : ICreateUnionView
    {
        /// <summary>
        /// Lists two child view types, DeliverGoodsDiff_SaleOutStore_View and
        /// DeliverGoodsDiff_AccountBill_View, in that order.
        /// </summary>
        public Type[] GetChildViewType()
        {
            return new Type[] { typeof(DeliverGoodsDiff_SaleOutStore_View), typeof(DeliverGoodsDiff_AccountBill_View) };
        }

        /// <summary>
        /// Goods_ID is the key for the four Goods lookups that follow (Code, Name, Type, MainUnit),
        /// each pairing Goods_ID with Goods.ID.
        /// </summary>
        [LogicName("存货名称")]
        public long? Goods_ID { get; set; }

        [Join("Goods_ID", "ID"), LogicName("存货编号"), ReferenceTo(typeof(Goods), "Code")]
        public string Goods_Code { get; set; }

        [Join("Goods_ID", "ID"), ReferenceTo(typeof(Goods), "Name"), LogicName("存货名称")]
        public string Goods_Name { get; set; }

        [Join("Goods_ID", "ID"), LogicName("存货规格"), ReferenceTo(typeof(Goods), "Type")]
        public string Goods_Type { get; set; }

        [Join("Goods_ID", "ID"), LogicName("主单位"), ReferenceTo(typeof(Goods), "MainUnit")]
        public string Goods_MainUnit { get; set; }

        /// <summary>
        /// In the account-bill-return view Staff_ID2 comes from the bill's Staff_ID2; Staff_Name2
        /// pairs it with Staff.ID.
        /// </summary>
        [LogicName("送货人员")]
        public long? Staff_ID2 { get; set; }

        [ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID2", "ID"), LogicName("送货人员")]
        public string Staff_Name2 { get; set; }

        /// <summary>
        /// The three date buckets are strings, not dates. The account-bill-return view fills them
        /// as yyyy-mm-dd, yyyy-mm and yyyy, so rows can be grouped by day, month or year.
        /// </summary>
        [LogicName("每天")]
        public string DayOfBillDate { get; set; }

        [LogicName("每月")]
        public string MonthOfBillDate { get; set; }

        [LogicName("每年")]
        public string YearOfBillDate { get; set; }

        [LogicName("发货日期")]
        public DateTime? BillDate { get; set; }

        /// <summary>
        /// BillType holds one literal per child view, so it shows which child a row came from.
        /// </summary>
        [LogicName("单据类型")]
        public string BillType { get; set; }

        [LogicName("系统标识")]
        public long? SystemSign_ID { get; set; }

        [LogicName("系统标识"), Join("SystemSign_ID", "ID"), ReferenceTo(typeof(SystemSign), "Name")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// Quantities use the nullable Money&lt;decimal&gt; type.
        /// </summary>
        [LogicName("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        [LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// Price and Money are strings; the account-bill-return view selects null for both.
        /// </summary>
        [LogicName("单价")]
        public string Price { get; set; }

        [LogicName("差异金额")]
        public string Money { get; set; }

        [LogicName("${购货客户}ID"), DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }

        [Join("Buyer_ID", "ID"), LogicName("${购货客户}名称"), ReferenceTo(typeof(Buyer), "Name")]
        public string Buyer_Name { get; set; }

        [Join("Buyer_ID", "ID"), LogicName("购货客户编号"), ReferenceTo(typeof(Buyer), "Code")]
        public string Buyer_Code { get; set; }

        [DFPrompt("往来客户"), LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }

        /// <summary>
        /// Dept_ID and Dept_Name have no Join attribute, so their values come only from child
        /// columns.
        /// </summary>
        [DFPrompt("销售部门"), LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }

        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// Zone_ID and Zone_Name also have no Join attribute; the account-bill-return view selects
        /// both directly from the buyer's region row.
        /// </summary>
        [DFPrompt("销售地区"), LogicName("销售地区ID")]
        public long? Zone_ID { get; set; }

        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        [Join("HeadOffice_ID", "ID"), LogicName("往来客户名称"), ReferenceTo(typeof(HeadOffice), "Name")]
        public string HeadOffice_Name { get; set; }

        [Join("HeadOffice_ID", "ID"), LogicName("往来客户编号"), ReferenceTo(typeof(HeadOffice), "Code")]
        public string HeadOffice_Code { get; set; }

        [LogicName("存货分类")]
        public long? GoodsClass_ID { get; set; }

        [DFPrompt("存货分类"), LogicName("存货分类名称"), Join("GoodsClass_ID", "ID"), ReferenceTo(typeof(GoodsClass), "Name")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// Catalog33 and Catalog34 both refer to the Catalog type; their separate ID properties
        /// keep the two lookups apart.
        /// </summary>
        [LogicName("存货品牌ID"), DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }

        [DFPrompt("存货品牌"), Join("Catalog33_ID", "ID"), ReferenceTo(typeof(Catalog), "Name"), LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }

        [LogicName("产品线ID"), DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }

        [ReferenceTo(typeof(Catalog), "Name"), Join("Catalog34_ID", "ID"), LogicName("产品线名称"), DFPrompt("产品线")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// Zone_TreeDeep1ID to Zone_TreeDeep8ID hold ancestor region IDs for levels 1 to 8. The
        /// account-bill-return view copies them from the region row's TreeDeepN ID fields, and the
        /// names for the same levels follow below.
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
        /// The department hierarchy repeats the eight-level layout of IDs and names used for
        /// regions.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }

        public long? Dept_TreeDeep2ID { get; set; }

        public long? Dept_TreeDeep3ID { get; set; }

        public long? Dept_TreeDeep4ID { get; set; }

        public long? Dept_TreeDeep5ID { get; set; }

        public long? Dept_TreeDeep6ID { get; set; }

        public long? Dept_TreeDeep7ID { get; set; }

        public long? Dept_TreeDeep8ID { get; set; }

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
    }
}
