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
    /// <summary>
    /// More report pages of part 005 (order, not-booked, expense, written-off stock, picking-sheet and demo pages) queried
    /// through the browser over rows put in by hand and filtered on values unique to the test; also the paging and
    /// merged cells of the service-fed grid (DFGridReportPage).
    /// </summary>
    [Collection("db")]
    public class SalesMorePagesTests : IDisposable
    {
        private readonly WebWorker worker;

        public SalesMorePagesTests(Database db) { worker = Browser.Start(db); }

        public void Dispose() { worker.ReleaseConnections(); }

        /// <summary>A goods item with its own class, brand and product line.</summary>
        private static Goods NewGoods(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, string mark, string name)
        {
            var g = new Goods { Code = mark + "-" + name, Name = mark + name, DisplayName = mark + name, MainUnit = "个", SecondaryUnit1 = "箱",
                GoodsClass_ID = Node(s, new GoodsClass { Name = mark + name + "类" }).ID,
                Catalog33_ID = Node(s, new FendaVan.WPFFrameworks.Catalog { Name = mark + "牌" }).ID,
                Catalog34_ID = Node(s, new FendaVan.WPFFrameworks.Catalog { Name = mark + "线" }).ID };
            s.Insert(g);
            return g;
        }

        /// <summary>A page's query form: filters set by label, "显示字段" ticked by value, run by the query button.</summary>
        private class Query : PageForm
        {
            public Query(string url) : base(url) { }
            public Query Label(string label, params string[] values)
            {
                var name = Input(Html, label);
                Fields.RemoveAll(f => f.Key == name);
                foreach (var v in values) Fields.Add(Pair(name, v));
                return this;
            }
            public Query Range(string label, string from, string to)
            {
                var i = Html.IndexOf(">" + label + "<", StringComparison.Ordinal);
                Assert.True(i >= 0, "no label " + label);
                var d = new Regex("<input type=\"text\"[^>]*name=\"([^\"]+)\" class=\"date\"").Matches(Html, i).Cast<Match>().Take(2).Select(m => m.Groups[1].Value).ToList();
                Set(d[0], from); if (d.Count > 1) Set(d[1], to); return this;
            }
            /// <summary>Ticks exactly the given "显示字段" items (all others of the list off).</summary>
            public Query Show(params string[] values)
            {
                var first = Box(Html, values[0]);
                var prefix = first.Substring(0, first.LastIndexOf('$') + 1);
                Fields.RemoveAll(f => f.Key.StartsWith(prefix) && Regex.IsMatch(f.Key.Substring(prefix.Length), "^\\d+$"));
                foreach (var v in values) Fields.Add(Pair(Box(Html, v), v));
                return this;
            }
            public List<string[]> Run()
            {
                var html = Query();
                var grid = Table(html);
                Assert.True(grid.Count > 0, "no grid: " + Regex.Match(html, "alert\\([^)]*\\)|exceptionMessage\">[^<]*").Value);
                return grid;
            }
        }

        private static void Rows(List<string[]> grid, string header, params string[] rows)
        {
            Assert.Equal(header, string.Join("|", grid[0]));
            Assert.Equal(rows.OrderBy(x => x, StringComparer.Ordinal), Sorted(grid.Skip(1)));
        }

        /// <summary>
        /// 备货二维表, not-checked sale-out bills loaded 2057-08-08 from warehouse S; buyers 甲 (send queue 2) and 乙
        /// (queue 1) on one route, 丙 on none; goods marked available (the view counts no others). 甲: goods A 5 + 2 (two bills) and B 3; 乙: B 4;
        /// 丙: A 2. Left out: a bill of warehouse X, one loaded the next day, a checked one. Rows follow the route and send
        /// queue: 乙, 甲, then 丙 (no route); one column per goods, 合计 per buyer and a total row. 按辅单位 sums the secondary units instead. 101 goods give the page's "查询的存货列大于100!".
        /// </summary>
        [Fact]
        public void SaleOutGoods2DGivesBuyersByGoods()
        {
            var mark = Mark("G2");
            long buyer = 0;
            Database.Write(s =>
            {
                var zone = Browser.Node(s, new Zone { Name = mark + "区" });
                var a = new Goods { Code = mark + "-1", Name = mark + "A", Available = true }; s.Insert(a);
                var b = new Goods { Code = mark + "-2", Name = mark + "B", Available = true }; s.Insert(b);
                var st = new Store { Name = mark + "S" }; s.Insert(st);
                var other = new Store { Name = mark + "X" }; s.Insert(other);
                var first = new Buyer { Code = mark + "1", Name = mark + "甲", Zone_ID = zone.ID }; s.Insert(first); buyer = first.ID;
                var second = new Buyer { Code = mark + "2", Name = mark + "乙", Zone_ID = zone.ID }; s.Insert(second);
                var third = new Buyer { Code = mark + "3", Name = mark + "丙", Zone_ID = zone.ID }; s.Insert(third);
                var line = new QUASALIA.UseCar.BO.SendLine { Name = mark + "线" };
                line.Details.Add(new QUASALIA.UseCar.BO.SendLine_Detail { Buyer_ID = first.ID, SendQueue = 2 });
                line.Details.Add(new QUASALIA.UseCar.BO.SendLine_Detail { Buyer_ID = second.ID, SendQueue = 1 });
                s.Insert(line);
                Action<Buyer, Store, DateTime, Forks.Utils.NamedValue<单据状态>, Goods, decimal> bill = (by, store, day, state, g, num) =>
                {
                    var so = new SaleOutStore { Buyer_ID = by.ID, Store_ID = store.ID, LoadTime = day, OrderTime = day, BillState = state };
                    so.Details.Add(new SaleOutStore_Detail { Goods_ID = g.ID, UnitNum = num, MainUnitNum = num, SecondaryUnit1Num = num / 10 });
                    s.Insert(so);
                };
                var day1 = new DateTime(2057, 8, 8, 9, 0, 0);
                bill(first, st, day1, 单据状态.未审核, a, 5m);
                bill(first, st, day1, 单据状态.未审核, a, 2m);
                bill(first, st, day1, 单据状态.未审核, b, 3m);
                bill(second, st, day1, 单据状态.未审核, b, 4m);
                bill(third, st, day1, 单据状态.未审核, a, 2m);
                bill(second, other, day1, 单据状态.未审核, a, 100m);
                bill(first, st, day1.AddDays(1), 单据状态.未审核, a, 50m);
                bill(first, st, day1, 单据状态.已审核, b, 9m);
            });
            const string url = "/Reports/SaleOutGoods2DAnalyse_/SaleOutGoods2D_Analyse.aspx";
            var head = "购货客户|" + mark + "-1" + mark + "A|" + mark + "-2" + mark + "B|合计|摘要";
            var html = new PageForm(url).Period("2057-08-08", "2057-08-08").Choose(mark + "S").Query();
            Assert.Equal(new[] { head, mark + "乙||4.00|4.00|", mark + "甲|7.00|3.00|10.00|", mark + "丙|2.00||2.00|", "合计|9.00|7.00|16.00|" }, Grid(html).Split('\n'));
            var form = new PageForm(url).Period("2057-08-08", "2057-08-08").Choose(mark + "S");
            html = form.Set(Regex.Match(form.Html, "name=\"([^\"]+)\" value=\"0\" /><label for=\"[^\"]+\">按辅单位</label>").Groups[1].Value, "0").Query();
            Assert.Equal(new[] { head, mark + "乙||0.40|0.40|", mark + "甲|0.70|0.30|1.00|", mark + "丙|0.20||0.20|", "合计|0.90|0.70|1.60|" }, Grid(html).Split('\n'));

            // 101 goods on one bill of warehouse T are more columns than the page shows.
            Database.Write(s =>
            {
                var st = new Store { Name = mark + "T" }; s.Insert(st);
                var so = new SaleOutStore { Buyer_ID = buyer, Store_ID = st.ID, LoadTime = new DateTime(2057, 8, 10), BillState = 单据状态.未审核 };
                for (int k = 0; k < 101; k++)
                {
                    var g = new Goods { Code = mark + "-M" + k, Name = mark + "M" + k, Available = true }; s.Insert(g);
                    so.Details.Add(new SaleOutStore_Detail { Goods_ID = g.ID, UnitNum = 1m });
                }
                s.Insert(so);
            });
            html = new PageForm(url).Period("2057-08-10", "2057-08-10").Choose(mark + "T").Query();
            Assert.Contains("查询的存货列大于100!", html);
        }

        /// <summary>
        /// Paging of a DFGridReportPage page (备货二维表, 20 rows a page): 21 buyers on one route, each with a not-checked
        /// bill of 1 … 21 of goods A loaded 2057-09-09 from warehouse S, give page 1 of 2 with 20 rows in send order and
        /// page 2 with the 21st; the total row (231) covers all rows on both pages.
        /// </summary>
        [Fact]
        public void SaleOutGoods2DPagesTwentyOneBuyers()
        {
            var mark = Mark("GP");
            Database.Write(s =>
            {
                var zone = Browser.Node(s, new Zone { Name = mark + "区" });
                var a = new Goods { Code = mark + "-1", Name = mark + "A", Available = true }; s.Insert(a);
                var st = new Store { Name = mark + "S" }; s.Insert(st);
                var line = new QUASALIA.UseCar.BO.SendLine { Name = mark + "线" };
                var bills = new List<SaleOutStore>();
                for (int k = 1; k <= 21; k++)
                {
                    var b = new Buyer { Code = mark + k, Name = mark + k.ToString("00"), Zone_ID = zone.ID }; s.Insert(b);
                    line.Details.Add(new QUASALIA.UseCar.BO.SendLine_Detail { Buyer_ID = b.ID, SendQueue = k });
                    var so = new SaleOutStore { Buyer_ID = b.ID, Store_ID = st.ID, LoadTime = new DateTime(2057, 9, 9), BillState = 单据状态.未审核 };
                    so.Details.Add(new SaleOutStore_Detail { Goods_ID = a.ID, UnitNum = k });
                    bills.Add(so);
                }
                s.Insert(line);
                foreach (var so in bills) s.Insert(so);
            });
            const string url = "/Reports/SaleOutGoods2DAnalyse_/SaleOutGoods2D_Analyse.aspx";
            var page1 = new PageForm(url).Period("2057-09-09", "2057-09-09").Choose(mark + "S").Query();
            Assert.Contains("共 21 条，第 1/2 页", page1);
            var rows = Table(page1).Skip(1).ToList();
            Assert.Equal(Enumerable.Range(1, 20).Select(k => mark + k.ToString("00") + "|" + k + ".00"), rows.Take(20).Select(r => r[0] + "|" + r[1]));
            Assert.Equal(new[] { "合计", "231.00", "231.00", "" }, rows[20]);
            var page2 = Follow(url, page1, "下一页");
            Assert.Contains("共 21 条，第 2/2 页", page2);
            Assert.Equal(new[] { mark + "21|21.00|21.00|", "合计|231.00|231.00|" }, Table(page2).Skip(1).Select(r => string.Join("|", r)));
        }

        /// <summary>
        /// 合并单元格 of a DFGridReportPage page (库存申报查询, the one page family whose DFGrid offers it): goods 甲 declared
        /// in units U1 (30) and U2 (20); by goods and unit, 甲's cell spans both rows, the unit cells stay apart; 合计 50.
        /// </summary>
        [Fact]
        public void StorageDeclareMergesGoodsCellsOfDFGrid()
        {
            var mark = Mark("SM");
            Goods a = null;
            var units = new List<FendaVan.WPFFrameworks.AccountingUnit>();
            Database.Write(s =>
            {
                a = NewGoods(s, mark, "甲");
                foreach (var n in new[] { 30m, 20m })
                {
                    var u = new FendaVan.WPFFrameworks.AccountingUnit { Name = mark + "单位" + n }; s.Insert(u); units.Add(u);
                    var d = new StorageDeclare { BillState = 单据状态.已审核, AccountingUnit_ID = u.ID, Declare_Time = new DateTime(2020, 9, 1) };
                    d.Details.Add(new StorageDeclare_Detail { Goods_ID = a.ID, StoreMainUnitNum = n });
                    s.Insert(d);
                }
            });
            var html = Query("/Reports/StorageDeclareAnalyse.aspx", In("会计单位", string.Join(",", units.Select(u => u.ID)), "存货ID", a.ID.ToString()),
                "Goods_Name", "AccountingUnit_Name", "StoreMainUnitNum", "合并单元格");
            var grid = Table(html);
            Assert.Equal(new[] { "存货名称", "会计单位", "帐存数量" }, grid[0]);
            Assert.Contains("<td rowspan=\"2\">" + mark + "甲</td>", html);
            Assert.Equal(mark + "甲", grid[1][0]);
            Assert.Equal(2, grid[2].Length);
            Assert.Equal(new[] { mark + "单位20|20.00", mark + "单位30|30.00" }, Sorted(new[] { grid[1].Skip(1).ToArray(), grid[2] }));
            Assert.Equal(new[] { "合计", "", "50.00" }, grid[3]);
        }

        /// <summary>
        /// 订单与出库差异查询: goods with statistic ratio 2; buyer's order O1 of 10 shipped 7, order O2 of 5 shipped
        /// 5, both ordered 2051-03-05; another buyer's order stays out. Per order: O1 20 / 14 / 6, O2 10 / 10 / (none).
        /// Per buyer: 30 / 6. The difference columns get no total (the page sums only the two sides); the secondary and
        /// quoted columns are always appended.
        /// </summary>
        [Fact]
        public void OrderAndSaleOutStoreDiffGivesOrderedShippedDifference()
        {
            var mark = Mark("OD");
            long buyer = 0, o1 = 0, o2 = 0;
            Database.Write(s =>
            {
                var g = new Goods { Code = mark, Name = mark + "甲", StatisticUnit = "kg", StatisticUnitRatio = 2m }; s.Insert(g);
                var st = new Store { Name = mark + "库" }; s.Insert(st);
                var b = new Buyer { Code = mark, Name = mark + "店" }; s.Insert(b); buyer = b.ID;
                var x = new Buyer { Code = mark + "X", Name = mark + "他店" }; s.Insert(x);
                var time = new DateTime(2051, 3, 5, 9, 0, 0);
                Func<long, decimal, decimal, long> order = (by, num, shipped) =>
                {
                    var o = new Order { Buyer_ID = by, BillState = 单据状态.已审核, OrderTime = time, OutStore_ID = st.ID };
                    o.Details.Add(new Order_Detail { Goods_ID = g.ID, MainUnitNum = num, UnitNum = num });
                    s.Insert(o);
                    var so = new SaleOutStore { Buyer_ID = by, Order_ID = o.ID, OrderTime = time, LoadTime = time, Store_ID = st.ID, BillState = 单据状态.已审核 }; s.Insert(so);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = so.ID, Goods_ID = g.ID, MainUnitNum = shipped, UnitNum = shipped });
                    return o.ID;
                };
                o1 = order(b.ID, 10m, 7m); o2 = order(b.ID, 5m, 5m); order(x.ID, 3m, 1m);
            });
            var q = new Query("/Reports/OrderAndSaleOutStoreDiff_/OrderAndSaleOutStoreDiff.aspx")
                .Range("订货时间", "2051-03-01", "2051-03-31").Label("购货客户", buyer.ToString());
            var grid = q.Show("Order_ID", "订单统计数量", "出库单统计数量", "差异统计数量").Run();
            const string tail = "|订单辅数量|出库单辅数量|差异辅数量|订单报价数量|出库单报价数量|差异报价数量";
            Rows(grid, "订单号|订单统计数量|出库单统计数量|差异统计数量" + tail,
                o1 + "|20.00|14.00|6.00||||10.00|7.00|3.00", o2 + "|10.00|10.00|||||5.00|5.00|", "合计|30.00|24.00|||||15.00|12.00|");
            grid = q.Show("Buyer_Name", "订单统计数量", "差异统计数量").Run();
            Rows(grid, "购货客户|订单统计数量|差异统计数量" + tail, mark + "店|30.00|6.00||||15.00|12.00|3.00", "合计|30.00|||||15.00|12.00|");
        }
    
        /// <summary>
        /// 销售订单分析: the buyer's orders of 2052-04-06: O1 甲 20 units / 300 (rebated 300), O2 甲 5 / 100 (rebated
        /// 100) and 乙 4 / 40 (rebated 36), O3 甲 8 / 160 (rebated 160) not shipped yet; another buyer's order stays out.
        /// By goods: 甲 33 / 560 at 560 / 33 = 16.97, 乙 4 / 40 at 36 / 4 = 9, total 37 / 600. By order: O1 300, O2 140, O3 160.
        /// The buyer is on two routes; choosing both as 送货路线 counts each order line once, so by goods stays 37 / 600.
        /// </summary>
        [Fact]
        public void OrderAnalyseSumsOrderLinesPerChosenFields()
        {
            var mark = Mark("OR");
            long buyer = 0, o1 = 0, o2 = 0, o3 = 0;
            var lines = new List<string>();
            Database.Write(s =>
            {
                var a = NewGoods(s, mark, "甲");
                var b = NewGoods(s, mark, "乙");
                var by = new Buyer { Code = mark, Name = mark + "店", Zone_ID = Node(s, new Zone { Name = mark + "区" }).ID, BuyerClass_ID = Node(s, new BuyerClass { Name = mark + "客类" }).ID };
                s.Insert(by); buyer = by.ID;
                var x = new Buyer { Code = mark + "X", Name = mark + "他店", Zone_ID = by.Zone_ID, BuyerClass_ID = by.BuyerClass_ID }; s.Insert(x);
                var dept = Node(s, new FendaVan.WPFFrameworks.Dept { Name = mark + "部" });
                var staff = new FendaVan.WPFFrameworks.Staff { Name = mark + "员" }; s.Insert(staff);
                var unit = new ProductionUnit { Name = mark + "厂" }; s.Insert(unit);
                var au = new FendaVan.WPFFrameworks.AccountingUnit { Name = mark + "会计" }; s.Insert(au);
                // Every order line needs an application line (the view joins it).
                var apply = new OrderApply { BillState = 单据状态.已审核, Buyer_ID = by.ID, Dept_ID = dept.ID, Staff_ID = staff.ID, OrderTime = new DateTime(2052, 4, 5) };
                apply.Details.Add(new OrderApply_Detail { Goods_ID = a.ID, MainUnitNum = 50m, UnitNum = 50m });
                s.Insert(apply);
                Func<long, bool, Order_Detail[], long> order = (id, shipped, lines) =>
                {
                    var o = new Order { Buyer_ID = id, BillState = 单据状态.已审核, OrderTime = new DateTime(2052, 4, 6, 10, 0, 0),
                        Dept_ID = dept.ID, Staff_ID = staff.ID, ProductionUnit_ID = unit.ID, AccountingUnit_ID = au.ID };
                    foreach (var l in lines) l.OrderApply_Detail_ID = apply.Details[0].ID;
                    o.Details.AddRange(lines);
                    s.Insert(o);
                    if (!shipped) return o.ID;
                    var so = new SaleOutStore { BillState = 单据状态.已审核, Buyer_ID = id };
                    foreach (var l in lines) so.Details.Add(new SaleOutStore_Detail { Order_DetailID = l.ID, Goods_ID = l.Goods_ID, MainUnitNum = l.MainUnitNum, UnitNum = l.UnitNum });
                    s.Insert(so);
                    return o.ID;
                };
                o1 = order(by.ID, true, new[] { new Order_Detail { Goods_ID = a.ID, UnitNum = 20m, MainUnitNum = 20m, Money = 300m, RebatedMoney = 300m } });
                o2 = order(by.ID, true, new[] { new Order_Detail { Goods_ID = a.ID, UnitNum = 5m, MainUnitNum = 5m, Money = 100m, RebatedMoney = 100m },
                    new Order_Detail { Goods_ID = b.ID, UnitNum = 4m, MainUnitNum = 4m, Money = 40m, RebatedMoney = 36m } });
                o3 = order(by.ID, false, new[] { new Order_Detail { Goods_ID = a.ID, UnitNum = 8m, MainUnitNum = 8m, Money = 160m, RebatedMoney = 160m } });
                order(x.ID, true, new[] { new Order_Detail { Goods_ID = a.ID, UnitNum = 7m, MainUnitNum = 7m, Money = 70m, RebatedMoney = 70m } });
                foreach (var n in new[] { "一线", "二线" })
                {
                    var line = new QUASALIA.UseCar.BO.SendLine { Name = mark + n };
                    line.Details.Add(new QUASALIA.UseCar.BO.SendLine_Detail { Buyer_ID = by.ID, SendQueue = 1 });
                    s.Insert(line); lines.Add(line.ID.ToString());
                }
            });
            var q = new Query("/Reports/OrderAnalyse.aspx").Range("订货时间", "2052-04-01", "2052-04-30").Label("购货客户", buyer.ToString());
            var grid = q.Show("Goods_Name", "Order_Detail_UnitNum", "Order_Detail_Money", "折扣后单价").Run();
            Rows(grid, "存货名称|订单报价数量|订单金额|折扣后单价", mark + "甲|33.00|560.00|16.97", mark + "乙|4.00|40.00|9.00", "合计|37.00|600.00|");
            grid = q.Show("BillID", "Order_Detail_Money").Run();
            Rows(grid, "订单号|订单金额", o1 + "|300.00", o2 + "|140.00", o3 + "|160.00", "合计|600.00");
            grid = q.Label("送货路线", lines.ToArray()).Show("Goods_Name", "Order_Detail_UnitNum", "Order_Detail_Money", "折扣后单价").Run();
            Rows(grid, "存货名称|订单报价数量|订单金额|折扣后单价", mark + "甲|33.00|560.00|16.97", mark + "乙|4.00|40.00|9.00", "合计|37.00|600.00|");
        }

        /// <summary>
        /// 未入帐明细查询 for the head office and buyer order number: an unchecked order (销售订单) 甲 10 / 100, a checked order
        /// nothing shipped of 甲 4 / 40, an unchecked account bill 甲 2 / 30 count; a checked order with 3 shipped, a
        /// checked account bill and another head office's order do not. By bill type: 销售订单 14 / 140, 帐单 2 / 30, total
        /// 16 / 170; by goods: 甲 170. Sale out-stores of a third head office: a checked one linked to no bill 5 / 50, an
        /// unchecked one 3 / 30 and an unchecked one linked to a bill 1 / 9 count; a checked one linked to a bill 7 / 70 does
        /// not. By bill state: 已审核 5 / 50, 未审核 4 / 39, total 9 / 89.
        /// </summary>
        [Fact]
        public void UnEnterAccountSumsOrdersAndBillsNotBooked()
        {
            var mark = Mark("UE");
            long office = 0, shipOffice = 0;
            Database.Write(s =>
            {
                var g = new Goods { Code = mark, Name = mark + "甲" }; s.Insert(g);
                var h = new HeadOffice { Code = mark, Name = mark + "总" }; s.Insert(h); office = h.ID;
                var h2 = new HeadOffice { Code = mark + "X", Name = mark + "他总" }; s.Insert(h2);
                var b = new Buyer { Code = mark, Name = mark + "店", HeadOffice_ID = h.ID }; s.Insert(b);
                var au = new FendaVan.WPFFrameworks.AccountingUnit { Name = mark }; s.Insert(au);
                var time = new DateTime(2053, 5, 5, 9, 0, 0);
                Action<long, Forks.Utils.NamedValue<单据状态>, decimal, decimal, decimal> order = (ho, state, shipped, num, money) =>
                {
                    var o = new Order { Buyer_ID = b.ID, HeadOffice_ID = ho, BuyerOrder_ID = mark, BillState = state, AlreadyOutStoreNum = shipped, OrderTime = time, AccountingUnit_ID = au.ID };
                    o.Details.Add(new Order_Detail { Goods_ID = g.ID, UnitNum = num, MainUnitNum = num, Money = money });
                    s.Insert(o);
                };
                order(h.ID, 单据状态.未审核, 0m, 10m, 100m);
                order(h.ID, 单据状态.已审核, 0m, 4m, 40m);
                order(h.ID, 单据状态.已审核, 3m, 6m, 60m);
                order(h2.ID, 单据状态.未审核, 0m, 8m, 80m);
                Action<Forks.Utils.NamedValue<单据状态>> bill = state =>
                {
                    var a = new AccountBill { Buyer_ID = b.ID, HeadOffice_ID = h.ID, BuyerOrder_ID = mark, BillState = state, OrderTime = time, EntryTime = time, AccountingUnit_ID = au.ID }; s.Insert(a);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, Goods_ID = g.ID, UnitNum = 2m, MainUnitNum = 2m, Money = 30m });
                };
                bill(单据状态.未审核); bill(单据状态.已审核);
                var h3 = new HeadOffice { Code = mark + "S", Name = mark + "出总" }; s.Insert(h3); shipOffice = h3.ID;
                var b3 = new Buyer { Code = mark + "S", Name = mark + "出店", HeadOffice_ID = h3.ID }; s.Insert(b3);
                var store = new Store { Name = mark + "仓", AccountingUnit_ID = au.ID }; s.Insert(store);
                Action<Forks.Utils.NamedValue<单据状态>, bool, decimal, decimal> ship = (state, linked, num, money) =>
                {
                    var so = new SaleOutStore { Buyer_ID = b3.ID, HeadOffice_ID = h3.ID, Store_ID = store.ID, BuyerOrder_ID = mark, BillState = state, OrderTime = time };
                    so.Details.Add(new SaleOutStore_Detail { Goods_ID = g.ID, UnitNum = num, MainUnitNum = num, Money = money });
                    s.Insert(so);
                    if (!linked) return;
                    var a = new AccountBill { Buyer_ID = b3.ID, HeadOffice_ID = h3.ID, BillState = 单据状态.已审核, OrderTime = time, EntryTime = time, AccountingUnit_ID = au.ID }; s.Insert(a);
                    s.Insert(new AccountBillSaleOutStoreLinker { ID = a.ID, UniqueID = so.ID });
                };
                ship(单据状态.已审核, false, 5m, 50m); ship(单据状态.未审核, false, 3m, 30m);
                ship(单据状态.未审核, true, 1m, 9m); ship(单据状态.已审核, true, 7m, 70m);
            });
            var q = new Query("/Reports/UnEnterAccount.aspx").Label("往来客户", office.ToString()).Label("客户订单号", mark);
            var grid = q.Show("BillType", "UnitNum", "Money").Run();
            Rows(grid, "单据类型|报价数量|金额", "销售订单|14.00|140.00", "帐单|2.00|30.00", "合计|16.00|170.00");
            grid = q.Show("Goods_Name", "Money").Run();
            Rows(grid, "存货名称|金额", mark + "甲|170.00", "合计|170.00");
            grid = q.Label("往来客户", shipOffice.ToString()).Show("BillType", "BillState", "UnitNum", "Money").Run();
            Rows(grid, "单据类型|单据状态|报价数量|金额", "销售出库单|已审核|5.00|50.00", "销售出库单|未审核|4.00|39.00", "合计||9.00|89.00");
        }

        /// <summary>
        /// 费用分析, expense bills described by the mark and made in June 2054: E1 gives buyer 甲 100 and 乙 50, E2
        /// gives 甲 30; E3 made in July stays out. By buyer: 甲 130, 乙 50, total 180; by expense bill: E1 150, E2 30.
        /// </summary>
        [Fact]
        public void ExpenseAnalyseSumsAllocatedMoney()
        {
            var mark = Mark("EX");
            long e1 = 0, e2 = 0;
            Database.Write(s =>
            {
                var a = new Buyer { Code = mark + "A", Name = mark + "甲" }; s.Insert(a);
                var b = new Buyer { Code = mark + "B", Name = mark + "乙" }; s.Insert(b);
                Func<DateTime, long[], decimal[], long> bill = (made, buyers, money) =>
                {
                    var e = new ExpenseAccount { Describe = mark, EntryDate = made, BillState = 单据状态.已审核 };
                    for (int k = 0; k < buyers.Length; k++) e.Details.Add(new ExpenseAccount_Detail { Buyer_ID = buyers[k], AllocateMoney = money[k], EntryDate = made });
                    s.Insert(e);
                    return e.ID;
                };
                e1 = bill(new DateTime(2054, 6, 1), new[] { a.ID, b.ID }, new[] { 100m, 50m });
                e2 = bill(new DateTime(2054, 6, 10), new[] { a.ID }, new[] { 30m });
                bill(new DateTime(2054, 7, 5), new[] { a.ID }, new[] { 999m });
            });
            var q = new Query("/Reports/ExpenseAnalyse.aspx").Range("制单日期", "2054-06-01", "2054-06-30").Range("入帐日期", "", "").Label("费用描述", mark);
            var grid = q.Show("Buyer_Name", "AllocateMoney").Run();
            Rows(grid, "购货客户名称|分配金额", mark + "甲|130.00", mark + "乙|50.00", "合计|180.00");
            grid = q.Show("ExpenseAccountID", "AllocateMoney").Run();
            Rows(grid, "费用帐单号|分配金额", e1 + "|150.00", e2 + "|30.00", "合计|180.00");
        }

        /// <summary>
        /// 订货统计表 for warehouse S on 2055-07-07: checked order O to buyer 店 with two lines of 甲 (10 main / 1 pack
        /// and 5 / 0.5) gives one row 15 / 1.5; checked transfer-out T to warehouse R of 20 / 2 gives a row whose 配货对象 is
        /// R; an order from another warehouse stays out. The page gives no total row.
        /// </summary>
        [Fact]
        public void OrderStatisticsListsOrdersAndTransfersOfAWarehouse()
        {
            var mark = Mark("OS");
            long store = 0, o = 0, t = 0;
            Database.Write(s =>
            {
                var g = new Goods { Code = mark, Name = mark + "甲", MainUnit = "个", SecondaryUnit1 = "箱" }; s.Insert(g);
                var st = new Store { Name = mark + "S" }; s.Insert(st); store = st.ID;
                var other = new Store { Name = mark + "X" }; s.Insert(other);
                var into = new Store { Name = mark + "R" }; s.Insert(into);
                var b = new Buyer { Code = mark, Name = mark + "店" }; s.Insert(b);
                var day = new DateTime(2055, 7, 7, 8, 0, 0);
                Func<long, long> order = from =>
                {
                    var x = new Order { Buyer_ID = b.ID, BillState = 单据状态.已审核, LoadTime = day, OutStore_ID = from };
                    x.Details.Add(new Order_Detail { Goods_ID = g.ID, MainUnitNum = 10m, SecondaryUnit1Num = 1m });
                    x.Details.Add(new Order_Detail { Goods_ID = g.ID, MainUnitNum = 5m, SecondaryUnit1Num = 0.5m });
                    s.Insert(x);
                    return x.ID;
                };
                o = order(st.ID); order(other.ID);
                var tr = new TransferOut { BillState = 单据状态.已审核, TransferDate = day, OutStore_ID = st.ID, InStore_ID = into.ID };
                tr.Details.Add(new TransferOut_Detail { Goods_ID = g.ID, MainUnitNum = 20m, SecondaryUnit1Num = 2m });
                s.Insert(tr); t = tr.ID;
            });
            var grid = new Query("/Reports/OrderStatisticsAnalyse.aspx").Range("单据日期", "2055-07-07", "2055-07-08").Label("仓库", store.ToString()).Run();
            var rows = grid.Select(r => string.Join("|", r.Skip(1))).ToList();
            Assert.Equal("单据类型|单号|配货对象|存货编号|存货名称|存货规格|辅单位|辅单位数量|主单位|主单位数量", rows[0]);
            Assert.Equal(new[] { "订单|" + o + "|" + mark + "店|" + mark + "|" + mark + "甲||箱|1.50|个|15.00",
                "调拨出库单|" + t + "|" + mark + "R|" + mark + "|" + mark + "甲||箱|2.00|个|20.00" }.OrderBy(x => x, StringComparer.Ordinal),
                rows.Skip(1).OrderBy(x => x, StringComparer.Ordinal));
        }
}
}
