/*
 * Declares the row of the other out-store report view: one row per goods line of an other
 * out-store bill. Each row holds the line's quantities, its money, tax and no-tax amounts, a
 * derived unit price, the bill's header fields, and the bill time cut to day, month and ten-day
 * period. Plain properties are columns of the view. Properties that carry ReferenceTo and Join
 * read a named property of a related type through the given ID pair.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.MoneyTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>其他出库单_视图（页面读取的字段；视图的 SELECT 见 Views/ReportViews.cs）</summary>
    [DFClass, MapToView, LogicName("其他出库单_视图")]
    public partial class OtherOutStore_View
    {
        /// <summary>
        /// The label 会计单位 appears on both this ID and the name below, and 批号 and 仓库 appear on their
        /// pairs the same way. A label alone therefore doesn't pick out one column.
        /// </summary>
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name"), Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("批号"), ReferenceTo(typeof(BatchNo), "Name"), Join("BatchNo_ID", "ID")]
        public string BatchNo_Name { get; set; }
        [LogicName("生产日期")] public DateTime? BeginProduceTime { get; set; }
        /// <summary>
        /// The bill's ID, which every line of that bill repeats.
        /// </summary>
        [LogicName("单号")] public long? BillID { get; set; }
        [LogicName("单据状态")] public NamedValue<单据状态> BillState { get; set; }
        [LogicName("入帐时间")] public DateTime? BillTime { get; set; }
        [LogicName("货位")] public string CargoSpace { get; set; }
        [LogicName("存货品牌ID")] public long? Catalog33_ID { get; set; }
        /// <summary>
        /// Catalog33 and Catalog34 each read Catalog.Name through their own ID column.
        /// </summary>
        [LogicName("存货品牌名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog33_ID", "ID")]
        public string Catalog33_Name { get; set; }
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("产品线名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }
        /// <summary>
        /// The date columns derive from BillTime: the day at midnight, the first of the month, and
        /// the 1st, 11th or 21st for the ten-day period. For example, day 25 gives (25−1)/10 = 2,
        /// which is the 21st.
        /// </summary>
        [LogicName("日期")] public DateTime? DayOfBillTime { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        [LogicName("部门组织"), ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }
        [LogicName("申请数量")] public Money<decimal>? GetApplyBill_MainUnitNum { get; set; }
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
        /// <summary>
        /// Unlike the Goods_ fields around it, this carries no ReferenceTo. It is therefore a
        /// column of the view, not a value read from Goods.
        /// </summary>
        [LogicName("税率")] public Money<税率>? Goods_TaxRate { get; set; }
        [LogicName("规格"), ReferenceTo(typeof(Goods), "Type"), Join("Goods_ID", "ID")]
        public string Goods_Type { get; set; }
        [LogicName("存货分类ID")] public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类"), ReferenceTo(typeof(GoodsClass), "Name"), Join("GoodsClass_ID", "ID")]
        public string GoodsClass_Name { get; set; }
        /// <summary>
        /// The line's own remark (d.Remark); Remark below is the bill's remark (o.Remark). Both are
        /// named explicitly because the bill and its lines each have a Remark column.
        /// </summary>
        [LogicName("存货备注")] public string GoodsRemark { get; set; }
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("月份")] public DateTime? MonthOfBillTime { get; set; }
        [LogicName("不含税金额")] public Money<金额>? NoTaxMoney { get; set; }
        [LogicName("出库原因")] public string OtherOutStoreReason { get; set; }
        [LogicName("出库类型")] public long? OutStoreType_ID { get; set; }
        [LogicName("出库类型名称"), ReferenceTo(typeof(OutStoreType), "Name"), Join("OutStoreType_ID", "ID")]
        public string OutStoreType_Name { get; set; }
        /// <summary>
        /// Line money divided by main-unit quantity. NULLIF gives NULL instead of a division error
        /// when the quantity is 0, and 90 for 6 units gives 15.
        /// </summary>
        [LogicName("单价")] public Money<金额>? Price { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// The staff member's organization; Dept_Organization_ID and Store_Organization_ID do the
        /// same for the department and the warehouse.
        /// </summary>
        [LogicName("销售人员组织"), ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        [LogicName("统计单位")] public string StatisticUnit { get; set; }
        [LogicName("统计单位数量")] public Money<decimal>? StatisticUnitNum { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
        [LogicName("仓库"), ReferenceTo(typeof(Store), "Name"), Join("Store_ID", "ID")]
        public string Store_Name { get; set; }
        [LogicName("仓库组织"), ReferenceTo(typeof(Store), "Organization_ID"), Join("Store_ID", "ID")]
        public long? Store_Organization_ID { get; set; }
        [LogicName("税额")] public Money<金额>? TaxMoney { get; set; }
        [LogicName("旬")] public DateTime? TenDaysOfBillTime { get; set; }
    }
}
