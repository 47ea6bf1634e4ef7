/*
 * Maps the available-stock view that pages read. Each row links a goods item, warehouse, batch,
 * cargo space and accounting unit to main-unit and secondary-unit quantities, plus a bill type and
 * a direction. Names, codes, units, brand, product line, goods class and warehouse organization
 * are read through joins on the ID columns. The class is partial and builds no SELECT.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>可用库存_视图（页面读取的字段；视图的 SELECT 见 Views/ReportViews.cs）</summary>
    [DFClass, MapToView, LogicName("可用库存_视图")]
    public partial class CanUsedStore_AllPlus_View
    {
        [LogicName("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name"), Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
        [LogicName("批号"), ReferenceTo(typeof(BatchNo), "Name"), Join("BatchNo_ID", "ID")]
        public string BatchNo_Name { get; set; }
        [LogicName("生产日期")] public DateTime? BeginProduceTime { get; set; }
        /// <summary>
        /// BillType and Direction are plain ints. Nothing in this class says which values they
        /// take.
        /// </summary>
        [LogicName("单据类型")] public int? BillType { get; set; }
        [LogicName("货位")] public string CargoSpace { get; set; }
        [LogicName("存货品牌ID")] public long? Catalog33_ID { get; set; }
        [LogicName("存货品牌名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog33_ID", "ID")]
        public string Catalog33_Name { get; set; }
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("产品线名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }
        [LogicName("方向")] public int? Direction { get; set; }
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
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        /// <summary>
        /// MainUnitNum4Sum shares the 数量 label with MainUnitNum but is a separate view column. This
        /// class does not tie the two together.
        /// </summary>
        [LogicName("数量")] public Money<decimal>? MainUnitNum4Sum { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("辅数量")] public Money<decimal>? SecondaryUnit1Num4Sum { get; set; }
        [LogicName("仓库编号"), ReferenceTo(typeof(Store), "Code"), Join("Store_ID", "ID")]
        public string Store_Code { get; set; }
        [LogicName("仓库"), ReferenceTo(typeof(Store), "Name"), Join("Store_ID", "ID")]
        public string Store_Name { get; set; }
        /// <summary>
        /// Read from the Store row joined on Store_ID, one of the three ID columns declared last
        /// that several joins above depend on.
        /// </summary>
        [LogicName("仓库组织"), ReferenceTo(typeof(Store), "Organization_ID"), Join("Store_ID", "ID")]
        public long? Store_Organization_ID { get; set; }
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
    }
}
