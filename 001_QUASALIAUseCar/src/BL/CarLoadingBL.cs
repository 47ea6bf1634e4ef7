/*
 * Implements the business rules for CarLoading bills, which gather sale-out, transfer-out and
 * other-out bills onto one vehicle. Overrides of the BillBL save, check, uncheck, nullify and
 * delete steps keep the linked outbound bills stamped with this loading's carrier, car and staff,
 * and write a SaleFlow row for each step through SetSaleFlow, which traces each detail back to its
 * origin flow state. Helper methods refresh the detail rows from their source bills and fill
 * delivery order from send lines, and they build new loadings from lists of sale-out IDs. Static
 * builders return LoadArguments queries over CarLoadingGoodsDetails_View for printed reports.
 * ValidateCanPrint and CheckHeadOffice_BalanceIsEnough block printing when buyers' balances fail
 * the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QUASALIA.UseCar.BO;
using System.Collections;
using FendaVan.WebPluginFramework;
using System.Data.SqlClient;
using System.Data.OleDb;
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DomainObjects2;
using System.Data;
using Forks.EnterpriseServices.SqlDoms;
using QUASALIA.UseCar.BO.Views;
using System.Web.UI;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace QUASALIA.UseCar.BL
{
    /// <summary>
    /// Business logic for CarLoading. Most overrides run the base step first and then record a
    /// SaleFlow row for the action. doUnCheck is the exception: it reverts the linked outbound
    /// bills before calling the base.
    /// </summary>
    public class CarLoadingBL : BillBL<CarLoading>, ICarLoadingBL
    {

        /// <summary>
        /// SetSaleFlow uses dmo.ID as the BillID of the flow row, so it runs only after the base
        /// insert.
        /// </summary>
        protected override void doInsert(CarLoading dmo)
        {
            base.doInsert(dmo);
            //修改单据对应的出库销售单状态
            this.SetSaleFlow(dmo, FendaVan.Sale.NamedValueTemplate.单据操作.保存);
        }

        /// <summary>
        /// The flow row is written after the base delete with action 删除. For that action
        /// SetSaleFlow also calls UpdateDeleteSign on the bill's flow records.
        /// </summary>
        protected override void doDelete(CarLoading dmo)
        {
            base.doDelete(dmo);

            //修改单据对应的出库销售单状态

            this.SetSaleFlow(dmo, FendaVan.Sale.NamedValueTemplate.单据操作.删除);
        }

        /// <summary>
        /// Before every save, the car/plate pair is validated and the header's summary fields are
        /// rebuilt from the details. The car's capacity modulus is refreshed, and CarCubageDiff is
        /// derived last.
        /// </summary>
        protected override void BeforeSave(CarLoading dmo)
        {
            VarifyCarNumber(dmo);

            // Store lists, transit base, delivered flag and buyer count are recomputed from the
            // BillDetails collection on each save. This keeps them in step with whatever details
            // were added or removed.
            dmo.Store_IDs = dmo.BillDetails.Store_IDs;
            dmo.Store_Names = dmo.BillDetails.Store_Names;
            dmo.TransitBase = dmo.BillDetails.TransitBases;
            dmo.Delivered = dmo.BillDetails.Delivered;
            dmo.BuyerCount = dmo.BillDetails.BuyerCount;

            // This runs only when a car is set. If the car ID no longer loads, the modulus already
            // on the bill is kept.
            if (dmo.Car_ID != null)
            {
                Car car = BIFactory.Create<FendaVan.Sale.BL.ICarBL>(BCWrapClassType.Normal, this).Load(dmo.Car_ID.Value);
                if (car != null)
                    dmo.CarCapacityModulus = car.CarCapacityModulus;
            }
            base.BeforeSave(dmo);

            //这里算是手动触发触发器
            dmo.CarCubageDiff = (dmo.CarCapacityModulus ?? 0) - (dmo.TransitBase ?? 0);
        }

        /// <summary>
        /// On check, validates the plate and runs the base check. It then writes this loading's
        /// carrier, car, driver and staff onto every outbound bill listed in the details, and
        /// finally records a 审核 flow row.
        /// </summary>
        protected override void doCheck(CarLoading dmo)
        {
            VarifyCarNumber(dmo);
            base.doCheck(dmo);

            // The three outbound-bill BLs are created once and reused for every detail in the
            // loop.
            FendaVan.Sale.BL.ISaleOutStoreBL saleOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.ISaleOutStoreBL>(BCWrapClassType.Normal, this);
            FendaVan.Sale.BL.ITransferOutBL transferOutBL = BIFactory.Create<FendaVan.Sale.BL.ITransferOutBL>(BCWrapClassType.Normal, this);
            FendaVan.Sale.BL.IOtherOutStoreBL otherOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.IOtherOutStoreBL>(BCWrapClassType.Normal, this);
            foreach (var item in dmo.BillDetails)
            {
                // SaleOutStore_ID holds the source bill ID for all three detail types; BillType
                // decides which table it refers to. The .Value call requires that ID to be set for
                // these types.
                if (item.BillType != null && item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单)
                {
                    SaleOutStore saleOutStore = saleOutStoreBL.Load(item.SaleOutStore_ID.Value);
                    // A source bill that no longer loads is skipped without error, and the rest of
                    // the details are still processed.
                    if (saleOutStore == null) continue;
                    saleOutStore.Carrying_ID = dmo.Carrying_ID;
                    saleOutStore.TransferBillID = dmo.ID;
                    saleOutStore.TransferBillType = FendaVan.Sale.NamedValueTemplate.单据类型_Sale.装车单;
                    saleOutStore.Staff_ID2 = dmo.Staff_ID2;
                    saleOutStore.Car_ID = dmo.Car_ID;
                    saleOutStore.Car_Name = dmo.Car_Name;
                    // The sale-out bill's Car_Number receives the loading's Car_Name.
                    // VarifyCarNumber has already required Car_Name and Car_Number to match
                    // whenever a car is set and both are filled.
                    saleOutStore.Car_Number = dmo.Car_Name;
                    saleOutStore.DriverTel = dmo.DriverTel;

                    // The changed bill is registered on this.Session with AddUpdate, rather than
                    // saved through its own BL.
                    this.Session.AddUpdate(saleOutStore);
                }
                if (item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.调出单)
                {
                    TransferOut transferOut = transferOutBL.Load(item.SaleOutStore_ID.Value);
                    if (transferOut == null) continue;
                    transferOut.CarLoading_ID = dmo.ID;
                    transferOut.TransferBillID = dmo.ID;
                    transferOut.TransferBillType = FendaVan.Sale.NamedValueTemplate.单据类型_Sale.装车单;
                    transferOut.Staff_ID2 = dmo.Staff_ID2;
                    // TransferOut stores the car ID as text. A null car becomes "", and a car ID
                    // of 42 becomes "42".
                    transferOut.Car_ID = dmo.Car_ID == null ? "" : dmo.Car_ID.Value + "";
                    transferOut.Car_Number = dmo.Car_Name;

                    this.Session.AddUpdate(transferOut);
                }
                if (item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.其他出库单)
                {
                    OtherOutStore otherOutStore = otherOutStoreBL.Load(item.SaleOutStore_ID.Value);
                    if (otherOutStore != null)
                    {
                        // Only other-out bills also take the loading's Staff_ID. The other two
                        // types only get Staff_ID2.
                        otherOutStore.Staff_ID = dmo.Staff_ID;
                        otherOutStore.CarLoading_ID = dmo.ID;
                        otherOutStore.TransferBillID = dmo.ID;
                        otherOutStore.TransferBillType = FendaVan.Sale.NamedValueTemplate.单据类型_Sale.装车单;
                        otherOutStore.Staff_ID2 = dmo.Staff_ID2;
                        otherOutStore.Car_ID = dmo.Car_ID == null ? "" : dmo.Car_ID.Value + "";
                        otherOutStore.Car_Number = dmo.Car_Name;
                        this.Session.AddUpdate(otherOutStore);
                    }
                }
            }

            // The flow row is written after all linked bills are queued, using the 审核 action.
            this.SetSaleFlow(dmo, FendaVan.Sale.NamedValueTemplate.单据操作.审核);
        }

        /// <summary>
        /// Nullify runs the base step and then records a 作废 flow row for the bill.
        /// </summary>
        protected override void doNullify(CarLoading dmo)
        {
            base.doNullify(dmo);

            //修改单据对应的出库销售单状态
            this.SetSaleFlow(dmo, FendaVan.Sale.NamedValueTemplate.单据操作.作废);
        }

        /// <summary>
        /// Appends SaleFlow rows describing action on this loading. Each row carries the action,
        /// the current time, this bill's DmoTypeID and ID, and the origin bill type and flow state
        /// resolved for it. Money is the transit base, or 0 when unset. Origins come from the
        /// details through GetOriginBillInfos. When the details yield none, the header's
        /// OriginBillTypeId and OriginBillId are resolved instead.
        /// </summary>
        private void SetSaleFlow(CarLoading dmo, NamedValue<FendaVan.Sale.NamedValueTemplate.单据操作> action)
        {
            IList<Pair> originBillInfos = this.GetOriginBillInfos(dmo);
            bool hasSaleBillInfo = false;
            FendaVan.Sale.BL.ISaleFlowBL saleFlowBL = BIFactory.Create<FendaVan.Sale.BL.ISaleFlowBL>(BCWrapClassType.Normal, this);
            // The bill type stored in the flow is the DmoTypeID of the runtime type of dmo.
            short billType = (short)Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(dmo.GetType());
            if (originBillInfos.Count == 0)
            {
                if (dmo.OriginBillTypeId == null || dmo.OriginBillId == null)
                {
                    if (action == FendaVan.Sale.NamedValueTemplate.单据操作.保存 && hasSaleBillInfo)
                    {
                        dmo.OriginBillId = dmo.ID;
                        dmo.OriginBillTypeId = (short)Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(dmo.GetType());
                        this.Update(dmo);
                    }
                    else
                        return;
                }
                else if (dmo.OriginBillTypeId == null || dmo.OriginBillId == null)
                    return;
                else
                {
                    short? originBillType = null;
                    long originFlowStateId;
                    // If the header's origin bill has no SaleFlow record, or that record has no
                    // origin type, no row is written.
                    if (!this.TryGetOriginBillInfo(dmo.OriginBillTypeId, dmo.OriginBillId.Value, out originBillType, out originFlowStateId))
                        return;
                    saleFlowBL.Insert(new SaleFlow()
                    {
                        Action = action,
                        ActionTime = BLContext.Now,
                        BillID = dmo.ID,
                        BillType = billType,
                        SaleFlowState_ID = originFlowStateId,
                        OriginBillType_ID = originBillType,
                        AccountingUnitName = dmo.AccountingUnit_Name,
                        CarNumber = dmo.Car_Number,
                        DriverTel = dmo.DriverTel,
                        Money = dmo.TransitBase.HasValue ? dmo.TransitBase.Value.Value : 0,
                        Remark = dmo.Remark
                    });

                    // A delete also flags the flow records of this bill through UpdateDeleteSign.
                    if (action == FendaVan.Sale.NamedValueTemplate.单据操作.删除)
                        saleFlowBL.UpdateDeleteSign(billType, dmo.ID);
                }
            }
            {
                // One SaleFlow row is built per origin pair, and all of them are inserted in one
                // Insert call.
                SaleFlowCollection collection = new SaleFlowCollection();
                foreach (var item in originBillInfos)
                {
                    collection.Add(new SaleFlow()
                    {
                        Action = action,
                        ActionTime = BLContext.Now,
                        BillID = dmo.ID,
                        BillType = Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(dmo.GetType()),
                        SaleFlowState_ID = (long)item.Second,
                        OriginBillType_ID = (short?)item.First,
                        AccountingUnitName = dmo.AccountingUnit_Name,
                        CarNumber = dmo.Car_Number,
                        DriverTel = dmo.DriverTel,
                        Money = dmo.TransitBase.HasValue ? dmo.TransitBase.Value.Value : 0
                    });
                }
                saleFlowBL.Insert(collection);

                // Every row in the collection carries this loading's type and ID, so each
                // UpdateDeleteSign call targets the same bill.
                if (action == FendaVan.Sale.NamedValueTemplate.单据操作.删除)
                {
                    foreach (SaleFlow item in collection)
                    {
                        saleFlowBL.UpdateDeleteSign(item.BillType, item.BillID);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one (origin type, flow state ID) pair per detail whose OriginBillType is the
        /// SaleOutStore type and whose chain resolves through TryGetSaleOutStoreInfo. Details that
        /// fail to resolve add nothing. Pairs are not deduplicated, so two details reaching the
        /// same origin give two pairs and therefore two flow rows.
        /// </summary>
        private IList<Pair> GetOriginBillInfos(CarLoading dmo)
        {
            IList<Pair> infos = new List<Pair>();
            short? originBillType = dmo.OriginBillTypeId;
            // These start values are only placeholders. The out parameters of
            // TryGetSaleOutStoreInfo overwrite them before any pair is added.
            Int64 originBillId = dmo.OriginBillId ?? -1;
            foreach (var item in dmo.BillDetails)
            {
                // && short-circuits, so the sale-out lookup runs only for details of the
                // SaleOutStore type. For those, SaleOutStore_ID must be set.
                if (item.OriginBillType != null && item.OriginBillType == Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(SaleOutStore))
                    && this.TryGetSaleOutStoreInfo(item.SaleOutStore_ID.Value, out originBillType, out originBillId))
                {
                    infos.Add(new Pair(originBillType, originBillId));
                }
            }
            return infos;
        }

        /// <summary>
        /// 根据出库单的ID，找到它对应的来源单据的类型和ID
        /// </summary>
        private bool TryGetSaleOutStoreInfo(long id, out short? originTypeId, out long originBillId)
        {
            // Both outputs start at -1. Callers read them only when the method returns true.
            originTypeId = -1;
            originBillId = -1;
            // The catch below turns any exception in this block into false, including a failure to
            // create the BL.
            try//创建BL失败
            {
                FendaVan.Sale.BL.ISaleOutStoreBL saleOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.ISaleOutStoreBL>(BCWrapClassType.Normal, this);
                SaleOutStore saleOutStore = saleOutStoreBL.Load(id);
                if (saleOutStore == null)
                    return false;
                if (saleOutStore.OriginBillId == null || saleOutStore.OriginBillTypeId == null)
                    return false;
                originBillId = saleOutStore.OriginBillId.Value;
                originTypeId = saleOutStore.OriginBillTypeId;


                short? nextOriginTypeId;
                long nextOriginBillId;
                // Second hop: the sale-out bill's own origin is looked up in SaleFlow, and that
                // record's origin type and flow state become the result. If this hop fails, the
                // method returns false while the outputs still hold the first-hop values.
                if (!this.TryGetOriginBillInfo(originTypeId, originBillId, out nextOriginTypeId, out nextOriginBillId))
                    return false;

                originBillId = nextOriginBillId;
                originTypeId = nextOriginTypeId;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up the SaleFlow record of the bill (billType, billId). It returns that record's
        /// OriginBillType_ID through type and its SaleFlowState_ID through id. The result is false
        /// when no record exists or its origin type is null; in that case both outputs stay -1.
        /// </summary>
        private bool TryGetOriginBillInfo(short? billType, long billId, out short? type, out long id)
        {
            FendaVan.Sale.BL.ISaleFlowBL saleFlowBL = BIFactory.Create<FendaVan.Sale.BL.ISaleFlowBL>(BCWrapClassType.Normal, this);

            type = -1;
            id = -1;
            SaleFlow saleFlow = saleFlowBL.LoadFromBillInfo(billType, billId);
            if (saleFlow == null)
            {
                return false;
            }
            // id receives the flow state ID, not a bill ID. SetSaleFlow stores it as
            // SaleFlow_State_ID of the new rows.
            type = saleFlow.OriginBillType_ID;
            id = saleFlow.SaleFlowState_ID;
            if (type == null)
                return false;
            return true;
        }

        /// <summary>
        /// Throws when a car is chosen (non-null, non-zero Car_ID) and Car_Name and Car_Number are
        /// both present but differ. For example, Car_ID 5 with name "A" and number "B" throws. The
        /// same bill with a null Car_Number passes.
        /// </summary>
        private static void VarifyCarNumber(CarLoading dmo)
        {
            if (dmo.Car_ID != null && dmo.Car_ID.Value != 0)
            {
                if (dmo.Car_Name != null && dmo.Car_Number != null && dmo.Car_Number != dmo.Car_Name)
                {
                    throw new ApplicationException("指定运输车辆与车牌号不符！");
                }
            }
        }

        /// <summary>
        /// Reverses doCheck. For each detail it clears the loading links on the source bill, and
        /// only then runs the base uncheck and records a 撤销 flow row.
        /// </summary>
        protected override void doUnCheck(CarLoading dmo)
        {
            FendaVan.Sale.BL.ISaleOutStoreBL saleOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.ISaleOutStoreBL>(BCWrapClassType.Normal, this);
            FendaVan.Sale.BL.ITransferOutBL transferOutBL = BIFactory.Create<FendaVan.Sale.BL.ITransferOutBL>(BCWrapClassType.Normal, this);
            FendaVan.Sale.BL.IOtherOutStoreBL otherOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.IOtherOutStoreBL>(BCWrapClassType.Normal, this);
            foreach (var item in dmo.BillDetails)
            {
                if (item.BillType != null)
                {
                    if (item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单)
                    {
                        SaleOutStore saleOutStore = saleOutStoreBL.Load(item.SaleOutStore_ID.Value);
                        if (saleOutStore == null) continue;
                        // A sale-out bill already 已审核 or 已完毕 blocks the undo. The exception is
                        // raised before the base uncheck and before the flow row is written.
                        if (saleOutStore.BillState == FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核 || saleOutStore.BillState == FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)
                        {
                            throw new ApplicationException("装车单已发货，不允许撤销");
                        }
                        // Clears the carrier, transfer and car links that check stamped onto the
                        // sale-out bill.
                        saleOutStore.Carrying_ID = null;
                        saleOutStore.TransferBillID = null;
                        saleOutStore.TransferBillType = null;
                        saleOutStore.Staff_ID2 = null;
                        saleOutStore.Car_ID = null;
                        saleOutStore.Car_Number = null;
                        saleOutStore.DriverTel = null;

                        this.Session.AddUpdate(saleOutStore);
                    }

                    if (item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.调出单)
                    {
                        TransferOut transferOut = transferOutBL.Load(item.SaleOutStore_ID.Value);
                        if (transferOut == null) continue;

                        transferOut.CarLoading_ID = null;
                        transferOut.TransferBillID = null;
                        transferOut.TransferBillType = null;
                        transferOut.Staff_ID2 = null;
                        transferOut.Car_ID = null;
                        transferOut.Car_Number = null;

                        this.Session.AddUpdate(transferOut);
                    }

                    if (item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.其他出库单)
                    {
                        OtherOutStore otherOutStore = otherOutStoreBL.Load(item.SaleOutStore_ID.Value);
                        if (otherOutStore != null)
                        {
                            // Other-out bills also lose the Staff_ID that check copied onto them.
                            otherOutStore.Staff_ID = null;
                            otherOutStore.CarLoading_ID = null;
                            otherOutStore.TransferBillID = null;
                            otherOutStore.TransferBillType = null;
                            otherOutStore.Staff_ID2 = null;
                            otherOutStore.Car_ID = null;
                            otherOutStore.Car_Number = null;
                            this.Session.AddUpdate(otherOutStore);
                        }
                    }
                }
            }
            // The base uncheck runs only after every linked bill has been reverted without an
            // exception.
            base.doUnCheck(dmo);
            //修改单据对应的出库销售单状态
            this.SetSaleFlow(dmo, FendaVan.Sale.NamedValueTemplate.单据操作.撤销);
        }

        /// <summary> 设置对照指定的销售出库单的装车单的发货状态
        /// </summary>
        public void SetDeliveredState(long saleOutStoreID, bool delivered)
        {
            // Every loading whose details reference this sale-out bill gets the new Delivered
            // value. Each loading is loaded, changed and written with Session.Update one by one.
            IEnumerable<long> idCollection = this.LoadBySaleOutStoreID(saleOutStoreID);

            foreach (long id in idCollection)
            {
                CarLoading carLoading = this.Load(id);
                carLoading.Delivered = delivered;
                Session.Update(carLoading);
            }
        }

        /// <summary>根据销售出库单，查询出引用此订单的装车单
        /// </summary>
        private IEnumerable<long> LoadBySaleOutStoreID(long saleOutStoreID)
        {
            // Reads CarLoading_ID straight from the detail table, keeping only detail rows of type
            // 销售出库单 that point at this sale-out ID.
            DQueryDom dom = new DQueryDom(
                new JoinAlias(typeof(CarLoading_BillDetail))
                );
            dom.Columns.Add(DQSelectColumn.Field("CarLoading_ID"));
            dom.Where.Conditions.Add(
                DQCondition.EQ("SaleOutStore_ID", saleOutStoreID),
                DQCondition.EQ("BillType", FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单)
                );
            IList<long> ids = new List<Int64>();
            using (IDQDataReader reader = this.Session.ExecuteReader(dom))
            {
                while (reader.Read())
                {
                    // A loading with several details pointing at the same sale-out bill returns
                    // several rows. The Contains check keeps each loading ID once.
                    if (!ids.Contains((long)reader[0]))
                    {
                        ids.Add((long)reader[0]);
                    }
                }
            }
            return ids;
        }

        /// <summary>返回今天的装车单
        /// </summary>
        public CarLoading LoadTodayNoChecked(long car_ID)
        {
            // Matches loadings of this car that are still 未审核 and dated today. The range is
            // [Today, Today+1), so any time of day counts.
            DmoQuery dom = new DmoQuery(typeof(CarLoading));
            dom.Where.Conditions.Add(
                DQCondition.EQ("Car_ID", car_ID),
                DQCondition.EQ("BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.未审核),
                DQCondition.GreaterThanOrEqual("BillDate", BLContext.Today),
                DQCondition.LessThan("BillDate", BLContext.Today.AddDays(1))
                );
            return (CarLoading)this.Session.ExecuteScalar(dom);
        }

        /// <summary>修正明细表的出库销售单信息
        /// </summary>
        public void SetDetailOutStoreInfo(CarLoading dmo)
        {
            // Copies current values from each detail's source bill into the detail row. Only the
            // in-memory CarLoading changes; saving it is left to the caller, for example
            // InsertFromSaleOutStore or UpdateFromSaleOutStore.
            FendaVan.Sale.BL.ISaleOutStoreBL saleOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.ISaleOutStoreBL>(BCWrapClassType.Normal, this);
            FendaVan.Sale.BL.ITransferOutBL transferOutBL = BIFactory.Create<FendaVan.Sale.BL.ITransferOutBL>(BCWrapClassType.Normal, this);
            FendaVan.Sale.BL.IOtherOutStoreBL otherOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.IOtherOutStoreBL>(BCWrapClassType.Normal, this);
            foreach (var item in dmo.BillDetails)
            {
                // Details with no source ID or no BillType keep their stored values.
                if (item.SaleOutStore_ID != null)
                {
                    if (item.BillType != null)
                    {
                        if (item.BillType.HasValue && item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单)
                        {
                            SaleOutStore saleOutStore = saleOutStoreBL.Load(item.SaleOutStore_ID.Value);
                            if (saleOutStore != null)
                            {
                                // A sale-out source supplies quantities, planned quantities,
                                // buyer, staff, store, order, address, times, state and
                                // department.
                                item.TransitBase = saleOutStore.TransitBase;
                                item.MainUnitNums = saleOutStore.MainUnitNums;
                                item.SecondaryUnit1Nums = saleOutStore.SecondaryUnit1Nums;
                                item.PlanMainUnitNums = saleOutStore.PlanMainUnitNums;
                                item.PlanSecondaryUnit1Nums = saleOutStore.PlanSecondaryUnit1Nums;
                                item.Buyer_ID = saleOutStore.Buyer_ID;
                                item.Buyer_Code = saleOutStore.Buyer_Code;
                                item.Buyer_Name = saleOutStore.Buyer_Name;
                                item.Staff_ID = saleOutStore.Staff_ID;
                                item.Staff_Name = saleOutStore.Staff_Name;
                                item.Store_ID = saleOutStore.Store_ID;
                                item.Store_Name = saleOutStore.Store_Name;
                                item.Order_ID = saleOutStore.Order_ID;
                                item.DeliverAddress = saleOutStore.DeliverAddress;
                                item.OrderTime = saleOutStore.OrderTime;
                                item.LoadTime = saleOutStore.LoadTime;
                                item.BillState = saleOutStore.BillState;
                                item.Dept_ID = saleOutStore.Dept_ID;
                                item.Dept_Name = saleOutStore.Dept_Name;
                            }
                        }
                        else if (item.BillType.HasValue && item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.调出单)
                        {
                            TransferOut transferOut = transferOutBL.Load(item.SaleOutStore_ID.Value);
                            if (transferOut != null)
                            {
                                // A transfer-out source has no buyer, so the detail's buyer name
                                // and address are filled from the receiving store below.
                                item.Staff_ID = transferOut.Staff_ID;
                                item.Staff_Name = transferOut.Staff_Name;
                                item.OrderTime = transferOut.ApplyDate;
                                item.LoadTime = transferOut.TransferDate;
                                item.BillState = transferOut.BillState;
                                item.TransitBase = transferOut.TransitBase;
                                item.Dept_ID = transferOut.Dept_ID;
                                item.Dept_Name = transferOut.Dept_Name;

                                // Reads the receiving store's name and address from the Store
                                // table.
                                SetInStoreNameAndAdress(item);

                                item.Buyer_Name = transferOut.InStore_Name;
                                item.DeliverAddress = transferOut.InStore_Address;
                            }
                        }
                        else if (item.BillType.HasValue && item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.其他出库单)
                        {
                            OtherOutStore otherOutStore = otherOutStoreBL.Load(item.SaleOutStore_ID.Value);
                            if (otherOutStore != null)
                            {
                                // For other-out bills, AllNum fills MainUnitNums. The secondary
                                // and planned quantities are left as they were.
                                item.MainUnitNums = otherOutStore.AllNum;
                                item.Staff_ID = otherOutStore.Staff_ID;
                                item.Staff_Name = otherOutStore.Staff_Name;
                                item.Store_ID = otherOutStore.Store_ID;
                                item.Store_Name = otherOutStore.Store_Name;
                                item.BillState = otherOutStore.BillState;
                                item.Remark = otherOutStore.Remark;
                                item.Dept_ID = otherOutStore.Dept_ID;
                                item.Dept_Name = otherOutStore.Dept_Name;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>得到转储单的调入公司名称和地址
        /// </summary>
        public void SetInStoreNameAndAdress(CarLoading_BillDetail detail)
        {
            // Joins the TransferOut named by the detail's SaleOutStore_ID to the Store given by
            // its InStore_ID. Only the first row is read.
            JoinAlias transferOut = new JoinAlias(typeof(TransferOut));


            JoinAlias store = new JoinAlias(typeof(Store));
            DQueryDom dom = new DQueryDom(transferOut);
            // Because this is an inner join, a transfer with no matching store returns no row, and
            // the detail is left unchanged.
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(store), DQCondition.EQ(transferOut, "InStore_ID", store, "ID"));
            dom.Where.Conditions.Add(
                DQCondition.EQ(transferOut, "ID", detail.SaleOutStore_ID)
                );
            dom.Columns.Add(DQSelectColumn.Field("Name", store));
            dom.Columns.Add(DQSelectColumn.Field("Address", store));

            using (IDQDataReader reader = this.Session.ExecuteReader(dom))
            {
                if (reader.Read())
                {
                    detail.Buyer_Name = (string)reader[0];
                    detail.DeliverAddress = (string)reader[1];
                }
            }
        }

        /// <summary>
        /// 修正明细表的Sendqueue信息
        /// </summary>
        /// <param name="dmo">装车单</param>
        /// <param name="sendlineID">该装车单所属的配送路线</param>
        private void SetDetailSendQueue(CarLoading dmo, long? sendlineID)
        {
            // Fills SendQueue on details that have a buyer but no queue yet, so queue numbers
            // already set are kept.
            ISendLineBL sendLineBL = BIFactory.Create<ISendLineBL>(this);

            SendLine sendLine = null;
            // With a send line, the queue comes from that line's buyer list. Without one,
            // sendLineBL looks it up by car and buyer, which requires dmo.Car_ID to be set.
            if (sendlineID != null)
            {
                sendLine = sendLineBL.Load(sendlineID.Value);
            }

            foreach (var item in dmo.BillDetails)
            {
                if (item.Buyer_ID != null)
                {
                    if (item.SendQueue == null)
                    {
                        if (sendLine != null)
                        {
                            item.SendQueue = GetSendQueue(sendLine, item);
                        }
                        else
                        {
                            item.SendQueue = sendLineBL.GetSendQueue(dmo.Car_ID.Value, item.Buyer_ID.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the SendQueue of the first line detail for the same buyer. It returns null when
        /// the buyer is not on the line; the detail is then left without a queue.
        /// </summary>
        private static Int32? GetSendQueue(SendLine line, CarLoading_BillDetail detail)
        {
            SendLine_Detail d = line.Details.FirstOrDefault(x => x.Buyer_ID == detail.Buyer_ID);
            if (d != null) return d.SendQueue;
            return null;
        }

        /// <summary>
        /// Loads the bill and refreshes its details from their source bills. It returns null when
        /// the ID does not load.
        /// </summary>
        public CarLoading LoadWithExtraInfo(long id)
        {
            CarLoading dmo = this.Load(id);
            if (dmo == null)
            {
                return null;
            }
            this.SetDetailOutStoreInfo(dmo);
            return dmo;
        }

        /// <summary>
        /// Convenience overload with no send line, no staff and an empty remark.
        /// </summary>
        public long InsertFromSaleOutStore(IEnumerable<long> saleOutStoreIDs, long carID)
        {
            return InsertFromSaleOutStore(saleOutStoreIDs, carID, null, null, string.Empty);
        }

        public long InsertFromSaleOutStore(IEnumerable<long> saleOutStoreIDs, long carID, long? sendLineID, long? staffID, string remark)
        {
            // Builds and inserts a new loading for the given car from a set of sale-out bill IDs,
            // and returns the new bill's ID. An unknown car ID throws before anything is created.
            Car car = BIFactory.Create<FendaVan.Sale.BL.ICarBL>(BCWrapClassType.Normal, this).Load(carID);
            if (car == null)
            {
                throw new ApplicationException("车辆不确定");
            }

            // Header fields are copied from the car record, and the bill is dated today.
            // Car_Number takes the car's Name.
            CarLoading dmo = new CarLoading()
            {
                BillDate = BLContext.Today,
                Car_ID = car.ID,
                Car_Number = car.Name,
                Carrying_ID = car.Carry_ID,
                DriverTel = car.DriverTel,
                Staff_ID2 = car.Staff_ID2,
                CarCapacityModulus = car.CarCapacityModulus,
                SendLine_ID = sendLineID,
                Staff_ID = staffID,
                Remark = remark
            };
            // The accounting unit comes from the current user's profile, as loaded by SafeLoad.
            IUserProfileBL userProfileBL = BIFactory.Create<IUserProfileBL>(BCWrapClassType.Normal, this);
            QUASALIA.UseCar.BO.UserProfile userProfile = userProfileBL.SafeLoad();
            dmo.AccountingUnit_ID = userProfile.AccountingUnit_ID;
            dmo.AccountingUnit_Name = userProfile.AccountingUnit_Name;

            // One sale-out detail is added per ID, in input order. The IDs are not deduplicated
            // here.
            foreach (long id in saleOutStoreIDs)
            {
                dmo.BillDetails.Add(new CarLoading_BillDetail()
                {
                    SaleOutStore_ID = id,
                    BillType = FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单
                });
            }

            // Details must be filled from their sale-out bills before send queues are set, because
            // SetDetailSendQueue needs each detail's Buyer_ID.
            this.SetDetailOutStoreInfo(dmo);

            this.SetDetailSendQueue(dmo, sendLineID);

            // ID is read after Insert, which stores the new bill.
            this.Insert(dmo);
            return dmo.ID;
        }

        public void UpdateFromSaleOutStore(IEnumerable<long> saleOutStoreIDs, CarLoading carLoading)
        {
            // Adds only IDs that are not already on the loading. The Where runs lazily and
            // re-reads BillDetails for each candidate, so IDs added during the loop count as
            // present. For example, existing {1,2} with input [2,3,3] adds 3 once. Every existing
            // detail must have a SaleOutStore_ID.
            foreach (var item in saleOutStoreIDs.Where(id => !carLoading.BillDetails.Select(eid => eid.SaleOutStore_ID.Value).Contains(id)))
            {
                carLoading.BillDetails.Add(new CarLoading_BillDetail()
                {
                    SaleOutStore_ID = item,
                    BillType = FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单
                });
            }
            this.SetDetailOutStoreInfo(carLoading);
            // No send line is passed, so new queues are looked up by the bill's car, which must be
            // set.
            this.SetDetailSendQueue(carLoading, null);
            this.Update(carLoading);
        }

        /// <summary>
        /// Totals sale-out Money per buyer over this loading. It throws one exception listing every
        /// buyer whose total plus HeadOffice_Balance is above 0.
        /// </summary>
        public void CheckHeadOffice_BalanceIsEnough(CarLoading dmo)
        {
            // Maps buyer ID to the summed Money of that buyer's sale-out bills on this loading. A
            // null Money counts as 0.
            Dictionary<long, Money<金额>> getHeadOfficeMoney = new Dictionary<long, Money<金额>>();
            FendaVan.Sale.BL.ISaleOutStoreBL saleOutStoreBL = BIFactory.Create<FendaVan.Sale.BL.ISaleOutStoreBL>(BCWrapClassType.Normal, this);
            foreach (var item in dmo.BillDetails)
            {
                if (item.BillType != null && item.BillType == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单)
                {
                    SaleOutStore saleOutStore = saleOutStoreBL.Load(item.SaleOutStore_ID.Value);
                    if (saleOutStore.Buyer_ID != null)
                    {
                        if (getHeadOfficeMoney.Keys.Contains((long)saleOutStore.Buyer_ID.Value))
                        {
                            // A buyer seen again has its money added to the running total. A new
                            // buyer starts a new entry.
                            getHeadOfficeMoney[(long)saleOutStore.Buyer_ID.Value] += saleOutStore.Money ?? 0;
                        }
                        else
                        {
                            getHeadOfficeMoney.Add((long)saleOutStore.Buyer_ID.Value, saleOutStore.Money ?? 0);
                        }
                    }
                }
            }
            {
                string rtnValue = "";
                FendaVan.Sale.BL.IBuyerBL buyerBL = BIFactory.Create<FendaVan.Sale.BL.IBuyerBL>(BCWrapClassType.Normal, this);
                foreach (long item in getHeadOfficeMoney.Keys)
                {
                    FendaVan.Sale.BO.Buyer buyer = buyerBL.Load(item);
                    // For example, total 500 with balance -800 gives -300 and passes. With balance
                    // -200 it gives 300, so the buyer is listed. A null balance counts as 0.
                    if (getHeadOfficeMoney[item] + (buyer.HeadOffice_Balance??0) > 0)
                    {
                        rtnValue = rtnValue + buyer.Name + "的客户往来余额不足，不允许打印\r\n";
                    }
                }
                if (rtnValue != "")
                {
                    // All failing buyers are reported together, one message line each.
                    throw new ApplicationException(rtnValue);
                }
            }

        }

        /// <summary>
        /// Same query with no store filter.
        /// </summary>
        public static LoadArguments GetGoodsDetailQuery(CarLoading dmo)
        {
            return GetGoodsDetailQuery(dmo, (long?)null);
        }

        /// <summary>
        /// Builds the detailed goods list for one loading, ordered by SendQueue, and optionally
        /// limits it to one store.
        /// </summary>
        public static LoadArguments GetGoodsDetailQuery(CarLoading dmo, long? storeID)
        {
            JoinAlias carLoadingDetailAlias = new JoinAlias(typeof (CarLoadingGoodsDetails_View));
                DQueryDom query = new DQueryDom(carLoadingDetailAlias);
                query.Columns.Add(DQSelectColumn.Field("CarLoading_ID"));
                query.Columns.Add(DQSelectColumn.Field("SendQueue"));
                query.Columns.Add(DQSelectColumn.Field("BillType"));
                query.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID"));
                query.Columns.Add(DQSelectColumn.Field("Buyer_Name"));
                query.Columns.Add(DQSelectColumn.Field("Store_Name"));
                query.Columns.Add(DQSelectColumn.Field("Order_ID"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Code"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Type"));
                query.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1"));
                query.Columns.Add(DQSelectColumn.Field("Goods_MainUnit"));
                query.Columns.Add(DQSelectColumn.Field("PlanSecondaryUnit1Num"));
                query.Columns.Add(DQSelectColumn.Field("PlanMainUnitNum"));
                query.Columns.Add(DQSelectColumn.Field("SecondaryUnit1Num"));
                query.Columns.Add(DQSelectColumn.Field("MainUnitNum"));
                query.Columns.Add(DQSelectColumn.Field("BatchNo_Name"));
                query.Columns.Add(DQSelectColumn.Field("BeginProduceTime"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Remark"));
                query.Columns.Add(DQSelectColumn.Field("TransitBase"));

                // Without a store ID, all stores on the loading are included.
                if (storeID.HasValue)
                {
                    query.Where.Conditions.Add(DQCondition.EQ("Store_ID", storeID));
                }
                query.Where.Conditions.Add(DQCondition.EQ("CarLoading_ID", dmo.ID));

                query.OrderBy.Expressions.Add(DQOrderByExpression.Create("SendQueue"));
                LoadArguments queryArguments = new LoadArguments(query);
                // There are 20 columns, indexed 0 to 19. Indexes 12 to 19 minus 16, 17 and 18
                // leave 12, 13, 14, 15 and 19. Those are the planned, secondary and main
                // quantities and TransitBase. Adding or reordering columns shifts these indexes.
                for (int i = 12; i < query.Columns.Count; i++)
                {
                    if (i != 16 && i != 17 && i != 18)
                    {
                        queryArguments.SumColumns.Add(i);
                    }
                }
                return queryArguments;
        }

        /// <summary>
        /// Per goods item and buyer, sums MainUnitNum for this loading. An empty storeIDs list
        /// means all stores; the list itself must not be null.
        /// </summary>
        public static LoadArguments GetSaleOutStoreDetailQuery(CarLoading dmo, List<long> storeIDs)
        {
                JoinAlias carLoadingDetailAlias = new JoinAlias(typeof (CarLoadingGoodsDetails_View));
                DQueryDom query = new DQueryDom(carLoadingDetailAlias);
                query.Columns.Add(DQSelectColumn.Field("Goods_Code"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                // The sum keeps the name MainUnitNum as its column alias.
                query.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("MainUnitNum")) , "MainUnitNum"));
				query.Columns.Add(DQSelectColumn.Field("Buyer_ID"));
				query.Columns.Add(DQSelectColumn.Field("Buyer_Name"));
				query.GroupBy.Expressions.Add(DQExpression.Field("Goods_Code"));
				query.GroupBy.Expressions.Add(DQExpression.Field("Goods_Name"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Buyer_ID"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Buyer_Name"));

                // The store filter is an IN list over Store_ID, applied only when the list has
                // entries.
                if (storeIDs.Count > 0)
                {
                    query.Where.Conditions.EFieldInList(DQExpression.Field(carLoadingDetailAlias, "Store_ID"), storeIDs);
                }

                query.Where.Conditions.Add(DQCondition.EQ("CarLoading_ID", dmo.ID));
                LoadArguments queryArguments = new LoadArguments(query);
                return queryArguments;
        }

        /// <summary>
        /// Totals secondary and main quantities per goods item for this loading. An empty storeIDs
        /// list means all stores.
        /// </summary>
        public static LoadArguments GetGoodsDetailQuery(CarLoading dmo, List<long> storeIDs)
        {
            JoinAlias carLoadingDetailAlias = new JoinAlias(typeof (CarLoadingGoodsDetails_View));
                DQueryDom query = new DQueryDom(carLoadingDetailAlias);
                query.Columns.Add(DQSelectColumn.Field("Goods_Code"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Type"));
                query.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1"));
                query.Columns.Add(DQSelectColumn.Field("Goods_MainUnit"));
                // Both sums keep their field names as aliases, grouped by code, name, type and
                // both unit names.
                query.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("SecondaryUnit1Num")), "SecondaryUnit1Num"));
                query.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("MainUnitNum")) , "MainUnitNum"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_Code"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_Name"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_Type"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_MainUnit"));

                if (storeIDs.Count > 0)
                {
                    query.Where.Conditions.EFieldInList(DQExpression.Field(carLoadingDetailAlias, "Store_ID"), storeIDs);
                }

                query.Where.Conditions.Add(DQCondition.EQ("CarLoading_ID", dmo.ID));
                LoadArguments queryArguments = new LoadArguments(query);
                return queryArguments;
        }



        /// <summary>
        /// Same columns as GetGoodsDetailQuery plus Money. Store, buyer and sale-out filters are
        /// always added alongside the loading filter.
        /// </summary>
        public static LoadArguments NewGetGoodsDetailQuery(CarLoading dmo, long? storeID,long? buyerID,long? saleOutStoreID)
        {
                JoinAlias billDetailsAlias = new JoinAlias(typeof (CarLoadingGoodsDetails_View));

                DQueryDom query = new DQueryDom(billDetailsAlias);

            query.Columns.Add(DQSelectColumn.Field("CarLoading_ID"));
                query.Columns.Add(DQSelectColumn.Field("SendQueue"));
                query.Columns.Add(DQSelectColumn.Field("BillType"));
                query.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID"));
                query.Columns.Add(DQSelectColumn.Field("Buyer_Name"));
                query.Columns.Add(DQSelectColumn.Field("Store_Name"));
                query.Columns.Add(DQSelectColumn.Field("Order_ID"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Code"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Type"));
                query.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1"));
                query.Columns.Add(DQSelectColumn.Field("Goods_MainUnit"));
                query.Columns.Add(DQSelectColumn.Field("PlanSecondaryUnit1Num"));
                query.Columns.Add(DQSelectColumn.Field("PlanMainUnitNum"));
                query.Columns.Add(DQSelectColumn.Field("SecondaryUnit1Num"));
                query.Columns.Add(DQSelectColumn.Field("MainUnitNum"));
                query.Columns.Add(DQSelectColumn.Field("BatchNo_Name"));
                query.Columns.Add(DQSelectColumn.Field("BeginProduceTime"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Remark"));
                query.Columns.Add(DQSelectColumn.Field("TransitBase"));
                query.Columns.Add(DQSelectColumn.Field("Money"));

                query.Where.Conditions.Add(DQCondition.EQ("Store_ID", storeID));
                query.Where.Conditions.Add(DQCondition.EQ("Buyer_ID", buyerID));
                query.Where.Conditions.Add(DQCondition.EQ("SaleOutStore_ID", saleOutStoreID));
                query.Where.Conditions.Add(DQCondition.EQ("CarLoading_ID", dmo.ID));
                query.OrderBy.Expressions.Add(DQOrderByExpression.Create("SendQueue"));
                LoadArguments queryArguments = new LoadArguments(query);
                // There are 21 columns here, indexed 0 to 20. The loop sums 12, 13, 14, 15, 19 and
                // 20, so Money is totalled along with the quantities and TransitBase.
                for (int i = 12; i < query.Columns.Count; i++)
                {
                    if (i != 16 && i != 17 && i != 18)
                    {
                        queryArguments.SumColumns.Add(i);
                    }
                }
                return queryArguments;
        }

        /// <summary>
        /// Totals Money per buyer on this loading, with the buyer's code, check-out manner and head
        /// office credit policy name. Rows are ordered by buyer ID.
        /// </summary>
        public static LoadArguments NewGetGoodsDetailQuery(CarLoading dmo, List<long> storeID)
        {
                JoinAlias carLoadingDetailAlias = new JoinAlias(typeof (CarLoadingGoodsDetails_View));
                JoinAlias headOfficeAlias = new JoinAlias(typeof(HeadOffice));
                JoinAlias buyerAlias = new JoinAlias(typeof(Buyer));
                DQueryDom query = new DQueryDom(carLoadingDetailAlias);

                // Both joins are inner joins. Detail rows without a buyer, or whose buyer has no
                // head office, drop out.
                query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(buyerAlias), DQCondition.EQ(buyerAlias, "ID", carLoadingDetailAlias, "Buyer_ID"));
                query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(headOfficeAlias), DQCondition.EQ(headOfficeAlias, "ID", buyerAlias, "HeadOffice_ID"));

                query.Columns.Add(DQSelectColumn.Field("Name", buyerAlias));
                query.Columns.Add(DQSelectColumn.Field("Code", buyerAlias));
                query.Columns.Add(DQSelectColumn.Field("CheckOutManner_Name", buyerAlias));
                query.Columns.Add(DQSelectColumn.Field("CreditPolicyNew_Name", headOfficeAlias));
                // Index 4 is this summed Money column, which is why SumColumns adds 4 below.
                query.Columns.Add(DQSelectColumn.Sum("Money"));

                query.GroupBy.Expressions.Add(DQExpression.Field(buyerAlias, "Name"));
                query.GroupBy.Expressions.Add(DQExpression.Field(buyerAlias, "Code"));
                query.GroupBy.Expressions.Add(DQExpression.Field(buyerAlias, "ID"));
                query.GroupBy.Expressions.Add(DQExpression.Field(buyerAlias, "CheckOutManner_Name"));
                query.GroupBy.Expressions.Add(DQExpression.Field(headOfficeAlias, "CreditPolicyNew_Name"));

                if (storeID.Count > 0)
                {
                    query.Where.Conditions.EFieldInList(DQExpression.Field(carLoadingDetailAlias, "Store_ID"), storeID);
                }
                query.Where.Conditions.Add( DQCondition.EQ("CarLoading_ID", dmo.ID));

                query.OrderBy.Expressions.Add(DQOrderByExpression.Create(buyerAlias, "ID"));

                 LoadArguments queryArguments = new LoadArguments(query);
                 queryArguments.SumColumns.Add(4);
                return queryArguments;
        }

        /// <summary>
        /// Lists each goods line of this loading with its sale-out bill's buyer, address and
        /// summary, ordered by SendQueue. No GROUP BY is applied, so there is one row per detail
        /// line.
        /// </summary>
        public static LoadArguments GetGoodsDetailGroupByOutStoreID(CarLoading dmo)
        {
            JoinAlias detailAlias = new JoinAlias("CarLoadingGoodsDetails_View", typeof(CarLoadingGoodsDetails_View));
            // The SaleOutStore table is joined under the alias "Buyer".
            JoinAlias outStoreAlias = new JoinAlias("Buyer", typeof(SaleOutStore));
            JoinAlias loadingAlias = new JoinAlias("CarLoading", typeof(CarLoading));
            DQueryDom dom = new DQueryDom(detailAlias);
            // The join also requires the detail type 销售出库单. Transfer-out and other-out lines
            // therefore never appear.
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStoreAlias), DQCondition.And(DQCondition.EQ(detailAlias, "SaleOutStore_ID", outStoreAlias, "ID"), DQCondition.EQ(detailAlias, "BillType", NamedValueTemplate.单据类型_Sale.销售出库单)));
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(loadingAlias), DQCondition.EQ(loadingAlias, "ID", detailAlias, "CarLoading_ID"));

            #region 查询的列
            dom.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Store_Name", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Buyer_Name", outStoreAlias ));
            dom.Columns.Add(DQSelectColumn.Field("DeliverAddress", outStoreAlias));
            dom.Columns.Add(DQSelectColumn.Field("Summary", outStoreAlias ));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Code", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Name", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Type", detailAlias));
            // Quantity columns are returned under the aliases 数量 and 件数.
            dom.Columns.Add(DQSelectColumn.Field("MainUnitNum",detailAlias, "数量"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_MainUnit", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("SecondaryUnit1Num", detailAlias, "件数"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Remark", detailAlias));
            #endregion

            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(detailAlias,"SendQueue",true));

            dom.Where.Conditions.Add(DQCondition.EQ("CarLoading_ID", dmo.ID));

            // Lines whose sale-out bill is 已作废 are left out.
            dom.Where.Conditions.Add(DQCondition.Not(DQCondition.EQ(outStoreAlias, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已作废)));
            return new LoadArguments(dom);
        }

        /// <summary>
        /// Same rows as GetGoodsDetailGroupByOutStoreID, with Store_Name as a second sort key and
        /// an optional store filter. It has no 已作废 filter, so voided sale-out bills are included.
        /// </summary>
        public static LoadArguments GetGoodsDetailGroupByOutStoreIDWithOrderBy(CarLoading dmo, long? storeID)
        {
            JoinAlias detailAlias = new JoinAlias("CarLoadingGoodsDetails_View", typeof(CarLoadingGoodsDetails_View));
            JoinAlias outStoreAlias = new JoinAlias("Buyer", typeof(SaleOutStore));
            JoinAlias loadingAlias = new JoinAlias("CarLoading", typeof(CarLoading));
            DQueryDom dom = new DQueryDom(detailAlias);
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStoreAlias), DQCondition.And(DQCondition.EQ(detailAlias, "SaleOutStore_ID", outStoreAlias, "ID"), DQCondition.EQ(detailAlias, "BillType", NamedValueTemplate.单据类型_Sale.销售出库单)));
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(loadingAlias), DQCondition.EQ(loadingAlias, "ID", detailAlias, "CarLoading_ID"));

            #region 查询的列
            dom.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Store_Name", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Buyer_Name", outStoreAlias));
            dom.Columns.Add(DQSelectColumn.Field("DeliverAddress", outStoreAlias));
            dom.Columns.Add(DQSelectColumn.Field("Summary", outStoreAlias));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Code", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Name", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Type", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("MainUnitNum", detailAlias, "数量"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_MainUnit", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("SecondaryUnit1Num", detailAlias, "件数"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1", detailAlias));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Remark", detailAlias));
            #endregion

            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(detailAlias, "SendQueue", true));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(detailAlias, "Store_Name"));
            
            // A null storeID returns all stores on the loading.
            if (storeID != null)
            {
                dom.Where.Conditions.Add(DQCondition.EQ(detailAlias, "Store_ID", storeID));
            }
            dom.Where.Conditions.Add(DQCondition.EQ("CarLoading_ID", dmo.ID));
            return new LoadArguments(dom);

        }

        /// <summary>
        /// Same query with no store filter.
        /// </summary>
        public static LoadArguments GetGoodsDetailGroupByOutStoreIDWithOrderBy(CarLoading dmo) 
        {
            return GetGoodsDetailGroupByOutStoreIDWithOrderBy(dmo,null);
        }

        /// <summary>
        /// Totals 数量 and 件数 per goods item for this loading.
        /// </summary>
        public static LoadArguments GetGroupGoodsDetailQuery(CarLoading dmo)
        {
            JoinAlias carLoadingDetailAlias = new JoinAlias(typeof (CarLoadingGoodsDetails_View));
                DQueryDom query = new DQueryDom(carLoadingDetailAlias);
                query.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                query.Columns.Add(DQSelectColumn.Sum("MainUnitNum" , "数量"));
                query.Columns.Add(DQSelectColumn.Field("Goods_MainUnit"));
                query.Columns.Add(DQSelectColumn.Sum("SecondaryUnit1Num" , "件数"));
                query.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1"));
                query.Columns.Add(DQSelectColumn.Field("Goods_Code"));
                query.Where.Conditions.Add(DQCondition.EQ("CarLoading_ID", dmo.ID));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_Name"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_MainUnit"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1"));
                query.GroupBy.Expressions.Add(DQExpression.Field("Goods_Code"));

                LoadArguments queryArguments = new LoadArguments(query);
                // Indexes 1 and 3 are the two summed columns, 数量 and 件数.
                queryArguments.SumColumns.Add(1);
                queryArguments.SumColumns.Add(3);
                return queryArguments;
        }

        /// <summary>
        /// The grouped goods totals, limited to one store.
        /// </summary>
        public static LoadArguments GetGoodsDetailQueryGroupByStore(CarLoading dmo, long store_ID)
        {
            LoadArguments queryArguments = GetGroupGoodsDetailQuery(dmo);
            // The condition is added to the DQuery of the returned arguments, alongside the
            // CarLoading_ID filter already there.
            queryArguments.DQuery.Where.Conditions.Add(DQCondition.EQ("Store_ID", store_ID));
            return queryArguments;
        }

        /// <summary>
        /// Refreshes the details, then checks each distinct buyer of the sale-out lines. Only
        /// buyers whose head office has an active 款到发货 policy are checked. The check adds head
        /// office balance, unchecked sale-out money, unbilled checked sale-out money since date,
        /// and unchecked account bill money. If the total is above 0 the buyer is listed, and any
        /// listed buyer makes the method throw.
        /// </summary>
        public void ValidateCanPrint(CarLoading dmo, string date)
        {
            // Buyer_ID and Buyer_Name on the details are read from the source bills first, so
            // grouping uses current values.
            this.SetDetailOutStoreInfo(dmo);
            var headOfficeBuyers = dmo.BillDetails.Where(detail =>
            {
                return detail.BillType != null && detail.BillType.Value == FendaVan.Sale.NamedValueTemplate.单据类型_Sale.销售出库单;
            }).GroupBy(detail =>
            {
                // Group is a struct, so its default equality compares both fields. Details with
                // the same buyer ID and name fall into one group.
                return new Group { Buyer_ID = detail.Buyer_ID, Buyer_Name = detail.Buyer_Name };
            }
            ).Select(g => g);
            StringBuilder errorInfo = new StringBuilder();
            
            foreach (var item in headOfficeBuyers)
            {
                // The out parameter of TryGetHeadOfficeID overwrites this start value.
                long? headOfficeID = 0;
                if (this.TryGetHeadOfficeID(item.Key.Buyer_ID, out headOfficeID))
                {
                    // For example, a head office balance of -1000 plus 300 unchecked, 400 unbilled
                    // and 200 unchecked account bills gives -100, which passes. Another 200 would
                    // give 100, and the buyer would be listed.
                    Money<金额> balance = this.GetHeadOfficeBalance(headOfficeID);
                    balance += this.GetBuyerRebatedMoney(item.Key.Buyer_ID);
                    balance += this.GetBuyerOnPreAccountBill(item.Key.Buyer_ID, date);
                    balance += this.GetNoCheckAccountBillByBuyerID(item.Key.Buyer_ID);
                    if (balance > 0)
                    {
                        errorInfo.Append(",").Append(item.Key.Buyer_Name);
                    }
                }
            }
            
            if (errorInfo.Length > 0)
            {
                // Each name was appended with a leading comma. Substring(1) drops the first one,
                // so ",A,B" becomes "A,B".
                throw new ApplicationException(errorInfo.ToString().Substring(1) + "的客户往来余额不足，不允许打印\r\n");
            }
        }

        /// <summary>
        /// 适用于"款到发货"客户信用政策的，客户往来余额,不足就不允许打印装车单
        /// 做到这一步的时候，打印装车单是否允许就是由客户的"款到发货"信用政略来判断
        /// </summary>
        /// <param name="buyerID"></param>
        /// <param name="headOfficeID"></param>
        private bool TryGetHeadOfficeID(long? buyerID, out long? headOfficeID)
        {
            // First query: the buyer's HeadOffice_ID, which is returned through headOfficeID
            // whether or not a policy is found.
            DQueryDom dom = new DQueryDom(new JoinAlias(typeof(Buyer))
                );
            JoinAlias creditPolicyAlias = new JoinAlias(typeof(SaleCreditPolicy));
            JoinAlias creditPolicyDetailAlias = new JoinAlias(typeof(SaleCreditPolicy_Detail));
            JoinAlias policyAlias = new JoinAlias(typeof(CreditPolicy));

            dom.Columns.Add(DQSelectColumn.Field("HeadOffice_ID"));
            dom.Where.Conditions.Add(
                DQCondition.EQ("ID", buyerID)
                );
            headOfficeID = (long?)this.Session.ExecuteScalar(dom);

            // Second query: a checked SaleCreditPolicy with a detail for this head office whose
            // policy is named 款到发货. Today must fall within BeginDate and EndDate, and a null date
            // leaves that end open.
            dom = new DQueryDom(creditPolicyDetailAlias);
            dom.Columns.Add(DQSelectColumn.Field("ID", creditPolicyAlias));

            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(creditPolicyAlias), DQCondition.EQ(creditPolicyDetailAlias, "SaleCreditPolicy_ID", creditPolicyAlias, "ID"));
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(policyAlias), DQCondition.EQ(policyAlias, "ID", creditPolicyAlias, "CreditPolicy_ID"));

            dom.Where.Conditions.Add(
           DQCondition.EQ(creditPolicyAlias, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核),
                    DQCondition.EQ(creditPolicyDetailAlias, "HeadOffice_ID", headOfficeID),
                    DQCondition.Or(
                        DQCondition.GreaterThanOrEqual(creditPolicyAlias, "EndDate", BLContext.Today),
                        DQCondition.IsNull(DQExpression.Field(creditPolicyAlias, "EndDate"))
                        ),
                    DQCondition.Or(
                        DQCondition.LessThanOrEqual(creditPolicyAlias, "BeginDate", BLContext.Today),
                        DQCondition.IsNull(DQExpression.Field(creditPolicyAlias, "BeginDate"))
                        ),
                     DQCondition.EQ(policyAlias, "Name", "款到发货")
                    );
            // Sorted by Date and then ID with Top(1). The result only has to show that at least
            // one matching policy exists.
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(creditPolicyAlias, "Date", true));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(creditPolicyAlias, "ID", true));
            dom.Range = SelectRange.Top(1);

            long? saleCreditPolicy_ID = (long?)this.Session.ExecuteScalar(dom);
            // True means the buyer falls under 款到发货 and the balance check applies.
            if (saleCreditPolicy_ID != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the head office's Balance from HeadOfficeBalances. A null scalar gives 0.
        /// </summary>
        private Money<金额> GetHeadOfficeBalance(long? headOfficeID)
        {
            JoinAlias headOfficeBalanceAlias = new JoinAlias(typeof(HeadOfficeBalances));
            DQueryDom dom = new DQueryDom(headOfficeBalanceAlias
            );
            dom.Columns.Add(DQSelectColumn.Field("Balance", headOfficeBalanceAlias));
            dom.Where.Conditions.Add(
                DQCondition.EQ(headOfficeBalanceAlias, "HeadOffice_ID", headOfficeID)
                );
            Money<金额>? headOfficeBalance = (Money<金额>?)this.Session.ExecuteScalar(dom);
            return headOfficeBalance ?? 0;
        }

        /// <summary>
        /// Sums Money over this buyer's sale-out bills that are still 未审核. A null sum, meaning no
        /// such bills, gives 0.
        /// </summary>
        private Money<金额> GetBuyerRebatedMoney(long? buyerID)
        {
            DQueryDom dom = new DQueryDom(new JoinAlias(typeof(SaleOutStore)));
            dom.Columns.Add(DQSelectColumn.Sum("Money"));
            dom.Where.Conditions.Add(
                DQCondition.EQ("Buyer_ID", buyerID),
                DQCondition.EQ("BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.未审核)
                );
            Money<金额>? buyerRebatedMoney = (Money<金额>?)this.Session.ExecuteScalar(dom);
            return buyerRebatedMoney ?? 0;
        }

        /// <summary>
        /// Sums Money over this buyer's 已审核 or 已完毕 sale-out bills that have no
        /// AccountBillSaleOutStoreLinker row. Such bills are not yet on any account bill.
        /// </summary>
        private Money<金额> GetBuyerOnPreAccountBill(long? buyerID, string date)
        {
            JoinAlias accountBillSaleOutStoreLinker = new JoinAlias(typeof(AccountBillSaleOutStoreLinker));
            JoinAlias saleOutStore = new JoinAlias(typeof(SaleOutStore));
            DQueryDom dom = new DQueryDom(saleOutStore
               );
            // Left join plus an IsNull test on the linker's UniqueID keeps only sale-out bills
            // with no linker row.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(accountBillSaleOutStoreLinker),
                DQCondition.EQ(accountBillSaleOutStoreLinker, "UniqueID", saleOutStore, "ID"));

            dom.Columns.Add(DQSelectColumn.Sum(saleOutStore, "Money"));
            dom.Where.Conditions.Add(DQCondition.And(
                DQCondition.EQ(saleOutStore, "Buyer_ID", buyerID),
                DQCondition.IsNull(DQExpression.Field(accountBillSaleOutStoreLinker, "UniqueID")),
                DQCondition.Or( DQCondition.EQ(saleOutStore,"BillState",FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核),
                    DQCondition.EQ(saleOutStore,"BillState",FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)
                )
            ));
            DateTime dt;
            // A date string that DateTime.TryParse rejects leaves the LoadTime filter off, so all
            // such bills count.
            if (DateTime.TryParse(date, out dt))
            {
                dom.Where.Conditions.Add(
                     DQCondition.GreaterThanOrEqual(saleOutStore, "LoadTime", dt));
            }
            this.Session.ExecuteScalar(dom);
            Money<金额>? getValue = (Money<金额>?)this.Session.ExecuteScalar(dom);
            return getValue ?? 0;
        }

        /// <summary> 检查该客户是否存在未审核的往来账单
        /// </summary>
        /// <param name="buyerID"></param>
        private Money<金额> GetNoCheckAccountBillByBuyerID(long? buyerID)
        {
            // Sums Money over this buyer's AccountBill rows still 未审核. A null sum gives 0.
            DQueryDom dom = new DQueryDom(
                new JoinAlias(typeof(AccountBill))
                );
            dom.Columns.Add(DQSelectColumn.Sum("Money"));
            dom.Where.Conditions.Add(
                DQCondition.And(DQCondition.EQ("Buyer_ID", buyerID),
                DQCondition.EQ("BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.未审核))
                );
            Money<金额>? getValue = (Money<金额>?)this.Session.ExecuteScalar(dom);
            return getValue ?? 0;
        }

        #region internal
        /// <summary>
        /// Grouping key for ValidateCanPrint. As a struct it gets field-by-field equality and
        /// hashing, so GroupBy compares buyers by value.
        /// </summary>
        private struct Group
        {
            public long? Buyer_ID
            {
                get;
                set;
            }

            public string Buyer_Name
            {
                get;
                set;
            }
        }

        #endregion
    }
}
