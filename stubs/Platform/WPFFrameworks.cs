// Stand-in for the vendor platform's WPFFrameworks: entity bases, platform entities (Catalog …),
// unit markers and the platform's named-value templates.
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

    /// <summary>Unit marker for money amounts (Money&lt;金额&gt;).</summary>
    public sealed class 金额 { }

    /// <summary>A node of the platform's classification trees (brands, product lines …).</summary>
    [Serializable, DFClass, LogicName("分类")]
    public class Catalog : Base
    {
        [LogicName("名称")] public string Name { get; set; }
        [LogicName("编码")] public string Code { get; set; }
        [LogicName("助记码")] public string Spell { get; set; }
        [LogicName("类型")] public int? Kind { get; set; }
        [LogicName("上级")] public long? ParentID { get; set; }
        [LogicName("级次")] public int? Depth { get; set; }
        [LogicName("停用")] public bool Stopped { get; set; }
        public long? TreeDeep1ID { get; set; }
        public long? TreeDeep2ID { get; set; }
        public long? TreeDeep3ID { get; set; }
        public long? TreeDeep4ID { get; set; }
        public long? TreeDeep5ID { get; set; }
        public long? TreeDeep6ID { get; set; }
        public long? TreeDeep7ID { get; set; }
        public long? TreeDeep8ID { get; set; }
    }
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
}
