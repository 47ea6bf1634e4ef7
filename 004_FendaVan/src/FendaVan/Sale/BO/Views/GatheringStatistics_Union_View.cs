/*
 * Declares the row shape of a payment-statistics view that is a union of two child views, the sale
 * gathering view and the refund view, which GetChildViewType names. That method is the only code
 * with a body. Every other member is an auto-property whose attributes carry display labels
 * (LogicName, DFPrompt) or, for the staff and department organization IDs, a join to another type.
 * A row holds the bill number, state and type, the amount, customer, account, accounting unit,
 * staff, checker and creator, date, payment manner and voucher. For department, buyer class and
 * zone it also holds the direct ID and name plus eight tree-level ID and name slots. No property
 * checks its value or derives it from another, so each column is only as consistent as whatever
 * fills it.
 */
using System;

using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 收款统计合并视图。
    /// </summary>
    [LogicName("收款统计合并_视图")]
    [DFClass]
    [MapToViewAttribute]
    public class GatheringStatistics_Union_View : ICreateUnionView
    {
        #region ICreateUnionView成员

        /// <summary>
        /// Builds a new two-element array on every call, so a caller that overwrites entries in the
        /// returned array does not change what later calls get.
        /// </summary>
        public Type[] GetChildViewType()
        {
            // Names the two children by type only: Sale_Gathering_View first, then
            // RefundMent_View; both must be resolvable from this namespace or its usings for the
            // file to compile.
            return new Type[] { 
                typeof(Sale_Gathering_View),
                typeof(RefundMent_View)
            };
        }
        #endregion
        /// <summary>
        /// 主键
        /// </summary>
        public Nullable<long> ID{ get; set; }
    
        /// <summary>
        /// 往来客户所属机构
        /// </summary>
        [LogicName("往来客户所属机构")]
        public Nullable<long> HeadOffice_Organization_ID{ get; set; }
    
        /// <summary>
        /// 帐户所属机构
        /// </summary>
        [LogicName("帐户所属机构")]
        public Nullable<long> Account_Organization_ID{ get; set; }
    
        /// <summary>
        /// 会计单位所属机构
        /// </summary>
        [LogicName("会计单位所属机构")]
        public Nullable<long> AccountingUnit_Organization_ID{ get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        [LogicName("金额")]
        public Nullable<Money<FendaVan.WPFFrameworks.金额>> Money
        {
            // Nullable<T> only accepts value types, so Money<金额> is a struct here, and null is a
            // separate state from a zero amount: a row with no amount reads null, not 0.
            get;
            set;
        }
        /// <summary>
        /// 单号
        /// </summary>
        [LogicName("单号")]
        public Int64 BillID
        {
            // Unlike the other ID-like columns, BillID is a plain Int64, so an unset value reads 0
            // instead of null; code looking for a missing bill number must test against 0.
            get;
            set;
        }
        /// <summary>
        /// 单据状态
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> BillState
        {
            // Typed by the 单据状态 template from WPFFrameworks, while BillType below uses 收款单类型;
            // different type arguments make these distinct types, so one cannot be assigned to the
            // other.
            get;
            set;
        }
        /// <summary>
        /// 往来客户
        /// </summary>
        [LogicName("往来客户")]
        public Nullable<Int64> HeadOffice_ID
        {
            // HeadOffice_ID and HeadOffice_Name carry the same LogicName "往来客户"; nothing in the
            // code links them, so setting one leaves the other unchanged.
            get;
            set;
        }
        /// <summary>
        /// 帐户
        /// </summary>
        [LogicName("帐户")]
        public Nullable<Int64> Account_ID
        {
            // Account_ID and Account_Name share the LogicName "帐户", the same ID-and-name pairing
            // used for customer, checker and creator.
            get;
            set;
        }
        /// <summary>
        /// 帐户
        /// </summary>
        [LogicName("帐户")]
        public String Account_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 经办人ID
        /// </summary>
        [LogicName("经办人ID")]
        [DFPrompt("经办人")]
        public Nullable<Int64> Staff_ID
        {
            // Its DFPrompt gives the short label "经办人", while the LogicName keeps the "ID" suffix.
            // Staff_ID is also the name given as a string in the join on Staff_Organization_ID
            // below.
            get;
            set;
        }
        /// <summary>
        /// 经办人
        /// </summary>
        [LogicName("经办人")]
        public String Staff_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 对应的经办人的机构ID
        /// </summary>
        [JoinAttribute("Staff_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        public Nullable<long> Staff_Organization_ID
        {
            // JoinAttribute pairs the Staff_ID column of this view with ID, and ReferenceTo names
            // Organization_ID on Staff as the member this value comes from. Both arguments are
            // strings, so renaming Staff_ID or the Staff members is not caught at compile time.
            get;
            set;
        }
        /// <summary>
        /// 摘要
        /// </summary>
        [LogicName("摘要")]
        public String Remark
        {
            get;
            set;
        }
        /// <summary>
        /// 单据类型
        /// </summary>
        [LogicName("单据类型")]
        public NamedValue<收款单类型> BillType
        {
            // 收款单类型 comes from this module's NamedValueTemplate namespace, so the type values of a
            // bill are drawn from a template separate from the state values above.
            get;
            set;
        }
        /// <summary>
        /// 会计单位ID
        /// </summary>
        [LogicName("会计单位ID")]
        [DFPrompt("会计单位")]
        public Nullable<Int64> AccountingUnit_ID
        {
            // Follows the same pattern as Staff_ID: the ID column carries the prompt without the
            // "ID" suffix, and AccountingUnit_Name holds the display text as a separate string.
            get;
            set;
        }
        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public String AccountingUnit_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 往来客户
        /// </summary>
        [LogicName("往来客户")]
        public String HeadOffice_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 往来客户编号
        /// </summary>
        [LogicName("往来客户编号")]
        public String HeadOffice_Code
        {
            get;
            set;
        }
        /// <summary>
        /// 审核人
        /// </summary>
        [LogicName("审核人")]
        public Nullable<Int64> CheckUser_ID
        {
            // CheckUser_ID and CheckUser_Name carry the same LogicName "审核人", so the label alone
            // does not say which of the two columns is meant.
            get;
            set;
        }
        /// <summary>
        /// 审核人
        /// </summary>
        [LogicName("审核人")]
        public String CheckUser_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 创建人
        /// </summary>
        public Nullable<Int64> CreateUser_ID
        {
            // CreateUser_ID has no LogicName, while its companion CreateUser_Name below has one.
            get;
            set;
        }
        /// <summary>
        /// 创建人
        /// </summary>
        [LogicName("创建人")]
        public String CreateUser_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 日期
        /// </summary>
        [LogicName("日期")]
        public Nullable<DateTime> Date
        {
            // Nullable, so a row with no date reads null rather than DateTime.MinValue.
            get;
            set;
        }
        /// <summary>
        /// 收退款方式ID
        /// </summary>
        [LogicName("收退款方式ID")]
        [DFPrompt("收退款方式")]
        public Nullable<Int64> GatheringOrRefundMentManner_ID
        {
            // One manner column serves both children, receipts and refunds, as its label "收退款方式"
            // says, so values from either kind of bill share this single field.
            get;
            set;
        }
        /// <summary>
        /// 收退款方式
        /// </summary>
        [LogicName("收退款方式")]
        public String GatheringOrRefundMentManner_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 凭单号
        /// </summary>
        [LogicName("凭单号")]
        public String Voucher
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门ID
        /// </summary>
        [LogicName("销售部门ID")]
        [DFPrompt("销售部门")]
        public Nullable<Int64> Dept_ID
        {
            // Dept_ID is the column that the JoinAttribute on Dept_Organization_ID names as its
            // left side.
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门对应机构id
        /// </summary>
        [JoinAttribute("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Organization_ID")]
        public Nullable<long> Dept_Organization_ID
        {
            // Same join shape as Staff_Organization_ID, with Dept in place of Staff. Dept_ID and
            // Organization_ID are string arguments with no compile-time check.
            get;
            set;
        }
        /// <summary>
        /// 客户分类ID
        /// </summary>
        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public Nullable<Int64> BuyerClass_ID
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区ID
        /// </summary>
        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public Nullable<Int64> Zone_ID
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [LogicName("销售地区")]
        public String Zone_Name
        {
            get;
            set;
        }
        /// <summary>
        /// First of eight fixed department level slots, Dept_TreeDeep1ID to Dept_TreeDeep8ID. Any
        /// slot that is not set reads null, and a path with more than eight levels has no slot for
        /// the extra levels. These ID slots carry no LogicName, unlike the name slots.
        /// </summary>
        public Nullable<Int64> Dept_TreeDeep1ID
        {
            get;
            set;
        }
        public Nullable<Int64> Dept_TreeDeep2ID
        {
            get;
            set;
        }
        public Nullable<Int64> Dept_TreeDeep3ID
        {
            get;
            set;
        }
        public Nullable<Int64> Dept_TreeDeep4ID
        {
            get;
            set;
        }
        public Nullable<Int64> Dept_TreeDeep5ID
        {
            get;
            set;
        }
        public Nullable<Int64> Dept_TreeDeep6ID
        {
            get;
            set;
        }
        public Nullable<Int64> Dept_TreeDeep7ID
        {
            get;
            set;
        }
        public Nullable<Int64> Dept_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep1Name
        {
            // All eight department level names share the LogicName "销售部门" with Dept_Name, so the
            // label does not tell the levels apart; only the property name gives the depth.
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep2Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep3Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep4Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep5Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep6Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep7Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep8Name
        {
            get;
            set;
        }
        /// <summary>
        /// Buyer-class levels use the same eight-slot layout as the department: nullable ID slots
        /// with no attributes, followed by eight name slots.
        /// </summary>
        public Nullable<Int64> BuyerClass_TreeDeep1ID
        {
            get;
            set;
        }
        public Nullable<Int64> BuyerClass_TreeDeep2ID
        {
            get;
            set;
        }
        public Nullable<Int64> BuyerClass_TreeDeep3ID
        {
            get;
            set;
        }
        public Nullable<Int64> BuyerClass_TreeDeep4ID
        {
            get;
            set;
        }
        public Nullable<Int64> BuyerClass_TreeDeep5ID
        {
            get;
            set;
        }
        public Nullable<Int64> BuyerClass_TreeDeep6ID
        {
            get;
            set;
        }
        public Nullable<Int64> BuyerClass_TreeDeep7ID
        {
            get;
            set;
        }
        public Nullable<Int64> BuyerClass_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep1Name
        {
            // The eight buyer-class level names all share the LogicName "客户分类" with
            // BuyerClass_Name.
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep2Name
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep3Name
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep4Name
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep5Name
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep6Name
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep7Name
        {
            get;
            set;
        }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep8Name
        {
            get;
            set;
        }
        /// <summary>
        /// Zone levels repeat the eight-slot layout a third time. Adding a ninth level means adding
        /// one ID and one name property to each of the three trees.
        /// </summary>
        public Nullable<Int64> Zone_TreeDeep1ID
        {
            get;
            set;
        }
        public Nullable<Int64> Zone_TreeDeep2ID
        {
            get;
            set;
        }
        public Nullable<Int64> Zone_TreeDeep3ID
        {
            get;
            set;
        }
        public Nullable<Int64> Zone_TreeDeep4ID
        {
            get;
            set;
        }
        public Nullable<Int64> Zone_TreeDeep5ID
        {
            get;
            set;
        }
        public Nullable<Int64> Zone_TreeDeep6ID
        {
            get;
            set;
        }
        public Nullable<Int64> Zone_TreeDeep7ID
        {
            get;
            set;
        }
        public Nullable<Int64> Zone_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep1Name
        {
            // The zone level names carry DFPrompt instead of LogicName, unlike the department and
            // buyer-class level names, which use LogicName.
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep2Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep3Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep4Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep5Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep6Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep7Name
        {
            get;
            set;
        }
        /// <summary>
        /// 销售地区
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep8Name
        {
            // Last zone slot. As with the other trees, level 8 is the deepest one this view can
            // hold.
            get;
            set;
        }
    }
}
