/*
 * Declares the columns pages read from the 调拨_视图 view for transfer lines. The view has its own ID,
 * quantity, amount, date and state columns, plus looked-up names tied to them by ReferenceTo and
 * Join attributes. Each lookup reads a field of the referenced class from the row whose ID equals
 * the column named in Join, so that ID column is declared alongside it. The class holds properties
 * only.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>调拨_视图（页面读取的字段；视图的 SELECT 见 Views/ReportViews.cs）</summary>
    [DFClass, MapToView, LogicName("调拨_视图")]
    public partial class TransferOut_View
    {
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        /// <summary>
        /// Reads BatchNo.Name from the row whose ID equals BatchNo_ID; the car, catalog,
        /// department, goods, store, staff and transport names use the same pattern.
        /// </summary>
        [LogicName("批号"), ReferenceTo(typeof(BatchNo), "Name"), Join("BatchNo_ID", "ID")]
        public string BatchNo_Name { get; set; }
        [LogicName("生产日期")] public DateTime? BeginProduceTime { get; set; }
        [LogicName("单号")] public long? BillID { get; set; }
        /// <summary>
        /// Named values wrap an enumeration; BusinessProperty is nullable, while
        /// TransferInBillState is declared without a nullable wrapper.
        /// </summary>
        [LogicName("调拨业务属性")] public NamedValue<业务属性>? BusinessProperty { get; set; }
        [LogicName("运输车辆")] public long? Car_ID { get; set; }
        [LogicName("运输车辆"), ReferenceTo(typeof(Car), "Name"), Join("Car_ID", "ID")]
        public string Car_Name { get; set; }
        [LogicName("存货品牌ID")] public long? Catalog33_ID { get; set; }
        [LogicName("存货品牌名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog33_ID", "ID")]
        public string Catalog33_Name { get; set; }
        /// <summary>
        /// The product line here is named Catalog_ID, not Catalog34_ID as in the stock views, and
        /// its name is looked up through Catalog_ID.
        /// </summary>
        [LogicName("产品线ID")] public long? Catalog_ID { get; set; }
        [LogicName("产品线名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog_ID", "ID")]
        public string Catalog_Name { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Organization_ID of the department read through Dept_ID, in the same way as the staff and
        /// in-warehouse organization columns.
        /// </summary>
        [LogicName("部门组织"), ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }
        [LogicName("差异数量")] public Money<decimal>? Differ { get; set; }
        [LogicName("存货编号"), ReferenceTo(typeof(Goods), "Code"), Join("Goods_ID", "ID")]
        public string Goods_Code { get; set; }
        [LogicName("存货显示名称"), ReferenceTo(typeof(Goods), "DisplayName"), Join("Goods_ID", "ID")]
        public string Goods_DisplayName { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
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
        [LogicName("货位")] public string InCargoSpace { get; set; }
        [LogicName("辅数量")] public Money<decimal>? InSecondaryUnit1Num { get; set; }
        /// <summary>
        /// Both accounting-unit columns go through the in-warehouse: InStore_ID selects the Store
        /// row, whose AccountingUnit_ID and AccountingUnit_Name are read. No such columns exist for
        /// OutStore_ID.
        /// </summary>
        [LogicName("会计单位"), ReferenceTo(typeof(Store), "AccountingUnit_ID"), Join("InStore_ID", "ID")]
        public long? InStore_AccountingUnit_ID { get; set; }
        [LogicName("会计单位"), ReferenceTo(typeof(Store), "AccountingUnit_Name"), Join("InStore_ID", "ID")]
        public string InStore_AccountingUnit_Name { get; set; }
        [LogicName("调入仓库ID")] public long? InStore_ID { get; set; }
        [LogicName("调入仓库名称"), ReferenceTo(typeof(Store), "Name"), Join("InStore_ID", "ID")]
        public string InStore_Name { get; set; }
        /// <summary>
        /// Labelled as the in-warehouse permission tree ID; its value is the store's
        /// Organization_ID.
        /// </summary>
        [LogicName("入货仓库权限树ID"), ReferenceTo(typeof(Store), "Organization_ID"), Join("InStore_ID", "ID")]
        public long? InStore_Organization_ID { get; set; }
        /// <summary>
        /// MainUnitNum is labelled plain quantity, beside TransferInMainUnitNum for the quantity
        /// received; both are Money&lt;decimal&gt;.
        /// </summary>
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        /// <summary>
        /// Amount and price use Money&lt;金额&gt;, while all quantity columns use
        /// Money&lt;decimal&gt;.
        /// </summary>
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("调出辅数量")] public Money<decimal>? OutSecondaryUnit1Num { get; set; }
        [LogicName("调出仓库ID")] public long? OutStore_ID { get; set; }
        [LogicName("调出仓库名称"), ReferenceTo(typeof(Store), "Name"), Join("OutStore_ID", "ID")]
        public string OutStore_Name { get; set; }
        [LogicName("单价")] public Money<金额>? Price { get; set; }
        [LogicName("调入单摘要")] public string RemarkIn { get; set; }
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        /// <summary>
        /// Staff_ID2 and Staff_Name2 have no lookup attributes, so both must come from the view's
        /// SELECT itself, while Staff_Name is looked up through Staff_ID.
        /// </summary>
        [LogicName("送货人员")] public long? Staff_ID2 { get; set; }
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        [LogicName("送货人员")] public string Staff_Name2 { get; set; }
        [LogicName("销售人员组织"), ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        /// <summary>
        /// StatisticUnit and its quantity are plain columns with no lookup.
        /// </summary>
        [LogicName("统计单位")] public string StatisticUnit { get; set; }
        [LogicName("统计单位数量")] public Money<decimal>? StatisticUnitNum { get; set; }
        [LogicName("调拨申请单号")] public long? TransferApply_ID { get; set; }
        /// <summary>
        /// TransferDate is labelled the transfer-out time and TransferInDate the transfer-in time;
        /// both are nullable.
        /// </summary>
        [LogicName("调出时间")] public DateTime? TransferDate { get; set; }
        [LogicName("调入单单据状态")] public NamedValue<单据状态> TransferInBillState { get; set; }
        [LogicName("调入时间")] public DateTime? TransferInDate { get; set; }
        [LogicName("调入数量")] public Money<decimal>? TransferInMainUnitNum { get; set; }
        [LogicName("运输方式ID")] public long? TransportType_ID { get; set; }
        [LogicName("运输方式"), ReferenceTo(typeof(TransportType), "Name"), Join("TransportType_ID", "ID")]
        public string TransportType_Name { get; set; }
    }
}
