/*
 * Fixed code tables for the sales module. Most classes are sealed and hold static NamedValue
 * entries, each pairing an integer code with its display name. Each entry is typed by its own
 * class, so a value from one table can't be put where another table's value is expected. 单据类型_Sale
 * and Sale业务属性 instead derive from platform templates and add entries typed by the base template,
 * so the new values join the platform's own lists. The empty 税率 class has no members and is used
 * as a type argument for Money. Callers only read the static fields, since the classes have no
 * instance members.
 */
using Forks.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.NamedValueTemplate
{
    /// <summary>单据类型（销售）：平台单据类型加上装车单、派车单</summary>
    public class 单据类型_Sale : 单据类型
    {
        /// <summary>
        /// These entries are typed NamedValue&lt;单据类型&gt;, not by this class, so they join the
        /// platform's bill types. Through inheritance 单据类型_Sale also exposes the base class's
        /// static entries, which is how the example reaches 销售出库单 through its alias.
        /// </summary>
        public static readonly NamedValue<单据类型> 装车单 = new NamedValue<单据类型>(25, "装车单");
        public static readonly NamedValue<单据类型> 派车单 = new NamedValue<单据类型>(26, "派车单");
    }

    /// <summary>单据操作</summary>
    public sealed class 单据操作
    {
        /// <summary>
        /// These are the codes a SaleFlow record's Action holds. The example seeds a SaleFlow with
        /// 保存 for a new out-store.
        /// </summary>
        public static readonly NamedValue<单据操作> 保存 = new NamedValue<单据操作>(1, "保存");
        public static readonly NamedValue<单据操作> 删除 = new NamedValue<单据操作>(2, "删除");
        public static readonly NamedValue<单据操作> 审核 = new NamedValue<单据操作>(3, "审核");
        public static readonly NamedValue<单据操作> 撤销 = new NamedValue<单据操作>(4, "撤销");
        public static readonly NamedValue<单据操作> 作废 = new NamedValue<单据操作>(5, "作废");
    }

    /// <summary>树形分类类型：值是分类（Catalog）的编码类型，名称是“树形分类”选择框的参数</summary>
    public sealed class 树形分类类型_Sale
    {
        /// <summary>
        /// This is a class of its own, separate from the platform's tree types, so these two codes
        /// can't be mixed with the platform's values in typed fields.
        /// </summary>
        public static readonly NamedValue<树形分类类型_Sale> 存货品牌 = new NamedValue<树形分类类型_Sale>(33, "存货品牌");
        public static readonly NamedValue<树形分类类型_Sale> 产品线 = new NamedValue<树形分类类型_Sale>(34, "产品线");
    }

    /// <summary>分类显示级别：第N级 = N，所选级 = 9（查询所选分类的级次），末级 = 0（分类本身）。个性设置页按此存取：0 → 末级，N → 第N项。</summary>
    public sealed class 分类显示级别
    {
        public static readonly NamedValue<分类显示级别> 第一级 = new NamedValue<分类显示级别>(1, "第一级");
        public static readonly NamedValue<分类显示级别> 第二级 = new NamedValue<分类显示级别>(2, "第二级");
        public static readonly NamedValue<分类显示级别> 第三级 = new NamedValue<分类显示级别>(3, "第三级");
        public static readonly NamedValue<分类显示级别> 第四级 = new NamedValue<分类显示级别>(4, "第四级");
        public static readonly NamedValue<分类显示级别> 第五级 = new NamedValue<分类显示级别>(5, "第五级");
        public static readonly NamedValue<分类显示级别> 第六级 = new NamedValue<分类显示级别>(6, "第六级");
        public static readonly NamedValue<分类显示级别> 第七级 = new NamedValue<分类显示级别>(7, "第七级");
        public static readonly NamedValue<分类显示级别> 第八级 = new NamedValue<分类显示级别>(8, "第八级");
        /// <summary>
        /// This entry is declared after the eight numbered levels, although its code, 0, is below
        /// all of them.
        /// </summary>
        public static readonly NamedValue<分类显示级别> 末级 = new NamedValue<分类显示级别>(0, "末级");
        public static readonly NamedValue<分类显示级别> 所选级 = new NamedValue<分类显示级别>(9, "所选级");
    }

    /// <summary>提货方式</summary>
    public sealed class 提货方式
    {
        public static readonly NamedValue<提货方式> 送货 = new NamedValue<提货方式>(1, "送货");
        public static readonly NamedValue<提货方式> 自提 = new NamedValue<提货方式>(2, "自提");
    }

    /// <summary>出库单类型</summary>
    public sealed class 出库单类型
    {
        /// <summary>
        /// This table has a single entry at code 0, as 订单类型 and 帐单类型 do.
        /// </summary>
        public static readonly NamedValue<出库单类型> 销售出库单 = new NamedValue<出库单类型>(0, "销售出库单");
    }

    /// <summary>订单类型</summary>
    public sealed class 订单类型
    {
        public static readonly NamedValue<订单类型> 普通订单 = new NamedValue<订单类型>(0, "普通订单");
    }

    /// <summary>收款单类型</summary>
    public sealed class 收款单类型
    {
        public static readonly NamedValue<收款单类型> 收款单 = new NamedValue<收款单类型>(0, "收款单");
        public static readonly NamedValue<收款单类型> 退款单 = new NamedValue<收款单类型>(1, "退款单");
    }

    /// <summary>开票状态</summary>
    public sealed class 开票状态
    {
        /// <summary>
        /// The states run from 0 (nothing invoiced) to 2 (all invoiced), so a partly invoiced bill
        /// holds 1. 核销状态 uses the same layout.
        /// </summary>
        public static readonly NamedValue<开票状态> 未开票 = new NamedValue<开票状态>(0, "未开票");
        public static readonly NamedValue<开票状态> 部分开票 = new NamedValue<开票状态>(1, "部分开票");
        public static readonly NamedValue<开票状态> 全部开票 = new NamedValue<开票状态>(2, "全部开票");
    }

    /// <summary>核销状态</summary>
    public sealed class 核销状态
    {
        public static readonly NamedValue<核销状态> 未核销 = new NamedValue<核销状态>(0, "未核销");
        public static readonly NamedValue<核销状态> 部分核销 = new NamedValue<核销状态>(1, "部分核销");
        public static readonly NamedValue<核销状态> 已核销 = new NamedValue<核销状态>(2, "已核销");
    }

    /// <summary>收回状态</summary>
    public sealed class 收回状态
    {
        public static readonly NamedValue<收回状态> 未收回 = new NamedValue<收回状态>(0, "未收回");
        public static readonly NamedValue<收回状态> 已收回 = new NamedValue<收回状态>(1, "已收回");
    }

    /// <summary>帐单类型</summary>
    public sealed class 帐单类型
    {
        public static readonly NamedValue<帐单类型> 销售帐单 = new NamedValue<帐单类型>(0, "销售帐单");
    }

    /// <summary>帐期计量方式</summary>
    public sealed class 帐期计量方式
    {
        /// <summary>
        /// Codes start at 1 and there is no entry for 0, so a period unit of 0 matches neither way
        /// of counting.
        /// </summary>
        public static readonly NamedValue<帐期计量方式> 按天 = new NamedValue<帐期计量方式>(1, "按天");
        public static readonly NamedValue<帐期计量方式> 按月 = new NamedValue<帐期计量方式>(2, "按月");
    }

    /// <summary>限量方式</summary>
    public sealed class 限量方式
    {
        /// <summary>
        /// Here 0 means no limit and 1 means limited. Code 0 does not mean that zero is allowed.
        /// </summary>
        public static readonly NamedValue<限量方式> 不限量 = new NamedValue<限量方式>(0, "不限量");
        public static readonly NamedValue<限量方式> 限量 = new NamedValue<限量方式>(1, "限量");
    }

    /// <summary>星期列表：星期日 = 1 … 星期六 = 7（同 SQL Server 的 DATEPART(weekday)）</summary>
    public sealed class 星期列表
    {
        /// <summary>
        /// These codes are offset from .NET's DayOfWeek, where Sunday is 0: DayOfWeek.Wednesday (3)
        /// corresponds to 星期三 (4).
        /// </summary>
        public static readonly NamedValue<星期列表> 星期日 = new NamedValue<星期列表>(1, "星期日");
        public static readonly NamedValue<星期列表> 星期一 = new NamedValue<星期列表>(2, "星期一");
        public static readonly NamedValue<星期列表> 星期二 = new NamedValue<星期列表>(3, "星期二");
        public static readonly NamedValue<星期列表> 星期三 = new NamedValue<星期列表>(4, "星期三");
        public static readonly NamedValue<星期列表> 星期四 = new NamedValue<星期列表>(5, "星期四");
        public static readonly NamedValue<星期列表> 星期五 = new NamedValue<星期列表>(6, "星期五");
        public static readonly NamedValue<星期列表> 星期六 = new NamedValue<星期列表>(7, "星期六");
    }

    /// <summary>业务属性（销售）</summary>
    public class Sale业务属性 : 业务属性
    {
        /// <summary>
        /// This entry is typed by the base 业务属性, like 单据类型_Sale's entries, so it joins the
        /// platform's business attributes rather than a separate table.
        /// </summary>
        public static readonly NamedValue<业务属性> 办事处调拨 = new NamedValue<业务属性>(1, "办事处调拨");
    }
}

namespace FendaVan.Sale.MoneyTemplate
{
    /// <summary>税率（Money&lt;税率&gt;）</summary>
    public sealed class 税率 { }
}
