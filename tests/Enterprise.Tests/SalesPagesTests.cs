using System;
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
    /// Part 005's sales, production, expense, class-price and demo report pages, each queried through the browser over
    /// rows put in by hand and filtered on values unique to the test.
    /// </summary>
    [Collection("db")]
    public class SalesPagesTests : IDisposable
    {
        private readonly WebWorker worker;

        public SalesPagesTests(Database db) { worker = Browser.Start(db); }

        public void Dispose() { worker.ReleaseConnections(); }

        /// <summary>A goods item with class, brand and product line.</summary>
        private static Goods NewGoods(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, string mark, string name)
        {
            var g = new Goods { Code = mark + "-" + name, Name = mark + name, DisplayName = mark + name, MainUnit = "个", SecondaryUnit1 = "箱",
                GoodsClass_ID = Node(s, new GoodsClass { Name = mark + "类" }).ID,
                Catalog33_ID = Node(s, new FendaVan.WPFFrameworks.Catalog { Name = mark + "牌" }).ID,
                Catalog34_ID = Node(s, new FendaVan.WPFFrameworks.Catalog { Name = mark + "线" }).ID };
            s.Insert(g);
            return g;
        }

        /// <summary>A buyer with zone and class.</summary>
        private static Buyer NewBuyer(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, string name)
        {
            var b = new Buyer { Name = name, Code = name, Available = true,
                Zone_ID = Node(s, new Zone { Name = name + "区" }).ID, BuyerClass_ID = Node(s, new BuyerClass { Name = name + "类" }).ID };
            s.Insert(b);
            return b;
        }

        private static string Alert(string html) { return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value; }

        /// <summary>The Excel export of the page as shown.</summary>
        private static string Export(string page, string html)
        {
            var r = Post(page, Form(html).Concat(new[] { Pair("btnExport", "导出Excel") }));
            Assert.True(r.Status == 200, Regex.Match(Text(r), "exceptionMessage\">[^<]*").Value);
            return Text(r);
        }

        /// <summary>
        /// 帐扣费用申报单分析: three checked claims of one summary mark in January 2041, two for buyer 甲 (100 + 250) and one
        /// for 乙 (150). Applied in January, buyer 甲: one row 甲 350, total 350. By buyer and summary over both buyers:
        /// 甲 350, 乙 150, total 500. The Excel export gives the same rows.
        /// </summary>
        [Fact]
        public void DeductFareApplySumsMoneyPerChosenFields()
        {
            const string page = "/Reports/DeductFareApplyAnalyse.aspx";
            var mark = Mark("DF");
            Buyer a = null, b = null;
            Database.Write(s =>
            {
                a = new Buyer { Name = mark + "甲", Code = mark + "A" }; s.Insert(a);
                b = new Buyer { Name = mark + "乙", Code = mark + "B" }; s.Insert(b);
                s.Insert(new DeductFareApply { BillState = 单据状态.已审核, Buyer_ID = a.ID, Summary = mark, ApplyDate = new DateTime(2041, 1, 5), ApplyMoney = 100m });
                s.Insert(new DeductFareApply { BillState = 单据状态.已审核, Buyer_ID = a.ID, Summary = mark, ApplyDate = new DateTime(2041, 1, 20), ApplyMoney = 250m });
                s.Insert(new DeductFareApply { BillState = 单据状态.已审核, Buyer_ID = b.ID, Summary = mark, ApplyDate = new DateTime(2041, 1, 9), ApplyMoney = 150m });
            });
            var result = new PageForm(page).Range("申请时间", "2041-01-01", "2041-01-31").Range("对帐日期", "", "").Fill("摘要", mark)
                .Fill("购货客户ID", a.ID.ToString()).Show("Buyer_Name", "金额").Query();
            Rows(result, new[] { "购货客户名称", "申报金额" }, new[] { mark + "甲", "350.00" }, new[] { "合计", "350.00" });

            result = new PageForm(page, result).Fill("购货客户ID", "").Show("Summary", "Buyer_Name", "金额").Query();
            var rows = new[] { new[] { mark + "甲", mark, "350.00" }, new[] { mark + "乙", mark, "150.00" }, new[] { "合计", "", "500.00" } };
            Rows(result, new[] { "购货客户名称", "摘要", "申报金额" }, rows);
            Rows(Export(page, result), new[] { "购货客户名称", "摘要", "申报金额" }, rows);
        }

        /// <summary>
        /// 销售预报分析 (the page failed on view fields no column makes): one checked forecast of buyer mark starting
        /// 2042-02-01, lines 甲 120 × 10 = 1200 and 乙 80 × 5 = 400. By buyer: 200 / 1600; by goods: 甲 120 / 1200,
        /// 乙 80 / 400, total 200 / 1600. A second forecast starting 2042-03-01: 甲 50 with 30 ordered, 丙 0 with 5 ordered.
        /// 预报转订单(%) by goods: 甲 30 / 50 * 100 = 60, 丙 over a forecast sum of 0 is empty; total 50 / 35.
        /// </summary>
        [Fact]
        public void BigBuyerPreOrderSumsForecastLines()
        {
            const string page = "/Reports/BigBuyerPreOrderAnalyse.aspx";
            var mark = Mark("BB");
            Database.Write(s =>
            {
                var a = new Goods { Code = mark + "-A", Name = mark + "甲" }; s.Insert(a);
                var b = new Goods { Code = mark + "-B", Name = mark + "乙" }; s.Insert(b);
                var buyer = new Buyer { Name = mark, Code = mark }; s.Insert(buyer);
                var bill = new BigBuyerPreOrder { BillState = 单据状态.已审核, Buyer_ID = buyer.ID, BeginDate = new DateTime(2042, 2, 1), EndDate = new DateTime(2042, 2, 28) };
                bill.Details.Add(new BigBuyerPreOrder_Detail { Goods_ID = a.ID, UnitNum = 120m, MainUnitNum = 120m, Price = 10m, Money = 1200m });
                bill.Details.Add(new BigBuyerPreOrder_Detail { Goods_ID = b.ID, UnitNum = 80m, MainUnitNum = 80m, Price = 5m, Money = 400m });
                s.Insert(bill);
                var c = new Goods { Code = mark + "-C", Name = mark + "丙" }; s.Insert(c);
                var next = new BigBuyerPreOrder { BillState = 单据状态.已审核, Buyer_ID = buyer.ID, BeginDate = new DateTime(2042, 3, 1), EndDate = new DateTime(2042, 3, 31) };
                next.Details.Add(new BigBuyerPreOrder_Detail { Goods_ID = a.ID, UnitNum = 50m, MainUnitNum = 50m, Price = 10m, Money = 500m });
                next.Details.Add(new BigBuyerPreOrder_Detail { Goods_ID = c.ID, UnitNum = 0m, MainUnitNum = 0m, Price = 4m, Money = 0m });
                s.Insert(next);
                var o = new Order { BillState = 单据状态.已审核, Buyer_ID = buyer.ID, BigBuyerPreOrder_ID = next.ID, OrderTime = new DateTime(2042, 3, 2) };
                o.Details.Add(new Order_Detail { Goods_ID = a.ID, BigBuyerPreOrder_Detail_ID = next.Details[0].ID, UnitNum = 30m, MainUnitNum = 30m });
                o.Details.Add(new Order_Detail { Goods_ID = c.ID, BigBuyerPreOrder_Detail_ID = next.Details[1].ID, UnitNum = 5m, MainUnitNum = 5m });
                s.Insert(o);
            });
            var result = new PageForm(page).Range("开始日期", "2042-02-01", "2042-02-01").Fill("购货客户名称", mark).Show("Buyer_Name", "Money", "UnitNum").Query();
            Rows(result, new[] { "购货客户名称", "金额", "预报报价数量" }, new[] { mark, "1600.00", "200.00" }, new[] { "合计", "1600.00", "200.00" });

            Rows(new PageForm(page, result).Show("Goods_Name", "Money", "UnitNum").Query(), new[] { "存货名称", "金额", "预报报价数量" }, new[] { mark + "甲", "1200.00", "120.00" }, new[] { mark + "乙", "400.00", "80.00" }, new[] { "合计", "1600.00", "200.00" });

            result = new PageForm(page).Range("开始日期", "2042-03-01", "2042-03-01").Fill("购货客户名称", mark).Show("Goods_Name", "UnitNum", "Order_Detail_UnitNum", "预报转订单(%)").Query();
            Rows(result, new[] { "存货名称", "预报报价数量", "订单报价数量", "预报转订单(%)" }, new[] { mark + "甲", "50.00", "30.00", "60.00" }, new[] { mark + "丙", "0.00", "5.00", "" }, new[] { "合计", "50.00", "35.00", "" });
        }

        /// <summary>
        /// 订单申请分析 (the page failed on view fields no column makes): one checked application of buyer mark ordered
        /// 2042-03-04, lines 甲 10 at 1000 (approved 8 / 800) and 乙 5 at 300 (approved 5 / 300). By goods with
        /// requested and approved sums; totals 15 / 1300 / 13 / 1100.
        /// </summary>
        [Fact]
        public void OrderApplySumsRequestedAndApproved()
        {
            const string page = "/Reports/OrderApplyAnalyse_/OrderApplyAnalyse.aspx";
            var mark = Mark("OA");
            Database.Write(s =>
            {
                var a = NewGoods(s, mark, "甲");
                var b = NewGoods(s, mark, "乙");
                var buyer = NewBuyer(s, mark);
                var unit = new FendaVan.WPFFrameworks.AccountingUnit { Name = mark }; s.Insert(unit);
                var pu = new ProductionUnit { Name = mark }; s.Insert(pu);
                var staff = new FendaVan.WPFFrameworks.Staff { Name = mark }; s.Insert(staff);
                var dept = Node(s, new FendaVan.WPFFrameworks.Dept { Name = mark });
                var bill = new OrderApply { BillState = 单据状态.已审核, Buyer_ID = buyer.ID, AccountingUnit_ID = unit.ID, ProductionUnit_ID = pu.ID, Staff_ID = staff.ID, Dept_ID = dept.ID, OrderTime = new DateTime(2042, 3, 4, 9, 0, 0), LoadTime = new DateTime(2042, 3, 5) };
                bill.Details.Add(new OrderApply_Detail { Goods_ID = a.ID, UnitNum = 10m, MainUnitNum = 10m, Money = 1000m, ApproveUnitNum = 8m, ApproveMainUnitNum = 8m, ApproveMoney = 800m });
                bill.Details.Add(new OrderApply_Detail { Goods_ID = b.ID, UnitNum = 5m, MainUnitNum = 5m, Money = 300m, ApproveUnitNum = 5m, ApproveMainUnitNum = 5m, ApproveMoney = 300m });
                s.Insert(bill);
            });
            var form = new PageForm(page).Range("订货时间", "2042-03-04", "2042-03-04").Fill("购货客户名称", mark).Show("Goods_Name", "UnitNum", "Money", "ApproveUnitNum", "ApproveMoney");
            Rows(form.Query(), new[] { "存货名称", "报价数量", "金额", "审批报价数量", "审批金额" }, new[] { mark + "甲", "10.00", "1000.00", "8.00", "800.00" }, new[] { mark + "乙", "5.00", "300.00", "5.00", "300.00" },
                new[] { "合计", "15.00", "1300.00", "13.00", "1100.00" });
        }

        /// <summary>
        /// 客户存货价格表: without a time point the page's own message; with buyer mark and goods 甲, 乙 at 2043-01-10:
        /// 甲 has only a benchmark price 12 (执行价 12, 基准); 乙 has benchmark 20 and an available class-price bill at 18
        /// (执行价 18, 分类). The signed-in user's rows of Report_BuyerGoodsPrice are emptied and refilled: they are exactly the
        /// two pairs. Another user's query of 甲 alone lists its own one row and leaves those two in place.
        /// </summary>
        [Fact]
        public void BuyerPriceAllInOneRefillsPriceTable()
        {
            const string page = "/Reports/Buyer_PriceAllInOneReport.aspx";
            var mark = Mark("BP");
            Goods a = null, b = null;
            Buyer buyer = null;
            Database.Write(s =>
            {
                a = NewGoods(s, mark, "甲");
                b = NewGoods(s, mark, "乙");
                buyer = NewBuyer(s, mark);
                s.Insert(new BenchmarkPrice { Goods_ID = a.ID, Price = 12m });
                s.Insert(new BenchmarkPrice { Goods_ID = b.ID, Price = 20m });
                var cp = new ClassPriceBill { Name = mark, Available = true }; s.Insert(cp);
                s.Insert(new ClassPriceBill_Goods { ClassPriceBill_ID = cp.ID, Goods_ID = b.ID, ClassPrice = 18m, PriceUpdateTime = new DateTime(2043, 1, 1) });
            });
            var form = new PageForm(page).Fill("购货客户", buyer.ID.ToString()).Fill("存货", a.ID.ToString(), b.ID.ToString()).Fill("查询时间点", "");
            Assert.Equal("时间点必须选择，购货客户和存货至少选择一个进行查询", Alert(form.Query()));

            var grid = Table(form.Fill("查询时间点", "2043-01-10 00:00").Query());
            Assert.Equal(new[] { "存货名称", "购货客户", "执行价格", "执行价类", "基准价格" }, grid[0].Take(5));
            Assert.Equal(Sorted(new[] { new[] { mark + "甲", mark, "12.00", "基准" }, new[] { mark + "乙", mark, "18.00", "分类" } }),
                Sorted(grid.Skip(1).Select(r => r.Take(4).ToArray())));
            Database.Write(s => Assert.Equal("2", s.ExecuteSqlScalar("SELECT count(*) FROM Report_BuyerGoodsPrice WHERE Buyer_ID = @p0", buyer.ID).ToString()));
            Database.Write(s => Assert.Equal("2", s.ExecuteSqlScalar("SELECT count(*) FROM Report_BuyerGoodsPrice").ToString()));

            try
            {
                worker.SignInAs("other-" + mark, "*");
                var other = Table(new PageForm(page).Fill("购货客户", buyer.ID.ToString()).Fill("存货", a.ID.ToString()).Fill("查询时间点", "2043-01-10 00:00").Query());
                Assert.Equal(new[] { mark + "甲|" + mark + "|12.00|基准" }, other.Skip(1).Select(r => string.Join("|", r.Take(4))));
            }
            finally { worker.SignInAs("webtester", "*"); }
            Database.Write(s => Assert.Equal("3", s.ExecuteSqlScalar("SELECT count(*) FROM Report_BuyerGoodsPrice").ToString()));
        }

        /// <summary>
        /// 未订货客户统计: no start date gives the page's message. Buyer 甲 last ordered 2044-01-10 (100 + 200 that day,
        /// 500 before), buyer 乙 ordered 2044-02-15, buyer 丙 never ordered. Over February 2044 for the three buyers 甲 is
        /// listed, with 上次订货日期 2044-01-10, that day's money 300 and 22 days to the start date (the page counts from
        /// there), and 丙 with empty cells.
        /// </summary>
        [Fact]
        public void UnReserveStatisticListsBuyersWithoutOrders()
        {
            const string page = "/Reports/Sale_UnReserveStatistic.aspx";
            var mark = Mark("UR");
            Buyer a = null, b = null, c = null;
            Database.Write(s =>
            {
                a = NewBuyer(s, mark + "甲");
                b = NewBuyer(s, mark + "乙");
                c = NewBuyer(s, mark + "丙");
                s.Insert(new Order { BillState = 单据状态.已审核, Buyer_ID = a.ID, OrderTime = new DateTime(2043, 12, 1), Money = 500m });
                s.Insert(new Order { BillState = 单据状态.已审核, Buyer_ID = a.ID, OrderTime = new DateTime(2044, 1, 10), Money = 100m });
                s.Insert(new Order { BillState = 单据状态.已审核, Buyer_ID = a.ID, OrderTime = new DateTime(2044, 1, 10), Money = 200m });
                s.Insert(new Order { BillState = 单据状态.已审核, Buyer_ID = b.ID, OrderTime = new DateTime(2044, 2, 15), Money = 50m });
            });
            var form = new PageForm(page).Range("日期", "", "2044-02-28").Fill("购货客户", a.ID.ToString(), b.ID.ToString(), c.ID.ToString()).Show("Name");
            Assert.Equal("查询起始日期不能为空!", Alert(form.Query()));

            var grid = Table(form.Range("日期", "2044-02-01", "2044-02-28").Query());
            Assert.Equal(3, grid.Count);
            Assert.Equal(new[] { "购货客户名称", "上次订货日期", "上次订货金额", "订货间隔时间" }, grid[0]);
            var last = Assert.Single(grid, r => r[0] == mark + "甲");
            Assert.StartsWith("2044-01-10", last[1]);
            Assert.Equal("300.00", last[2]);
            Assert.Equal("22", last[3]);
            Assert.Equal(new[] { mark + "丙", "", "", "" }, Assert.Single(grid, r => r[0] == mark + "丙"));
        }

        /// <summary>
        /// 生产完工单分析: checked finish lines of 2045-03-02 for buyer mark: 甲 10 + 5, 乙 7; a line of another buyer is
        /// left out. By goods: 甲 15, 乙 7, total 22; the Excel export gives the same rows.
        /// </summary>
        [Fact]
        public void ProduceFinishSumsQuantitiesPerGoods()
        {
            const string page = "/Reports/ProduceFinish/ProduceFinishAnalyse.aspx";
            var mark = Mark("PF");
            Buyer buyer = null;
            Database.Write(s =>
            {
                var a = NewGoods(s, mark, "甲");
                var b = NewGoods(s, mark, "乙");
                buyer = NewBuyer(s, mark);
                var other = NewBuyer(s, mark + "外");
                var day = new DateTime(2045, 3, 2, 8, 0, 0);
                s.Insert(new ProduceFinish_Detail { BillState = 单据状态.已审核, BillDate = day, Buyer_ID = buyer.ID, Goods_ID = a.ID, MainUnitNum = 10m });
                s.Insert(new ProduceFinish_Detail { BillState = 单据状态.已审核, BillDate = day, Buyer_ID = buyer.ID, Goods_ID = a.ID, MainUnitNum = 5m });
                s.Insert(new ProduceFinish_Detail { BillState = 单据状态.已审核, BillDate = day, Buyer_ID = buyer.ID, Goods_ID = b.ID, MainUnitNum = 7m });
                s.Insert(new ProduceFinish_Detail { BillState = 单据状态.已审核, BillDate = day, Buyer_ID = other.ID, Goods_ID = b.ID, MainUnitNum = 100m });
            });
            var result = new PageForm(page).Range("日期", "2045-03-02", "2045-03-02").Fill("购货客户ID", buyer.ID.ToString()).Show("Goods_Name", "MainUnitNum").Query();
            var rows = new[] { new[] { mark + "甲", "15.00" }, new[] { mark + "乙", "7.00" }, new[] { "合计", "22.00" } };
            Rows(result, new[] { "存货名称", "数量" }, rows);
            Rows(Export(page, result), new[] { "存货名称", "数量" }, rows);
        }

        /// <summary>
        /// 生产通知单分析: checked notice lines of 2045-04-06 for goods named mark: 甲 12 and 乙 3 on bill 1, 甲 4 on bill 2.
        /// By bill and goods: three rows and total 19; by goods only: 甲 16, 乙 3.
        /// </summary>
        [Fact]
        public void ProduceAssignSumsQuantitiesPerChosenFields()
        {
            const string page = "/Reports/ProduceAssignAnalyse.aspx";
            var mark = Mark("PA");
            long bill1 = 0, bill2 = 0;
            Database.Write(s =>
            {
                var a = NewGoods(s, mark, "甲");
                var b = NewGoods(s, mark, "乙");
                var day = new DateTime(2045, 4, 6, 8, 0, 0);
                var p1 = new ProduceAssign { BillState = 单据状态.已审核 }; s.Insert(p1); bill1 = p1.ID;
                var p2 = new ProduceAssign { BillState = 单据状态.已审核 }; s.Insert(p2); bill2 = p2.ID;
                s.Insert(new ProduceAssign_Detail { ProduceAssign_ID = p1.ID, BillState = 单据状态.已审核, BillDate = day, Goods_ID = a.ID, MainUnitNum = 12m });
                s.Insert(new ProduceAssign_Detail { ProduceAssign_ID = p1.ID, BillState = 单据状态.已审核, BillDate = day, Goods_ID = b.ID, MainUnitNum = 3m });
                s.Insert(new ProduceAssign_Detail { ProduceAssign_ID = p2.ID, BillState = 单据状态.已审核, BillDate = day, Goods_ID = a.ID, MainUnitNum = 4m });
            });
            var result = new PageForm(page).Range("日期", "2045-04-06", "2045-04-06").Fill("存货名称", mark).Show("ProduceAssign_ID", "Goods_Name", "MainUnitNum").Query();
            Rows(result, new[] { "生产通知单", "存货名称", "数量" }, new[] { bill1.ToString(), mark + "甲", "12.00" }, new[] { bill1.ToString(), mark + "乙", "3.00" },
                new[] { bill2.ToString(), mark + "甲", "4.00" }, new[] { "合计", "", "19.00" });
            Rows(new PageForm(page, result).Show("Goods_Name", "MainUnitNum").Query(), new[] { "存货名称", "数量" }, new[] { mark + "甲", "16.00" }, new[] { mark + "乙", "3.00" }, new[] { "合计", "19.00" });
        }

        /// <summary>
        /// 分类价格表: two available class-price bills 一 and 二 updated 2046-05-01; 甲 costs 10 on 一 and 9 on 二, 乙 20 on
        /// 一 only. For both bills and both goods: one row per goods, one column per bill (乙 has no price on 二).
        /// </summary>
        [Fact]
        public void ClassPriceBillReportShowsOneColumnPerBill()
        {
            const string page = "/Reports/ClassPriceBillReport.aspx";
            var mark = Mark("CP");
            Goods a = null, b = null;
            ClassPriceBill one = null, two = null;
            Database.Write(s =>
            {
                a = NewGoods(s, mark, "甲");
                b = NewGoods(s, mark, "乙");
                one = new ClassPriceBill { Name = mark + "一", Available = true }; s.Insert(one);
                two = new ClassPriceBill { Name = mark + "二", Available = true }; s.Insert(two);
                var day = new DateTime(2046, 5, 1);
                s.Insert(new ClassPriceBill_Goods { ClassPriceBill_ID = one.ID, Goods_ID = a.ID, ClassPrice = 10m, PriceUpdateTime = day });
                s.Insert(new ClassPriceBill_Goods { ClassPriceBill_ID = two.ID, Goods_ID = a.ID, ClassPrice = 9m, PriceUpdateTime = day });
                s.Insert(new ClassPriceBill_Goods { ClassPriceBill_ID = one.ID, Goods_ID = b.ID, ClassPrice = 20m, PriceUpdateTime = day });
            });
            var grid = Table(new PageForm(page).Fill("价格分类名称", one.ID.ToString(), two.ID.ToString()).Fill("存货", a.ID.ToString(), b.ID.ToString())
                .Range("价格更新时间", "2046-05-01", "2046-05-01").Query());
            Assert.Equal(new[] { mark + "一", mark + "二" }, grid[0].Skip(5));
            Assert.Equal(Sorted(new[] { new[] { mark + "-甲", mark + "甲", "10.00", "9.00" }, new[] { mark + "-乙", mark + "乙", "20.00", "" } }),
                Sorted(grid.Skip(1).Select(r => new[] { r[0], r[1], r[5], r[6] })));
        }
    }
}
