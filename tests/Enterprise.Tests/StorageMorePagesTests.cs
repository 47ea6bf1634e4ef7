using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>More storage &amp; transport report pages of part 005 (储运报表), queried over rows put in by hand.</summary>
    [Collection("db")]
    public class StorageMorePagesTests : IDisposable
    {
        private readonly WebWorker worker;

        public StorageMorePagesTests(Database db) { worker = Browser.Start(db); }

        public void Dispose() { worker.ReleaseConnections(); }

        private static readonly string Mark = "SM" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>生产完工与成品入库对比分析: 甲 finished 10 + 6 (boxes 5 + 3) in May 2042, received 7 + 2 (a day apart) against the first bill; a June bill lies outside.</summary>
        [Fact]
        public void ProduceFinishComparesWithReceipts()
        {
            Goods a = null; ProductionUnit pu = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                pu = new ProductionUnit { Name = Mark + "车间" }; s.Insert(pu);
                var st = new FendaVan.WPFFrameworks.Staff { Name = Mark + "员" }; s.Insert(st);
                var bn = new BatchNo { Name = Mark + "批" }; s.Insert(bn);
                foreach (var x in new[] { Tuple.Create(10m, 3, 7m), Tuple.Create(6m, 10, 0m), Tuple.Create(50m, 40, 0m) })
                {
                    var f = new ProduceFinish { BillState = 单据状态.已审核, Date = new DateTime(2042, 5, 1).AddDays(x.Item2), ProductionUnit_ID = pu.ID, Staff_ID = st.ID };
                    s.Insert(f);
                    s.Insert(new ProduceFinish_Detail { ProduceFinish_ID = f.ID, Goods_ID = a.ID, BatchNo_ID = bn.ID, MainUnitNum = x.Item1, SecondaryUnit1Num = x.Item1 / 2 });
                    foreach (var q in x.Item3 == 0 ? new[] { x.Item1 } : new[] { x.Item3, 2m })
                    {
                        var g = new GoodsInStore { BillState = 单据状态.已审核, GoodInStoreDate = f.Date.Value.AddDays(q == 2m ? 1 : 0) };
                        s.Insert(g);
                        s.Insert(new GoodsInStore_Detail { GoodsInStore_ID = g.ID, Goods_ID = a.ID, ProduceFinish_ID = f.ID, MainUnitNum = q, SecondaryUnit1Num = q / 2 });
                    }
                }
            });
            var html = Query("/Reports/GoodsInStoreProduceFinish.aspx", In("完工日期#0", "2042-05-01", "完工日期#1", "2042-05-31", "生产单位", pu.ID.ToString()), "Goods_Name", "0");
            Assert.Equal("存货名称|单位|生成完工数量|成品入库数量|差异数量\n" + Mark + "甲|kg|16.00|15.00|1.00\n合计||16.00|15.00|1.00", Grid(html));
        }
        /// <summary>
        /// Lending of 甲 to one buyer (all on one car, carrier, warehouse, dept, unit and staff): lent 4 at 10 on 2043-04-20,
        /// lent 10 at 10 (5 boxes) on 2043-05-03, returned 3 at 10 (1.5 boxes) on 2043-05-10; another buyer borrows 8 on 05-04.
        /// </summary>
        private static Tuple<Goods, Buyer, Car> Lending()
        {
            Goods a = null; Buyer b = null; Car car = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "借");
                b = new Buyer { Name = Mark + "客", Code = Mark + "K" }; s.Insert(b);
                var b2 = new Buyer { Name = Mark + "客2", Code = Mark + "K2" }; s.Insert(b2);
                car = new Car { Name = Mark + "车" }; s.Insert(car);
                var cr = new Carrying { Name = Mark + "承运" }; s.Insert(cr);
                var st = new Store { Name = Mark + "库", Code = Mark }; s.Insert(st);
                var dp = Node(s, new FendaVan.WPFFrameworks.Dept { Name = Mark + "部" });
                var au = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "单位" }; s.Insert(au);
                var sf = new FendaVan.WPFFrameworks.Staff { Name = Mark + "员" }; s.Insert(sf);
                var u = new FendaVan.WebPluginFramework.WpfUser { Name = Mark + "用户" }; s.Insert(u);
                foreach (var x in new[] { Tuple.Create(b, 4m, new DateTime(2043, 4, 20)), Tuple.Create(b, 10m, new DateTime(2043, 5, 3)), Tuple.Create(b2, 8m, new DateTime(2043, 5, 4)) })
                {
                    var l = new LendGoodsOutStore { BillState = 单据状态.已审核, OutStoreDate = x.Item3, Car_ID = car.ID, Carrying_ID = cr.ID, OutStore_ID = st.ID, Dept_ID = dp.ID, AccountingUnit_ID = au.ID, Staff_ID = sf.ID, CreateUser_ID = u.ID, CheckUser_ID = u.ID };
                    s.Insert(l);
                    s.Insert(new LendGoodsOutStore_Detail { LendGoodsOutStore_ID = l.ID, Buyer_ID = x.Item1.ID, Goods_ID = a.ID, MainUnitNum = x.Item2, SecondaryUnit1Num = x.Item2 / 2, Price = 10m, Money = x.Item2 * 10 });
                }
                var r = new ReturnGoodsInStore { BillState = 单据状态.已审核, InStoreDate = new DateTime(2043, 5, 10), Car_ID = car.ID, Carrying_ID = cr.ID, InStore_ID = st.ID, Dept_ID = dp.ID, AccountingUnit_ID = au.ID, Staff_ID = sf.ID, CreateUser_ID = u.ID, CheckUser_ID = u.ID };
                s.Insert(r);
                s.Insert(new ReturnGoodsInStore_Detail { ReturnGoodsInStore_ID = r.ID, Buyer_ID = b.ID, Goods_ID = a.ID, MainUnitNum = 3m, SecondaryUnit1Num = 1.5m, Price = 10m, Money = 30m });
            });
            return Tuple.Create(a, b, car);
        }

        /// <summary>借还货明细帐: the buyer's May book of 甲 opens with the April 4 (40) and runs 14, then 11.</summary>
        [Fact]
        public void LendAndReturnLedgerRunsFromOpening()
        {
            var x = Lending();
            var html = Query("/Reports/LendAndReturnGoods/LendAndReturnGoodsReport.aspx", In("日期#0", "2043-05-01", "日期#1", "2043-05-31", "购货客户", x.Item2.ID.ToString(), "存货", x.Item1.ID.ToString()), "Date");
            var grid = Grid(html).Split('\n');
            Assert.Matches("^日期\\|借方数量\\|借方单价\\|借方金额\\|贷方数量\\|贷方单价\\|贷方金额\\|余额数量期初:4\\.00\\|余额金额期初:40\\.00$", grid[0]);
            Assert.Equal("2043-05-03|10.00|10.00|100.00||||14.00|140.00\n2043-05-10||||3.00|10.00|30.00|11.00|110.00\n合计|10.00||100.00|3.00||30.00|11.00|110.00", string.Join("\n", grid.Skip(1)));
        }

        /// <summary>借货查询: what the buyer still holds on the car: 4 + 10 − 3 = 11 (boxes 2 + 5 − 1.5 = 5.5).</summary>
        [Fact]
        public void LentGoodsSumPerBuyer()
        {
            var x = Lending();
            var html = Query("/Reports/LendAndReturnGoods/LendGoodsDetailAnalyse.aspx", In("购货客户", x.Item2.ID.ToString(), "车辆", x.Item3.ID.ToString()), "Buyer_Name", "Goods_Name", "SecondaryUnit1Num", "MainUnitNum");
            Assert.Equal("购货客户|存货名称|辅单位数量|数量\n" + Mark + "客|" + Mark + "借|5.50|11.00\n合计||5.50|11.00", Grid(html));
        }
        /// <summary>
        /// 库存申报查询 over one accounting unit and goods: a checked declaration of 甲 (30 in stock + 5 finished) on 2020-09-01,
        /// an unchecked sale out-store bill of 7 and a checked one of 4 after it: available 35 − 7 − 4 = 24. The declaration
        /// is not of today, so the page warns about the unit.
        /// </summary>
        [Fact]
        public void StorageDeclareOfOneUnit()
        {
            Goods a = null; FendaVan.WPFFrameworks.AccountingUnit u = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "申");
                u = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "单位" }; s.Insert(u);
                var st = new Store { Name = Mark + "申库", Code = Mark + "S", AccountingUnit_ID = u.ID }; s.Insert(st);
                var d = new StorageDeclare { BillState = 单据状态.已审核, AccountingUnit_ID = u.ID, Declare_Time = new DateTime(2020, 9, 1) };
                s.Insert(d);
                s.Insert(new StorageDeclare_Detail { StorageDeclare_ID = d.ID, Goods_ID = a.ID, StoreMainUnitNum = 30m, ProduceFinishNum = 5m });
                foreach (var x in new[] { Tuple.Create(单据状态.未审核, 7m), Tuple.Create(单据状态.已审核, 4m) })
                {
                    var b = new SaleOutStore { BillState = x.Item1, Store_ID = st.ID, LoadTime = new DateTime(2020, 9, 2) };
                    s.Insert(b);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item2 });
                }
            });
            var html = Query("/Reports/StorageDeclareAnalyse.aspx", In("会计单位", u.ID.ToString(), "存货ID", a.ID.ToString()), "Goods_Name", "AccountingUnit_Name", "StoreMainUnitNum", "WillOutMainUnitNum", "AlreadyOutStore", "CanUsedStoreNum");
            Assert.Contains("以下查询数据当天没有库存申报单：" + Mark + "单位会计单位;", html);
            // 可用库存 has no total: the page leaves it out of its summed columns.
            Assert.Equal("存货名称|会计单位|帐存数量|待出库数量|时点后已出库|可用库存\n" + Mark + "申|" + Mark + "单位|30.00|7.00|4.00|24.00\n合计||30.00|7.00|4.00|", Grid(html));
        }
        /// <summary>
        /// 缺货预期查询: 乙 declared 30 + 5 finished in one unit, 7 waiting to go out and 4 gone out after the declaration
        /// (available 24); a checked big-buyer forecast of 20 of which 5 became orders (15): shortage column 24 − 15 = 9.
        /// </summary>
        [Fact]
        public void OutOfStockExpectSubtractsForecast()
        {
            Goods a = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "缺");
                var u = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "缺单位" }; s.Insert(u);
                var st = new Store { Name = Mark + "缺库", Code = Mark + "Q", AccountingUnit_ID = u.ID }; s.Insert(st);
                var d = new StorageDeclare { BillState = 单据状态.已审核, AccountingUnit_ID = u.ID, Declare_Time = new DateTime(2020, 10, 1) };
                s.Insert(d);
                s.Insert(new StorageDeclare_Detail { StorageDeclare_ID = d.ID, Goods_ID = a.ID, StoreMainUnitNum = 30m, ProduceFinishNum = 5m });
                foreach (var x in new[] { Tuple.Create(单据状态.未审核, 7m), Tuple.Create(单据状态.已审核, 4m) })
                {
                    var b = new SaleOutStore { BillState = x.Item1, Store_ID = st.ID, LoadTime = new DateTime(2020, 10, 2) };
                    s.Insert(b);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item2 });
                }
                var p = new BigBuyerPreOrder { BillState = 单据状态.已审核, BeginDate = new DateTime(2020, 10, 1), EndDate = new DateTime(2020, 10, 31) };
                s.Insert(p);
                s.Insert(new BigBuyerPreOrder_Detail { BigBuyerPreOrder_ID = p.ID, Goods_ID = a.ID, MainUnitNum = 20m, AlreadyConvert2OrderNum = 5m });
            });
            var html = Query("/Reports/OutOfStockExpectAnalyse.aspx", In("存货", a.ID.ToString(), "存货分类", a.GoodsClass_ID.ToString()), "Goods_Name", "StoreMainUnitNum", "WillOutMainUnitNum", "CanUsedStoreNum", "BigbuyerPreOrderNum", "缺货数量");
            Assert.Equal("存货名称|时点库存|待出库数量|可用库存|预报数量|缺货数量\n" + Mark + "缺|30.00|7.00|24.00|15.00|9.00\n合计|30.00|7.00|24.00|15.00|9.00", Grid(html));
        }
        /// <summary>
        /// 销售出库单分析: checked out-store bills of 甲 from one warehouse to one buyer in June 2045 (5 for 50, 3 for 36); the
        /// same buyer from another warehouse (9) and a July bill (11) stay out: 8 (4 boxes) for 86. Another buyer's bill has
        /// two lines of 甲 at policy price 8, 60 units rebated 700 and 40 rebated 300: 价格差率 (without 政策单价 ticked) is
        /// (1000 / 100 − 8) / 10 = 0.2.
        /// </summary>
        [Fact]
        public void SaleOutStoreSumsBuyerAndWarehouse()
        {
            Goods a = null; Store st = null; Buyer b = null, b2 = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "销");
                st = new Store { Name = Mark + "销库", Code = Mark + "X" }; s.Insert(st);
                var other = new Store { Name = Mark + "销库2", Code = Mark + "X2" }; s.Insert(other);
                b = new Buyer { Name = Mark + "销客", Code = Mark + "XK" }; s.Insert(b);
                foreach (var x in new[] { Tuple.Create(st, 5m, 50m, 3), Tuple.Create(st, 3m, 36m, 20), Tuple.Create(other, 9m, 90m, 5), Tuple.Create(st, 11m, 110m, 40) })
                {
                    var o = new SaleOutStore { BillState = 单据状态.已审核, Store_ID = x.Item1.ID, Buyer_ID = b.ID, LoadTime = new DateTime(2045, 6, 1).AddDays(x.Item4) };
                    s.Insert(o);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = o.ID, Goods_ID = a.ID, MainUnitNum = x.Item2, SecondaryUnit1Num = x.Item2 / 2, Money = x.Item3 });
                }
                b2 = new Buyer { Name = Mark + "销客2", Code = Mark + "XK2" }; s.Insert(b2);
                var r = new SaleOutStore { BillState = 单据状态.已审核, Store_ID = st.ID, Buyer_ID = b2.ID, LoadTime = new DateTime(2045, 6, 10) };
                s.Insert(r);
                foreach (var x in new[] { Tuple.Create(60m, 700m), Tuple.Create(40m, 300m) })
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = r.ID, Goods_ID = a.ID, UnitNum = x.Item1, RebatedMoney = x.Item2, PolicyPrice = 8m });
            });
            var html = Query("/Reports/SaleOutStoreAnalyse.aspx", In("发货时间#0", "2045-06-01", "发货时间#1", "2045-06-30", "仓库", st.ID.ToString(), "购货客户", b.ID.ToString()), "Buyer_Name", "Goods_Name", "MainUnitNum", "SecondaryUnit1Num", "Money");
            Assert.Equal("购货客户名称|存货名称|主数量|辅单位数量|金额\n" + Mark + "销客|" + Mark + "销|8.00|4.00|86.00\n合计||8.00|4.00|86.00", Grid(html));
            var rate = Query("/Reports/SaleOutStoreAnalyse.aspx", In("发货时间#0", "2045-06-01", "发货时间#1", "2045-06-30", "仓库", st.ID.ToString(), "购货客户", b2.ID.ToString()), "Goods_Name", "UnitNum", "RebatedMoney", "价格差率");
            Assert.Equal("存货名称|报价数量|折扣后金额|价格差率\n" + Mark + "销|100.00|1000.00|0.20\n合计|100.00|1000.00|", Grid(rate));
        }
        /// <summary>
        /// 调出分析 (内部调拨): two checked transfers of 甲 from one warehouse to another in August 2046: 10 out / 9 in and
        /// 6 out / 6 in, all sent on the 3rd and received on the 4th; a transfer to a third warehouse (4) stays out: on the 3rd
        /// out 16, in 15, difference 1. A September transfer of 7 of batch B, not yet received, still shows its batch.
        /// </summary>
        [Fact]
        public void TransferOutComparesWithTransferIn()
        {
            Goods a = null; Store from = null, to = null; long sepId = 0;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "调");
                from = new Store { Name = Mark + "出库", Code = Mark + "O" }; s.Insert(from);
                to = new Store { Name = Mark + "入库", Code = Mark + "I" }; s.Insert(to);
                var third = new Store { Name = Mark + "入库3", Code = Mark + "I3" }; s.Insert(third);
                foreach (var x in new[] { Tuple.Create(to, 10m, 9m), Tuple.Create(to, 6m, 6m), Tuple.Create(third, 4m, 4m) })
                {
                    var o = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = from.ID, InStore_ID = x.Item1.ID, TransferDate = new DateTime(2046, 8, 3) };
                    s.Insert(o);
                    var od = new TransferOut_Detail { TransferOut_ID = o.ID, Goods_ID = a.ID, MainUnitNum = x.Item2, Money = x.Item2 * 2 };
                    s.Insert(od);
                    var i = new TransferIn { BillState = 单据状态.已审核, InStore_ID = x.Item1.ID, TransferOut_ID = o.ID, TransferDate = new DateTime(2046, 8, 4) };
                    s.Insert(i);
                    s.Insert(new TransferIn_Detail { TransferIn_ID = i.ID, TransferOut_Detail_ID = od.ID, Goods_ID = a.ID, MainUnitNum = x.Item3 });
                }
                var bn = new BatchNo { Name = Mark + "B" }; s.Insert(bn);
                var sep = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = from.ID, InStore_ID = to.ID, TransferDate = new DateTime(2046, 9, 3) };
                s.Insert(sep); sepId = sep.ID;
                s.Insert(new TransferOut_Detail { TransferOut_ID = sep.ID, Goods_ID = a.ID, BatchNo_ID = bn.ID, MainUnitNum = 7m });
            });
            var html = Query("/Reports/SaleTransferOutAnalyse.aspx", In("调出时间#0", "2046-08-01", "调出时间#1", "2046-08-31", "调出仓库", from.ID.ToString(), "调入仓库", to.ID.ToString()), "DayOfTransferDate", "Goods_Name", "MainUnitNum", "TransferInMainUnitNum", "Differ");
            Assert.Equal("每日|存货名称|调出数量|调入数量|差异数量\n2046-08-03|" + Mark + "调|16.00|15.00|1.00\n合计||16.00|15.00|1.00", Grid(html));
            html = Query("/Reports/SaleTransferOutAnalyse.aspx", In("调出时间#0", "2046-09-01", "调出时间#1", "2046-09-30", "调出仓库", from.ID.ToString(), "调入仓库", to.ID.ToString()), "BatchNo_Name", "MainUnitNum", "TransferInMainUnitNum", "Differ");
            Assert.Equal("批号|调出数量|调入数量|差异数量\n" + Mark + "B|7.00||7.00\n合计|7.00||7.00", Grid(html));
            // Loaded as an object, that line has no receipt date and no receipt state (not 0001-01-01 and 未审核).
            var line = All<QUASALIA.Report.BO.Views.SaleTransferOutAnalyse_View>("BillID", sepId).Single();
            Assert.Equal(new object[] { null, null }, new object[] { line.TransferInDate, line.TransferInBillState });
        }
        /// <summary>
        /// 调拨申请单分析: a checked application of 甲 (batch B) from one warehouse to another on 2047-03-05 asks 10 for 100,
        /// is approved 8 for 80 and shipped 6 for 60 on one transfer-out: approved − shipped = 2. An application to another
        /// warehouse stays out. An April application: 甲 approved 3, shipped 3 for 36 (调出单价 36 / 3 = 12), difference 0;
        /// 乙 approved 4, not shipped, still listed with difference 4: totals 7, 3, 4. Its second transfer-out has a line of
        /// 丙 at 0 for 0, whose price (units summing to 0) is 0 and must not fail the page.
        /// </summary>
        [Fact]
        public void TransferApplyComparesApprovedWithShipped()
        {
            Goods a = null; Store from = null, to = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "申调");
                var b = NewGoods(s, Mark, "申调乙"); var c = NewGoods(s, Mark, "申调丙");
                from = new Store { Name = Mark + "申出", Code = Mark + "AO" }; s.Insert(from);
                to = new Store { Name = Mark + "申入", Code = Mark + "AI" }; s.Insert(to);
                var third = new Store { Name = Mark + "申入3", Code = Mark + "AI3" }; s.Insert(third);
                var dp = Node(s, new FendaVan.WPFFrameworks.Dept { Name = Mark + "申部" });
                var bn = new BatchNo { Name = Mark + "B" }; s.Insert(bn);
                foreach (var target in new[] { to, third })
                {
                    var ap = new TransferApply { BillState = 单据状态.已审核, Dept_ID = dp.ID, OutStore_ID = from.ID, InStore_ID = target.ID, ApplyDate = new DateTime(2047, 3, 5), TransferDate = new DateTime(2047, 3, 6) };
                    s.Insert(ap);
                    s.Insert(new TransferApply_Detail { TransferApply_ID = ap.ID, Goods_ID = a.ID, BatchNo_ID = bn.ID, MainUnitNum = 10m, Money = 100m, ApproveMainUnitNum = 8m, ApproveMoney = 80m });
                    var o = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = from.ID, InStore_ID = target.ID, TransferApply_ID = ap.ID, TransferDate = new DateTime(2047, 3, 6) };
                    s.Insert(o);
                    s.Insert(new TransferOut_Detail { TransferOut_ID = o.ID, Goods_ID = a.ID, BatchNo_ID = bn.ID, MainUnitNum = 6m, Money = 60m });
                }
                var ap2 = new TransferApply { BillState = 单据状态.已审核, Dept_ID = dp.ID, OutStore_ID = from.ID, InStore_ID = to.ID, ApplyDate = new DateTime(2047, 4, 5), TransferDate = new DateTime(2047, 4, 6) };
                s.Insert(ap2);
                s.Insert(new TransferApply_Detail { TransferApply_ID = ap2.ID, Goods_ID = a.ID, BatchNo_ID = bn.ID, MainUnitNum = 3m, Money = 36m, ApproveMainUnitNum = 3m, ApproveMoney = 36m });
                s.Insert(new TransferApply_Detail { TransferApply_ID = ap2.ID, Goods_ID = b.ID, BatchNo_ID = bn.ID, MainUnitNum = 5m, Money = 50m, ApproveMainUnitNum = 4m, ApproveMoney = 40m });
                foreach (var x in new[] { Tuple.Create(a, 3m, 36m), Tuple.Create(c, 0m, 0m) })
                {
                    var o = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = from.ID, InStore_ID = to.ID, TransferApply_ID = ap2.ID, TransferDate = new DateTime(2047, 4, 6) };
                    s.Insert(o);
                    s.Insert(new TransferOut_Detail { TransferOut_ID = o.ID, Goods_ID = x.Item1.ID, BatchNo_ID = bn.ID, MainUnitNum = x.Item2, Money = x.Item3 });
                }
            });
            var html = Query("/Reports/TransferApplyReport/TransferApplyAnalyse.aspx", In("申请时间#0", "2047-03-01", "申请时间#1", "2047-03-31", "调出仓库", from.ID.ToString(), "调入仓库", to.ID.ToString()), "Goods_Name", "MainUnitNum", "ApproveMainUnitNum", "OutMainUnitNum", "MainDiffer");
            Assert.Equal("存货名称|数量|审批数量|调出数量|差异数量\n" + Mark + "申调|10.00|8.00|6.00|2.00\n合计|10.00|8.00|6.00|2.00", Grid(html));
            var april = Query("/Reports/TransferApplyReport/TransferApplyAnalyse.aspx", In("申请时间#0", "2047-04-01", "申请时间#1", "2047-04-30", "调出仓库", from.ID.ToString(), "调入仓库", to.ID.ToString()), "Goods_Name", "ApproveMainUnitNum", "OutMainUnitNum", "OutPrice", "MainDiffer");
            Rows(april, new[] { "存货名称", "审批数量", "调出数量", "调出单价", "差异数量" }, new[] { Mark + "申调", "3.00", "3.00", "12.00", "0.00" }, new[] { Mark + "申调乙", "4.00", "", "", "4.00" }, new[] { "合计", "7.00", "3.00", "", "4.00" });
        }

        /// <summary>
        /// 其他入库单分析: checked bills of 入 into one warehouse for reason 样: 4 for 100 and 1 for 50 on one bill (price
        /// 150 / 5 = 30, not the mean of 25 and 50) in May 2041; reason 赠 (7), another warehouse (9) and June (3) stay out.
        /// </summary>
        [Fact]
        public void OtherInStoreSumsStoreAndReason()
        {
            Goods a = null; Store st = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "入");
                st = new Store { Name = Mark + "入库", Code = Mark + "R" }; s.Insert(st);
                var other = new Store { Name = Mark + "入库2", Code = Mark + "R2" }; s.Insert(other);
                foreach (var x in new[] { Tuple.Create(st, "样", new[] { 4m, 100m, 1m, 50m }, 5), Tuple.Create(st, "赠", new[] { 7m, 70m }, 5), Tuple.Create(other, "样", new[] { 9m, 90m }, 5), Tuple.Create(st, "样", new[] { 3m, 30m }, 6) })
                {
                    var b = new OtherInStore { BillState = 单据状态.已审核, Store_ID = x.Item1.ID, OtherInStoreReason = Mark + x.Item2, BillTime = new DateTime(2041, x.Item4, 9) };
                    s.Insert(b);
                    for (int i = 0; i < x.Item3.Length; i += 2)
                        s.Insert(new OtherInStore_Detail { OtherInStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item3[i], SecondaryUnit1Num = x.Item3[i] / 2, Money = x.Item3[i + 1] });
                }
            });
            var html = Query("/Reports/OtherInStoreReport.aspx", In("入帐时间#0", "2041-05-01", "入帐时间#1", "2041-05-31", "仓库", st.ID.ToString(), "入库原因", Mark + "样"), "OtherInStoreReason", "Goods_Name", "SecondaryUnit1Num", "MainUnitNum", "Price", "Money");
            Assert.Equal("入库原因|存货名称|辅单位数量|数量|单价|金额\n" + Mark + "样|" + Mark + "入|2.50|5.00|30.00|150.00\n合计||2.50|5.00||150.00", Grid(html));
        }

        /// <summary>
        /// 调拨差异查询 (内部调拨) from one warehouse to another in April 2071: 10 out of which 9 came in, and 6 out not yet
        /// received; a transfer to a third warehouse (4 / 4) and one of an office (办事处调拨, 5) stay out. All out bills:
        /// out 16, in 9, difference 7; only the received ones: 10, 9, 1.
        /// </summary>
        [Fact]
        public void TransferDifferComparesOutWithIn()
        {
            Goods a = null; Store from = null, to = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "差");
                from = new Store { Name = Mark + "差出", Code = Mark + "DO" }; s.Insert(from);
                to = new Store { Name = Mark + "差入", Code = Mark + "DI" }; s.Insert(to);
                var third = new Store { Name = Mark + "差入3", Code = Mark + "DI3" }; s.Insert(third);
                foreach (var x in new[] { Tuple.Create(to, 10m, (decimal?)9m, false), Tuple.Create(to, 6m, (decimal?)null, false), Tuple.Create(third, 4m, (decimal?)4m, false), Tuple.Create(to, 5m, (decimal?)5m, true) })
                {
                    var property = x.Item4 ? (Forks.Utils.NamedValue<业务属性>?)FendaVan.Sale.NamedValueTemplate.Sale业务属性.办事处调拨 : null;
                    // The bills point at each other (out → in and in → out); the in bill is saved first, details last.
                    var i = x.Item3 == null ? null : new TransferIn { BillState = 单据状态.已审核, InStore_ID = x.Item1.ID, BusinessProperty = property, TransferDate = new DateTime(2071, 4, 5) };
                    if (i != null) s.Insert(i);
                    var o = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = from.ID, InStore_ID = x.Item1.ID, BusinessProperty = property, ApplyDate = new DateTime(2071, 4, 1), TransferDate = new DateTime(2071, 4, 3), TransferIn_ID = i == null ? (long?)null : i.ID };
                    s.Insert(o);
                    var od = new TransferOut_Detail { TransferOut_ID = o.ID, Goods_ID = a.ID, MainUnitNum = x.Item2 };
                    s.Insert(od);
                    if (i == null) continue;
                    i.TransferOut_ID = o.ID;
                    s.Update(i);
                    s.Insert(new TransferIn_Detail { TransferIn_ID = i.ID, TransferOut_Detail_ID = od.ID, Goods_ID = a.ID, MainUnitNum = x.Item3 });
                }
            });
            var filters = In("调出时间#0", "2071-04-01", "调出时间#1", "2071-04-30", "调出仓库", from.ID.ToString(), "调入仓库", to.ID.ToString());
            var all = Query("/Reports/TransferDifferSearch/TransferDifferSearchReport.aspx", filters, "Goods_Name");
            Assert.Equal("存货名称|主单位|调出数量|调入数量|差异数量\n" + Mark + "差|kg|16.00|9.00|7.00\n合计||16.00|9.00|", Grid(all));
            var received = Query("/Reports/TransferDifferSearch/TransferDifferSearchReport.aspx", filters, "Goods_Name", RadioValue(all, "已调入调出单"));
            Assert.Equal("存货名称|主单位|调出数量|调入数量|差异数量\n" + Mark + "差|kg|10.00|9.00|1.00\n合计||10.00|9.00|", Grid(received));
        }

        /// <summary>The value of the radio button labelled text.</summary>
        private static string RadioValue(string html, string text)
        {
            var m = Regex.Match(html, "<input id=\"([^\"]+)\" type=\"radio\" name=\"[^\"]+\" value=\"([^\"]+)\"[^>]*/><label for=\"\\1\">" + Regex.Escape(text) + "</label>");
            Assert.True(m.Success, "no radio " + text);
            return m.Groups[2].Value;
        }

        /// <summary>
        /// 运费统计表 at a freight tax of 9 %: a checked settlement of one accounting unit dated 2072-03-05 carries, for the
        /// buyer, 20000 kg (20000 priced) for 500 and 4000 kg (5000 priced) for 100, for another buyer 1000 for 30, and an
        /// adjustment of 60 and a payment of 90 shared by its three lines (20 and 30 each). The buyer's row: 25 t, 600 / 24000
        /// × 1000 = 25 per t, payable 520 + 120 = 640, paid 60, tax 54, net 546. Settlements of another unit or of April stay out.
        /// </summary>
        [Fact]
        public void TransferFeeCheckSumsFreightAndTax()
        {
            FendaVan.WPFFrameworks.AccountingUnit u = null; Buyer b = null;
            Database.Write(s =>
            {
                u = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "运单位" }; s.Insert(u);
                var u2 = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "运单位2" }; s.Insert(u2);
                b = new Buyer { Name = Mark + "运客", Code = Mark + "YK" }; s.Insert(b);
                var b2 = new Buyer { Name = Mark + "运客2", Code = Mark + "YK2" }; s.Insert(b2);
                foreach (var x in new[] { Tuple.Create(u, 5, 60m), Tuple.Create(u2, 5, 0m), Tuple.Create(u, 40, 0m) })
                {
                    var c = new TransferFeeCheckOut { BillState = 单据状态.已审核, AccountingUnit_ID = x.Item1.ID, BillDate = new DateTime(2072, 3, 1).AddDays(x.Item2 - 1), AdjustmentMoney = x.Item3, AlreadyPayMoney = 90m };
                    s.Insert(c);
                    foreach (var l in new[] { Tuple.Create(b, 1, 20000m, 20000m, 500m), Tuple.Create(b, 2, 4000m, 5000m, 100m), Tuple.Create(b2, 1, 1000m, 1000m, 30m) })
                    {
                        var o = new SaleOutStore { BillState = 单据状态.已审核, Buyer_ID = l.Item1.ID, LoadTime = new DateTime(2072, 3, l.Item2) };
                        s.Insert(o);
                        s.Insert(new TransferFeeCheckOut_GoodsDetail { TransferFeeCheckOut_ID = c.ID, OutStore_ID = o.ID, OutStoreType = FendaVan.Sale.NamedValueTemplate.出库单类型.销售出库单, MainUnitNum = l.Item3, UnitNum = l.Item4, TransferFeeMoney = l.Item5 });
                    }
                }
            });
            var saved = new FendaVan.Sale.SaleOnlineConfig().TransferFeeTax.Value;
            Forks.Utils.Configuration.ConfigurationUtil.Save(new FendaVan.Sale.SaleOnlineConfig { TransferFeeTax = new Forks.Utils.Configuration.DecimalConfigRef(9) });
            try
            {
                var html = Query("/Reports/TransferFeeCheckReport_/TransferFeeCheckReport.aspx", In("单据日期#0", "2072-03-01", "单据日期#1", "2072-03-31", "会计单位", u.ID.ToString(), "购货客户", b.ID.ToString()),
                    "Buyer_Name", "单位(吨)", "运费(元/吨)", "应付金额", "已付金额", "税金", "实际运费金额");
                Assert.Equal("购货客户|单位(吨)|运费(元/吨)|应付金额|已付金额|税金|实际运费金额\n" + Mark + "运客|25.00|25.00|640.00|60.00|54.00|546.00\n合计|||640.00|60.00|54.00|546.00", Grid(html));
            }
            finally { Forks.Utils.Configuration.ConfigurationUtil.Save(new FendaVan.Sale.SaleOnlineConfig { TransferFeeTax = new Forks.Utils.Configuration.DecimalConfigRef(saved) }); }
        }
    }
}
