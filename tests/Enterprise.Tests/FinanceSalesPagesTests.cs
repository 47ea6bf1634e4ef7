using System;
using System.Collections.Generic;
using System.Linq;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// Sales finance report pages of part 005 queried through the host over rows put in by hand (a mark in the names,
    /// dates in 2071–2074), two or more filters each.
    /// </summary>
    [Collection("db")]
    public class FinanceSalesPagesTests : IDisposable
    {
        private readonly WebWorker worker;
        public FinanceSalesPagesTests(Database db) { worker = Browser.Start(db); }
        public void Dispose() { worker.ReleaseConnections(); }

        /// <summary>Sets the n-th date range of the form (from, to).</summary>
        private static PageForm Range(PageForm f, int n, string from, string to) { var d = f.Dates; return f.Set(d[2 * n], from).Set(d[2 * n + 1], to); }

        /// <summary>Posts the query; the grid as "a|b|c" lines (header first, total last).</summary>
        private static List<string> Run(PageForm f)
        {
            var html = f.Query();
            Assert.DoesNotContain("Exception", html);
            return Table(html).Select(r => string.Join("|", r)).ToList();
        }

        /// <summary>Data rows in order of text (the pages leave the order to the server).</summary>
        private static List<string> Body(List<string> grid) { return grid.Skip(1).Take(grid.Count - 2).OrderBy(x => x, StringComparer.Ordinal).ToList(); }

        // ---------------------------------------------------------------- promotions

        private class PromoSeed { public string Mark; public PriceBill Bill; public HeadOffice Ho; public Goods G1, G2; }

        /// <summary>
        /// Promotion P: 甲 at 8 (限量 80), 乙 at 15 (不限量, 40). Head office H, April 2071: bill A (已审核) 甲 10 at 10 and
        /// 乙 4 at 20, bill B (已完毕) 甲 10 at 9. Left out: an unaudited bill (甲 7), a line of A without promotion (甲 99),
        /// head office O (甲 50), May (甲 3).
        /// </summary>
        private static PromoSeed SeedPromotion()
        {
            var x = new PromoSeed { Mark = Mark("PB") };
            Database.Write(s =>
            {
                x.Ho = new HeadOffice { Code = x.Mark + "H", Name = x.Mark + "总店" }; s.Insert(x.Ho);
                var other = new HeadOffice { Code = x.Mark + "O", Name = x.Mark + "他店" }; s.Insert(other);
                x.G1 = new Goods { Code = x.Mark + "1", Name = x.Mark + "甲" }; s.Insert(x.G1);
                x.G2 = new Goods { Code = x.Mark + "2", Name = x.Mark + "乙" }; s.Insert(x.G2);
                x.Bill = new PriceBill { BillState = 单据状态.已审核, ManFillID = x.Mark }; s.Insert(x.Bill);
                s.Insert(new PriceBill_Goods { PriceBill_ID = x.Bill.ID, Goods_ID = x.G1.ID, Price = 8m, LimitManner = 限量方式.限量, LimitNum = 80m });
                s.Insert(new PriceBill_Goods { PriceBill_ID = x.Bill.ID, Goods_ID = x.G2.ID, Price = 15m, LimitManner = 限量方式.不限量, LimitNum = 40m });
                Action<HeadOffice, NamedValue<单据状态>, DateTime, Goods, decimal, decimal, long?> line = (ho, state, day, g, num, price, promo) =>
                {
                    var b = new AccountBill { BillState = state, HeadOffice_ID = ho.ID, EntryTime = day }; s.Insert(b);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = b.ID, Goods_ID = g.ID, UnitNum = num, GoodsPrice = price, PriceBill_ID = promo });
                };
                var a = new AccountBill { BillState = 单据状态.已审核, HeadOffice_ID = x.Ho.ID, EntryTime = new DateTime(2071, 4, 3) }; s.Insert(a);
                s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, Goods_ID = x.G1.ID, UnitNum = 10m, GoodsPrice = 10m, PriceBill_ID = x.Bill.ID });
                s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, Goods_ID = x.G2.ID, UnitNum = 4m, GoodsPrice = 20m, PriceBill_ID = x.Bill.ID });
                s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, Goods_ID = x.G1.ID, UnitNum = 99m, GoodsPrice = 10m });
                line(x.Ho, 单据状态.已完毕, new DateTime(2071, 4, 10), x.G1, 10m, 9m, x.Bill.ID);
                line(x.Ho, 单据状态.未审核, new DateTime(2071, 4, 12), x.G1, 7m, 9m, x.Bill.ID);
                line(other, 单据状态.已审核, new DateTime(2071, 4, 12), x.G1, 50m, 9m, x.Bill.ID);
                line(x.Ho, 单据状态.已审核, new DateTime(2071, 5, 12), x.G1, 3m, 9m, x.Bill.ID);
            });
            return x;
        }

        /// <summary>
        /// 促销效果分析, April 2071, head office H, by goods: 甲 20 sold, original price (10 × 10 + 9 × 10) / 20 = 9.5,
        /// promotion price 8, difference 10 × 2 + 10 × 1 = 30; 乙 4 sold at 20 against 15, difference 20.
        /// </summary>
        [Fact]
        public void PromotionEffectWeighsPricesAndSumsTheDifference()
        {
            var x = SeedPromotion();
            var f = Range(new PageForm("/Reports/PriceBillAnalyse.aspx"), 1, "2071-04-01", "2071-04-30").Choose(x.Ho.Name)
                .Tick("Goods_Name").Tick("GoodsPrice").Tick("Price").Tick("UnitNum").Tick("PriceBillMoney");
            var grid = Run(f);
            Assert.Equal("存货名称|原价格|促销价格|数量|促销差异金额", grid[0]);
            Assert.Equal(new[] { x.G2.Name + "|20.00|15.00|4.00|20.00", x.G1.Name + "|9.50|8.00|20.00|30.00" }, Body(grid));
            Assert.Equal("合计|||24.00|50.00", grid.Last());
        }

        /// <summary>
        /// 促销分析, April 2071, promotion P and head office H, by goods: 甲 限量 80, sold 20 → 25.00%; 乙 不限量 40,
        /// sold 4 → 10.00%.
        /// </summary>
        [Fact]
        public void PromotionSummaryGivesLimitSoldAndCompletionRate()
        {
            var x = SeedPromotion();
            var html = Range(new PageForm("/Reports/PriceBillSumAnalyse.aspx"), 1, "2071-04-01", "2071-04-30");
            var f = html.Set(Input(html.Html, "促销单号"), x.Bill.ID.ToString()).Choose(x.Ho.Name).Tick("Goods_Name");
            var grid = Run(f);
            Assert.Equal("存货名称|限量方式|促销限量|已销售数量|完成率", grid[0]);
            Assert.Equal(new[] { x.G2.Name + "|不限量|40.00|4.00|10.00%", x.G1.Name + "|限量|80.00|20.00|25.00%" }, Body(grid));
        }

        // ---------------------------------------------------------------- sales analysis

        /// <summary>
        /// 销售分析, June 2072, buyer B: 甲 10 at 10 (net price 9.333, rebated 90) and 10 at 12 (net 11.5, rebated
        /// 110); 乙 4 at 20 (net 18, rebated 72). Another buyer and July are left out. With 平均单价: 甲 20, price 220 / 20 = 11,
        /// net ROUND(93.33) + 115 = 208.33, rebated price 200 / 20 = 10. Without it the price is a grouping column.
        /// August: 丙 5 at 8, a goods with no row in the line's base price list, is shown all the same (money 40).
        /// </summary>
        [Fact]
        public void SaleAnalyseComputesNetMoneyAndAveragePrices()
        {
            var mark = Mark("SA");
            Buyer buyer = null; Goods g1 = null, g2 = null, g3 = null;
            Database.Write(s =>
            {
                var w = AnalyseWorld.Create(s, mark);
                var other = AnalyseWorld.Create(s, mark + "X");
                buyer = w.Buyer;
                var cls = Node(s, new GoodsClass { Name = mark + "类" });
                var dept = Node(s, new Dept { Name = mark + "部" });
                g1 = w.Goods(s, mark + "1", mark + "甲", cls);
                g2 = w.Goods(s, mark + "2", mark + "乙", cls);
                g3 = new Goods { Code = mark + "3", Name = mark + "丙", GoodsClass_ID = cls.ID, Catalog33_ID = w.Brand.ID, Catalog34_ID = w.ProductLine.ID }; s.Insert(g3);
                Func<Goods, decimal, decimal, decimal, decimal, AccountBill_Detail> line = (g, num, price, net, rebated) =>
                    new AccountBill_Detail { Goods_ID = g.ID, UnitNum = num, Price = price, Money = num * price, SaleOfferPrice = net, RebatedMoney = rebated };
                w.Bill(s, dept, new DateTime(2072, 6, 3), line(g1, 10m, 10m, 9.333m, 90m), line(g2, 4m, 20m, 18m, 72m));
                w.Bill(s, dept, new DateTime(2072, 6, 15), line(g1, 10m, 12m, 11.5m, 110m));
                w.Bill(s, dept, new DateTime(2072, 7, 1), line(g1, 1m, 1m, 1m, 1m));
                w.Bill(s, dept, new DateTime(2072, 8, 3), line(g3, 5m, 8m, 7m, 35m));
                other.Bill(s, dept, new DateTime(2072, 6, 5), line(g1, 5m, 5m, 5m, 5m));
            });
            Func<PageForm> form = () => Range(new PageForm("/Reports/SaleAnalyse.aspx"), 3, "2072-06-01", "2072-06-30").Choose(buyer.Name);
            var grid = Run(form().Tick("Goods_Name").Tick("UnitNum").Tick("Price").Tick("Money").Tick("净销售金额").Tick("折扣后单价"));
            Assert.Equal("存货名称|报价数量|单价|金额|净销售金额|折扣后单价", grid[0]);
            Assert.Equal(new[] { g2.Name + "|4.00|20.00|80.00|72.00|18.00", g1.Name + "|20.00|11.00|220.00|208.33|10.00" }, Body(grid));
            Assert.Equal("合计|24.00||300.00|280.33|", grid.Last());

            grid = Run(form().Tick("平均单价", false).Tick("Goods_Name").Tick("Price").Tick("UnitNum"));
            Assert.Equal("存货名称|报价数量|价格", grid[0]);
            Assert.Equal(new[] { g2.Name + "|4.00|20.00", g1.Name + "|10.00|10.00", g1.Name + "|10.00|12.00" }, Body(grid));

            // 丙 without a base price: 5 × 8 = 40, still in the analysis.
            grid = Run(Range(new PageForm("/Reports/SaleAnalyse.aspx"), 3, "2072-08-01", "2072-08-31").Choose(buyer.Name).Tick("Goods_Name").Tick("UnitNum").Tick("Money"));
            Assert.Equal(new[] { g3.Name + "|5.00|40.00" }, Body(grid));
        }

        // ---------------------------------------------------------------- price difference

        /// <summary>
        /// 销售价格差异查询, July 2073, head office H: out-store S (loaded 07-02) 甲 at 12, 乙 at 20, 丙 at 7; bill A
        /// (07-05) 甲 10 at 10 (+2, +20), 乙 3 at 20 (no difference: left out), 丙 4 at 9 (−2, −8); head office O is left out.
        /// </summary>
        [Fact]
        public void PriceDiffComparesOutStoreAndBilledPrices()
        {
            var mark = Mark("PD");
            HeadOffice ho = null; Goods g1 = null, g3 = null;
            Database.Write(s =>
            {
                ho = new HeadOffice { Code = mark + "H", Name = mark + "总店" }; s.Insert(ho);
                var other = new HeadOffice { Code = mark + "O", Name = mark + "他店" }; s.Insert(other);
                g1 = new Goods { Code = mark + "1", Name = mark + "甲" }; s.Insert(g1);
                var g2 = new Goods { Code = mark + "2", Name = mark + "乙" }; s.Insert(g2);
                g3 = new Goods { Code = mark + "3", Name = mark + "丙" }; s.Insert(g3);
                var outStore = new SaleOutStore { BillState = 单据状态.已审核, LoadTime = new DateTime(2073, 7, 2) }; s.Insert(outStore);
                foreach (var p in new[] { Tuple.Create(g1, 12m), Tuple.Create(g2, 20m), Tuple.Create(g3, 7m) })
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = outStore.ID, BillState = 单据状态.已审核, Goods_ID = p.Item1.ID, Price = p.Item2 });
                Action<HeadOffice, Goods, decimal, decimal> line = (h, g, num, price) =>
                {
                    var b = new AccountBill { BillState = 单据状态.已审核, HeadOffice_ID = h.ID, EntryTime = new DateTime(2073, 7, 5) }; s.Insert(b);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = b.ID, SaleOutStore_ID = outStore.ID, Goods_ID = g.ID, UnitNum = num, MainUnitNum = num, Price = price });
                };
                line(ho, g1, 10m, 10m); line(ho, g2, 3m, 20m); line(ho, g3, 4m, 9m); line(other, g1, 6m, 11m);
            });
            var f = Range(Range(new PageForm("/Reports/SalePriceDiff/SalePriceDiffReport.aspx"), 0, "2073-07-01", "2073-07-31"), 1, "2073-07-01", "2073-07-31")
                .Choose(ho.Name).Tick("Goods_Name").Tick("MainUnitNum").Tick("SaleOutStore_Price").Tick("AccountBill_Price").Tick("PriceDiff").Tick("MoneyDiff");
            var grid = Run(f);
            Assert.Equal("存货名称|数量|出库单价|入帐单价|差异价格|差异金额", grid[0]);
            Assert.Equal(new[] { g3.Name + "|4.00|7.00|9.00|-2.00|-8.00", g1.Name + "|10.00|12.00|10.00|2.00|20.00" }, Body(grid));
            Assert.Equal("合计|14.00||||12.00", grid.Last());
        }

        // ---------------------------------------------------------------- write-off

        /// <summary>
        /// 销售核销分析, head office H, entered 2020–2099, credit 30 days: bill A (2020-03-05, long overdue) 甲 10 /
        /// 100 with 4 / 40 written off and 乙 2 / 30 written off in full; bill B (2099-01-10, not due) 甲 5 / 50. 甲: 11 and
        /// 110 open, of it 60 overdue and 50 not due; 乙 nothing open. Head office O is left out. Net prices: 甲 9 on A and 12 on
        /// B, weighed by quantity (9 × 10 + 12 × 5) / 15 = 10; 乙 14 on 2 gives 14.
        /// </summary>
        [Fact]
        public void WriteOffAnalyseSplitsOpenMoneyByDueDate()
        {
            var mark = Mark("WO");
            HeadOffice ho = null; Goods g1 = null, g2 = null;
            Database.Write(s =>
            {
                ho = new HeadOffice { Code = mark + "H", Name = mark + "总店" }; s.Insert(ho);
                var other = new HeadOffice { Code = mark + "O", Name = mark + "他店" }; s.Insert(other);
                g1 = new Goods { Code = mark + "1", Name = mark + "甲" }; s.Insert(g1);
                g2 = new Goods { Code = mark + "2", Name = mark + "乙" }; s.Insert(g2);
                var policy = new SaleCreditPolicy { CreditDays = 30 }; s.Insert(policy);
                var cancel = new CancelAccount { BillState = 单据状态.已审核 }; s.Insert(cancel);
                Func<HeadOffice, DateTime, AccountBill> bill = (h, day) =>
                {
                    var b = new AccountBill { BillState = 单据状态.已审核, HeadOffice_ID = h.ID, SaleCreditPolicy_ID = policy.ID, EntryTime = day }; s.Insert(b); return b;
                };
                Func<AccountBill, Goods, decimal, decimal, decimal, AccountBill_Detail> line = (b, g, num, money, net) =>
                {
                    var d = new AccountBill_Detail { AccountBill_ID = b.ID, Goods_ID = g.ID, UnitNum = num, Money = money, RebatedMoney = money, SaleOfferPrice = net }; s.Insert(d); return d;
                };
                var a = bill(ho, new DateTime(2020, 3, 5));
                var a1 = line(a, g1, 10m, 100m, 9m);
                var a2 = line(a, g2, 2m, 30m, 14m);
                line(bill(ho, new DateTime(2099, 1, 10)), g1, 5m, 50m, 12m);
                line(bill(other, new DateTime(2020, 3, 5)), g1, 9m, 90m, 1m);
                s.Insert(new CancelAccount_AccountBillGoodsDetail { CancelAccount_ID = cancel.ID, AccountBill_ID = a.ID, AccountBill_Detail_ID = a1.ID, ThisTimeCanceledMoney = 40m, ThisTimeCanceledUnitNum = 4m });
                s.Insert(new CancelAccount_AccountBillGoodsDetail { CancelAccount_ID = cancel.ID, AccountBill_ID = a.ID, AccountBill_Detail_ID = a2.ID, ThisTimeCanceledMoney = 30m, ThisTimeCanceledUnitNum = 2m });
            });
            var f = Range(new PageForm("/Reports/SaleWriteOffReport/SaleWriteOffAnalyse.aspx"), 3, "2020-01-01", "2099-12-31").Choose(ho.Name)
                .Tick("Goods_Name").Tick("UnitNum").Tick("RebatedMoney").Tick("AlreadyCanceledMoney").Tick("未核销报价数量").Tick("未核销金额").Tick("未到期金额").Tick("超期金额");
            var grid = Run(f);
            Assert.Equal("存货名称|报价数量|折扣后金额|已核销金额|未核销报价数量|未核销金额|未到期金额|超期金额", grid[0]);
            Assert.Equal(new[] { g2.Name + "|2.00|30.00|30.00|0.00|0.00|0.00|0.00", g1.Name + "|15.00|150.00|40.00|11.00|110.00|50.00|60.00" }, Body(grid));
            Assert.Equal("合计|17.00|180.00|70.00|11.00|110.00|50.00|60.00", grid.Last());

            // 销售净价 weighs each line's net price by its quantity (not 9 + 12 over 15 = 1.4, nor 14 / 2 = 7).
            grid = Run(Range(new PageForm("/Reports/SaleWriteOffReport/SaleWriteOffAnalyse.aspx"), 3, "2020-01-01", "2099-12-31").Choose(ho.Name)
                .Tick("Goods_Name").Tick("UnitNum").Tick("SaleOfferPrice"));
            Assert.Equal(new[] { g2.Name + "|2.00|14.00", g1.Name + "|15.00|10.00" }, Body(grid));

            // Read as objects, bill B's line, not written off yet, has no last write-off time (not 0001-01-01).
            Assert.Null(All<FendaVan.Sale.BO.Views.SaleWriteOffAnalyse_View>("HeadOffice_ID", ho.ID).Single(r => r.EntryTime == new DateTime(2099, 1, 10)).ReckonAccounts_Time);
        }
    }

    /// <summary>
    /// What one AccountBill_Detail_Analyse_View row joins to (its joins are inner): buyer with zone and class, staff,
    /// sale kind, accounting unit, head office, credit policy, store, car, brand and product line, a base price per goods.
    /// </summary>
    internal class AnalyseWorld
    {
        public Buyer Buyer; public Staff Staff; public SaleKind Kind; public AccountingUnit Unit; public HeadOffice Ho;
        public SaleCreditPolicy Policy; public Store Store; public Car Car; public Catalog Brand, ProductLine; public BasePrice Price;

        public static AnalyseWorld Create(IDmoSession s, string mark)
        {
            var w = new AnalyseWorld();
            w.Buyer = new Buyer { Code = mark + "B", Name = mark + "客户", Zone_ID = Node(s, new Zone { Name = mark + "区" }).ID, BuyerClass_ID = Node(s, new BuyerClass { Name = mark + "客户类" }).ID };
            s.Insert(w.Buyer);
            w.Staff = new Staff { Name = mark + "员" }; s.Insert(w.Staff);
            w.Kind = new SaleKind { Name = mark + "销售类" }; s.Insert(w.Kind);
            w.Unit = new AccountingUnit { Name = mark + "单位" }; s.Insert(w.Unit);
            w.Ho = new HeadOffice { Code = mark + "H", Name = mark + "往来" }; s.Insert(w.Ho);
            w.Policy = new SaleCreditPolicy(); s.Insert(w.Policy);
            w.Store = new Store { Name = mark + "仓" }; s.Insert(w.Store);
            w.Car = new Car { Name = mark + "车" }; s.Insert(w.Car);
            w.Brand = Node(s, new Catalog { Name = mark + "品牌" });
            w.ProductLine = Node(s, new Catalog { Name = mark + "产品线" });
            w.Price = new BasePrice(); s.Insert(w.Price);
            return w;
        }

        /// <summary>A class of the second level under parent (parent is its first-level ancestor).</summary>
        public GoodsClass Child(IDmoSession s, GoodsClass parent, string name)
        {
            var c = Node(s, new GoodsClass { Name = name, ParentID = parent.ID, Depth = 2 });
            c.TreeDeep1ID = parent.ID;
            s.Update(c);
            return c;
        }

        public Goods Goods(IDmoSession s, string code, string name, GoodsClass cls)
        {
            var g = new Goods { Code = code, Name = name, GoodsClass_ID = cls.ID, Catalog33_ID = Brand.ID, Catalog34_ID = ProductLine.ID };
            s.Insert(g);
            s.Insert(new BasePrice_Detail { BasePrice_ID = Price.ID, Goods_ID = g.ID, Price = 1m });
            return g;
        }

        public static AccountBill_Detail Line(Goods g, decimal num, decimal money) { return new AccountBill_Detail { Goods_ID = g.ID, UnitNum = num, Money = money }; }

        /// <summary>An audited bill of the buyer entered and created on day, with the lines.</summary>
        public AccountBill Bill(IDmoSession s, Dept dept, DateTime day, params AccountBill_Detail[] lines)
        {
            var b = new AccountBill
            {
                BillState = 单据状态.已审核, Buyer_ID = Buyer.ID, Dept_ID = dept.ID, Staff_ID = Staff.ID, Staff_ID2 = Staff.ID, SaleKind_ID = Kind.ID,
                AccountingUnit_ID = Unit.ID, HeadOffice_ID = Ho.ID, SaleCreditPolicy_ID = Policy.ID, EntryTime = day, CreateDate = day,
            };
            foreach (var d in lines) { d.Store_ID = Store.ID; d.Car_ID = Car.ID; d.Staff_ID3 = Staff.ID; d.BasePrice_ID = Price.ID; b.Details.Add(d); }
            s.Insert(b);
            return b;
        }
    }
}
