/*
 * Defines the sales outbound bill and its detail rows. SaleOutStore carries buyer, staff, car,
 * store, order, transfer and lock data and is also typed as ITransferInfo. It owns a Details list
 * declared as joined from its ID to each row's SaleOutStore_ID. Header totals such as
 * MainUnitNums, SecondaryUnit1Nums and AlreadyCovMoneys sit beside the per-row MainUnitNum,
 * SecondaryUnit1Num and AlreadyCovMoney. Nothing in this class sums rows into the header. Many IDs
 * are paired with name fields declared as read from the referenced type by that ID.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale.BL;

namespace FendaVan.Sale.BO
{
    /// <summary>销售出库单</summary>
    [Serializable, DFClass, LogicName("销售出库单"), DmoTypeID(1536, 6)]
    public class SaleOutStore : Bill, ITransferInfo
    {
        /// <summary>
        /// AlreadyCovMoneys and AlreadyCovNums are stored header values; changing rows leaves them
        /// as they were until they are set again.
        /// </summary>
        [LogicName("已转金额")] public Money<金额>? AlreadyCovMoneys { get; set; }
        [LogicName("已转数量")] public Money<decimal>? AlreadyCovNums { get; set; }
        [LogicName("到货时间")] public DateTime? ArriveTime { get; set; }
        [LogicName("单据流程状态")] public string BillFlowState { get; set; }
        [LogicName("单据类型")] public NamedValue<单据类型_Sale>? BillType { get; set; }
        /// <summary>
        /// Buyer_Code and Buyer_Name are both read from Buyer by Buyer_ID; writing either leaves
        /// Buyer_ID unchanged.
        /// </summary>
        [LogicName("购货客户编号"), ReferenceTo(typeof(Buyer), "Code"), Join("Buyer_ID", "ID")]
        public string Buyer_Code { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("购货客户名称"), ReferenceTo(typeof(Buyer), "Name"), Join("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }
        [LogicName("客户订单号")] public string BuyerOrder_ID { get; set; }
        /// <summary>
        /// Car_ID and CarLoading_CarID share a label but are separate fields. Car_Name follows
        /// Car_ID only, and Car_Number is a free string joined to neither.
        /// </summary>
        [LogicName("运输车辆")] public long? Car_ID { get; set; }
        [LogicName("运输车辆"), ReferenceTo(typeof(Car), "Name"), Join("Car_ID", "ID")]
        public string Car_Name { get; set; }
        [LogicName("车牌号")] public string Car_Number { get; set; }
        [LogicName("运输车辆")] public long? CarLoading_CarID { get; set; }
        [LogicName("装车单ID")] public long? CarLoading_ID { get; set; }
        [LogicName("承运人")] public string CarLoadingDriver { get; set; }
        [LogicName("司机电话")] public string CarLoadingDriverTel { get; set; }
        [LogicName("承运方")] public long? Carrying_ID { get; set; }
        [LogicName("审核时间")] public DateTime? CheckDate { get; set; }
        [LogicName("约定结算方式ID")] public long? CheckOutManner_ID { get; set; }
        [LogicName("约定结算日期")] public DateTime? CheckOutSettledDate { get; set; }
        [LogicName("审核人")] public long? CheckUser_ID { get; set; }
        [LogicName("合同号")] public long? Contract_ID { get; set; }
        [LogicName("创建时间")] public DateTime? CreateDate { get; set; }
        [LogicName("创建人ID")] public long? CreateUser_ID { get; set; }
        [LogicName("送货地址")] public string DeliverAddress { get; set; }
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// DriverTel, CarLoadingDriverTel and TransferCar_DriverTel are three separate phone fields
        /// that this class never copies between.
        /// </summary>
        [LogicName("车辆电话")] public string DriverTel { get; set; }
        [LogicName("完毕时间")] public DateTime? FinishDate { get; set; }
        [LogicName("完毕人ID")] public long? FinishUser_ID { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        /// <summary>
        /// Holds one ID as a number, while InnerTransferOut_IDs is a string under a near-identical
        /// label; neither is derived from the other.
        /// </summary>
        [LogicName("内部转出单ID")] public long? InnerTransferOut_ID { get; set; }
        [LogicName("内部转出单")] public string InnerTransferOut_IDs { get; set; }
        /// <summary>
        /// A plain bool, so a new bill starts unlocked. LockReason is a separate string that this
        /// class neither clears nor checks against IsLocked.
        /// </summary>
        [LogicName("锁定状态")] public bool IsLocked { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
        [LogicName("发货时间")] public DateTime? LoadTime { get; set; }
        [LogicName("锁定原因")] public string LockReason { get; set; }
        [LogicName("主单位数量")] public Money<decimal>? MainUnitNums { get; set; }
        [LogicName("修改时间")] public DateTime? ModifyDate { get; set; }
        [LogicName("修改人ID")] public long? ModifyUser_ID { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("点击作废时间")] public DateTime? NullifyDate { get; set; }
        [LogicName("作废用户ID")] public long? NullifyUserID { get; set; }
        [LogicName("订单号")] public long? Order_ID { get; set; }
        [LogicName("订货时间")] public DateTime? OrderTime { get; set; }
        [LogicName("初始单号")] public long? OriginBillId { get; set; }
        [LogicName("初始单据类型")] public short? OriginBillTypeId { get; set; }
        [LogicName("计划主单位数量")] public Money<decimal>? PlanMainUnitNums { get; set; }
        [LogicName("计划辅数量")] public Money<decimal>? PlanSecondaryUnit1Nums { get; set; }
        [LogicName("打印次数")] public int? PrintDegree { get; set; }
        /// <summary>
        /// A plain int that starts at zero on a new instance; this class never changes it itself.
        /// </summary>
        [LogicName("更新版本")] public int RowVersion { get; set; }
        [LogicName("销售类型")] public long? SaleKind_ID { get; set; }
        [LogicName("出库单类型")] public NamedValue<出库单类型>? SaleOutStoreType { get; set; }
        [LogicName("辅数量")] public Money<decimal>? SecondaryUnit1Nums { get; set; }
        /// <summary>
        /// Staff_Name2 and Staff_Name3 read Staff's Name through Staff_ID2 and Staff_ID3
        /// respectively, while Staff_Name uses Staff_ID, so the three people are chosen
        /// independently.
        /// </summary>
        [LogicName("送货人员")] public long? Staff_ID2 { get; set; }
        [LogicName("司机ID")] public long? Staff_ID3 { get; set; }
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        [LogicName("送货人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID2", "ID")]
        public string Staff_Name2 { get; set; }
        [LogicName("司机"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID3", "ID")]
        public string Staff_Name3 { get; set; }
        [LogicName("仓库")] public long? Store_ID { get; set; }
        [LogicName("仓库"), ReferenceTo(typeof(Store), "Name"), Join("Store_ID", "ID")]
        public string Store_Name { get; set; }
        [LogicName("摘要")] public string Summary { get; set; }
        [LogicName("系统标识")] public long? SystemSign_ID { get; set; }
        [LogicName("提货方式")] public NamedValue<提货方式>? TakeGoods_Type { get; set; }
        [LogicName("单据号")] public long? TransferBillID { get; set; }
        [LogicName("单据类型")] public NamedValue<单据类型>? TransferBillType { get; set; }
        [LogicName("运费结算单ID")] public long? TransferFeeCheckOut_ID { get; set; }
        [LogicName("运输基数")] public Money<decimal>? TransitBase { get; set; }
        [LogicName("运输方式ID")] public long? TransportType_ID { get; set; }
        /// <summary>
        /// Three quantity fields share one label; only the names WrappageAllNum, Wrappage2AllNum
        /// and Wrappage3AllNum tell them apart.
        /// </summary>
        [LogicName("包装物数量")] public Money<decimal>? Wrappage2AllNum { get; set; }
        [LogicName("包装物数量")] public Money<decimal>? Wrappage3AllNum { get; set; }
        [LogicName("包装物数量")] public Money<decimal>? WrappageAllNum { get; set; }
        /// <summary>
        /// These four carry NonDmoProperty and no join, unlike the properties around them, so
        /// nothing in this class fills them.
        /// </summary>
        [LogicName("承运司机电话"), NonDmoProperty] public string TransferCar_DriverTel { get; set; }
        [LogicName("承运车辆"), NonDmoProperty] public string TransferCar_Name { get; set; }
        [LogicName("承运商"), NonDmoProperty] public string TransferCarrying_Name { get; set; }
        [LogicName("承运司机"), NonDmoProperty] public string TransferDriver { get; set; }
        /// <summary>
        /// Read from Store's Organization_ID by Store_ID, so it follows Store_ID just as Store_Name
        /// does.
        /// </summary>
        [LogicName("仓库组织"), ReferenceTo(typeof(Store), "Organization_ID"), Join("Store_ID", "ID")] public long? Store_Organization_ID { get; set; }

        /// <summary>
        /// Starts empty, so a new bill can take rows without a null check. Each row's
        /// SaleOutStore_ID has to equal this bill's ID for the declared join to pair them.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(SaleOutStore_Detail)), Join("ID", "SaleOutStore_ID")]
        public List<SaleOutStore_Detail> Details { get; set; } = new List<SaleOutStore_Detail>();
    }

    /// <summary>销售出库单明细</summary>
    [Serializable, DFClass, LogicName("销售出库单明细")]
    public class SaleOutStore_Detail : Base
    {
        /// <summary>
        /// Per-row counterparts of the header's AlreadyCovMoneys and AlreadyCovNums, stored as
        /// given and not updated by this class.
        /// </summary>
        [LogicName("已转金额")] public Money<金额>? AlreadyCovMoney { get; set; }
        [LogicName("已转数量")] public Money<decimal>? AlreadyCovNum { get; set; }
        [LogicName("销售底价ID")] public long? BasePrice_ID { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        /// <summary>
        /// Read from BatchNo's Name by BatchNo_ID and shares that field's label, so only the
        /// property name marks which one is text.
        /// </summary>
        [LogicName("批号"), ReferenceTo(typeof(BatchNo), "Name"), Join("BatchNo_ID", "ID")]
        public string BatchNo_Name { get; set; }
        [LogicName("生产日期")] public DateTime? BeginProduceTime { get; set; }
        [LogicName("单据状态")] public NamedValue<单据状态> BillState { get; set; }
        [LogicName("货位")] public string CargoSpace { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        /// <summary>
        /// Nullable, so a row can be marked neither as a gift nor as not a gift; code reading it
        /// has to handle null apart from false.
        /// </summary>
        [LogicName("赠品")] public bool? IsPresent { get; set; }
        /// <summary>
        /// Actual and planned figures are separate fields: MainUnitNum beside PlanMainUnitNum,
        /// SecondaryUnit1Num beside PlanSecondaryUnit1Num, and UnitNum beside Order_DetailUnitNum.
        /// Nothing here compares them.
        /// </summary>
        [LogicName("数量")] public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("销售订单明细")] public long? Order_DetailID { get; set; }
        [LogicName("计划报价数量")] public Money<decimal>? Order_DetailUnitNum { get; set; }
        [LogicName("计划数量")] public Money<decimal>? PlanMainUnitNum { get; set; }
        [LogicName("计划件数")] public Money<decimal>? PlanSecondaryUnit1Num { get; set; }
        [LogicName("政策单价")] public Money<decimal>? PolicyPrice { get; set; }
        /// <summary>
        /// Price, PolicyPrice and SaleOfferPrice are separate price fields, and Money, Rebate and
        /// RebatedMoney are all stored. For example, with Money 100 and Rebate 5, nothing in this
        /// class sets RebatedMoney.
        /// </summary>
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("促销单ID")] public long? PriceBill_ID { get; set; }
        [LogicName("折扣")] public Money<decimal>? Rebate { get; set; }
        [LogicName("折扣后金额")] public Money<金额>? RebatedMoney { get; set; }
        [LogicName("摘要")] public string Remark { get; set; }
        [LogicName("销售报价")] public Money<decimal>? SaleOfferPrice { get; set; }
        [LogicName("出库单号")] public long? SaleOutStore_ID { get; set; }
        [LogicName("辅单位数量")] public Money<decimal>? SecondaryUnit1Num { get; set; }
        /// <summary>
        /// ShareExpense and TransitBase are kept per row; the header's own TransitBase is a
        /// separate field that this class does not sum from rows.
        /// </summary>
        [LogicName("运费单价")] public Money<decimal>? ShareExpense { get; set; }
        [LogicName("工艺描述")] public string TechnicalDescribe { get; set; }
        [LogicName("运输基数")] public Money<decimal>? TransitBase { get; set; }
        /// <summary>
        /// A free string naming the quoting unit for UnitNum, not joined to the goods' main or
        /// secondary unit.
        /// </summary>
        [LogicName("报价单位")] public string Unit { get; set; }
        [LogicName("报价数量")] public Money<decimal>? UnitNum { get; set; }
    }
}
