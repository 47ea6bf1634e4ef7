// Stand-in for the vendor platform's WPFFrameworks: entity bases (Base, Bill, BaseInfo, TreeBaseInfo,
// One2ManyLinker), platform entities (Catalog, Dept, Staff, AccountingUnit, Organization), BO attributes, unit
// markers, the chart-report marker and the platform's named-value templates.
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;

namespace FendaVan.WPFFrameworks
{
    /// <summary>Base of every stored object: the identity.</summary>
    [Serializable]
    public abstract class Base
    {
        [LogicName("ID")]
        public long ID { get; set; }
    }

    /// <summary>Base of bills: state (未审核 → 已审核 / 已作废), handling staff and department, remark.</summary>
    [Serializable]
    public abstract class Bill : Base
    {
        [LogicName("单据状态")] public NamedValue<NameValueTemplate.单据状态> BillState { get; set; }
        [LogicName("经办人")] public long? Staff_ID { get; set; }
        [LogicName("部门")] public long? Dept_ID { get; set; }
        [LogicName("备注")] public string Remark { get; set; }
    }

    /// <summary>Base of basic-information objects (master data); a new one is available.</summary>
    [Serializable]
    public abstract class BaseInfo : Base
    {
        private bool available = true;

        [LogicName("名称")] public string Name { get; set; }
        [LogicName("编码")] public string Code { get; set; }
        [LogicName("助记码")] public string Spell { get; set; }
        [LogicName("可用")] public bool Available { get { return available; } set { available = value; } }
        [LogicName("停用")] public bool Stopped { get; set; }
        [LogicName("备注")] public string Remark { get; set; }
    }

    /// <summary>
    /// Base of tree nodes: parent, depth (1 = root) and the IDs of the node's ancestors per level
    /// (TreeDeepNID = ID of the ancestor at depth N, the node itself at its own depth).
    /// </summary>
    [Serializable]
    public abstract partial class TreeBaseInfo : BaseInfo
    {
        [LogicName("上级")] public long? ParentID { get; set; }
        [LogicName("级次")] public int? Depth { get; set; }
        public long? TreeDeep1ID { get; set; }
        public long? TreeDeep2ID { get; set; }
        public long? TreeDeep3ID { get; set; }
        public long? TreeDeep4ID { get; set; }
        public long? TreeDeep5ID { get; set; }
        public long? TreeDeep6ID { get; set; }
        public long? TreeDeep7ID { get; set; }
        public long? TreeDeep8ID { get; set; }
    }

    /// <summary>Links one object (ID) to many others (UniqueID); the pair is the row's key.</summary>
    [Serializable]
    public abstract class One2ManyLinker : Base
    {
        public long UniqueID { get; set; }
    }

    /// <summary>Unit marker for money amounts (Money&lt;金额&gt;).</summary>
    public sealed class 金额 { }

    /// <summary>A node of the platform's classification trees (brands, product lines …).</summary>
    [Serializable, DFClass, LogicName("分类")]
    public class Catalog : TreeBaseInfo
    {
        [LogicName("类型")] public int? Kind { get; set; }
    }

    /// <summary>A department (tree).</summary>
    [Serializable, DFClass, LogicName("部门")]
    public class Dept : TreeBaseInfo
    {
        [LogicName("所属机构")] public long? Organization_ID { get; set; }
    }

    /// <summary>An employee.</summary>
    [Serializable, DFClass, LogicName("员工")]
    public class Staff : BaseInfo
    {
        [LogicName("所属机构")] public long? Organization_ID { get; set; }
    }

    /// <summary>An accounting unit (the legal entity bills are booked on).</summary>
    [Serializable, DFClass, LogicName("会计单位")]
    public class AccountingUnit : BaseInfo
    {
        [LogicName("全称")] public string FullName { get; set; }
        [LogicName("所属机构")] public long? Organization_ID { get; set; }

        /// <summary>Field names.</summary>
        public static class Attribute
        {
            public const string Organization_ID = "Organization_ID";
        }
    }

    /// <summary>An organisation (branch); departments, staff and accounting units belong to one.</summary>
    [Serializable, DFClass, LogicName("组织机构")]
    public class Organization : BaseInfo
    {
    }

    /// <summary>Whether a property takes part in the object's version (change) tracking; the stand-in keeps no versions.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DmoVersionAttribute : Attribute
    {
        public bool Ignore { get; set; }
    }

    /// <summary>Marks the property that is a bill's date.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AsBillDateAttribute : Attribute { }
}

namespace FendaVan.WPFFrameworks.ReportStk
{
    /// <summary>Marks a page class as a chart report.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ChartReportAttribute : Attribute { }
}

namespace FendaVan.WPFFrameworks.NameValueTemplate
{
    /// <summary>State of a bill.</summary>
    public class 单据状态
    {
        public static readonly NamedValue<单据状态> 未审核 = new NamedValue<单据状态>(0, "未审核");
        public static readonly NamedValue<单据状态> 已审核 = new NamedValue<单据状态>(1, "已审核");
        public static readonly NamedValue<单据状态> 已作废 = new NamedValue<单据状态>(2, "已作废");
        public static readonly NamedValue<单据状态> 已完毕 = new NamedValue<单据状态>(4, "已完毕");
    }

    /// <summary>Kind of a bill; products add their own kinds in subclasses.</summary>
    public class 单据类型
    {
        public static readonly NamedValue<单据类型> 销售出库单 = new NamedValue<单据类型>(1, "销售出库单");
        public static readonly NamedValue<单据类型> 调出单 = new NamedValue<单据类型>(6, "调出单");
        public static readonly NamedValue<单据类型> 其他出库单 = new NamedValue<单据类型>(10, "其他出库单");
    }

    /// <summary>Business property of a transfer; products declare the members in subclasses.</summary>
    public class 业务属性
    {
    }
}
