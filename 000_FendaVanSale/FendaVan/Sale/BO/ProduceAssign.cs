/*
 * Defines a production notice bill and its detail rows. ProduceAssign can point to a sales
 * forecast through BigBuyerPreOrder_ID. It owns a Details list declared as joined from its ID to
 * each row's ProduceAssign_ID. Each detail row pairs its Buyer, Catalog33, Catalog34, Dept, Goods,
 * GoodsClass, ProductionUnit and Staff IDs with name, code, unit or organization fields declared
 * as read from the referenced type by that ID. Quantities, price and amount are stored exactly as
 * given.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>生产通知单</summary>
    [Serializable, DFClass, LogicName("生产通知单"), DmoTypeID(1536, 21)]
    public class ProduceAssign : Bill
    {
        [LogicName("销售预报ID")] public long? BigBuyerPreOrder_ID { get; set; }

        /// <summary>
        /// Starts empty, so a new notice can take rows without a null check. Each row's
        /// ProduceAssign_ID has to equal this bill's ID for the declared join to pair them.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(ProduceAssign_Detail)), Join("ID", "ProduceAssign_ID")]
        public List<ProduceAssign_Detail> Details { get; set; } = new List<ProduceAssign_Detail>();
    }

    /// <summary>生产通知单明细</summary>
    [Serializable, DFClass, LogicName("生产通知单明细")]
    public class ProduceAssign_Detail : Base
    {
        /// <summary>
        /// BeginDate and EndDate are plain nullable dates; nothing here checks their order or ties
        /// them to BillDate.
        /// </summary>
        [LogicName("促销开始时间")] public DateTime? BeginDate { get; set; }
        [LogicName("日期")] public DateTime? BillDate { get; set; }
        [LogicName("单号")] public long? BillID { get; set; }
        [LogicName("单据状态")] public NamedValue<单据状态> BillState { get; set; }
        [LogicName("单据类型")] public string BillType { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        /// <summary>
        /// Read from Buyer's Name where Buyer's ID equals this row's Buyer_ID. Writing it leaves
        /// Buyer_ID unchanged.
        /// </summary>
        [LogicName("购货客户名称"), ReferenceTo(typeof(Buyer), "Name"), Join("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }
        [LogicName("存货品牌ID")] public long? Catalog33_ID { get; set; }
        [LogicName("存货品牌名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog33_ID", "ID")]
        public string Catalog33_Name { get; set; }
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("产品线名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Keyed on Dept_ID like Dept_Name but taking Dept's Organization_ID, so both follow any
        /// change to Dept_ID. ProductionUnit_Organization_ID and Staff_Organization_ID work the
        /// same way on their own IDs.
        /// </summary>
        [LogicName("部门组织"), ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }
        [LogicName("促销结束时间")] public DateTime? EndDate { get; set; }
        [LogicName("存货编号"), ReferenceTo(typeof(Goods), "Code"), Join("Goods_ID", "ID")]
        public string Goods_Code { get; set; }
        /// <summary>
        /// A plain long, unlike the other IDs in this row, so an unset row holds zero rather than
        /// null. The five Goods_ fields joined on it are then keyed on that zero.
        /// </summary>
        [LogicName("存货ID")] public long Goods_ID { get; set; }
        [LogicName("主单位"), ReferenceTo(typeof(Goods), "MainUnit"), Join("Goods_ID", "ID")]
        public string Goods_MainUnit { get; set; }
        [LogicName("存货名称"), ReferenceTo(typeof(Goods), "Name"), Join("Goods_ID", "ID")]
        public string Goods_Name { get; set; }
        [LogicName("辅单位"), ReferenceTo(typeof(Goods), "SecondaryUnit1"), Join("Goods_ID", "ID")]
        public string Goods_SecondaryUnit1 { get; set; }
        [LogicName("规格"), ReferenceTo(typeof(Goods), "Type"), Join("Goods_ID", "ID")]
        public string Goods_Type { get; set; }
        [LogicName("存货分类ID")] public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类"), ReferenceTo(typeof(GoodsClass), "Name"), Join("GoodsClass_ID", "ID")]
        public string GoodsClass_Name { get; set; }
        /// <summary>
        /// MainUnitNum, SecondaryUnit1Num, Price and Money are stored independently. For example,
        /// with Price 3 and MainUnitNum 10, nothing here sets Money to 30.
        /// </summary>
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("单价")] public Money<金额>? Price { get; set; }
        [LogicName("生产通知单类型")] public string ProduceAssign_BillType { get; set; }
        [LogicName("生产通知单")] public long? ProduceAssign_ID { get; set; }
        [LogicName("生产单位ID")] public long? ProductionUnit_ID { get; set; }
        [LogicName("生产单位名称"), ReferenceTo(typeof(ProductionUnit), "Name"), Join("ProductionUnit_ID", "ID")]
        public string ProductionUnit_Name { get; set; }
        [LogicName("生产单位组织"), ReferenceTo(typeof(ProductionUnit), "Organization_ID"), Join("ProductionUnit_ID", "ID")]
        public long? ProductionUnit_Organization_ID { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        [LogicName("销售人员组织"), ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        [LogicName("工艺描述")] public string TechnicalDescribe { get; set; }
    }
}
