/*
 * Exposes sale-out-store bills as a read-only view model: CreateView builds a SELECT over the
 * SaleOutStore type under the alias "SaleOutStore" and projects its columns, each under an alias
 * equal to a property name declared below. The view also adds two constant placeholder columns.
 * The properties fall into two groups. Plain properties receive the projected columns by matching
 * name. Properties carrying ReferenceTo and Join attributes name a related type, a field on it and
 * a pair of join columns, so their values come from Buyer, HeadOffice, Store, Order, Staff, Car
 * and other types.
 */
using System;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.UseCar.BO.Views
{
    /// <summary>
    /// 销售出库单_视图 
    /// </summary>
    [DFClass]
    [Forks.EnterpriseServices.LogicName("销售出库单_视图")]
    [Forks.EnterpriseServices.DomainObjects2.MapToView]
    public class SaleOutStore_View : FendaVan.WebPluginFramework.ICreateView
    {
        #region "ICreateView 成员"

        /// <summary>
        /// Builds the view's SQL. The base query comes from DQueryDom over one aliased type, and
        /// each column is then appended by hand. No filter or extra join is added here, so the row
        /// set is whatever the built query yields for SaleOutStore. Joins for the referenced
        /// properties are declared only through attributes.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // The alias "SaleOutStore" prefixes every column expression below, so renaming it
            // means changing all of them together.
            var join = new JoinAlias("SaleOutStore", typeof(FendaVan.Sale.BO.SaleOutStore));
            var q = new DQueryDom(join);
            // The explicit cast throws InvalidCastException at run time if Build returns any
            // ISqlDom other than a SelectDom. The Columns collection used below exists only on
            // SelectDom.
            var d = (Forks.EnterpriseServices.SqlDoms.SelectDom)q.Build();
            // Each alias must equal the name of a property on this class for the value to land in
            // it. For example, "SaleOutStore.Buyer_ID" aliased "Buyer_ID" fills the Buyer_ID
            // property.
            d.Columns.AddExpression("SaleOutStore.Buyer_ID", "Buyer_ID");
            d.Columns.AddExpression("SaleOutStore.Car_ID", "Car_ID");
            d.Columns.AddExpression("SaleOutStore.LoadTime", "LoadTime");
            d.Columns.AddExpression("SaleOutStore.Store_ID", "Store_ID");
            d.Columns.AddExpression("SaleOutStore.Order_ID", "Order_ID");
            d.Columns.AddExpression("SaleOutStore.OrderTime", "OrderTime");
            d.Columns.AddExpression("SaleOutStore.Staff_ID2", "Staff_ID2");
            d.Columns.AddExpression("SaleOutStore.BillState", "BillState");
            d.Columns.AddExpression("SaleOutStore.DriverTel", "DriverTel");
            d.Columns.AddExpression("SaleOutStore.HeadOffice_ID", "HeadOffice_ID");
            d.Columns.AddExpression("SaleOutStore.Contract_ID", "Contract_ID");
            d.Columns.AddExpression("SaleOutStore.TransportType_ID", "TransportType_ID");
            d.Columns.AddExpression("SaleOutStore.ArriveTime", "ArriveTime");
            d.Columns.AddExpression("SaleOutStore.DeliverAddress", "DeliverAddress");
            d.Columns.AddExpression("SaleOutStore.SystemSign_ID", "SystemSign_ID");
            d.Columns.AddExpression("SaleOutStore.Staff_ID3", "Staff_ID3");
            d.Columns.AddExpression("SaleOutStore.CheckOutManner_ID", "CheckOutManner_ID");
            d.Columns.AddExpression("SaleOutStore.CheckOutSettledDate", "CheckOutSettledDate");
            d.Columns.AddExpression("SaleOutStore.Summary", "Summary");
            d.Columns.AddExpression("SaleOutStore.MainUnitNums", "MainUnitNums");
            d.Columns.AddExpression("SaleOutStore.SecondaryUnit1Nums", "SecondaryUnit1Nums");
            d.Columns.AddExpression("SaleOutStore.PlanMainUnitNums", "PlanMainUnitNums");
            d.Columns.AddExpression("SaleOutStore.PlanSecondaryUnit1Nums", "PlanSecondaryUnit1Nums");
            d.Columns.AddExpression("SaleOutStore.CarLoading_ID", "CarLoading_ID");
            d.Columns.AddExpression("SaleOutStore.TransferFeeCheckOut_ID", "TransferFeeCheckOut_ID");
            d.Columns.AddExpression("SaleOutStore.TakeGoods_Type", "TakeGoods_Type");
            d.Columns.AddExpression("SaleOutStore.InnerTransferOut_ID", "InnerTransferOut_ID");
            d.Columns.AddExpression("SaleOutStore.InnerTransferOut_IDs", "InnerTransferOut_IDs");
            d.Columns.AddExpression("SaleOutStore.NullifyUserID", "NullifyUserID");
            d.Columns.AddExpression("SaleOutStore.NullifyDate", "NullifyDate");
            d.Columns.AddExpression("SaleOutStore.AlreadyCovNums", "AlreadyCovNums");
            d.Columns.AddExpression("SaleOutStore.AlreadyCovMoneys", "AlreadyCovMoneys");
            d.Columns.AddExpression("SaleOutStore.SaleOutStoreType", "SaleOutStoreType");
            d.Columns.AddExpression("SaleOutStore.Carrying_ID", "Carrying_ID");
            d.Columns.AddExpression("SaleOutStore.CarLoading_CarID", "CarLoading_CarID");
            d.Columns.AddExpression("SaleOutStore.CarLoadingDriver", "CarLoadingDriver");
            d.Columns.AddExpression("SaleOutStore.CarLoadingDriverTel", "CarLoadingDriverTel");
            d.Columns.AddExpression("SaleOutStore.BillType", "BillType");
            d.Columns.AddExpression("SaleOutStore.BuyerOrder_ID", "BuyerOrder_ID");
            d.Columns.AddExpression("SaleOutStore.TransferBillType", "TransferBillType");
            d.Columns.AddExpression("SaleOutStore.TransferBillID", "TransferBillID");
            d.Columns.AddExpression("SaleOutStore.Dept_ID", "Dept_ID");
            d.Columns.AddExpression("SaleOutStore.CheckDate", "CheckDate");
            d.Columns.AddExpression("SaleOutStore.FinishDate", "FinishDate");
            d.Columns.AddExpression("SaleOutStore.CreateUser_ID", "CreateUser_ID");
            d.Columns.AddExpression("SaleOutStore.ModifyUser_ID", "ModifyUser_ID");
            d.Columns.AddExpression("SaleOutStore.CheckUser_ID", "CheckUser_ID");
            d.Columns.AddExpression("SaleOutStore.FinishUser_ID", "FinishUser_ID");
            d.Columns.AddExpression("SaleOutStore.Staff_ID", "Staff_ID");
            d.Columns.AddExpression("SaleOutStore.PrintDegree", "PrintDegree");
            d.Columns.AddExpression("SaleOutStore.LockReason", "LockReason");
            d.Columns.AddExpression("SaleOutStore.RowVersion", "RowVersion");
            d.Columns.AddExpression("SaleOutStore.IsLocked", "IsLocked");
            d.Columns.AddExpression("SaleOutStore.Remark", "Remark");
            d.Columns.AddExpression("SaleOutStore.CreateDate", "CreateDate");
            d.Columns.AddExpression("SaleOutStore.ModifyDate", "ModifyDate");
            d.Columns.AddExpression("SaleOutStore.Labels", "Labels");
            d.Columns.AddExpression("SaleOutStore.ID", "ID");
            // TransitBase is projected like the other columns and lands in the plain TransitBase
            // property declared further down.
            d.Columns.AddExpression("SaleOutStore.TransitBase", "TransitBase");  //新增运输基数
            // These two columns carry constants rather than table data: every row gets SQL null
            // for Car_ID_Tmp and an empty string for Car_Name_Tmp. This gives the two temporary
            // properties matching columns without reading anything from the table.
            d.Columns.AddExpression("null", "Car_ID_Tmp");
            d.Columns.AddExpression("''", "Car_Name_Tmp");

            // The SelectDom is returned with the columns appended above.
            return d;
        }


        /// <summary>
        /// Always null when read from the view, because its column is the literal null projected in
        /// CreateView. Any other value has to be assigned in code.
        /// </summary>
        public long? Car_ID_Tmp { get; set; }

        /// <summary>
        /// Always an empty string when read from the view, for the same reason as Car_ID_Tmp: its
        /// column is the literal ''.
        /// </summary>
        public string Car_Name_Tmp { get; set; }

        /// <summary>
        /// This join runs in the reverse direction: this row's ID is matched to SaleOutStore_ID on
        /// the detail type. The value is taken from the detail's CarLoading_ID, which is separate
        /// from the bill's own CarLoading_ID column.
        /// </summary>
        [LogicName("装车单号")]
        [ReferenceTo(typeof(CarLoading_BillDetail), "CarLoading_ID")]
        [Join("ID", "SaleOutStore_ID")]
        public long? CarLoading_ID2 { get; set; }

        /// <summary>
        /// Every Buyer_* reference here joins this row's Buyer_ID to Buyer.ID and reads one Buyer
        /// field. If Buyer_ID changes, all of them follow together.
        /// </summary>
        [LogicName("${购货客户}编号")]
        [Join("Buyer_ID", "ID")]
        [ReferenceTo(typeof(Buyer), "Code")]
        public string Buyer_Code { get; set; }


        [LogicName("${购货客户}名称")]
        [ReferenceTo(typeof(Buyer), "Name")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }

        [LogicName("${购货客户}标签")]
        [ReferenceTo(typeof(Buyer), "Labels")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_Labels { get; set; }

        [LogicName("${购货客户}所属机构")]
        [ReferenceTo(typeof(Buyer), "Organization_ID")]
        [Join("Buyer_ID", "ID")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// The HeadOffice references join HeadOffice_ID to HeadOffice.ID, the same way the Buyer
        /// references join through Buyer_ID.
        /// </summary>
        [LogicName("往来客户编号")]
        [ReferenceTo(typeof(HeadOffice), "Code")]
        [Join("HeadOffice_ID", "ID")]
        public string HeadOffice_Code { get; set; }


        [LogicName("往来客户名称")]
        [ReferenceTo(typeof(HeadOffice), "Name")]
        [Join("HeadOffice_ID", "ID")]
        public string HeadOffice_Name { get; set; }

        /// <summary>
        /// Both join columns are HeadOffice_ID, so the balance row is found by its HeadOffice_ID
        /// field rather than by its own ID.
        /// </summary>
        [LogicName("往来客户往来余额")]
        [ReferenceTo(typeof(HeadOfficeBalances), "Balance")]
        [Join("HeadOffice_ID", "HeadOffice_ID")]
        public Money<金额>? HeadOffice_Balance { get; set; }

        /// <summary>
        /// No ReferenceTo, no Join and no projected column feed this property, so the view never
        /// fills it. Its value exists only if code assigns it after loading.
        /// </summary>
        [LogicName("往来客户未入帐金额")]
        [DmoVersion(Ignore = true)]
        [NonDmoProperty]
        public Money<金额>? HeadOffice_WillAddToBalance { get; set; }

        /// <summary>
        /// Reads AccountingUnit_ID from the linked Order. The next property reads the name from the
        /// same join, even though both carry the same logic name.
        /// </summary>
        [LogicName("对应订单上的会计单位")]
        [ReferenceTo(typeof(Order), "AccountingUnit_ID")]
        [Join("Order_ID", "ID")]
        public long? AccountingUnit_ID { get; set; }


        [LogicName("对应订单上的会计单位")]
        [ReferenceTo(typeof(Order), "AccountingUnit_Name")]
        [Join("Order_ID", "ID")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// This accounting unit comes from the Store through Store_ID. It is a different source
        /// from the Order-based AccountingUnit_ID above, so the two can differ on the same row.
        /// </summary>
        [LogicName("仓库所属会计单位")]
        [ReferenceTo(typeof(Store), "AccountingUnit_ID")]
        [Join("Store_ID", "ID")]
        public long? Store_AccountingUnit_ID { get; set; }

        [LogicName("往来客户所属机构")]
        [ReferenceTo(typeof(HeadOffice), "Organization_ID")]
        [Join("HeadOffice_ID", "ID")]
        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// The classification ID and name are both read from Buyer through Buyer_ID, not through a
        /// separate classification type.
        /// </summary>
        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        [ReferenceTo(typeof(Buyer), "BuyerClass_ID")]
        [Join("Buyer_ID", "ID")]
        public long? Buyer_BuyerClass_ID { get; set; }

        [LogicName("客户分类名称")]
        [ReferenceTo(typeof(Buyer), "BuyerClass_Name")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_BuyerClass_Name { get; set; }

        [LogicName("${购货客户}联系人")]
        [ReferenceTo(typeof(Buyer), "LinkManName")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_LinkManName { get; set; }

        /// <summary>
        /// Despite having no Buyer_ prefix, ShopNumber comes from Buyer.ShopNumber through the
        /// Buyer_ID join.
        /// </summary>
        [LogicName("门店编号")]
        [ReferenceTo(typeof(Buyer), "ShopNumber")]
        [Join("Buyer_ID", "ID")]
        public string ShopNumber { get; set; }

        [LogicName("${购货客户}地址")]
        [ReferenceTo(typeof(Buyer), "Address")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_Address { get; set; }

        [LogicName("${购货客户}电话")]
        [ReferenceTo(typeof(Buyer), "Tel")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_Tel { get; set; }

        /// <summary>
        /// A plain column property fed by the TransitBase projection in CreateView. It has no join.
        /// </summary>
        [LogicName("运输基数")]
        public Money<decimal>? TransitBase { get; set; }

        /// <summary>
        /// Zone_ID and Zone_Name are read from Buyer as well, so a bill's region is the buyer's
        /// region.
        /// </summary>
        [LogicName("地区ID")]
        [ReferenceTo(typeof(Buyer), "Zone_ID")]
        [Join("Buyer_ID", "ID")]
        public long? Zone_ID { get; set; }


        [LogicName("地区")]
        [ReferenceTo(typeof(Buyer), "Zone_Name")]
        [Join("Buyer_ID", "ID")]
        public string Zone_Name { get; set; }

        [LogicName("运输方式")]
        [ReferenceTo(typeof(TransportType), "Name")]
        [Join("TransportType_ID", "ID")]
        public string TransportType_Name { get; set; }

        /// <summary>
        /// Car_Name resolves through Car_ID. CarLoading_Name further down resolves through
        /// CarLoading_CarID, so the two vehicle names can differ even though they share a logic
        /// name.
        /// </summary>
        [LogicName("运输车辆")]
        [ReferenceTo(typeof(Car), "Name")]
        [Join("Car_ID", "ID")]
        public string Car_Name { get; set; }

        [LogicName("仓库")]
        [ReferenceTo(typeof(Store), "Name")]
        [Join("Store_ID", "ID")]
        public string Store_Name { get; set; }

        /// <summary>
        /// Copies the Store's AllowNegativeStorage flag onto each row. It is nullable, so it reads
        /// null when no Store matches.
        /// </summary>
        [LogicName("允许负库存")]
        [ReferenceTo(typeof(Store), "AllowNegativeStorage")]
        [Join("Store_ID", "ID")]
        public bool? Store_AllowNegativeStorage { get; set; }

        [LogicName("仓库所属机构")]
        [ReferenceTo(typeof(Store), "Organization_ID")]
        [Join("Store_ID", "ID")]
        public long? Store_Organization_ID { get; set; }

        /// <summary>
        /// Staff is joined three times through different columns: Staff_ID2 here, Staff_ID3 for
        /// Staff_Name3 and Staff_ID for Staff_Name.
        /// </summary>
        [LogicName("送货人员")]
        [ReferenceTo(typeof(Staff), "Name")]
        [Join("Staff_ID2", "ID")]
        public string Staff_Name2 { get; set; }

        [LogicName("订单金额")]
        [ReferenceTo(typeof(Order), "Money")]
        [Join("Order_ID", "ID")]
        public Money<金额>? Order_Money { get; set; }

        /// <summary>
        /// Like CarLoading_ID2, this is a reverse join: this row's ID is matched to SaleOutStore_ID
        /// on AccountBill_Detail.
        /// </summary>
        [LogicName("帐单号")]
        [ReferenceTo(typeof(AccountBill_Detail), "AccountBill_ID")]
        [Join("ID", "SaleOutStore_ID")]
        public long? AccountBill_ID { get; set; }

        [LogicName("订单上约定结算方式名称")]
        [DFPrompt("约定结算方式")]
        [Join("Order_ID", "ID")]
        [ReferenceTo(typeof(Order), "CheckOutManner_Name")]
        public string Order_CheckOutManner_Name { get; set; }

        [LogicName("司机")]
        [ReferenceTo(typeof(Staff), "Name")]
        [Join("Staff_ID3", "ID")]
        public string Staff_Name3 { get; set; }

        /// <summary>
        /// Joins on Buyer_ID on both sides, so the code is looked up by the buyer alone and not by
        /// goods.
        /// </summary>
        [LogicName("客户对应码")]
        [ReferenceTo(typeof(BuyerGoodsCode_Buyer), "BuyerCode")]
        [Join("Buyer_ID", "Buyer_ID")]
        public string BuyerCode { get; set; }

        /// <summary>
        /// Resolves the user name from NullifyUserID.
        /// </summary>
        [LogicName("设置作废用户")]
        [DFPrompt("作废用户名称")]
        [Join("NullifyUserID", "ID")]
        [ReferenceTo(typeof(FendaVan.WebPluginFramework.WpfUser), "Name")]
        public string NullifyUser_Name { get; set; }

        [LogicName("约定结算方式")]
        [Join("CheckOutManner_ID", "ID")]
        [ReferenceTo(typeof(CheckOutManner), "Name")]
        public string CheckOutManner_Name { get; set; }

        /// <summary>
        /// Resolves through CarLoading_CarID, not through Car_ID; see Car_Name above.
        /// </summary>
        [LogicName("运输车辆")]
        [Join("CarLoading_CarID", "ID")]
        [ReferenceTo(typeof(Car), "Name")]
        public string CarLoading_Name { get; set; }

        [LogicName("承运方")]
        [Join("Carrying_ID", "ID")]
        [ReferenceTo(typeof(Carrying), "Name")]
        public string Carrying_Name { get; set; }
        #endregion

        #region "字段"

        /// <summary>
        /// The plain properties from here on are filled by the same-named aliases projected in
        /// CreateView. Adding one means adding a matching AddExpression.
        /// </summary>
        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }

        [LogicName("运输车辆")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// LoadTime is non-nullable, so a null column value cannot be represented here.
        /// </summary>
        [LogicName("发货时间")]
        [AsBillDate]
        public DateTime LoadTime { get; set; }

        [LogicName("仓库")]
        public long? Store_ID { get; set; }

        [DFPrompt("订单号")]
        [LogicName("销售订单ID")]
        public long? Order_ID { get; set; }


        /// <summary>
        /// The field is initialised when the object is constructed. An instance whose OrderTime is
        /// never assigned therefore reports its creation time instead of DateTime.MinValue.
        /// </summary>
        private DateTime mOrderTime = DateTime.Now;

        [LogicName("订货时间")]
        public DateTime OrderTime
        {
            get { return mOrderTime; }
            set { mOrderTime = value; }
        }

        [LogicName("送货人员")]
        public long? Staff_ID2 { get; set; }

        /// <summary>
        /// BillState is a non-nullable NamedValue, unlike TakeGoods_Type, SaleOutStoreType,
        /// BillType and TransferBillType, which are nullable.
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<NameValueTemplate.单据状态> BillState { get; set; }

        [LogicName("车辆电话")]
        public string DriverTel { get; set; }

        [LogicName("往来客户ID")]
        [DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }

        [LogicName("销售合同ID")]
        [DFPrompt("合同号")]
        public long? Contract_ID { get; set; }

        [LogicName("运输方式ID")]
        [DFPrompt("运输方式")]
        public long? TransportType_ID { get; set; }

        [LogicName("到货时间")]
        public DateTime ArriveTime { get; set; }

        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        [LogicName("系统标识")]
        public long? SystemSign_ID { get; set; }

        /// <summary>
        /// Sits among the plain fields but is a joined reference: it reads SystemSign.Name through
        /// SystemSign_ID and has no projected column of its own.
        /// </summary>
        [LogicName("系统标识")]
        [ReferenceTo(typeof(SystemSign), "Name")]
        [Join("SystemSign_ID", "ID")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// Reads the organization from SystemSign through the same SystemSign_ID join.
        /// </summary>
        [LogicName("系统标识所属机构")]
        [ReferenceTo(typeof(SystemSign), "Organization_ID")]
        [Join("SystemSign_ID", "ID")]
        public long? SystemSign_Organization_ID { get; set; }

        [LogicName("司机ID")]
        [DFPrompt("司机")]
        public long? Staff_ID3 { get; set; }

        [LogicName("约定结算方式ID")]
        [DFPrompt("约定结算方式")]
        public long? CheckOutManner_ID { get; set; }

        [LogicName("约定结算日期")]
        public DateTime? CheckOutSettledDate { get; set; }

        [LogicName("摘要")]
        public string Summary { get; set; }

        [DFPrompt("数量")]
        [LogicName("主单位数量")]
        public Money<decimal>? MainUnitNums { get; set; }

        [LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Nums { get; set; }

        [LogicName("计划主单位数量")]
        [DFPrompt("计划数量")]
        public Money<decimal>? PlanMainUnitNums { get; set; }

        [LogicName("计划辅数量")]
        public Money<decimal>? PlanSecondaryUnit1Nums { get; set; }

        [DFPrompt("装车单号")]
        [LogicName("装车单ID")]
        public long? CarLoading_ID { get; set; }

        [DFPrompt("运费结算单")]
        [LogicName("运费结算单ID")]
        public long? TransferFeeCheckOut_ID { get; set; }

        [LogicName("提货方式")]
        public NamedValue<FendaVan.Sale.NamedValueTemplate.提货方式>? TakeGoods_Type { get; set; }

        [LogicName("内部转出单ID")]
        public long? InnerTransferOut_ID { get; set; }

        /// <summary>
        /// InnerTransferOut_IDs is a string column, separate from the numeric InnerTransferOut_ID
        /// above, and is projected on its own.
        /// </summary>
        [LogicName("内部转出单")]
        public string InnerTransferOut_IDs { get; set; }

        [DFPrompt("设置作废用户")]
        [LogicName("作废用户ID")]
        public long? NullifyUserID { get; set; }

        [DFPrompt("作废时间")]
        [LogicName("点击作废时间")]
        public DateTime? NullifyDate { get; set; }

        [DFPrompt("已转数量")]
        [LogicName("已转数量")]
        public Money<decimal>? AlreadyCovNums { get; set; }

        [DFPrompt("已转金额")]
        [LogicName("已转金额")]
        public Money<金额>? AlreadyCovMoneys { get; set; }

        [LogicName("出库单类型")]
        public NamedValue<FendaVan.Sale.NamedValueTemplate.出库单类型>? SaleOutStoreType { get; set; }

        [LogicName("承运方")]
        public long? Carrying_ID { get; set; }

        [LogicName("运输车辆")]
        public long? CarLoading_CarID { get; set; }

        [LogicName("承运人")]
        public string CarLoadingDriver { get; set; }

        [LogicName("司机电话")]
        public string CarLoadingDriverTel { get; set; }

        [LogicName("单据类型")]
        public NamedValue<FendaVan.Sale.NamedValueTemplate.单据类型_Sale>? BillType { get; set; }

        [LogicName("客户订单号")]
        public string BuyerOrder_ID { get; set; }

        /// <summary>
        /// TransferBillType uses the shared template type, while BillType above uses the
        /// sale-specific one. Both are projected as separate columns.
        /// </summary>
        [LogicName("单据类型")]
        public NamedValue<NameValueTemplate.单据类型>? TransferBillType { get; set; }

        [LogicName("单据号")]
        public long? TransferBillID { get; set; }

        /// <summary>
        /// Dept_ID is a non-nullable long, so it defaults to 0 rather than null, unlike most IDs
        /// here.
        /// </summary>
        [DFPrompt("部门")]
        [LogicName("部门ID")]
        public long Dept_ID { get; set; }

        [LogicName("审核时间")]
        public DateTime? CheckDate { get; set; }

        [LogicName("完毕时间")]
        public DateTime? FinishDate { get; set; }

        [DFPrompt("创建人")]
        [LogicName("创建人ID")]
        public long? CreateUser_ID { get; set; }

        [DFPrompt("修改人")]
        [LogicName("修改人ID")]
        public long? ModifyUser_ID { get; set; }

        [DFPrompt("审核人")]
        [LogicName("审核人ID")]
        public long? CheckUser_ID { get; set; }

        [DFPrompt("完毕人")]
        [LogicName("完毕人ID")]
        public long? FinishUser_ID { get; set; }

        [DFPrompt("经办人")]
        [LogicName("经办人ID")]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// Another joined reference kept in the fields region: it resolves the handler's name
        /// through Staff_ID.
        /// </summary>
        [LogicName("经办人")]
        [ReferenceTo(typeof(Staff), "Name")]
        [Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }

        [DmoVersion(Ignore = true)]
        [LogicName("打印次数")]
        public int? PrintDegree { get; set; }

        [LogicName("锁定原因")]
        public string LockReason { get; set; }

        /// <summary>
        /// RowVersion is a non-nullable int projected straight from the table.
        /// </summary>
        [LogicName("更新版本")]
        public int RowVersion { get; set; }

        /// <summary>
        /// IsLocked is shown as "是" or "否" through the bool display formatter.
        /// </summary>
        [LogicName("锁定")]
        [DFBoolDisplayFormatter("是", "否")]
        public bool IsLocked { get; set; }

        /// <summary>
        /// Remark and Summary carry the same logic name but are separate projected columns.
        /// </summary>
        [LogicName("摘要")]
        public string Remark { get; set; }

        [LogicName("创建时间")]
        public DateTime? CreateDate { get; set; }

        [LogicName("修改时间")]
        [DmoVersion(Ignore = true)]
        public DateTime? ModifyDate { get; set; }

        [LogicName("标签")]
        public string Labels { get; set; }

        /// <summary>
        /// ID is this row's key. CarLoading_ID2 and AccountBill_ID join on it in reverse, matching
        /// it to SaleOutStore_ID on their detail types.
        /// </summary>
        [LogicName("ID")]
        public long ID { get; set; }
        #endregion "字段"
    }
}
