// Example: does the host's part for part 001 (QUASALIA.UseCar) against the database named by ERP_DB —
// a loading slip (装车单) made from sales out-stores, approved, revoked and nullified; a route lookup;
// the two hooks called as the Sale module calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Install;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using QUASALIA.UseCar.BL;
using QUASALIA.UseCar.BO;
using 单据类型 = FendaVan.Sale.NamedValueTemplate.单据类型_Sale;

namespace UseCarExample
{
    public static class Program
    {
        /// <summary>Usage: mono UseCarExample.exe [--car ID] [--out ID,ID…]; without IDs it seeds a car, buyers, out-stores and a route.</summary>
        public static int Main(string[] args)
        {
            long carId = 0;
            var outIds = new List<long>();
            // Arguments are read in pairs, and an odd trailing argument is ignored. For example, a
            // lone "--car" never enters the loop, so carId stays 0 and seeding runs.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                // A repeated --car keeps the last value, while repeated --out values accumulate.
                // long.Parse throws a FormatException on non-numeric text.
                if (args[i] == "--car") carId = long.Parse(args[i + 1]);
                else if (args[i] == "--out") outIds.AddRange(args[i + 1].Split(',').Select(long.Parse));
                else { Console.Error.WriteLine("Usage: UseCarExample.exe [--car ID] [--out ID,ID…]"); return 2; }
            }

            // Plugins are loaded, installed and signed in before any BL is created.
            Host.WebWorker.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            Installer.Setup(Console.Out);
            Host.WebWorker.SignIn("admin", "*");
            // Seeding runs if either input is missing and can change both. With only "--out 5",
            // outIds becomes [5, a, b] and carId is set to the new car.
            if (carId == 0 || outIds.Count == 0) Seed(ref carId, outIds);

            // This BL is created without a context, so each call runs and commits in its own
            // transaction. For example, InsertFromSaleOutStore is committed before
            // LoadWithExtraInfo reads the slip.
            var bl = BIFactory.Create<ICarLoadingBL>();
            var outBL = BIFactory.Create<ISaleOutStoreBL>();
            var id = bl.InsertFromSaleOutStore(outIds, carId);
            var slip = bl.LoadWithExtraInfo(id);
            Console.WriteLine("装车单 {0}: car {1}, driver phone {2}, stores {3}, buyers {4}, {5}", slip.ID, slip.Car_Name, slip.DriverTel, slip.Store_Names, slip.BuyerCount, slip.BillState);
            foreach (var d in slip.BillDetails) Console.WriteLine("  detail: out-store {0}, send queue {1}", d.SaleOutStore_ID, d.SendQueue);

            // The slip's origin bill, as the bill screen records it, is what sale-flow records follow.
            slip.OriginBillTypeId = DmoTypeIDAttribute.GetID(typeof(SaleOutStore));
            // The first out-store is recorded as the origin bill.
            slip.OriginBillId = outIds[0];
            bl.Update(slip);

            // Check, UnCheck and Nullify are each given a freshly loaded slip, so each one sees
            // what the previous committed call wrote.
            bl.Check(bl.Load(id));
            Console.WriteLine("审核 → {0}", bl.Load(id).BillState);
            ShowOutStores(outBL, outIds);

            // The Sale module's hooks: loading an out-store fills its transport data (ITransferDip),
            // approving/deleting out-stores asks the loading slips (IUseCarDip).
            var shown = outBL.Load(outIds[0]);
            Console.WriteLine("  ITransferDip on out-store {0}: car {1}, carrier {2}, phone {3}", shown.ID, shown.TransferCar_Name, shown.TransferCarrying_Name, shown.TransferCar_DriverTel);
            // This context is never committed. Disposing it rolls back SetDeliveredState and
            // anything the hooks wrote.
            using (var tc = new TransactionContext())
            {
                // Every registered IUseCarDip is called in turn, and all of them share tc.
                foreach (var dip in DipCenter.Get<IUseCarDip>())
                {
                    dip.SetDeliveredState(outIds[0], true, tc);
                    // Try catches only ApplicationException, so any other error from a hook ends
                    // Main.
                    Try("IUseCarDip.CheckCarLoading", () => dip.CheckCarLoading(单据类型.销售出库单, outIds[0], tc));
                    Try("IUseCarDip.JudgeCanDelByCarLoading", () => dip.JudgeCanDelByCarLoading(单据类型.销售出库单, outIds[0], tc));
                }
                // This BL is bound to tc, so it reads the uncommitted delivered flag. A
                // context-less BL would open a separate transaction.
                Console.WriteLine("  IUseCarDip.SetDeliveredState(true): slip delivered = {0} (rolled back)", BIFactory.Create<ICarLoadingBL>(tc).Load(id).Delivered);
            }

            bl.UnCheck(bl.Load(id));
            Console.WriteLine("撤销 → {0}", bl.Load(id).BillState);
            ShowOutStores(outBL, outIds);
            bl.Nullify(bl.Load(id));
            Console.WriteLine("作废 → {0}", bl.Load(id).BillState);
            ShowSaleFlows(id);

            // A missing buyer is passed on as buyer ID 0.
            var buyerId = Get<SaleOutStore>(outIds[0]).Buyer_ID ?? 0;
            var lines = BIFactory.Create<ISendLineBL>();
            var car = lines.GetCarByBuyerID(buyerId);
            // If no car is found, "(none)" is printed and GetSendQueue is not called.
            Console.WriteLine("Route of buyer {0}: car {1}, send queue {2}", buyerId, car == null ? "(none)" : car.Name,
                car == null ? null : lines.GetSendQueue(car.ID, buyerId));
            return 0;
        }

        private static void ShowOutStores(ISaleOutStoreBL outBL, IEnumerable<long> ids)
        {
            // The method group Get<SaleOutStore> reads each out-store in a transaction of its own.
            foreach (var o in ids.Select(Get<SaleOutStore>))
                Console.WriteLine("  out-store {0}: carrier {1}, car {2} / plate {3}, driver phone {4}, delivery staff {5}, slip {6}",
                    o.ID, o.Carrying_ID ?? (object)"-", o.Car_ID ?? (object)"-", o.Car_Number ?? "-", o.DriverTel ?? "-", o.Staff_ID2 ?? (object)"-", o.TransferBillID ?? (object)"-");
        }

        private static void ShowSaleFlows(long slipId)
        {
            using (var tc = new TransactionContext())
            {
                var q = new DmoQuery(typeof(SaleFlow));
                // The query selects rows whose BillType is the CarLoading type ID and whose BillID
                // is this slip.
                q.Where.Conditions.Add(DQCondition.EQ("BillType", DmoTypeIDAttribute.GetID(typeof(CarLoading))));
                q.Where.Conditions.Add(DQCondition.EQ("BillID", slipId));
                foreach (SaleFlow f in tc.Session.ExecuteList(q))
                    Console.WriteLine("  SaleFlow {0}: {1} at {2:HH:mm:ss}, state {3}, car {4}, phone {5}", f.ID, f.Action, f.ActionTime, f.SaleFlowState_ID, f.CarNumber, f.DriverTel);
            }
        }

        private static void Try(string what, Action call)
        {
            try { call(); Console.WriteLine("  {0}: allowed", what); }
            catch (ApplicationException e) { Console.WriteLine("  {0}: {1}", what, e.Message); }
        }

        /// <summary>
        /// This helper reads one row by ID. Its transaction is disposed without a commit, which is
        /// enough for a read.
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

        /// <summary>A car with its carrier and delivery staff, two buyers on its route, an out-store for each (and the Sale module's flow record of the first).</summary>
        private static void Seed(ref long carId, List<long> outIds)
        {
            // The time tag (for example 14:05:09 gives "140509") keeps names apart between runs
            // made in different seconds.
            var tag = DateTime.Now.ToString("HHmmss");
            using (var tc = new TransactionContext())
            {
                var s = tc.Session;
                var store = new Store { Name = "成品库" + tag };
                var carrier = new Carrying { Name = "顺达物流" + tag };
                var staff = new Staff { Name = "张送货" + tag };
                // The car references carrier.ID and staff.ID, so these rows are inserted first.
                s.Insert(store); s.Insert(carrier); s.Insert(staff);
                var car = new Car { Name = "京A" + tag, DriverTel = "13900000000", CarCapacityModulus = 20m, Carry_ID = carrier.ID, Staff_ID2 = staff.ID };
                s.Insert(car);
                carId = car.ID;
                var line = new SendLine { Name = "东线" + tag, Car_ID = car.ID };
                foreach (var name in new[] { "东方超市", "南门商店" })
                {
                    var buyer = new Buyer { Name = name + tag, Address = name + "门口" };
                    s.Insert(buyer);
                    // Count is read before the Add, so the two buyers get send queues 1 and 2.
                    line.Details.Add(new SendLine_Detail { Buyer_ID = buyer.ID, SendQueue = line.Details.Count + 1 });
                    var o = new SaleOutStore { Buyer_ID = buyer.ID, Store_ID = store.ID, Money = 100m, TransitBase = 5m, LoadTime = DateTime.Today };
                    s.Insert(o);
                    outIds.Add(o.ID);
                }
                var outType = DmoTypeIDAttribute.GetID(typeof(SaleOutStore));
                // SaleFlowState_ID and BillID both take the first out-store's ID.
                s.Insert(new SaleFlow { Action = FendaVan.Sale.NamedValueTemplate.单据操作.保存, ActionTime = DateTime.Now, BillType = outType, BillID = outIds[0], SaleFlowState_ID = outIds[0], OriginBillType_ID = outType });
                // The insert must be committed before the route is inserted through a context-less
                // BL. That BL runs in its own transaction and needs to see the car and buyers.
                tc.Commit();
                BIFactory.Create<ISendLineBL>().Insert(line);
                Console.WriteLine("Seeded car {0} ({1}), out-stores {2}, route {3}", car.ID, car.Name, string.Join(",", outIds), line.Name);
            }
        }
    }
}
