/*
 * Exercises the vehicle-use business layer against a shared database: loading slips (装车单),
 * delivery routes (送货路线), the hooks that out-store bills call into, the data patches and the
 * use-car settings. Each test builds its own stores, carrier, staff and car in the constructor,
 * then writes bills through the small helpers `Add`, `NewBuyer`, `NewOut`, `Slip` and `Saved`. It
 * drives the code under test through `ICarLoadingBL`, `ISendLineBL`, the dip interfaces or
 * `BLMethods.Execute`, and reads results back with `Get`, `All` or a fresh `Load`. Because every
 * test in the "db" collection writes to the same database, names carry a random tag and
 * organization IDs are random. Tests that change shared state, such as the user profile, old
 * tables or saved settings, put it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.BL;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Configuration;
using QUASALIA.UseCar.BL;
using QUASALIA.UseCar.BO;
using QUASALIA.UseCar.Configuration;
using QUASALIA.UseCar.DataPatch;
using QUASALIA.UseCar.DipImpls;
using Xunit;
using static Enterprise.Tests.Browser;
using 单据状态 = FendaVan.WPFFrameworks.NameValueTemplate.单据状态;
using 单据类型 = FendaVan.Sale.NamedValueTemplate.单据类型_Sale;
using 单据操作 = FendaVan.Sale.NamedValueTemplate.单据操作;

namespace Enterprise.Tests
{
    /// <summary>Part 001: loading slips (装车单), delivery routes (送货路线), their hooks and data patches.</summary>
    [Collection("db")]
    public class UseCarTests
    {
        /// <summary>
        /// Eight hex characters appended to every name, so name-based lookups and uniqueness rules
        /// never meet rows left behind by other tests or earlier runs on the shared database.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// A random organization ID keeps the stores and accounting units of each test apart.
        /// Authorization rows granted for `org` therefore affect only this test's data, and `org +
        /// 1` serves as an organization the user is not authorized for.
        /// </summary>
        private readonly long org = new Random().Next(100000, 900000000);
        private readonly Store store, store2;
        private readonly Carrying carrier;
        private readonly Staff staff;
        private readonly Car car;
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own
        /// business-layer instance and its own fixture rows.
        /// </summary>
        private readonly ICarLoadingBL bl = BIFactory.Create<ICarLoadingBL>();

        /// <summary>
        /// Taking the collection fixture ties construction to the shared "db" fixture. The
        /// constructor inserts two stores, a carrier, a delivery staff member and a car whose
        /// carrier and second staff link point at them.
        /// </summary>
        public UseCarTests(Database db)
        {
            store = Add(new Store { Name = "一库" + tag, Address = "东路1号", Organization_ID = org });
            store2 = Add(new Store { Name = "二库" + tag, Address = "西路2号", Organization_ID = org });
            carrier = Add(new Carrying { Name = "承运" + tag });
            staff = Add(new Staff { Name = "送货员" + tag });
            // The car's DriverTel "139" and capacity 30 are the values that slips built by
            // `InsertFromSaleOutStore` and the capacity difference are checked against.
            car = Add(new Car { Name = "京A" + tag, DriverTel = "139", CarCapacityModulus = 30m, Carry_ID = carrier.ID, Staff_ID2 = staff.ID });
        }

        /// <summary>
        /// Inserts in its own write and returns the same instance. Callers read `ID` straight
        /// after, relying on the insert to set it on that object.
        /// </summary>
        private static T Add<T>(T o) { Database.Write(s => s.Insert(o)); return o; }

        /// <summary>
        /// Reads one row of type T by ID in a fresh transaction context. Tests such as the
        /// transfer-out delete expect null once the row is gone.
        /// </summary>
        private static T Get<T>(long id)
        {
            using (var tc = new TransactionContext())
            {
                var q = new DmoQuery(typeof(T));
                q.Where.Conditions.Add(DQCondition.EQ("ID", id));
                return (T)tc.Session.ExecuteScalar(q);
            }
        }

        /// <summary>
        /// Every buyer gets its own head office and a `HeadOfficeBalances` row, so the balance
        /// checks in the printing tests see exactly the balance passed here. The default of 0 is
        /// used elsewhere.
        /// </summary>
        private Buyer NewBuyer(string name, decimal balance = 0)
        {
            var ho = Add(new HeadOffice { Name = name + tag });
            Add(new HeadOfficeBalances { HeadOffice_ID = ho.ID, Balance = balance });
            return Add(new Buyer { Name = name + tag, HeadOffice_ID = ho.ID, Address = name + "街" });
        }

        /// <summary>
        /// Every out-store gets TransitBase 4, MainUnitNums 10 and today's LoadTime, and falls back
        /// to the first store. Header totals and load-time filters in later tests are computed from
        /// these fixed values.
        /// </summary>
        private SaleOutStore NewOut(Buyer b, decimal money, NamedValue<单据状态> state, Store st = null)
        {
            return Add(new SaleOutStore { Buyer_ID = b.ID, Store_ID = (st ?? store).ID, Money = money, BillState = state, TransitBase = 4m, MainUnitNums = 10m, LoadTime = DateTime.Today, DeliverAddress = b.Address });
        }

        /// <summary>
        /// Builds an unsaved slip for the fixture car with one sales-out-store detail per argument.
        /// Its DriverTel "138" differs from the car's "139", so assertions can tell whether a value
        /// came from the slip or from the car.
        /// </summary>
        private CarLoading Slip(params SaleOutStore[] outs)
        {
            var slip = new CarLoading { Car_ID = car.ID, Car_Number = car.Name, Carrying_ID = carrier.ID, Staff_ID2 = staff.ID, DriverTel = "138", Driver = "老王" };
            foreach (var o in outs) slip.BillDetails.Add(new CarLoading_BillDetail { SaleOutStore_ID = o.ID, BillType = 单据类型.销售出库单 });
            return slip;
        }

        /// <summary>
        /// `SetDetailOutStoreInfo` must run before `Insert` so the details carry their out-store
        /// data. Reloading afterwards returns the header fields the save computes, not the
        /// in-memory values.
        /// </summary>
        private CarLoading Saved(params SaleOutStore[] outs)
        {
            var slip = Slip(outs);
            bl.SetDetailOutStoreInfo(slip);
            bl.Insert(slip);
            return bl.Load(slip.ID);
        }

        /// <summary>
        /// Accepts any exception type and returns only its message, which is what the refusal
        /// assertions compare against.
        /// </summary>
        private static string Refusal(Action a) { return Assert.ThrowsAny<Exception>(a).Message; }

        // Loading slips: save, approve, revoke, nullify, delete, sale flow -------------------

        [Fact]
        public void SaveRebuildsHeaderFromDetails()
        {
            var a = NewBuyer("甲"); var b = NewBuyer("乙");
            // Three out-stores, two for buyer 甲 in the first store and one approved one for buyer
            // 乙 in the second store.
            var slip = Saved(NewOut(a, 100, 单据状态.未审核), NewOut(a, 50, 单据状态.未审核), NewOut(b, 20, 单据状态.已审核, store2));

            // Store IDs and names are joined with commas in the order the stores first appear
            // among the details.
            Assert.Equal(store.ID + "," + store2.ID, slip.Store_IDs);
            Assert.Equal(store.Name + "," + store2.Name, slip.Store_Names);
            // 12 = three out-stores × TransitBase 4 each.
            Assert.Equal(12m, slip.TransitBase.Value.Value);
            Assert.Equal(2, slip.BuyerCount);
            // Delivered is true because one of the three out-stores, the one for 乙, is already
            // approved.
            Assert.True(slip.Delivered);
            Assert.Equal(30m, slip.CarCapacityModulus.Value.Value);
            // The capacity difference is the car's 30 minus the summed 12, which gives 18.
            Assert.Equal(18m, slip.CarCubageDiff.Value.Value);
            Assert.Equal(car.Name, slip.Car_Name);
            Assert.Equal(3, slip.BillDetails.Count);
            // Saving leaves the slip itself unapproved, whatever the state of its out-stores.
            Assert.True(单据状态.未审核 == slip.BillState);
        }

        [Fact]
        public void SaveRefusesAPlateThatIsNotTheCars()
        {
            var slip = Slip(NewOut(NewBuyer("丙"), 1, 单据状态.未审核));
            // The car name matches the fixture car but the plate does not, which is the mismatch
            // the insert must refuse.
            slip.Car_Name = car.Name;
            slip.Car_Number = "沪B99999";
            Assert.Equal("指定运输车辆与车牌号不符！", Refusal(() => bl.Insert(slip)));
        }

        [Fact]
        public void ApproveCopiesCarDataOntoLinkedBills_RevokeClearsIt()
        {
            var so = NewOut(NewBuyer("丁"), 10, 单据状态.未审核);
            // A transfer-out and an other-out-store sit on the same slip as the sales out-store,
            // so approval is checked against all three linked bill types.
            var to = Add(new TransferOut { OutStore_ID = store.ID, InStore_ID = store2.ID });
            var oo = Add(new OtherOutStore { Store_ID = store.ID, AllNum = 3m });
            var slip = Slip(so);
            // Set so that approval has a staff ID to copy onto the transfer-out and the other
            // out-store.
            slip.Staff_ID = staff.ID;
            slip.BillDetails.Add(new CarLoading_BillDetail { SaleOutStore_ID = to.ID, BillType = 单据类型.调出单 });
            slip.BillDetails.Add(new CarLoading_BillDetail { SaleOutStore_ID = oo.ID, BillType = 单据类型.其他出库单 });
            bl.Insert(slip);

            bl.Check(bl.Load(slip.ID));
            Assert.True(单据状态.已审核 == bl.Load(slip.ID).BillState);
            var s = Get<SaleOutStore>(so.ID);
            // The sales out-store receives the carrier, the slip as its transfer bill, the slip's
            // staff, the car, the plate and the slip's own DriverTel "138".
            Assert.Equal(new object[] { carrier.ID, slip.ID, staff.ID, car.ID, car.Name, "138" }, new object[] { s.Carrying_ID, s.TransferBillID, s.Staff_ID2, s.Car_ID, s.Car_Number, s.DriverTel });
            Assert.True(单据类型.装车单 == s.TransferBillType.Value);
            var t = Get<TransferOut>(to.ID);
            // On transfer-outs and other out-stores Car_ID is compared as a string, and both the
            // CarLoading_ID and TransferBillID columns point at the slip.
            Assert.Equal(new object[] { slip.ID, slip.ID, staff.ID, car.ID.ToString(), car.Name }, new object[] { t.CarLoading_ID, t.TransferBillID, t.Staff_ID2, t.Car_ID, t.Car_Number });
            var o = Get<OtherOutStore>(oo.ID);
            Assert.Equal(new object[] { staff.ID, slip.ID, slip.ID, car.ID.ToString(), car.Name }, new object[] { o.Staff_ID, o.CarLoading_ID, o.TransferBillID, o.Car_ID, o.Car_Number });

            // Revoking must undo each copy made at approval, on all three kinds of linked bill.
            bl.UnCheck(bl.Load(slip.ID));
            Assert.True(单据状态.未审核 == bl.Load(slip.ID).BillState);
            s = Get<SaleOutStore>(so.ID);
            Assert.Null(s.TransferBillID); Assert.Null(s.Car_ID); Assert.Null(s.Car_Number); Assert.Null(s.DriverTel); Assert.Null(s.Carrying_ID);
            Assert.Null(Get<TransferOut>(to.ID).CarLoading_ID);
            Assert.Null(Get<OtherOutStore>(oo.ID).Car_Number);
        }

        [Fact]
        public void RevokeIsRefusedOnceAnOutStoreIsApproved()
        {
            var so = NewOut(NewBuyer("戊"), 10, 单据状态.未审核);
            var slip = Saved(so);
            bl.Check(slip);
            // Sets the out-store's BillState column directly to 1 through SQL, bypassing the
            // business layer, so the slip itself stays as it was.
            Database.Write(s => s.ExecuteSqlNonQuery("UPDATE Sale_SaleOutStore SET BillState = 1 WHERE ID = @p0", so.ID));

            // The refused revoke must leave the slip approved and the out-store still pointing at
            // it.
            Assert.Equal("装车单已发货，不允许撤销", Refusal(() => bl.UnCheck(bl.Load(slip.ID))));
            Assert.True(单据状态.已审核 == bl.Load(slip.ID).BillState);
            Assert.Equal(slip.ID, Get<SaleOutStore>(so.ID).TransferBillID);
        }

        [Fact]
        public void NullifyAndDeleteASlip()
        {
            var slip = Saved(NewOut(NewBuyer("己"), 10, 单据状态.未审核));
            // Nullifying keeps the slip and only changes its state. Deleting, checked next,
            // removes the header and its detail rows.
            bl.Nullify(slip);
            Assert.True(单据状态.已作废 == bl.Load(slip.ID).BillState);

            var other = Saved(NewOut(NewBuyer("庚"), 10, 单据状态.未审核));
            bl.Delete(other);
            Assert.Null(bl.Load(other.ID));
            Assert.Empty(All<CarLoading_BillDetail>("CarLoading_ID", other.ID));
        }

        [Fact]
        public void SaleFlowFollowsTheOriginOfEachDetailsOutStore()
        {
            // The out-store comes from an order whose sale flow is known; the slip has no origin of its own.
            short outType = DmoTypeIDAttribute.GetID(typeof(SaleOutStore)), orderType = DmoTypeIDAttribute.GetID(typeof(Order));
            var order = Add(new Order());
            // The order's own sale-flow record carries state 4343. The slip's new flow record can
            // only obtain this value by following detail → out-store → order.
            Add(new SaleFlow { Action = 单据操作.保存, ActionTime = DateTime.Now, BillType = orderType, BillID = order.ID, SaleFlowState_ID = 4343, OriginBillType_ID = orderType });
            // An ID far from any detail row's, so a detail's own ID can't stand in for it.
            var so = Add(new SaleOutStore { ID = 987654, Buyer_ID = NewBuyer("癸").ID, Store_ID = store.ID, BillState = 单据状态.未审核, OriginBillTypeId = orderType, OriginBillId = order.ID });
            var slip = Slip(so);
            // Each detail names the sales out-store type as its origin, so the lookup goes through
            // the out-store's OriginBillTypeId and OriginBillId.
            foreach (var d in slip.BillDetails) d.OriginBillType = outType;
            bl.Insert(slip);

            // Only flow records with BillType 1049 for the slip's ID are the slip's own, and
            // exactly one is expected after a single insert.
            var flow = Assert.Single(All<SaleFlow>("BillID", slip.ID).Where(f => f.BillType == 1049));
            Assert.Equal(4343, flow.SaleFlowState_ID);
            Assert.Equal(orderType, flow.OriginBillType_ID);
        }

        [Fact]
        public void EveryActionWritesASaleFlowRecordForTheOriginBill()
        {
            var so = NewOut(NewBuyer("辛"), 10, 单据状态.未审核);
            short outType = DmoTypeIDAttribute.GetID(typeof(SaleOutStore));
            // The out-store's sale-flow record has state 4242, and every action on a slip whose
            // origin is this out-store copies it.
            Add(new SaleFlow { Action = 单据操作.保存, ActionTime = DateTime.Now, BillType = outType, BillID = so.ID, SaleFlowState_ID = 4242, OriginBillType_ID = outType });
            var slip = Slip(so);
            slip.OriginBillTypeId = outType;
            slip.OriginBillId = so.ID;
            bl.SetDetailOutStoreInfo(slip);
            bl.Insert(slip);
            bl.Check(bl.Load(slip.ID));
            bl.UnCheck(bl.Load(slip.ID));
            bl.Nullify(bl.Load(slip.ID));

            var flows = All<SaleFlow>("BillID", slip.ID).Where(f => f.BillType == 1049).ToList();
            // Save, approve, revoke and nullify each add one record, in that order.
            Assert.Equal(new[] { 单据操作.保存, 单据操作.审核, 单据操作.撤销, 单据操作.作废 }.Select(x => x.Value), flows.Select(f => f.Action.Value));
            Assert.All(flows, f => Assert.Equal(4242, f.SaleFlowState_ID));
            Assert.All(flows, f => Assert.Equal(car.Name, f.CarNumber));
            // 4 matches the TransitBase that `NewOut` gives the single out-store, not its Money of
            // 10.
            Assert.All(flows, f => Assert.Equal(4m, f.Money));
            Assert.All(flows, f => Assert.False(f.DeleteSign));

            var gone = Slip(so);
            gone.OriginBillTypeId = outType;
            gone.OriginBillId = so.ID;
            // This slip skips `SetDetailOutStoreInfo`, yet insert followed by delete still yields
            // exactly two records, and both are marked deleted.
            bl.Insert(gone);
            bl.Delete(bl.Load(gone.ID));
            var deleted = All<SaleFlow>("BillID", gone.ID).Where(f => f.BillType == 1049).ToList();
            Assert.Equal(2, deleted.Count);
            Assert.All(deleted, f => Assert.True(f.DeleteSign));

            // Without an origin bill nothing is recorded.
            var plain = Saved(NewOut(NewBuyer("壬"), 1, 单据状态.未审核));
            Assert.DoesNotContain(All<SaleFlow>("BillID", plain.ID), f => f.BillType == 1049);
        }

        // Loading slips and their out-stores -------------------------------------------------

        [Fact]
        public void SetDeliveredStateMarksEverySlipHoldingTheOutStore()
        {
            var b = NewBuyer("癸");
            var so = NewOut(b, 1, 单据状态.未审核);
            // The same out-store sits on two slips. The third slip holds a different out-store of
            // the same buyer.
            var one = Saved(so); var two = Saved(so); var three = Saved(NewOut(b, 1, 单据状态.未审核));

            // Marking by out-store ID reaches every slip with a detail for it, leaves other slips
            // alone and does not change the detail rows.
            bl.SetDeliveredState(so.ID, true);
            Assert.True(bl.Load(one.ID).Delivered);
            Assert.True(bl.Load(two.ID).Delivered);
            Assert.False(bl.Load(three.ID).Delivered);
            Assert.Single(bl.Load(one.ID).BillDetails);
            bl.SetDeliveredState(so.ID, false);
            Assert.False(bl.Load(two.ID).Delivered);
        }

        [Fact]
        public void LoadTodayNoCheckedFindsTodaysOpenSlipOfTheCar()
        {
            // No slip exists yet for this car, so the lookup returns null.
            Assert.Null(bl.LoadTodayNoChecked(car.ID));
            var b = NewBuyer("子");
            // Yesterday's open slip and today's approved slip must both be passed over. Only
            // today's unapproved slip is returned.
            var old = Slip(NewOut(b, 1, 单据状态.未审核)); old.BillDate = DateTime.Today.AddDays(-1); bl.Insert(old);
            var approved = Saved(NewOut(b, 1, 单据状态.未审核)); bl.Check(approved);
            Assert.Null(bl.LoadTodayNoChecked(car.ID));
            var open = Saved(NewOut(b, 1, 单据状态.未审核));
            Assert.Equal(open.ID, bl.LoadTodayNoChecked(car.ID).ID);
        }

        [Fact]
        public void DetailsAreFilledFromTheLinkedBills()
        {
            var b = NewBuyer("丑");
            var so = NewOut(b, 10, 单据状态.已审核);
            // The transfer-out goes from the first store into the second one. Its TransitBase 2 is
            // what the detail should report.
            var to = Add(new TransferOut { OutStore_ID = store.ID, InStore_ID = store2.ID, TransitBase = 2m, ApplyDate = DateTime.Today });
            var oo = Add(new OtherOutStore { Store_ID = store2.ID, AllNum = 3m, Remark = "样品" + tag });
            var slip = Slip(so);
            slip.BillDetails.Add(new CarLoading_BillDetail { SaleOutStore_ID = to.ID, BillType = 单据类型.调出单 });
            slip.BillDetails.Add(new CarLoading_BillDetail { SaleOutStore_ID = oo.ID, BillType = 单据类型.其他出库单 });
            bl.Insert(slip);

            var d = bl.LoadWithExtraInfo(slip.ID).BillDetails.OrderBy(x => x.ID).ToList();
            // Sales out-store details take the buyer, store, address, quantity and bill state from
            // the out-store.
            Assert.Equal(new object[] { b.ID, b.Name, store.ID, store.Name, b.Address, 10m }, new object[] { d[0].Buyer_ID, d[0].Buyer_Name, d[0].Store_ID, d[0].Store_Name, d[0].DeliverAddress, d[0].MainUnitNums.Value.Value });
            Assert.True(单据状态.已审核 == d[0].BillState.Value);
            // For a transfer-out, the receiving store's name and address stand in for the buyer
            // name and delivery address.
            Assert.Equal(new object[] { store2.Name, store2.Address, 2m }, new object[] { d[1].Buyer_Name, d[1].DeliverAddress, d[1].TransitBase.Value.Value });
            // For an other out-store, AllNum 3 becomes the quantity, and its store and remark are
            // copied.
            Assert.Equal(new object[] { store2.ID, 3m, "样品" + tag }, new object[] { d[2].Store_ID, d[2].MainUnitNums.Value.Value, d[2].Remark });
            // An ID with no slip gives null instead of an exception.
            Assert.Null(bl.LoadWithExtraInfo(-5));

            // The helper fills only the in-store name and address on a bare detail whose ID points
            // at a transfer-out.
            var detail = new CarLoading_BillDetail { SaleOutStore_ID = to.ID };
            bl.SetInStoreNameAndAdress(detail);
            Assert.Equal(store2.Name, detail.Buyer_Name);
            Assert.Equal(store2.Address, detail.DeliverAddress);
        }

        /// <summary>
        /// Sets the current user's profile accounting unit, or clears it when given null. Tests
        /// call it with null at the end so later tests see no unit.
        /// </summary>
        private void UseProfileUnit(AccountingUnit unit)
        {
            var pbl = BIFactory.Create<QUASALIA.UseCar.BL.IUserProfileBL>();
            var p = pbl.Load();
            p.AccountingUnit_ID = unit == null ? (long?)null : unit.ID;
            pbl.Save(p);
        }

        [Fact]
        public void InsertFromSaleOutStoreMakesTodaysSlipForTheCar()
        {
            var unit = Add(new AccountingUnit { Name = "会计" + tag, Organization_ID = org });
            // Authorizes the current user for `org`, which holds the accounting unit placed in the
            // profile.
            Add(new OrganizationAuthorized { User_ID = BLContext.User.ID, Organization_ID = org });
            UseProfileUnit(unit);
            var a = NewBuyer("寅"); var b = NewBuyer("卯");
            var line = new SendLine { Name = "线" + tag, Car_ID = car.ID };
            // Buyer 卯 has send queue 1 on the route, so its out-store should come first even
            // though it is passed second.
            line.Details.Add(new SendLine_Detail { Buyer_ID = a.ID, SendQueue = 2 });
            line.Details.Add(new SendLine_Detail { Buyer_ID = b.ID, SendQueue = 1 });
            BIFactory.Create<ISendLineBL>().Insert(line);
            var outs = new[] { NewOut(a, 5, 单据状态.未审核), NewOut(b, 6, 单据状态.未审核) };

            // With only a car ID, the header is filled from the car row: DriverTel "139", the
            // car's carrier and its second staff, plus the profile's accounting unit.
            var id = bl.InsertFromSaleOutStore(outs.Select(o => o.ID), car.ID);
            var slip = bl.Load(id);
            Assert.Equal(DateTime.Today, slip.BillDate);
            Assert.Equal(new object[] { car.ID, car.Name, carrier.ID, "139", staff.ID, unit.ID, unit.Name }, new object[] { slip.Car_ID, slip.Car_Number, slip.Carrying_ID, slip.DriverTel, slip.Staff_ID2, slip.AccountingUnit_ID, slip.AccountingUnit_Name });
            // Details come in send-queue order.
            Assert.Equal(new long?[] { outs[1].ID, outs[0].ID }, slip.BillDetails.Select(d => d.SaleOutStore_ID));
            Assert.Equal(new int?[] { 1, 2 }, slip.BillDetails.Select(d => d.SendQueue));
            Assert.Equal(2, slip.BuyerCount);

            // The optional route, staff and remark arguments go onto the header, and the detail's
            // send queue still comes from the route.
            var id2 = bl.InsertFromSaleOutStore(new[] { outs[1].ID }, car.ID, line.ID, staff.ID, "加急");
            var slip2 = bl.Load(id2);
            Assert.Equal(new object[] { line.ID, line.Name, staff.ID, "加急", 1 }, new object[] { slip2.SendLine_ID, slip2.SendLine_Name, slip2.Staff_ID, slip2.Remark, slip2.BillDetails[0].SendQueue });

            // A car ID of -1 matches no car and is refused.
            Assert.Equal("车辆不确定", Refusal(() => bl.InsertFromSaleOutStore(new[] { outs[0].ID }, -1)));
            UseProfileUnit(null);
        }

        [Fact]
        public void UpdateFromSaleOutStoreAddsOnlyMissingOutStores()
        {
            var b = NewBuyer("辰");
            var first = NewOut(b, 1, 单据状态.未审核);
            var slip = Saved(first);
            var added = NewOut(b, 2, 单据状态.未审核, store2);
            // The list repeats `first`, but only `added` becomes a new detail. Store lists and
            // totals are then recomputed.
            bl.UpdateFromSaleOutStore(new[] { first.ID, added.ID }, slip);

            var again = bl.Load(slip.ID);
            Assert.Equal(new long?[] { first.ID, added.ID }, again.BillDetails.Select(d => d.SaleOutStore_ID).OrderBy(x => x));
            Assert.Equal(store.ID + "," + store2.ID, again.Store_IDs);
            // 8 = two out-stores × TransitBase 4.
            Assert.Equal(8m, again.TransitBase.Value.Value);
        }

        // Printing: balance checks and print queries -----------------------------------------

        [Fact]
        public void BalanceCheckRefusesBuyersWhoseLoadWouldExceedTheirBalance()
        {
            // Balances are negative here. A buyer is refused when balance plus loaded money ends
            // above zero: poor gives -300 + 500 = 200, rich gives -600 + 500 = -100.
            var poor = NewBuyer("穷", -300); var rich = NewBuyer("富", -600);
            var slip = Saved(NewOut(poor, 500, 单据状态.未审核), NewOut(rich, 500, 单据状态.未审核));
            // Each failing buyer is reported as one line ending in CR LF, and only 穷 appears here.
            Assert.Equal(poor.Name + "的客户往来余额不足，不允许打印\r\n", Refusal(() => bl.CheckHeadOffice_BalanceIsEnough(slip)));

            // A slip carrying only the rich buyer's 500 passes without throwing.
            bl.CheckHeadOffice_BalanceIsEnough(Saved(NewOut(rich, 500, 单据状态.未审核)));
        }

        [Fact]
        public void CashBeforeDeliveryBuyersMustHaveTheMoney()
        {
            // The policy name marks cash-before-delivery. `Cash` puts a new buyer's head office on
            // an approved credit policy of that kind dated today.
            var policy = Add(new CreditPolicy { Name = "款到发货" });
            Buyer Cash(string name, decimal balance)
            {
                var buyer = NewBuyer(name, balance);
                var scp = new SaleCreditPolicy { BillState = 单据状态.已审核, CreditPolicy_ID = policy.ID, Date = DateTime.Today };
                scp.Details.Add(new SaleCreditPolicy_Detail { HeadOffice_ID = buyer.HeadOffice_ID });
                return Add(scp) == null ? null : buyer;
            }
            var x = Cash("现甲", -1000);
            var y = Cash("现乙", -5000);
            // 赊 is on no such policy and has a positive balance, so it must not be reported
            // whatever its load.
            var z = NewBuyer("赊", 9999);
            var loaded = NewOut(x, 300, 单据状态.未审核);
            var shipped = NewOut(x, 400, 单据状态.已审核);
            // An unapproved account bill of 500 for x, which the expected sum in the first check
            // includes.
            var bill = Add(new AccountBill { Buyer_ID = x.ID, Money = 500, BillState = 单据状态.未审核 });
            var slip = Saved(loaded, NewOut(y, 100, 单据状态.未审核), NewOut(z, 100, 单据状态.未审核));

            // -1000 + 300 + 400 + 500 = 200 > 0
            Assert.Equal(x.Name + "的客户往来余额不足，不允许打印\r\n", Refusal(() => bl.ValidateCanPrint(slip, null)));
            // Out-stores loaded before the date do not count: -1000 + 300 + 500 < 0.
            bl.ValidateCanPrint(slip, DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
            // An approved out-store already on an account bill does not count either.
            Add(new AccountBillSaleOutStoreLinker { ID = bill.ID, UniqueID = shipped.ID });
            // With the approved 400 linked to the account bill, x comes to -1000 + 300 + 500 =
            // -200, and printing is allowed.
            bl.ValidateCanPrint(slip, null);
        }

        [Fact]
        public void PrintQueriesListTheSlipsGoods()
        {
            var goods = Add(new Goods { Name = "钢板" + tag, Code = "G" + tag, MainUnit = "吨", SecondaryUnit1 = "件" });
            var a = NewBuyer("巳"); var b = NewBuyer("午");
            SaleOutStore Out(Buyer buyer, Store st, decimal qty)
            {
                // Each out-store has one line of the tagged goods, priced at 10 per unit, and its
                // Money matches that line's Money.
                var o = new SaleOutStore { Buyer_ID = buyer.ID, Store_ID = st.ID, Money = qty * 10 };
                o.Details.Add(new SaleOutStore_Detail { Goods_ID = goods.ID, MainUnitNum = qty, SecondaryUnit1Num = 1m, Money = qty * 10 });
                return Add(o);
            }
            var o1 = Out(a, store, 2m); var o2 = Out(b, store2, 3m); var o3 = Out(b, store, 5m);
            var slip = Saved(o1, o2, o3);
            // Sets o3's BillState column directly to 2. After this the goods queries count only o1
            // (2 units) and o2 (3 units).
            Database.Write(s => s.ExecuteSqlNonQuery("UPDATE Sale_SaleOutStore SET BillState = 2 WHERE ID = @p0", o3.ID));

            // Runs a query's load arguments through the slip business layer and returns the
            // resulting data table.
            Func<Forks.EnterpriseServices.DataForm.LoadArguments, Forks.EnterpriseServices.DataForm.DFDataTable> run = args => bl.Load(args).Data;
            var lines = run(CarLoadingBL.GetGoodsDetailQuery(slip));
            Assert.Equal(2, lines.Rows.Count);
            // Two goods rows, and their MainUnitNum sum is 2 + 3 = 5.
            Assert.Equal(5m, Convert.ToDecimal(lines.SumRow["MainUnitNum"].ToString()));
            // Restricting to the second store leaves only o2's line.
            Assert.Single(run(CarLoadingBL.GetGoodsDetailQuery(slip, store2.ID)).Rows);
            var totals = run(CarLoadingBL.GetGoodsDetailQuery(slip, new List<long>()));
            // An empty store list groups everything into one total row of 5. Trailing zeros are
            // trimmed because the decimal's text scale can vary.
            Assert.Equal("5", totals.Rows.Single()["MainUnitNum"].ToString().TrimEnd('0').TrimEnd('.'));
            Assert.Equal(2, run(CarLoadingBL.GetSaleOutStoreDetailQuery(slip, new List<long> { store.ID, store2.ID })).Rows.Count);
            Assert.Single(run(CarLoadingBL.NewGetGoodsDetailQuery(slip, store2.ID, b.ID, o2.ID)).Rows);
            var money = run(CarLoadingBL.NewGetGoodsDetailQuery(slip, new List<long>()));
            // The money query lists rows by buyer, a then b. Column 4 of the sum row holds 20 + 30
            // = 50.
            Assert.Equal(new[] { a.Name, b.Name }, money.Rows.Select(r => (string)r[0]));
            Assert.Equal(50m, Convert.ToDecimal(money.SumRow[4].ToString()));
            Assert.Equal(2, run(CarLoadingBL.GetGoodsDetailGroupByOutStoreID(slip)).Rows.Count);
            Assert.Equal(2, run(CarLoadingBL.GetGoodsDetailGroupByOutStoreIDWithOrderBy(slip)).Rows.Count);
            Assert.Single(run(CarLoadingBL.GetGoodsDetailGroupByOutStoreIDWithOrderBy(slip, store.ID)).Rows);
            // The goods are grouped into a single row, since every line uses the same goods.
            Assert.Single(run(CarLoadingBL.GetGroupGoodsDetailQuery(slip)).Rows);
            Assert.Single(run(CarLoadingBL.GetGoodsDetailQueryGroupByStore(slip, store.ID)).Rows);
        }

        // Delivery routes and the user profile ------------------------------------------------

        private SendLine Route(string name, params Buyer[] buyers)
        {
            // Inserts a route on the fixture car with SendQueue numbered from 1 in argument order,
            // so the second buyer gets 2.
            var line = new SendLine { Name = name + tag, Car_ID = car.ID };
            int q = 1;
            foreach (var b in buyers) line.Details.Add(new SendLine_Detail { Buyer_ID = b.ID, Buyer_Name = b.Name, SendQueue = q++ });
            BIFactory.Create<ISendLineBL>().Insert(line);
            return line;
        }

        [Fact]
        public void ARouteRefusesBuyersAlreadyOnAnotherRoute()
        {
            var a = NewBuyer("未"); var b = NewBuyer("申"); var c = NewBuyer("酉");
            var first = Route("一线", a, b);
            var sbl = BIFactory.Create<ISendLineBL>();
            // Buyers a and b are already on the first route. The message lists only those two,
            // each in brackets, with two spaces before the line feed.
            var msg = Refusal(() => Route("二线", a, b, c));
            Assert.Equal("客户 [" + a.Name + "],[" + b.Name + "]  \n已经被加入到其它送货线路中了", msg);

            // Saving the route itself again is fine, and a stopped route does not hold its buyers.
            sbl.Update(sbl.Load(first.ID));
            first = sbl.Load(first.ID);
            first.Available = false;
            sbl.Update(first);
            // Succeeds because the first route is now unavailable, so a no longer counts as taken.
            Route("三线", a, c);
        }

        [Fact]
        public void PrintingARouteCountsPrints()
        {
            var sbl = BIFactory.Create<ISendLineBL>();
            var line = Route("印");
            sbl.Print(line);
            // Each print adds one to the stored print count.
            Assert.Equal(1, sbl.Load(line.ID).PrintDegree);
            sbl.Print(sbl.Load(line.ID));
            Assert.Equal(2, sbl.Load(line.ID).PrintDegree);
        }

        [Fact]
        public void CarAndSendQueueOfABuyer()
        {
            var sbl = BIFactory.Create<ISendLineBL>();
            var a = NewBuyer("戌"); var b = NewBuyer("亥"); var loner = NewBuyer("独");
            Route("车", a, b);
            // The lookup goes from buyer through the route to the car. A buyer on no route gives
            // null.
            Assert.Equal(car.ID, sbl.GetCarByBuyerID(b.ID).ID);
            Assert.Null(sbl.GetCarByBuyerID(loner.ID));
            // b is second on its route, so its send queue is 2, and a buyer not on the car's route
            // gives null.
            Assert.Equal(2, sbl.GetSendQueue(car.ID, b.ID));
            Assert.Null(sbl.GetSendQueue(car.ID, loner.ID));
        }

        [Fact]
        public void GetSendLinesListsAvailableRoutes()
        {
            var on = Route("开"); var off = Route("关");
            off.Available = false;
            BIFactory.Create<ISendLineBL>().Update(off);
            // The named method returns rows of string arrays whose first two cells are the route
            // ID and name. Routes set unavailable are left out.
            var rows = (string[][])BLMethods.Execute("GetSendLines", new DomainSpace())["result"];
            Assert.Contains(rows, r => r[0] == on.ID.ToString() && r[1] == on.Name);
            Assert.DoesNotContain(rows, r => r[0] == off.ID.ToString());
        }

        [Fact]
        public void OutStoresOfBuyersOnRoutesInALoadTimeRange()
        {
            Add(new OrganizationAuthorized { User_ID = BLContext.User.ID, Organization_ID = org });
            var a = NewBuyer("路甲"); var b = NewBuyer("路乙"); var off = NewBuyer("路外");
            var line = Route("查", a, b);
            var o1 = NewOut(a, 1, 单据状态.未审核); var o2 = NewOut(b, 1, 单据状态.已审核); NewOut(off, 1, 单据状态.未审核);
            // This store belongs to `org + 1`, which the user is not authorized for, so an
            // out-store there must not appear even though its buyer is on the route.
            var hidden = Add(new Store { Name = "外库" + tag, Organization_ID = org + 1 });
            NewOut(a, 1, 单据状态.未审核, hidden);
            var space = new DomainSpace();
            space["MinLoadTime"] = DateTime.Today; space["MaxLoadTime"] = DateTime.Today; space["SendLine_ID"] = line.ID;
            var rows = (string[][])BLMethods.Execute("GetSaleOutStoreInfoBySendLine", space)["result"];
            // Only on-route buyers in authorized stores appear. The off-route buyer and the hidden
            // store's out-store are excluded, and row cells are ID then buyer name.
            Assert.Equal(new[] { o1.ID + "/" + a.Name, o2.ID + "/" + b.Name }, rows.Select(r => r[0] + "/" + r[1]).OrderBy(x => x));

            // Adding a bill-state filter and a row limit leaves only the approved out-store o2.
            space["BillState"] = 单据状态.已审核;
            space["Top"] = 5L;
            rows = (string[][])BLMethods.Execute("GetSaleOutStoreInfoBySendLine", space)["result"];
            Assert.Equal(new[] { o2.ID.ToString() }, rows.Select(r => r[0]));
            // A range that starts tomorrow holds no load times, so the result is empty.
            space["MinLoadTime"] = DateTime.Today.AddDays(1); space["MaxLoadTime"] = DateTime.Today.AddDays(2);
            Assert.Empty((string[][])BLMethods.Execute("GetSaleOutStoreInfoBySendLine", space)["result"]);

            // A space with no MaxLoadTime or route is refused with the start/end time message.
            var bad = new DomainSpace();
            bad["MinLoadTime"] = DateTime.Today;
            Assert.Equal("开始和结束时间输入有误", Refusal(() => BLMethods.Execute("GetSaleOutStoreInfoBySendLine", bad)));
        }

        [Fact]
        public void SafeLoadDropsAnUnauthorisedAccountingUnit()
        {
            var mine = Add(new AccountingUnit { Name = "本" + tag, Organization_ID = org });
            var foreign = Add(new AccountingUnit { Name = "外" + tag, Organization_ID = org + 1 });
            Add(new OrganizationAuthorized { User_ID = BLContext.User.ID, Organization_ID = org });
            var pbl = BIFactory.Create<QUASALIA.UseCar.BL.IUserProfileBL>();
            try
            {
                UseProfileUnit(mine);
                // An accounting unit in an authorized organization comes back with its name filled
                // in.
                Assert.Equal(new object[] { mine.ID, mine.Name }, new object[] { pbl.SafeLoad().AccountingUnit_ID, pbl.SafeLoad().AccountingUnit_Name });
                UseProfileUnit(foreign);
                var p = pbl.SafeLoad();
                Assert.Null(p.AccountingUnit_ID);
                Assert.Null(p.AccountingUnit_Name);
                // `Load` still returns the stored foreign unit, so `SafeLoad` hides it in the
                // returned profile without changing the saved one.
                Assert.Equal(foreign.ID, pbl.Load().AccountingUnit_ID);
            }
            finally { UseProfileUnit(null); }
        }

        // Data patches -----------------------------------------------------------------------

        [Fact]
        public void OldSaleCarLoadingTablesAreMovedWithTheirIDs()
        {
            // The moved slip gets an ID 1000 past the current maximum, so it cannot clash with
            // existing slips. Its detail rows use ten times that ID.
            long id;
            using (var tc = new TransactionContext())
                id = Convert.ToInt64(tc.Session.ExecuteSqlScalar("SELECT COALESCE(MAX(ID), 0) + 1000 FROM UseCar_CarLoading"));
            var detailId = id * 10;
            Database.Write(s =>
            {
                // Each `WHERE 1 = 0` copy gives the Sale_ tables the current tables' columns with
                // no rows. Each table then gets exactly one row tagged for this test.
                s.ExecuteSqlNonQuery("CREATE TABLE Sale_CarLoading AS SELECT * FROM UseCar_CarLoading WHERE 1 = 0");
                s.ExecuteSqlNonQuery("CREATE TABLE Sale_CarLoading_BillDetail AS SELECT * FROM UseCar_CarLoading_BillDetail WHERE 1 = 0");
                s.ExecuteSqlNonQuery("CREATE TABLE Sale_CarLoading_GoodsDetail AS SELECT * FROM UseCar_CarLoading_GoodsDetail WHERE 1 = 0");
                s.ExecuteSqlNonQuery("INSERT INTO Sale_CarLoading (ID, Car_ID, DriverTel, BillDate, BillState, Remark) VALUES (@p0, @p1, '137', now(), 1, @p2)", id, car.ID, tag);
                s.ExecuteSqlNonQuery("INSERT INTO Sale_CarLoading_BillDetail (ID, CarLoading_ID, SaleOutStore_ID, BillType, Store_ID) VALUES (@p0, @p1, 77, 1, @p2)", detailId, id, store.ID);
                s.ExecuteSqlNonQuery("INSERT INTO Sale_CarLoading_GoodsDetail (ID, CarLoading_ID, SaleOutStore_ID, SaleOutStore_Detail_ID) VALUES (@p0, @p1, 77, 78)", detailId, id);
            });
            try
            {
                // The patch copies the Sale_ rows into the current tables and keeps their IDs,
                // which the asserts below check on header, bill detail and goods detail.
                using (var tc = new TransactionContext()) new Update_CarLoading().Execute(tc);

                var slip = bl.Load(id);
                Assert.Equal(new object[] { car.ID, "137", tag }, new object[] { slip.Car_ID, slip.DriverTel, slip.Remark });
                Assert.Equal(detailId, slip.BillDetails.Single().ID);
                Assert.Equal(78L, Get<CarLoading_GoodsDetail>(detailId).SaleOutStore_Detail_ID);
                // The identities continue past the moved IDs.
                Assert.True(Saved(NewOut(NewBuyer("迁"), 1, 单据状态.未审核)).ID > id);
            }
            finally
            {
                // Drops the Sale_ tables even when an assert fails, because the next patch run and
                // other tests expect them absent.
                Database.Write(s => s.ExecuteSqlNonQuery("DROP TABLE Sale_CarLoading; DROP TABLE Sale_CarLoading_BillDetail; DROP TABLE Sale_CarLoading_GoodsDetail"));
            }
            // Without the old tables the patch does nothing.
            using (var tc = new TransactionContext()) new Update_CarLoading().Execute(tc);
        }

        [Fact]
        public void PatchesRecountBuyersAndBackFillDelivered()
        {
            var a = NewBuyer("数甲"); var b = NewBuyer("数乙");
            var slip = Saved(NewOut(a, 1, 单据状态.未审核), NewOut(b, 1, 单据状态.未审核), NewOut(b, 1, 单据状态.未审核));
            // The Delivered back-fill patch looks at a detail's own sales out-store: shipped's is approved later and carries
            // another slip's ID; waiting's detail is a transfer-out whose ID an approved sales out-store also has and another
            // one carries as its slip ID.
            var key = slip.ID * 7 + 3;
            var o1 = NewOut(a, 1, 单据状态.未审核); var o2 = NewOut(a, 1, 单据状态.未审核);
            var shipped = Saved(o1);
            var waiting = Saved(o2);
            Database.Write(s =>
            {
                // Zeroing BuyerCount forces the recount patch to find the two distinct buyers
                // among the three out-stores.
                s.ExecuteSqlNonQuery("UPDATE UseCar_CarLoading SET BuyerCount = 0 WHERE ID = @p0", slip.ID);
                s.ExecuteSqlNonQuery("UPDATE Sale_SaleOutStore SET BillState = @p0, TransferBillID = @p1 WHERE ID IN (@p2, @p3)", 单据状态.已审核.Value, key, o1.ID, o2.ID);
                // Retypes waiting's only detail as a transfer-out, so its SaleOutStore_ID is no
                // longer read as a sales out-store.
                s.ExecuteSqlNonQuery("UPDATE UseCar_CarLoading_BillDetail SET BillType = @p0 WHERE CarLoading_ID = @p1", 单据类型.调出单.Value, waiting.ID);
            });
            // A sales out-store whose TransferBillID equals o2's ID, with state 已完毕.
            Add(new SaleOutStore { TransferBillID = o2.ID, BillState = 单据状态.已完毕 });

            // Both patches run in one transaction, recount before back-fill, and the commit makes
            // their changes visible to the loads below.
            using (var tc = new TransactionContext()) { new Update_CarLoading_BuyerCount().Execute(tc); new Update_CarLoading_Delivered().Execute(tc); tc.Commit(); }

            Assert.Equal(2, bl.Load(slip.ID).BuyerCount);
            Assert.True(bl.Load(shipped.ID).Delivered);
            Assert.False(bl.Load(waiting.ID).Delivered);
        }

        [Fact]
        public void PatchesAndUnitInitRanOnceAtSetUp()
        {
            // The install log holds one row for each of the three data patches and one for the
            // unit database init, written when the test database was set up.
            foreach (var name in new[] { "DataPatch:QUASALIA.UseCar.DataPatch.Update_CarLoading", "DataPatch:QUASALIA.UseCar.DataPatch.Update_CarLoading_BuyerCount",
                "DataPatch:QUASALIA.UseCar.DataPatch.Update_CarLoading_Delivered", "UnitDbInit:QUASALIA.UseCar.UnitDbInitAttribute" })
                using (var tc = new TransactionContext())
                    Assert.NotNull(tc.Session.ExecuteSqlScalar("SELECT 1 FROM WebPluginFramework_InstallLog WHERE Name = @p0", name));
        }

        // Out-store hooks and settings -------------------------------------------------------

        [Fact]
        public void TransferDipShowsTheSlipsCarOnTheOutStore()
        {
            var so = NewOut(NewBuyer("运"), 1, 单据状态.未审核);
            var slip = Saved(so);
            bl.Check(slip);
            // Exactly one transfer hook implementation must be registered for the test to use.
            var dip = DipCenter.Get<ITransferDip>().Single();

            var loaded = BIFactory.Create<ISaleOutStoreBL>().Load(so.ID);
            // Loading through the out-store business layer fills the transfer fields from the
            // approved slip: its driver phone and driver name, the car name and the carrier's
            // name.
            Assert.Equal(new object[] { "138", car.Name, carrier.Name, "老王" }, new object[] { loaded.TransferCar_DriverTel, loaded.TransferCar_Name, loaded.TransferCarrying_Name, loaded.TransferDriver });

            var dispatched = new SaleOutStore { TransferBillType = 单据类型.派车单, TransferBillID = slip.ID };
            var missing = new SaleOutStore { TransferBillType = 单据类型.装车单, TransferBillID = -1 };
            // A 派车单 reference and a slip ID that matches no slip both leave the transfer fields
            // unset, with no exception.
            using (var tc = new TransactionContext()) { dip.UpdateTransferInfo(dispatched, tc); dip.UpdateTransferInfo(missing, tc); }
            Assert.Null(dispatched.TransferCar_Name);
            Assert.Null(missing.TransferCar_Name);

            var copy = new SaleOutStore { TransferBillType = 单据类型.装车单, TransferBillID = slip.ID };
            // Copies the slip's car, driver phone, staff and plate onto an in-memory out-store
            // that names it as its 装车单.
            using (var tc = new TransactionContext()) dip.UpdateCarInfo(copy, tc);
            Assert.Equal(new object[] { car.ID, "138", staff.ID, car.Name }, new object[] { copy.Car_ID, copy.DriverTel, copy.Staff_ID2, copy.Car_Number });

            // Saving an out-store whose 装车单 no. -1 names no slip keeps its own car, tel 137 and staff.
            var obl = BIFactory.Create<ISaleOutStoreBL>();
            var own = Add(new SaleOutStore { Buyer_ID = so.Buyer_ID, Store_ID = store.ID, BillState = 单据状态.未审核, Car_ID = car.ID, Car_Number = car.Name, DriverTel = "137", Staff_ID2 = staff.ID });
            var edit = obl.Load(own.ID);
            edit.TransferBillType = 单据类型.装车单; edit.TransferBillID = -1;
            obl.Update(edit);
            var kept = Get<SaleOutStore>(own.ID);
            // The saved out-store keeps its own car, tel 137, staff and plate, and also keeps the
            // -1 reference.
            Assert.Equal(new object[] { car.ID, "137", staff.ID, car.Name, -1L }, new object[] { kept.Car_ID, kept.DriverTel, kept.Staff_ID2, kept.Car_Number, kept.TransferBillID });
        }

        [Fact]
        public void ApprovingAnOutStoreMarksItsSlipsDelivered()
        {
            var so = NewOut(NewBuyer("发"), 1, 单据状态.未审核);
            var slip = Saved(so);
            var obl = BIFactory.Create<ISaleOutStoreBL>();
            // Approving the out-store through its own business layer marks the slip delivered, and
            // revoking clears it again.
            obl.Check(obl.Load(so.ID));
            Assert.True(bl.Load(slip.ID).Delivered);
            obl.UnCheck(obl.Load(so.ID));
            Assert.False(bl.Load(slip.ID).Delivered);

            var dip = DipCenter.Get<IUseCarDip>().Single();
            // The hook's delivered-state call writes inside the caller's transaction, so it takes
            // effect only after the commit.
            using (var tc = new TransactionContext()) { dip.SetDeliveredState(so.ID, true, tc); tc.Commit(); }
            Assert.True(bl.Load(slip.ID).Delivered);
        }

        [Fact]
        public void OutStoresOnSlipsCannotBeNullifiedOrDeleted()
        {
            var obl = BIFactory.Create<ISaleOutStoreBL>();
            var so = NewOut(NewBuyer("删"), 1, 单据状态.未审核);
            var slip = Saved(so);
            // While the slip is unapproved, nullifying its out-store is refused with a message
            // naming the slip number. Deleting is refused as well.
            Assert.Equal("请先审核对应的装车单No." + slip.ID, Refusal(() => obl.Nullify(obl.Load(so.ID))));
            Assert.Equal("请先删除对应的装车单No." + slip.ID, Refusal(() => obl.Delete(obl.Load(so.ID))));
            bl.Check(slip);
            // Once the slip is approved, the out-store can be nullified.
            obl.Nullify(obl.Load(so.ID));
            Assert.True(单据状态.已作废 == Get<SaleOutStore>(so.ID).BillState);

            var to = Add(new TransferOut { OutStore_ID = store.ID });
            var free = Add(new TransferOut { OutStore_ID = store.ID });
            // A slip with no sales out-store, carrying only one transfer-out detail added by hand.
            var t = Slip();
            t.BillDetails.Add(new CarLoading_BillDetail { SaleOutStore_ID = to.ID, BillType = 单据类型.调出单 });
            bl.Insert(t);
            var dip = DipCenter.Get<IUseCarDip>().Single();
            using (var tc = new TransactionContext())
            {
                // The same two refusals apply to transfer-outs when the hook is called directly
                // with the bill type and ID.
                Assert.Equal("请先删除对应的装车单No." + t.ID, Refusal(() => dip.JudgeCanDelByCarLoading(单据类型.调出单, to.ID, tc)));
                Assert.Equal("请先审核对应的装车单No." + t.ID, Refusal(() => dip.CheckCarLoading(单据类型.调出单, to.ID, tc)));
                // A transfer-out on no slip passes, and the delete below succeeds.
                dip.JudgeCanDelByCarLoading(单据类型.调出单, free.ID, tc);
            }
            BIFactory.Create<ITransferOutBL>().Delete(Get<TransferOut>(free.ID));
            Assert.Null(Get<TransferOut>(free.ID));
        }

        [Fact]
        public void UseCarSettingsDefaultAndAreReadFromTheStore()
        {
            var c = new UseCarOLConfiguration();
            // Default settings before anything is saved: three report columns, default tab 0 and
            // loaded cars hidden.
            Assert.Equal(new object[] { 3, 0, true }, new object[] { c.CarLoadingReportStyleColumnCount.Value, c.UcCarApplyDefaultTab.Value, c.HiddenLoadedCar.Value });
            c.CarLoadingReportStyleColumnCount.Value = 5;
            c.HiddenLoadedCar.Value = false;
            // Saving writes the changed values to the configuration store, so a new instance reads
            // 5 and false while the untouched tab stays 0.
            ConfigurationUtil.Save(c);
            try
            {
                var again = new UseCarOLConfiguration();
                Assert.Equal(new object[] { 5, 0, false }, new object[] { again.CarLoadingReportStyleColumnCount.Value, again.UcCarApplyDefaultTab.Value, again.HiddenLoadedCar.Value });
            }
            finally { ConfigurationUtil.Save(new UseCarOLConfiguration { CarLoadingReportStyleColumnCount = new IntConfigRef(3), HiddenLoadedCar = new BoolConfigRef(true) }); }
        }
    }
}
