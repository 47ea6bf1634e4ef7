using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// Part 005's finance and invoice report pages queried through the host over rows put in by hand: each test filters
    /// on rows of its own (a mark in the names, dates in 2041–2049).
    /// </summary>
    [Collection("db")]
    public class FinanceInvoicePagesTests : IDisposable
    {
        private readonly WebWorker worker;
        public FinanceInvoicePagesTests(Database db) { worker = Browser.Start(db); }
        public void Dispose() { worker.ReleaseConnections(); }

        private static List<string[]> Export(string url, string resultHtml)
        {
            var export = Post(url, Form(resultHtml).Concat(new[] { Pair("btnExport", "导出Excel") }));
            Assert.Equal(200, export.Status);
            Assert.Contains(export.Headers, h => h[0] == "Content-Type" && h[1].StartsWith("application/vnd.ms-excel"));
            return Table(Text(export));
        }

        private static void NoError(string html) { Assert.DoesNotContain("Exception", html); }

        // ---------------------------------------------------------------- invoices

        private class InvoiceSeed { public string Mark; public HeadOffice Head, Other; public Tax Tax; public AccountingUnit Unit; public Invoice Early, A, B; public Gathering Pay; }

        /// <summary>
        /// Head office H (tax title T): invoice 200 on 2041-04-01 (before the period), invoices A 1000 (2041-05-03, 300
        /// written off) and B 500 (2041-05-20), a receipt of 300 (2041-05-25); head office O: invoice 70 in the period.
        /// </summary>
        private static InvoiceSeed SeedInvoices()
        {
            var x = new InvoiceSeed { Mark = Mark("IV") };
            Database.Write(s =>
            {
                x.Tax = new Tax { Name = x.Mark + "税" }; s.Insert(x.Tax);
                x.Unit = new AccountingUnit { Name = x.Mark + "单位" }; s.Insert(x.Unit);
                x.Head = new HeadOffice { Code = x.Mark + "H", Name = x.Mark + "总店", Tax_ID = x.Tax.ID }; s.Insert(x.Head);
                x.Other = new HeadOffice { Code = x.Mark + "O", Name = x.Mark + "他店" }; s.Insert(x.Other);
                Func<long, DateTime, decimal, string, Invoice> inv = (h, d, m, no) =>
                {
                    var i = new Invoice { BillState = 单据状态.已审核, HeadOffice_ID = h, HeadOffice_Tax_ID = x.Tax.ID, AccountingUnit_ID = x.Unit.ID, Invoice_Date = d, AccountDate = d, InvoiceSumMoney = m, Invoice_NO = x.Mark + no };
                    s.Insert(i); return i;
                };
                x.Early = inv(x.Head.ID, new DateTime(2041, 4, 1), 200m, "-0");
                x.A = inv(x.Head.ID, new DateTime(2041, 5, 3), 1000m, "-1");
                x.B = inv(x.Head.ID, new DateTime(2041, 5, 20), 500m, "-2");
                inv(x.Other.ID, new DateTime(2041, 5, 10), 70m, "-9");
                x.Pay = new Gathering { BillState = 单据状态.已审核, HeadOffice_ID = x.Head.ID, AccountingUnit_ID = x.Unit.ID, GatheringDate = new DateTime(2041, 5, 25), Money = 300m };
                s.Insert(x.Pay);
                var c = new CancelAccount { BillState = 单据状态.已审核 };
                s.Insert(c);
                s.Insert(new CancelAccount_Debit { CancelAccount_ID = c.ID, BillID = x.A.ID, TypeID = Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(Invoice)), ThisTimeCanceledMoney = 300m });
            });
            return x;
        }

        /// <summary>
        /// 发票往来明细帐: H over May 2041 by bill gives A 1000, B 500, receipt −300 with the running balance
        /// from the opening 200 (1200, 1700, 1400); the invoice no. shows on invoice rows only. An empty period shows the
        /// opening balance alone (it used to fail on the NULL running balance).
        /// </summary>
        [Fact]
        public void InvoiceLedgerRunsBalanceFromOpening()
        {
            var x = SeedInvoices();
            const string url = "/Reports/InvoiceCurrentAccountReport.aspx";
            var html = new PageForm(url).Period("2041-05-01", "2041-05-31").Choose(x.Head.Name).Tick("Date").Tick("BillID").Tick("Invoice_NO").Query();
            NoError(html);
            var grid = Table(html);
            Assert.Equal(new[] { "日期", "单号", "发票号", "借方金额", "贷方金额", "余额期初:200.00" }, grid[0]);
            Assert.Equal(new[] { "2041-05-03", x.A.ID.ToString(), x.Mark + "-1", "1000.00", "", "1200.00" }, grid[1]);
            Assert.Equal(new[] { "2041-05-20", x.B.ID.ToString(), x.Mark + "-2", "500.00", "", "1700.00" }, grid[2]);
            Assert.Equal(new[] { "2041-05-25", x.Pay.ID.ToString(), "", "", "300.00", "1400.00" }, grid[3]);
            Assert.Equal("合计|||1500.00|300.00|1400.00", string.Join("|", grid[4]));

            var empty = new PageForm(url).Period("2041-06-01", "2041-06-30").Choose(x.Head.Name).Query();
            NoError(empty);
            Assert.Contains("期初:1400.00", string.Join("|", Table(empty)[0]));
        }

        /// <summary>
        /// 发票往来明细帐汇总: H in unit U over May 2041: 期初 200, 借方 1500, 贷方 300, 余额 1400 (O is not chosen).
        /// </summary>
        [Fact]
        public void InvoiceSummaryGivesOpeningMovementsAndBalance()
        {
            var x = SeedInvoices();
            var html = new PageForm("/Reports/InvoiceCurrentAccountGatherReport.aspx").Period("2041-05-01", "2041-05-31")
                .Choose(x.Unit.Name).Choose(x.Head.Name).Tick("HeadOffice_Name").Query();
            NoError(html);
            Assert.Equal(new[] { "往来客户名称|期初余额|借方|贷方|余额", x.Head.Name + "|200.00|1500.00|300.00|1400.00", "合计|200.00|1500.00|300.00|1400.00" },
                Table(html).Select(r => string.Join("|", r)));
        }

        /// <summary>
        /// 发票台帐: account date in May 2041 for H: invoice A 1000, 300 written off, 700 open; invoice B 500, no
        /// write-off, 500 open; total 1500 / 300 / 1200. 核销状态 "未核销" gives B alone. Excel gives the same rows.
        /// </summary>
        [Fact]
        public void InvoiceRegisterListsWrittenOffAndOpenMoney()
        {
            var x = SeedInvoices();
            const string url = "/Reports/InvoiceAnalyse.aspx";
            var html = new PageForm(url).Period("2041-05-01", "2041-05-31").Choose(x.Head.Name).Query();
            NoError(html);
            var grid = Table(html);
            var row = new[] { x.Mark + "-1", x.Mark + "税", x.Mark + "总店", "2041-05-03", "2041-05-03", "1000.00", "300.00", "700.00" };
            var open = new[] { x.Mark + "-2", x.Mark + "税", x.Mark + "总店", "2041-05-20", "2041-05-20", "500.00", "", "500.00" };
            Assert.Equal(Sorted(new[] { row, open }), Sorted(grid.Skip(1).Take(2)));
            Assert.Equal("合计", grid[3][0]);
            Assert.Equal(new[] { "1500.00", "300.00", "1200.00" }, grid[3].Skip(5));
            var sheet = Export(url, html);
            Assert.Equal(grid[0], sheet[0]);
            Assert.Equal(Sorted(new[] { row, open }), Sorted(sheet.Skip(1).Take(2)));
            var unwritten = Table(new PageForm(url).Period("2041-05-01", "2041-05-31").Choose(x.Head.Name).Choose("未核销").Query());
            Assert.Equal(open, unwritten[1]);
            Assert.Equal("合计", unwritten[2][0]);
        }

        /// <summary>
        /// 发票帐龄分析 at 2043-06-30 for head office H and accounting unit U: A 1000 of 2043-06-20 (10 days, 300
        /// written off on 06-25), B 500 of 05-01 (60 days, 30 credit days; its write-off of 07-05 is after the cut-off),
        /// C 400 of 01-01 (180 days), D 50 of 06-30 (0 days: in no band, only in 合计). Left out: an invoice after the
        /// cut-off, one of another head office, one of another unit, an unchecked one. Counting credit days moves B from
        /// 31~60 to 1~30.
        /// </summary>
        [Fact]
        public void InvoiceAgeSpreadsOpenMoneyOverAgeBands()
        {
            var mark = Mark("IA");
            HeadOffice head = null;
            Database.Write(s =>
            {
                var tax = new Tax { Name = mark + "税" }; s.Insert(tax);
                var unit = new AccountingUnit { Name = mark + "单位" }; s.Insert(unit);
                var unit2 = new AccountingUnit { Name = mark + "他单位" }; s.Insert(unit2);
                head = new HeadOffice { Code = mark + "H", Name = mark + "总店", Tax_ID = tax.ID }; s.Insert(head);
                var other = new HeadOffice { Code = mark + "O", Name = mark + "他店" }; s.Insert(other);
                var policy = new SaleCreditPolicy { InvoiceCreditDays = 30 }; s.Insert(policy);
                Func<HeadOffice, AccountingUnit, string, decimal, Invoice> inv = (h, u, d, m) =>
                {
                    var i = new Invoice { BillState = 单据状态.已审核, HeadOffice_ID = h.ID, HeadOffice_Tax_ID = tax.ID, AccountingUnit_ID = u.ID, Invoice_Date = DateTime.Parse(d), AccountDate = DateTime.Parse(d), InvoiceSumMoney = m };
                    s.Insert(i); return i;
                };
                Action<Invoice, string, decimal> writeOff = (i, d, m) =>
                {
                    var c = new CancelAccount { BillState = 单据状态.已审核, CancelAccount_Time = DateTime.Parse(d) }; s.Insert(c);
                    s.Insert(new CancelAccount_Credit { CancelAccount_ID = c.ID, BillID = i.ID, TypeID = 246, ThisTimeCanceledMoney = m });
                };
                writeOff(inv(head, unit, "2043-06-20", 1000m), "2043-06-25", 300m);
                var b = inv(head, unit, "2043-05-01", 500m);
                b.SaleCreditPolicy_ID = policy.ID; s.Update(b);
                writeOff(b, "2043-07-05", 200m);
                inv(head, unit, "2043-01-01", 400m);
                inv(head, unit, "2043-06-30", 50m);
                inv(head, unit, "2043-07-10", 999m);
                inv(other, unit, "2043-06-01", 70m);
                inv(head, unit2, "2043-06-01", 80m);
                var draft = inv(head, unit, "2043-06-01", 60m);
                draft.BillState = 单据状态.未审核; s.Update(draft);
            });
            const string url = "/Reports/InvoiceAgeAnalyse/InvoiceAgeAnalyse.aspx";
            Func<bool, List<string[]>> run = credit =>
            {
                var form = new PageForm(url);
                form.Set(form.Dates[0], "2043-06-30").Choose(mark + "单位").Choose(head.Name).Tick("HeadOffice_Code").Tick("InvoiceSumMoney");
                if (credit) form.Set("RB", Regex.Match(form.Html, "value=\"([^\"]+)\" /><label for=\"[^\"]+\">是</label>").Groups[1].Value);
                var html = form.Query();
                NoError(html);
                return Table(html);
            };
            var grid = run(false);
            Assert.Equal(new[] { "往来客户编号", "发票金额", "1~30天", "31~60天", "61~90天", "91~120天", "121~180天", "181~360天", "361天以上(含)", "合计" }, grid[0]);
            Assert.Equal(new[] { head.Code, "1950.00", "700.00", "500.00", "", "", "400.00", "", "", "1650.00" }, grid[1]);
            Assert.Equal(new[] { "合计", "", "700.00", "500.00", "", "", "400.00", "", "", "1650.00" }, grid[2]);
            Assert.Equal(3, grid.Count);
            Assert.Equal(new[] { head.Code, "1950.00", "1200.00", "", "", "", "400.00", "", "", "1650.00" }, run(true)[1]);
        }

        /// <summary>
        /// 分页 on a ReportPage&lt;T&gt; page (发票帐龄分析, 20 rows a page): 21 head offices of unit U with one invoice each
        /// (10, 20 … 210, 2044-03-01), sorted by code, give page 1 of 2 with 20 rows and page 2 with the last; 合计 (2310)
        /// totals all rows on both pages. Unticking 分页 shows the 21 rows at once.
        /// </summary>
        [Fact]
        public void InvoiceAgePagesTwentyOneRows()
        {
            var mark = Mark("IP");
            Database.Write(s =>
            {
                var unit = new AccountingUnit { Name = mark + "单位" }; s.Insert(unit);
                for (int k = 1; k <= 21; k++)
                {
                    var h = new HeadOffice { Code = mark + k.ToString("00"), Name = mark + k }; s.Insert(h);
                    s.Insert(new Invoice { BillState = 单据状态.已审核, HeadOffice_ID = h.ID, AccountingUnit_ID = unit.ID, Invoice_Date = new DateTime(2044, 3, 1), AccountDate = new DateTime(2044, 3, 1), InvoiceSumMoney = 10m * k });
                }
            });
            const string url = "/Reports/InvoiceAgeAnalyse/InvoiceAgeAnalyse.aspx";
            Func<bool, string> run = paged =>
            {
                var form = new PageForm(url);
                return form.Set(form.Dates[0], "2044-03-31").Choose(mark + "单位").Tick("HeadOffice_Code").Tick("分页", paged).Query();
            };
            var page1 = Follow(url, run(true), "往来客户编号"); // sorted by code, so the pages split in a known place
            Assert.Contains("共 21 条，第 1/2 页", page1);
            var rows = Table(page1).Skip(1).ToList();
            Assert.Equal(Enumerable.Range(1, 20).Select(k => mark + k.ToString("00") + "|" + (10 * k) + ".00"), rows.Take(20).Select(r => r[0] + "|" + r[1]));
            Assert.Equal(new[] { "合计", "2310.00", "", "", "", "", "", "", "2310.00" }, rows[20]);
            var page2 = Follow(url, page1, "下一页");
            Assert.Contains("共 21 条，第 2/2 页", page2);
            Assert.Equal(new[] { new[] { mark + "21", "210.00", "", "", "", "", "", "", "210.00" }, rows[20] }, Table(page2).Skip(1));
            var whole = run(false);
            Assert.DoesNotContain("下一页", whole);
            Assert.Equal(23, Table(whole).Count);
            Assert.Equal(new[] { "往来客户编号", "1~30天", "31~60天", "61~90天", "91~120天", "121~180天", "181~360天", "361天以上(含)", "合计" }, Table(whole)[0]);
        }

        // ---------------------------------------------------------------- business summaries

        /// <summary>经营汇总表 / 示例客户回款计划表: a date that is no date gives the page's "请输入正确日期！".</summary>
        [Theory]
        [InlineData("/Reports/WorkAnalyse.aspx")]
        [InlineData("/Reports/Galbetor_InvoicePredict_Report.aspx")]
        public void BusinessSummaryRefusesBadDate(string url)
        {
            var html = new PageForm(url).Period("2041-02-31", "2041-03-01").Query();
            Assert.Contains("请输入正确日期！", html);
        }

        /// <summary>
        /// Head office W (dept D): a checked sales bill of 2042-03-05, 1000 over two goods lines (tax rate 0 and 25), a
        /// checked receipt of 400 on 2042-03-10; more rows by the caller, given the bill and its first goods.
        /// </summary>
        private static HeadOffice SeedBusiness(string mark, Action<Forks.EnterpriseServices.DomainObjects2.IDmoSession, AccountBill, Goods> more = null)
        {
            HeadOffice h = null;
            Database.Write(s =>
            {
                var unit = new AccountingUnit { Name = mark + "单位" }; s.Insert(unit);
                h = new HeadOffice { Code = mark + "W", Name = mark + "总店" }; s.Insert(h);
                var buyer = new Buyer { Code = mark + "B", Name = mark + "店", HeadOffice_ID = h.ID }; s.Insert(buyer);
                var g1 = new Goods { Code = mark + "1", Name = mark + "甲", TaxRate = 0m }; s.Insert(g1);
                var g2 = new Goods { Code = mark + "2", Name = mark + "乙", TaxRate = 25m }; s.Insert(g2);
                var bill = new AccountBill { BillState = 单据状态.已审核, SystemSign_ID = 1, HeadOffice_ID = h.ID, Buyer_ID = buyer.ID, AccountingUnit_ID = unit.ID, EntryTime = new DateTime(2042, 3, 5), Money = 1000m };
                s.Insert(bill);
                s.Insert(new AccountBill_Detail { AccountBill_ID = bill.ID, Goods_ID = g1.ID, Money = 600m, UnitNum = 6m, MainUnitNum = 6m });
                s.Insert(new AccountBill_Detail { AccountBill_ID = bill.ID, Goods_ID = g2.ID, Money = 400m, UnitNum = 4m, MainUnitNum = 4m });
                s.Insert(new Gathering { BillState = 单据状态.已审核, HeadOffice_ID = h.ID, AccountingUnit_ID = unit.ID, GatheringDate = new DateTime(2042, 3, 10), Money = 400m });
                more?.Invoke(s, bill, g1);
            });
            return h;
        }

        /// <summary>
        /// 经营汇总表 for W in March 2042: the view spreads the bill's 1000 evenly over its two lines (500 each), so
        /// 不含税额 = 500 + 500 / 1.25 = 900 and 税额 100. The receipt, which carries no buyer, gives 本期收款 400 and
        /// 期末往来余额 600. Unticking "往来客户名称" drops the column.
        /// </summary>
        [Fact]
        public void BusinessSummaryGivesSalesTaxAndBalance()
        {
            var mark = Mark("BS");
            var h = SeedBusiness(mark);
            const string url = "/Reports/WorkAnalyse.aspx";
            var grid = Table(new PageForm(url).Period("2042-03-01", "2042-03-31").Choose(h.Name).Tick("HeadOffice_Name").Query());
            Assert.Equal(new[] { "往来客户名称", "销售销售发货", "销售销售退货", "销售冲帐", "销售净销售额", "销售不含税额", "销售税额", "本期收款", "期末往来余额", "费用合计", "经营指标回款费用率" }, grid[0]);
            Assert.Equal(new[] { h.Name, "1000.00", "", "", "1000.00", "900.00", "100.00", "400.00", "600.00", "", "" }, grid[1]);
            var plain = Table(new PageForm(url).Period("2042-03-01", "2042-03-31").Choose(h.Name).Query());
            Assert.Equal(grid[0].Skip(1), plain[0]);
            Assert.Equal(grid[1].Skip(1), plain[1]);
        }

        /// <summary>
        /// 示例客户回款计划表 (a copy of 经营汇总表, now over WorkAnalyse_View), with also an expense of 20 (subject
        /// 广告) for W's buyer on 2042-03-12 and cost sheet K (甲: 销售成本 5 a unit), 销售成本 and 含税 chosen, 费用明细 ticked:
        /// 销售成本 6 × 5 = 30 (乙 has no cost), 费用|广告 20, 成本及费用合计 50, 毛利润 1000 − 30 = 970, 销售费用率
        /// 20 / 1000, 回款费用率 20 / 400, 净利润 970 − 20 = 950. Sheet K2 lists 甲 twice at 5 a unit: still 5 a unit, the same rows.
        /// </summary>
        [Fact]
        public void SampleCollectionPlanRunsLikeBusinessSummary()
        {
            var mark = Mark("CP");
            CostBill k = null, k2 = null;
            var h = SeedBusiness(mark, (s, bill, g1) =>
            {
                var subject = new Subject { Code = mark, Name = mark + "广告" }; s.Insert(subject);
                var e = new ExpenseAccount { BillState = 单据状态.已审核, AccountingUnit_ID = bill.AccountingUnit_ID }; s.Insert(e);
                s.Insert(new ExpenseAccount_Detail { ExpenseAccount_ID = e.ID, Subject_ID = subject.ID, Buyer_ID = bill.Buyer_ID, EntryDate = new DateTime(2042, 3, 12), AllocateMoney = 20m });
                k = new CostBill { BillState = 单据状态.已审核 }; s.Insert(k);
                s.Insert(new CostBill_Detail { CostBill_ID = k.ID, Goods_ID = g1.ID, CostOfSales = 5m });
                k2 = new CostBill { BillState = 单据状态.已审核 }; s.Insert(k2);
                s.Insert(new CostBill_Detail { CostBill_ID = k2.ID, Goods_ID = g1.ID, CostOfSales = 5m });
                s.Insert(new CostBill_Detail { CostBill_ID = k2.ID, Goods_ID = g1.ID, CostOfSales = 5m });
            });
            Func<CostBill, string> run = sheet => new PageForm("/Reports/Galbetor_InvoicePredict_Report.aspx").Period("2042-03-01", "2042-03-31").Choose(h.Name)
                .Choose(sheet.ID.ToString()).Choose("销售成本").Choose("含税").Tick("HeadOffice_Name").Tick("CostDetail").Query();
            var html = run(k);
            NoError(html);
            Assert.Equal(new[] { "往来客户名称|销售销售发货|销售销售退货|销售冲帐|销售净销售额|销售不含税额|销售税额|本期收款|期末往来余额|销售成本|费用" + mark + "广告|费用合计|成本及费用合计|经营指标毛利率|经营指标毛利润|经营指标销售费用率|经营指标回款费用率|经营指标净利润率|经营指标净利润",
                h.Name + "|1000.00|||1000.00|900.00|100.00|400.00|600.00|30.00|20.00|20.00|50.00|97.00%|970.00|2.00%|5.00%|95.00%|950.00",
                "合计|1000.00|||1000.00|900.00|100.00|400.00|600.00|30.00|20.00|20.00|50.00||970.00||||950.00" }, Table(html).Select(r => string.Join("|", r)));
            Assert.Equal(Table(html).Select(r => string.Join("|", r)), Table(run(k2)).Select(r => string.Join("|", r)));
        }
    }
}
