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
    /// The finance report pages of part 005 queried through the browser over rows put in by hand: two or more filters,
    /// the "显示字段" choice, the by-hand rows and totals, the page's own messages.
    /// </summary>
    [Collection("db")]
    public class FinancePagesTests : IDisposable
    {
        private readonly WebWorker worker;
        public FinancePagesTests(Database db) { worker = Browser.Start(db); }
        public void Dispose() { worker.ReleaseConnections(); }

        /// <summary>Check boxes of a check-box list (ListItem without value) by its text.</summary>
        private static string BoxByText(string html, string text)
        {
            var m = Regex.Match(html, "<input id=\"([^\"]+)\" type=\"checkbox\" name=\"([^\"]+)\"[^>]*/><label for=\"\\1\">" + Regex.Escape(text) + "</label>");
            Assert.True(m.Success, "no box " + text);
            return m.Groups[2].Value;
        }

        /// <summary>The cells of the named column (header row excluded).</summary>
        private static string[] Column(List<string[]> grid, string header)
        {
            var i = Array.IndexOf(grid[0], header);
            Assert.True(i >= 0, "no column " + header + " in " + string.Join(",", grid[0]));
            return grid.Skip(1).Select(r => r.Length > i ? r[i] : null).ToArray();
        }

        /// <summary>
        /// 帐单附加项目分析: two fee items on two bills of one buyer, one bill of another buyer outside the filter.
        /// By fee: 运费 30 + 20 = 50, 装卸费 15; total 65. Ticking the bill number too splits 运费 per bill.
        /// </summary>
        [Fact]
        public void AttachFeeAnalyseSumsFeesPerItem()
        {
            var mark = Mark("AF");
            long buyer = 0;
            Database.Write(s =>
            {
                var ho = new HeadOffice { Code = mark, Name = mark + "总店" }; s.Insert(ho);
                var b = new Buyer { Code = mark + "B", Name = mark + "店", HeadOffice_ID = ho.ID }; s.Insert(b); buyer = b.ID;
                var other = new Buyer { Code = mark + "C", Name = mark + "他店", HeadOffice_ID = ho.ID }; s.Insert(other);
                var f1 = new AttachFee { name = mark + "运费" }; s.Insert(f1);
                var f2 = new AttachFee { name = mark + "装卸费" }; s.Insert(f2);
                var bill1 = new AccountBill { Buyer_ID = b.ID, BillState = 单据状态.已审核, EntryTime = new DateTime(2051, 2, 3, 9, 0, 0) }; s.Insert(bill1);
                var bill2 = new AccountBill { Buyer_ID = b.ID, BillState = 单据状态.已审核, EntryTime = new DateTime(2051, 2, 4, 9, 0, 0) }; s.Insert(bill2);
                var bill3 = new AccountBill { Buyer_ID = other.ID, BillState = 单据状态.已审核, EntryTime = new DateTime(2051, 2, 4, 9, 0, 0) }; s.Insert(bill3);
                s.Insert(new AccountBill_AttachFee { AccountBill_ID = bill1.ID, AttachFee_ID = f1.ID, Money = 30m });
                s.Insert(new AccountBill_AttachFee { AccountBill_ID = bill1.ID, AttachFee_ID = f2.ID, Money = 15m });
                s.Insert(new AccountBill_AttachFee { AccountBill_ID = bill2.ID, AttachFee_ID = f1.ID, Money = 20m });
                s.Insert(new AccountBill_AttachFee { AccountBill_ID = bill3.ID, AttachFee_ID = f1.ID, Money = 99m });
            });
            var q = new PageForm("/Reports/AccountBill_AttachFeeAnalyse.aspx").Range("入帐时间", "2051-02-01", "2051-02-28");
            q.Fill("购货客户", buyer.ToString()).Show("AttachFee_Name", "Money");
            var html = q.Query();
            Rows(html, new[] { "附加项目", "附加项目金额" }, new[] { mark + "运费", "50.00" }, new[] { mark + "装卸费", "15.00" }, new[] { "合计", "65.00" });

            // Another choice of columns, cells merged: the bill date joins the grouping, 运费 splits into 30 and 20.
            q.Show("BillTime", "AttachFee_Name", "Money").Set(BoxByText(q.Html, "合并单元格"), "合并单元格");
            html = q.Query();
            Assert.Equal(new[] { "入帐时间", "附加项目", "附加项目金额" }, Table(html)[0]);
            Assert.Contains("rowspan=\"2\"", html);
            Assert.Equal(new[] { "15.00", "20.00", "30.00", "65.00" }, Table(html).Skip(1).Select(r => r.Last()).OrderBy(x => decimal.Parse(x)).ToArray());

            // The Excel export gives the rows shown.
            var export = Post(q.Url, Form(html).Concat(new[] { Pair("btnExport", "导出Excel") }));
            Assert.Contains(export.Headers, h => h[0] == "Content-Type" && h[1].StartsWith("application/vnd.ms-excel"));
            var sheet = Table(Text(export));
            Assert.Equal(Table(html)[0], sheet[0]);
            Assert.Equal(new[] { "15.00", "20.00", "30.00", "65.00" }, sheet.Skip(1).Select(r => r.Last()).OrderBy(x => decimal.Parse(x)).ToArray());
        }

        /// <summary>
        /// 收款统计: two receipts (500, 300) and a refund (100, shown negative) of one account customer in the
        /// period; a receipt of another customer and one of a later month stay out. By manner: 现金 500 − 100 = 400,
        /// 转帐 300; total 700.
        /// </summary>
        [Fact]
        public void GatheringStatisticsSumsReceiptsLessRefunds()
        {
            var mark = Mark("GS");
            long ho = 0;
            Database.Write(s =>
            {
                var h = new HeadOffice { Code = mark, Name = mark + "总店" }; s.Insert(h); ho = h.ID;
                var other = new HeadOffice { Code = mark + "X", Name = mark + "他店" }; s.Insert(other);
                var cash = new GatheringOrRefundMentManner { Name = mark + "现金" }; s.Insert(cash);
                var bank = new GatheringOrRefundMentManner { Name = mark + "转帐" }; s.Insert(bank);
                s.Insert(new Gathering { HeadOffice_ID = h.ID, GatheringManner_ID = cash.ID, Money = 500m, GatheringDate = new DateTime(2042, 3, 5), BillState = 单据状态.已审核 });
                s.Insert(new Gathering { HeadOffice_ID = h.ID, GatheringManner_ID = bank.ID, Money = 300m, GatheringDate = new DateTime(2042, 3, 9), BillState = 单据状态.已审核 });
                s.Insert(new RefundMent { HeadOffice_ID = h.ID, RefundMentManner_ID = cash.ID, Money = 100m, RefundMentDate = new DateTime(2042, 3, 20), BillState = 单据状态.已审核 });
                s.Insert(new Gathering { HeadOffice_ID = other.ID, GatheringManner_ID = cash.ID, Money = 70m, GatheringDate = new DateTime(2042, 3, 5), BillState = 单据状态.已审核 });
                s.Insert(new Gathering { HeadOffice_ID = h.ID, GatheringManner_ID = cash.ID, Money = 40m, GatheringDate = new DateTime(2042, 4, 5), BillState = 单据状态.已审核 });
            });
            var q = new PageForm("/Reports/GatheringStatistics.aspx").Range("日期", "2042-03-01", "2042-03-31").Fill("往来客户", ho.ToString());
            q.Show("GatheringOrRefundMentManner_Name", "金额");
            var html = q.Query();
            Rows(html, new[] { "收退款方式", "金额" }, new[] { mark + "现金", "400.00" }, new[] { mark + "转帐", "300.00" }, new[] { "合计", "700.00" });
        }

        /// <summary>
        /// 礼券单分析: a gift-certificate bill of the buyer with three certificates (100, 100, 50); a bill of
        /// another buyer stays out. By kind: A 2 张 200, B 1 张 50 (the page totals no column).
        /// </summary>
        [Fact]
        public void GiftCertificateAnalyseCountsAndSumsPerKind()
        {
            var mark = Mark("GC");
            long buyer = 0;
            Database.Write(s =>
            {
                var b = new Buyer { Code = mark, Name = mark + "店" }; s.Insert(b); buyer = b.ID;
                var o = new Buyer { Code = mark + "X", Name = mark + "他店" }; s.Insert(o);
                var g = new GiftCertificate { Buyer_ID = b.ID, StartDate = new DateTime(2043, 5, 6), BillState = 单据状态.已审核 }; s.Insert(g);
                s.Insert(new GiftCertificate_Detail { GiftCertificate_ID = g.ID, GiftCertificateCode = mark + "1", GiftCertificateKinds = mark + "A", Money = 100m });
                s.Insert(new GiftCertificate_Detail { GiftCertificate_ID = g.ID, GiftCertificateCode = mark + "2", GiftCertificateKinds = mark + "A", Money = 100m });
                s.Insert(new GiftCertificate_Detail { GiftCertificate_ID = g.ID, GiftCertificateCode = mark + "3", GiftCertificateKinds = mark + "B", Money = 50m });
                var g2 = new GiftCertificate { Buyer_ID = o.ID, StartDate = new DateTime(2043, 5, 6), BillState = 单据状态.已审核 }; s.Insert(g2);
                s.Insert(new GiftCertificate_Detail { GiftCertificate_ID = g2.ID, GiftCertificateCode = mark + "4", GiftCertificateKinds = mark + "A", Money = 100m });
            });
            var q = new PageForm("/Reports/GiftCertificateAnalyseReport.aspx").Range("发券时间", "2043-05-01", "2043-05-31").Fill("购货客户", buyer.ToString());
            q.Show("GiftCertificateKinds", "礼券张数", "礼券合计金额");
            var html = q.Query();
            Rows(html, new[] { "礼券种类", "礼券张数", "礼券合计金额" }, new[] { mark + "A", "2", "200.00" }, new[] { mark + "B", "1", "50.00" });
        }
    
        /// <summary>
        /// 销售台帐: two bills of one account customer in the period (1000 with 400 invoiced under invoice
        /// number mark-1, and 500 已完毕), one of another customer; an unchecked bill of 999 stays out. Money 1000 / 500, left 1000 / 500, invoiced 400 / –,
        /// uninvoiced 600 / 500; totals 1500, 1500, 400, 1100. Ticking 发票号 adds the invoice-number column.
        /// </summary>
        [Fact]
        public void AccountBillAnalyseListsBillsWithInvoicedMoney()
        {
            var mark = Mark("AB");
            long ho = 0;
            Database.Write(s =>
            {
                var h = new HeadOffice { Code = mark, Name = mark + "总店" }; s.Insert(h); ho = h.ID;
                var other = new HeadOffice { Code = mark + "X", Name = mark + "他店" }; s.Insert(other);
                var b1 = new AccountBill { HeadOffice_ID = h.ID, Money = 1000m, InvoicedMoney = 400m, BillState = 单据状态.已审核, EntryTime = new DateTime(2044, 1, 10) }; s.Insert(b1);
                var b2 = new AccountBill { HeadOffice_ID = h.ID, Money = 500m, BillState = 单据状态.已完毕, EntryTime = new DateTime(2044, 1, 12) }; s.Insert(b2);
                s.Insert(new AccountBill { HeadOffice_ID = other.ID, Money = 70m, BillState = 单据状态.已审核, EntryTime = new DateTime(2044, 1, 12) });
                s.Insert(new AccountBill { HeadOffice_ID = h.ID, Money = 999m, BillState = 单据状态.未审核, EntryTime = new DateTime(2044, 1, 12) });
                var inv = new Invoice { HeadOffice_ID = h.ID, Invoice_NO = mark + "-1", Invoice_Date = new DateTime(2044, 1, 11), BillState = 单据状态.已审核 }; s.Insert(inv);
                s.Insert(new Invoice_AccountBill_Detail { AccountBill_ID = b1.ID, Invoice_ID = inv.ID });
            });
            var q = new PageForm("/Reports/AccountBillAnalyse.aspx").Range("入帐时间", "2044-01-01", "2044-01-31").Fill("往来客户ID", ho.ToString());
            var grid = Table(q.Query());
            Assert.DoesNotContain("发票号", grid[0]);
            Assert.Equal(new[] { "1000.00", "500.00", "1500.00" }, Column(grid, "金额"));
            Assert.Equal(new[] { "1000.00", "500.00", "1500.00" }, Column(grid, "剩余"));
            Assert.Equal(new[] { "400.00", "", "400.00" }, Column(grid, "已开发票金额"));
            Assert.Equal(new[] { "600.00", "500.00", "1100.00" }, Column(grid, "未开票金额"));

            q.Tick("Invoice_NOs");
            grid = Table(q.Query());
            Assert.Equal(new[] { mark + "-1", "", "" }, Column(grid, "发票号"));
        }

        /// <summary>
        /// 应收款往来余额表: customer 甲 has checked bills 1000 + 500 and a checked receipt 300, customer 乙 a bill
        /// of 200 (an unchecked bill of 乙 stays out). Balance 甲 1200, 乙 200, total 1400; unwritten-off bill money
        /// 1500 / 200, receipt money 300 / 0.
        /// </summary>
        [Fact]
        public void BuyerBalanceReportGivesBalancePerCustomer()
        {
            var mark = Mark("BB");
            long h1 = 0, h2 = 0;
            Database.Write(s =>
            {
                var a = new HeadOffice { Code = mark + "1", Name = mark + "甲" }; s.Insert(a); h1 = a.ID;
                var b = new HeadOffice { Code = mark + "2", Name = mark + "乙" }; s.Insert(b); h2 = b.ID;
                s.Insert(new AccountBill { HeadOffice_ID = a.ID, Money = 1000m, BillState = 单据状态.已审核, EntryTime = new DateTime(2045, 1, 3) });
                s.Insert(new AccountBill { HeadOffice_ID = a.ID, Money = 500m, BillState = 单据状态.已审核, EntryTime = new DateTime(2045, 1, 4) });
                s.Insert(new Gathering { HeadOffice_ID = a.ID, Money = 300m, BillState = 单据状态.已审核, GatheringDate = new DateTime(2045, 1, 5) });
                s.Insert(new AccountBill { HeadOffice_ID = b.ID, Money = 200m, BillState = 单据状态.已审核, EntryTime = new DateTime(2045, 1, 3) });
                s.Insert(new AccountBill { HeadOffice_ID = b.ID, Money = 999m, BillState = 单据状态.未审核, EntryTime = new DateTime(2045, 1, 3) });
            });
            var q = new PageForm("/Reports/BuyerBalanceReport.aspx").Fill("往来客户", h1.ToString(), h2.ToString()).Fill("往来客户名称", mark);
            q.Show("HeadOffice_Name", "Balance", "未核销帐单金额", "未核销收款单金额");
            var html = q.Query();
            Rows(html, new[] { "往来客户名称", "当前往来余额", "未核销帐单金额", "未核销收款单金额" },
                new[] { mark + "甲", "1200.00", "1500.00", "300.00" }, new[] { mark + "乙", "200.00", "200.00", "0.00" }, new[] { "合计", "1400.00", "1700.00", "300.00" });
        }

        /// <summary>Customer 甲: a bill of 1000 before the period, a bill of 400 and a receipt of 300 in February 2046; customer 乙 a bill of 50.</summary>
        private static long[] SeedCurrentAccount(string mark)
        {
            long h1 = 0, h2 = 0;
            Database.Write(s =>
            {
                var a = new HeadOffice { Code = mark + "1", Name = mark + "甲" }; s.Insert(a); h1 = a.ID;
                var b = new HeadOffice { Code = mark + "2", Name = mark + "乙" }; s.Insert(b); h2 = b.ID;
                s.Insert(new AccountBill { HeadOffice_ID = a.ID, Money = 1000m, BillState = 单据状态.已审核, EntryTime = new DateTime(2046, 1, 5) });
                s.Insert(new AccountBill { HeadOffice_ID = a.ID, Money = 400m, BillState = 单据状态.已审核, EntryTime = new DateTime(2046, 2, 3) });
                s.Insert(new Gathering { HeadOffice_ID = a.ID, Money = 300m, BillState = 单据状态.已审核, GatheringDate = new DateTime(2046, 2, 10) });
                s.Insert(new AccountBill { HeadOffice_ID = b.ID, Money = 50m, BillState = 单据状态.已审核, EntryTime = new DateTime(2046, 2, 3) });
            });
            return new[] { h1, h2 };
        }

        /// <summary>
        /// 应收明细帐汇总, February 2046, customers 甲 and 乙: opening 1000 / –, debit 400 / 50, credit 300 / –,
        /// balance 1100 / 50. Ending the period at 2046-02-10 00:00:00, the very time of 甲's receipt, gives the same
        /// figures: the receipt counts in credit (300) and so in the balance 1000 + 400 − 300 = 1100, not 1400.
        /// </summary>
        [Fact]
        public void CurrentAccountReportGivesOpeningMovementsAndBalance()
        {
            var mark = Mark("CA");
            var ho = SeedCurrentAccount(mark);
            var q = new PageForm("/Reports/CurrentAccountReport.aspx").Range("日期", "2046-02-01", "2046-02-28").Fill("往来客户", ho[0].ToString(), ho[1].ToString());
            q.Show("HeadOffice_Name");
            Rows(q.Query(), new[] { "往来客户名称", "期初余额", "借方", "贷方", "余额" },
                new[] { mark + "甲", "1000.00", "400.00", "300.00", "1100.00" }, new[] { mark + "乙", "", "50.00", "", "50.00" }, new[] { "合计", "1000.00", "450.00", "300.00", "1150.00" });

            // The period ends at the receipt's own time: it counts in credit and in the balance alike.
            q.Range("日期", "2046-02-01", "2046-02-10 00:00:00");
            Rows(q.Query(), new[] { "往来客户名称", "期初余额", "借方", "贷方", "余额" },
                new[] { mark + "甲", "1000.00", "400.00", "300.00", "1100.00" }, new[] { mark + "乙", "", "50.00", "", "50.00" }, new[] { "合计", "1000.00", "450.00", "300.00", "1150.00" });
        }

        /// <summary>
        /// 应收明细帐, February 2046, customer 甲 by bill type and day: the header carries the opening balance
        /// 1000; the bill row 400 debit (running balance 1000 + 400), the receipt row 300 credit (1400 − 300); the total row
        /// 400 / 300 / 1100 (opening + debit − credit).
        /// </summary>
        [Fact]
        public void CurrentAccountDetailReportAddsOpeningBalance()
        {
            var mark = Mark("CD");
            var ho = SeedCurrentAccount(mark);
            var q = new PageForm("/Reports/CurrentAccountDetailReport.aspx").Range("日期", "2046-02-01", "2046-02-28").Fill("往来客户", ho[0].ToString());
            q.Show("BillType", "DayOfBillDate");
            var grid = Table(q.Query());
            Assert.Equal(new[] { "每日", "单据类型", "借方", "贷方", "余额期初:1000.00" }, grid[0]);
            Assert.Equal(Sorted(new[] { new[] { "2046-02-03", "帐单", "400.00", "", "1400.00" }, new[] { "2046-02-10", "收款单", "", "300.00", "1100.00" }, new[] { "合计", "", "400.00", "300.00", "1100.00" } }), Sorted(grid.Skip(1)));
        }

        /// <summary>
        /// 预收帐龄分析, cut-off 2047-06-30: checked receipts of one customer of 100 (5 days old), 200 (20 days)
        /// and 300 (90 days) fall in the bands 1-10, 11-30 and 61-90; total 600; an unchecked receipt stays out.
        /// Without a cut-off date the page says "帐龄截止日期不能为空".
        /// </summary>
        [Fact]
        public void GatheringAgeAnalyseBucketsOpenReceipts()
        {
            var mark = Mark("GA");
            long ho = 0;
            Database.Write(s =>
            {
                var h = new HeadOffice { Code = mark, Name = mark + "总店" }; s.Insert(h); ho = h.ID;
                s.Insert(new Gathering { HeadOffice_ID = h.ID, Money = 100m, BillState = 单据状态.已审核, GatheringDate = new DateTime(2047, 6, 25) });
                s.Insert(new Gathering { HeadOffice_ID = h.ID, Money = 200m, BillState = 单据状态.已审核, GatheringDate = new DateTime(2047, 6, 10) });
                s.Insert(new Gathering { HeadOffice_ID = h.ID, Money = 300m, BillState = 单据状态.已审核, GatheringDate = new DateTime(2047, 4, 1) });
                s.Insert(new Gathering { HeadOffice_ID = h.ID, Money = 999m, BillState = 单据状态.未审核, GatheringDate = new DateTime(2047, 6, 1) });
            });
            var q = new PageForm("/Reports/GatheringAgeAnalyse.aspx").Fill("帐龄截止日期", "2047-06-30").Range("日期", "2047-01-01", "2047-06-30").Fill("往来客户", ho.ToString());
            q.Show("HeadOffice_Name");
            var grid = Table(q.Query());
            Assert.Equal(mark + "总店", grid[1][0]);
            Assert.Equal("600.00", grid[1].Last());
            Assert.Equal(new[] { "100.00", "200.00", "", "300.00", "", "", "" }, grid[1].Skip(1).Take(7).ToArray());

            var refused = q.Fill("帐龄截止日期", "").Query();
            Assert.Contains("帐龄截止日期不能为空", refused);
        }

        /// <summary>
        /// 帐龄分析, cut-off 2013-06-30: checked bills of one customer of 100 (10 days old, 40 written off by the
        /// cut-off) and 200 (60 days, 50 written off by the cut-off, 30 more after it), and 50 (5 days, nothing written
        /// off): open 60 + 50 in band 1-30 and 150 in band 31-60. Without a cut-off date the page says "帐龄截止日期不能为空".
        /// </summary>
        [Fact]
        public void AccountBillAgeAnalyseBucketsOpenBills()
        {
            var mark = Mark("AA");
            long ho = 0;
            Database.Write(s =>
            {
                var h = new HeadOffice { Code = mark, Name = mark + "总店" }; s.Insert(h); ho = h.ID;
                var b = new Buyer { Code = mark, Name = mark + "店", HeadOffice_ID = h.ID }; s.Insert(b);
                var b1 = new AccountBill { HeadOffice_ID = h.ID, Buyer_ID = b.ID, Money = 100m, BillState = 单据状态.已审核, EntryTime = new DateTime(2013, 6, 20) }; s.Insert(b1);
                var b2 = new AccountBill { HeadOffice_ID = h.ID, Buyer_ID = b.ID, Money = 200m, BillState = 单据状态.已审核, EntryTime = new DateTime(2013, 5, 1) }; s.Insert(b2);
                s.Insert(new AccountBill { HeadOffice_ID = h.ID, Buyer_ID = b.ID, Money = 50m, BillState = 单据状态.已审核, EntryTime = new DateTime(2013, 6, 25) });
                var c = new CancelAccount { BillState = 单据状态.已审核, CancelAccount_Time = new DateTime(2013, 6, 25) }; s.Insert(c);
                s.Insert(new CancelAccount_Credit { CancelAccount_ID = c.ID, BillID = b1.ID, TypeID = 196, ThisTimeCanceledMoney = 40m });
                s.Insert(new CancelAccount_Credit { CancelAccount_ID = c.ID, BillID = b2.ID, TypeID = 196, ThisTimeCanceledMoney = 50m });
                var late = new CancelAccount { BillState = 单据状态.已审核, CancelAccount_Time = new DateTime(2013, 7, 5) }; s.Insert(late);
                s.Insert(new CancelAccount_Credit { CancelAccount_ID = late.ID, BillID = b2.ID, TypeID = 196, ThisTimeCanceledMoney = 30m });
            });
            var q = new PageForm("/Reports/AccountBillAgeAnalyse.aspx").Fill("帐龄截止日期", "2013-06-30").Fill("往来客户", ho.ToString());
            q.Show("HeadOffice_Name", "Money");
            var grid = Table(q.Query());
            // Customer, its credit days and credit money (none), bill money 350, the seven bands, 合计 110 + 150.
            Assert.Equal(string.Join("|", mark + "总店", "", "", "350.00", "110.00", "150.00", "", "", "", "", "", "260.00"), string.Join("|", grid[1]));

            var html = q.Fill("帐龄截止日期", "").Query();
            Assert.Contains("帐龄截止日期不能为空", html);
        }

        /// <summary>
        /// 退货率分析: for goods 甲 of one buyer, sale bills (system sign 1) of 6 + 4 units / 600 + 400 and a return
        /// bill (sign 2) of 2 units / 200; another buyer's return stays out. Returns 2 / 200, sales 10 / 1000, quantity rate 2 / 10 and money rate 200 / 1000 both 20.00% (Money&lt;百分数&gt; ratios, shown as percentages).
        /// </summary>
        [Fact]
        public void AccountBillReturnRateDividesReturnsBySales()
        {
            var mark = Mark("RR");
            long buyer = 0;
            Database.Write(s =>
            {
                var g = new Goods { Code = mark, Name = mark + "甲", DisplayName = mark + " 甲" }; s.Insert(g);
                var b = new Buyer { Code = mark, Name = mark + "店" }; s.Insert(b); buyer = b.ID;
                var o = new Buyer { Code = mark + "X", Name = mark + "他店" }; s.Insert(o);
                Action<long, long, decimal, decimal> bill = (by, sign, num, money) =>
                {
                    var a = new AccountBill { Buyer_ID = by, SystemSign_ID = sign, BillState = 单据状态.已审核, EntryTime = new DateTime(2048, 3, 3) }; s.Insert(a);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, Goods_ID = g.ID, UnitNum = num, Money = money, RebatedMoney = money });
                };
                bill(b.ID, 1, 6m, 600m); bill(b.ID, 1, 4m, 400m); bill(b.ID, 2, 2m, 200m); bill(o.ID, 2, 5m, 500m);
            });
            var q = new PageForm("/Reports/AccountBillReturnRate.aspx").Range("订货时间", "", "").Range("入帐时间", "2048-03-01", "2048-03-31").Fill("购货客户", buyer.ToString());
            q.Show("Goods_Name", "UnitNum", "Money", "SaleNum", "NumRate", "MoneyRate");
            var grid = Table(q.Query());
            Assert.Equal(new[] { "存货名称", "报价数量", "金额", "销售报价数量", "退货率/报价数量", "退货率/折扣后金额" }, grid[0]);
            Assert.Equal(new[] { mark + "甲", "2.00", "200.00", "10.00", "20.00%", "20.00%" }, grid[1]);
        }

        /// <summary>
        /// 未核销完成存货分析: two checked bills of one buyer in May 2012 (no credit days, so long overdue) with
        /// goods 甲 10 units / 1000 and 5 units / 500, nothing written off; another buyer's bill stays out. Goods 甲:
        /// quantity 15, unwritten-off 15 / 1500, overdue 1500.
        /// </summary>
        [Fact]
        public void AccountBillStocksAnalyseSumsUnwrittenOffStock()
        {
            var mark = Mark("ST");
            long buyer = 0;
            Database.Write(s =>
            {
                var g = new Goods { Code = mark, Name = mark + "甲", DisplayName = mark + " 甲" }; s.Insert(g);
                var b = new Buyer { Code = mark, Name = mark + "店" }; s.Insert(b); buyer = b.ID;
                var o = new Buyer { Code = mark + "X", Name = mark + "他店" }; s.Insert(o);
                Action<long, int, decimal, decimal> bill = (by, day, num, money) =>
                {
                    var a = new AccountBill { Buyer_ID = by, BillState = 单据状态.已审核, EntryTime = new DateTime(2012, 5, day) }; s.Insert(a);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, Goods_ID = g.ID, MainUnitNum = num, UnitNum = num, Money = money, RebatedMoney = money });
                };
                bill(b.ID, 3, 10m, 1000m); bill(b.ID, 4, 5m, 500m); bill(o.ID, 4, 7m, 700m);
            });
            var q = new PageForm("/Reports/AccountBillStocksAnalyse.aspx").Range("入帐时间", "2012-05-01", "2012-05-31").Fill("购货客户", buyer.ToString());
            q.Show("Goods_Name", "MainUnitNum", "UnCanceledNum", "UnCanceledMoney", "超期金额");
            var grid = Table(q.Query());
            Assert.Equal("存货名称|数量|未核销数量|未核销金额|超期金额", string.Join("|", grid[0]));
            Assert.Equal(mark + "甲|15.00|15.00|1500.00|1500.00", string.Join("|", grid[1]));
        }

        /// <summary>
        /// Out-store bill S1 of the buyer ships 10 of goods 甲 for 1000 and is booked by a bill of 8 for 800; S2 ships 5
        /// for 500, booked in full; S3 is another buyer's. All loaded on 2014-04-02.
        /// </summary>
        private static long[] SeedShippedAndBooked(string mark)
        {
            long buyer = 0, s1 = 0, s2 = 0;
            Database.Write(s =>
            {
                var g = new Goods { Code = mark, Name = mark + "甲", DisplayName = mark + " 甲" }; s.Insert(g);
                var b = new Buyer { Code = mark, Name = mark + "店" }; s.Insert(b); buyer = b.ID;
                var o = new Buyer { Code = mark + "X", Name = mark + "他店" }; s.Insert(o);
                var load = new DateTime(2014, 4, 2, 8, 0, 0);
                Func<long, decimal, decimal, decimal, decimal, long> ship = (by, num, money, bnum, bmoney) =>
                {
                    var so = new SaleOutStore { Buyer_ID = by, LoadTime = load, BillState = 单据状态.已审核 }; s.Insert(so);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = so.ID, Goods_ID = g.ID, UnitNum = num, MainUnitNum = num, Money = money, RebatedMoney = money });
                    var a = new AccountBill { Buyer_ID = by, LoadTime = load, BillState = 单据状态.已审核, EntryTime = load }; s.Insert(a);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, SaleOutStore_ID = so.ID, Goods_ID = g.ID, UnitNum = bnum, MainUnitNum = bnum, Money = bmoney, RebatedMoney = bmoney });
                    s.Insert(new AccountBillSaleOutStoreLinker { ID = a.ID, UniqueID = so.ID });
                    return so.ID;
                };
                s1 = ship(b.ID, 10m, 1000m, 8m, 800m);
                s2 = ship(b.ID, 5m, 500m, 5m, 500m);
                ship(o.ID, 3m, 300m, 1m, 100m);
            });
            return new[] { buyer, s1, s2 };
        }

        /// <summary>
        /// 新销售与出库差异查询 for the buyer on 2014-04-02, with also S4 shipping 3 for 150, never booked: with
        /// "显示有差异的" S1 — shipped 10 / 1000, booked 8 / 800, difference 2 / 200 — and S4, difference 3 / 150; with
        /// "显示所有" also S2 with difference 0.
        /// </summary>
        [Fact]
        public void DiffOfSaleAndOutShowsShippedBookedAndDifference()
        {
            var mark = Mark("DS");
            var ids = SeedShippedAndBooked(mark);
            long s4 = 0;
            Database.Write(s =>
            {
                var g = new Goods { Code = mark + "乙", Name = mark + "乙" }; s.Insert(g);
                var so = new SaleOutStore { Buyer_ID = ids[0], LoadTime = new DateTime(2014, 4, 2, 9, 0, 0), BillState = 单据状态.已审核 }; s.Insert(so); s4 = so.ID;
                s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = so.ID, Goods_ID = g.ID, UnitNum = 3m, MainUnitNum = 3m, Money = 150m, RebatedMoney = 150m });
            });
            var q = new PageForm("/Reports/DiffOfSaleAndOut_/DiffOfSaleAndOutReport.aspx").Range("发货时间", "2014-04-02", "2014-04-02").Fill("购货客户", ids[0].ToString());
            q.Show("SaleOutStore_ID", "UnitNum", "Money");
            var grid = Table(q.Query());
            Assert.Equal("出库单号|发货报价数量|入帐报价数量|差异报价数量|发货金额|入帐金额|差异金额", string.Join("|", grid[0]));
            var s1 = (ids[1] + "|10.00|8.00|2.00|1000.00|800.00|200.00").Split('|');
            var unbooked = (s4 + "|3.00||3.00|150.00||150.00").Split('|');
            Assert.Equal(Sorted(new[] { s1, unbooked, "合计|13.00|8.00|5.00|1150.00|800.00|350.00".Split('|') }), Sorted(grid.Skip(1)));

            q.Fill("显示数据", "all");
            grid = Table(q.Query());
            Assert.Equal(Sorted(new[] { s1, unbooked, (ids[2] + "|5.00|5.00|0.00|500.00|500.00|0.00").Split('|'), "合计|18.00|13.00|5.00|1650.00|1300.00|350.00".Split('|') }), Sorted(grid.Skip(1)));
        }

        /// <summary>销售与出库差异查询 (older version), same rows: S1 shipped 10 / 1000, booked 8 / 800, difference 2 / 200.</summary>
        [Fact]
        public void SaleAndOutStoreDiffShowsShippedBookedAndDifference()
        {
            var mark = Mark("SD");
            var ids = SeedShippedAndBooked(mark);
            var q = new PageForm("/Reports/SaleAndOutStoreDiff.aspx").Range("发货时间", "2014-04-02", "2014-04-02").Fill("购货客户", ids[0].ToString());
            q.Show("SaleOutStore_ID", "UnitNum", "Money");
            var grid = Table(q.Query());
            Assert.Equal("出库单号|发货报价数量|入帐报价数量|差异报价数量|发货金额|入帐金额|差异金额", string.Join("|", grid[0]));
            Assert.Equal(ids[1] + "|10.00|8.00|2.00|1000.00|800.00|200.00", string.Join("|", grid[1]));
        }

        /// <summary>
        /// 送货差异查询 for the buyer in July 2015: out-store lines of 10 and 4 (system sign 销售) against bill
        /// lines of 9 and 4, shipped and arrived on the same days; another buyer's lines stay out. By day: 07-03
        /// 10 − 9 = 1, 07-04 4 − 4 = 0; total 1. The zone and department are one-level trees (deeper levels null), which the
        /// bill side's left joins on every tree level keep. Choosing price bill P, which
        /// has no line for 甲 (only price bill Q has, at 7), keeps both days with an empty price and amount.
        /// </summary>
        [Fact]
        public void DeliverGoodsDiffSubtractsBilledFromShipped()
        {
            var mark = Mark("DG");
            long buyer = 0, price = 0;
            Database.Write(s =>
            {
                var sign = new SystemSign { Code = mark, Name = "销售" }; s.Insert(sign);
                var z = new Zone { Code = mark, Name = mark + "区" }; s.Insert(z);
                var d = new Dept { Code = mark, Name = mark + "部" }; s.Insert(d);
                z.TreeDeep1ID = z.ID; s.Update(z);
                d.TreeDeep1ID = d.ID; s.Update(d);
                var g = new Goods { Code = mark, Name = mark + "甲", DisplayName = mark + " 甲" }; s.Insert(g);
                var b = new Buyer { Code = mark, Name = mark + "店", Zone_ID = z.ID }; s.Insert(b); buyer = b.ID;
                var o = new Buyer { Code = mark + "X", Name = mark + "他店", Zone_ID = z.ID }; s.Insert(o);
                Action<long, int, decimal, decimal> both = (by, day, shipped, billed) =>
                {
                    var when = new DateTime(2015, 7, day);
                    var so = new SaleOutStore { Buyer_ID = by, SystemSign_ID = sign.ID, LoadTime = when, BillState = 单据状态.已审核 }; s.Insert(so);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = so.ID, Goods_ID = g.ID, MainUnitNum = shipped });
                    var a = new AccountBill { Buyer_ID = by, Dept_ID = d.ID, SystemSign_ID = sign.ID, ArriveTime = when, BillState = 单据状态.已审核, EntryTime = when }; s.Insert(a);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = a.ID, Goods_ID = g.ID, MainUnitNum = billed });
                };
                both(b.ID, 3, 10m, 9m); both(b.ID, 4, 4m, 4m); both(o.ID, 3, 7m, 1m);
                var p = new ClassPriceBill { Code = mark + "P", Name = mark + "价P" }; s.Insert(p); price = p.ID;
                var q2 = new ClassPriceBill { Code = mark + "Q", Name = mark + "价Q" }; s.Insert(q2);
                s.Insert(new ClassPriceBill_Goods { ClassPriceBill_ID = q2.ID, Goods_ID = g.ID, ClassPrice = 7m });
            });
            var q = new PageForm("/Reports/DeliverGoodsDiff/DeliverGoodsDiffReport.aspx").Range("发货日期", "2015-07-01", "2015-07-31").Fill("购货客户", buyer.ToString());
            q.Show("DayOfBillDate");
            var grid = Table(q.Query());
            Assert.Equal("每天", grid[0][0]);
            var diff = Column(grid, "差异数量");
            Assert.Equal(Sorted(new[] { new[] { "2015-07-03", "1.00" }, new[] { "2015-07-04", "0.00" }, new[] { "合计", "1.00" } }), Sorted(grid.Skip(1).Select((r, i) => new[] { r[0], diff[i] })));

            // Price bill P: 甲 stays on both days (differences 1 and 0) with no price, so no amount either.
            grid = Table(q.Fill("分类价格单", price.ToString()).Query());
            Assert.Equal(new[] { "ClassPrice", "差异数量", "差异金额" }, grid[0].Skip(grid[0].Length - 3));
            Assert.Equal(Sorted(new[] { new[] { "2015-07-03", "", "1.00", "" }, new[] { "2015-07-04", "", "0.00", "" }, new[] { "合计", "", "1.00", "" } }),
                Sorted(grid.Skip(1).Select(r => new[] { r[0] }.Concat(r.Skip(r.Length - 3)).ToArray())));
        }
    }
}
