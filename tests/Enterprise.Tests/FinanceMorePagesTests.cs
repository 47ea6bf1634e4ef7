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
    /// More finance/invoice report pages of part 005 (jobs B2a-17 … B2a-27, B2b-01, B2b-05) queried through the host
    /// over rows put in by hand (a mark in the names, dates in 2061–2069), two or more filters each.
    /// </summary>
    [Collection("db")]
    public class FinanceMorePagesTests : IDisposable
    {
        private readonly WebWorker worker;
        public FinanceMorePagesTests(Database db) { worker = Browser.Start(db); }
        public void Dispose() { worker.ReleaseConnections(); }

        private static string Mark(string p) { return p + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>The shared page form; a query that shows an exception fails.</summary>
        private class CheckedForm : PageForm
        {
            public CheckedForm(string url) : base(url) { }

            public override string Query()
            {
                var text = base.Query();
                Assert.DoesNotContain("Exception", text);
                return text;
            }
        }

        // ---------------------------------------------------------------- guarantee money (B2a-17, B2a-18)

        private class GuaranteeSeed { public string Mark; public Buyer Buyer; public AccountingUnit Unit; public GetGuaranteeMoney G1, G2; public ReturnGuaranteeMoney R; }

        /// <summary>
        /// Buyer B (unit U): deposits received 1000 (2061-03-05) and 500 (2061-03-20), refund 300 (2061-03-25);
        /// buyer C of the same head office: deposit 77 in the period (left out by the buyer filter).
        /// </summary>
        private static GuaranteeSeed SeedGuarantee()
        {
            var x = new GuaranteeSeed { Mark = Mark("GM") };
            Database.Write(s =>
            {
                x.Unit = new AccountingUnit { Name = x.Mark + "单位" }; s.Insert(x.Unit);
                var top = new Dept { Name = x.Mark + "总部" }; s.Insert(top);
                var dept = new Dept { Name = x.Mark + "部", TreeDeep1ID = top.ID, TreeDeep2ID = top.ID, TreeDeep3ID = top.ID, TreeDeep4ID = top.ID, TreeDeep5ID = top.ID, TreeDeep6ID = top.ID, TreeDeep7ID = top.ID, TreeDeep8ID = top.ID };
                s.Insert(dept);
                var staff = new Staff { Name = x.Mark + "员" }; s.Insert(staff);
                var user = new FendaVan.WebPluginFramework.WpfUser { Name = x.Mark + "用户" }; s.Insert(user);
                var ho = new HeadOffice { Code = x.Mark + "H", Name = x.Mark + "总店" }; s.Insert(ho);
                x.Buyer = new Buyer { Code = x.Mark + "B", Name = x.Mark + "店", HeadOffice_ID = ho.ID }; s.Insert(x.Buyer);
                var other = new Buyer { Code = x.Mark + "C", Name = x.Mark + "他店", HeadOffice_ID = ho.ID }; s.Insert(other);
                Func<long, DateTime, decimal, GetGuaranteeMoney> get = (b, d, m) =>
                {
                    var g = new GetGuaranteeMoney { BillState = 单据状态.已审核, Buyer_ID = b, AccountingUnit_ID = x.Unit.ID, Dept_ID = dept.ID, Staff_ID = staff.ID, CreateUser_ID = user.ID, CheckUser_ID = user.ID, EntryTime = d, Money = m };
                    s.Insert(g); return g;
                };
                x.G1 = get(x.Buyer.ID, new DateTime(2061, 3, 5), 1000m);
                x.G2 = get(x.Buyer.ID, new DateTime(2061, 3, 20), 500m);
                get(other.ID, new DateTime(2061, 3, 10), 77m);
                x.R = new ReturnGuaranteeMoney { BillState = 单据状态.已审核, Buyer_ID = x.Buyer.ID, AccountingUnit_ID = x.Unit.ID, Dept_ID = dept.ID, Staff_ID = staff.ID, CreateUser_ID = user.ID, CheckUser_ID = user.ID, ReturnDate = new DateTime(2061, 3, 25), Money = 300m };
                s.Insert(x.R);
            });
            return x;
        }

        /// <summary>
        /// B2a-18 保证金明细帐, March 2061, unit U and buyer B, by bill: deposits are credits (balance −1000, −1500), the
        /// refund a debit (+300 → −1200).
        /// </summary>
        [Fact]
        public void GuaranteeLedgerListsDepositsAndRefund()
        {
            var x = SeedGuarantee();
            var html = new CheckedForm("/Reports/GuaranteeMoney/GuaranteeMoneyReport.aspx").Period("2061-03-01", "2061-03-31")
                .Choose(x.Unit.Name).Choose(x.Buyer.Name).Tick("BillID").Tick("Date").Query();
            var grid = Table(html);
            Assert.Equal(new[] { "单号|日期|借方|贷方|余额", x.G1.ID + "|2061-03-05||1000.00|-1000.00", x.G2.ID + "|2061-03-20||500.00|-1500.00",
                x.R.ID + "|2061-03-25|300.00||-1200.00", "合计||300.00|1500.00|-1200.00" }, grid.Select(r => string.Join("|", r)));
        }

        /// <summary>B2a-17 保证金明细帐汇总: March 2061 for buyer B gives one row: 借方 300, 贷方 1500, 余额 −1200.</summary>
        [Fact]
        public void GuaranteeSummaryGivesDebitCreditBalance()
        {
            var x = SeedGuarantee();
            var html = new CheckedForm("/Reports/GuaranteeMoney/GuaranteeMoneyGatherReport.aspx").Period("2061-03-01", "2061-03-31")
                .Choose(x.Unit.Name).Choose(x.Buyer.Name).Tick("Buyer_Name").Query();
            Assert.Equal(new[] { "购货客户|期初余额|借方|贷方|余额", x.Buyer.Name + "||300.00|1500.00|-1200.00", "合计||300.00|1500.00|-1200.00" }, Table(html).Select(r => string.Join("|", r)));
        }

        // ---------------------------------------------------------------- invoices (B2b-05)

        /// <summary>
        /// B2b-05 销售发票分析, April 2062, unit U and head office H: invoice I of bill A (甲 6 × 10 = 60, 乙 4 × 25 = 100);
        /// invoice J of the same head office under unit V is left out by the unit filter.
        /// </summary>
        [Fact]
        public void InvoiceAnalyseSumsInvoicedLinesPerGoods()
        {
            var mark = Mark("IR");
            HeadOffice h = null; AccountingUnit u = null;
            Database.Write(s =>
            {
                u = new AccountingUnit { Name = mark + "单位" }; s.Insert(u);
                var v = new AccountingUnit { Name = mark + "他单位" }; s.Insert(v);
                h = new HeadOffice { Code = mark + "H", Name = mark + "总店" }; s.Insert(h);
                var g1 = new Goods { Code = mark + "1", Name = mark + "甲" }; s.Insert(g1);
                var g2 = new Goods { Code = mark + "2", Name = mark + "乙" }; s.Insert(g2);
                Func<long, Invoice> invoice = unit =>
                {
                    var bill = new AccountBill { BillState = 单据状态.已审核, HeadOffice_ID = h.ID, AccountingUnit_ID = unit, EntryTime = new DateTime(2062, 4, 2) }; s.Insert(bill);
                    s.Insert(new AccountBill_Detail { AccountBill_ID = bill.ID, Goods_ID = g1.ID, UnitNum = 6m, Price = 10m, Money = 60m });
                    s.Insert(new AccountBill_Detail { AccountBill_ID = bill.ID, Goods_ID = g2.ID, UnitNum = 4m, Price = 25m, Money = 100m });
                    var i = new Invoice { BillState = 单据状态.已审核, HeadOffice_ID = h.ID, AccountingUnit_ID = unit, Invoice_Date = new DateTime(2062, 4, 10), InvoiceSumMoney = 160m, Invoice_NO = "620410" };
                    s.Insert(i);
                    s.Insert(new Invoice_AccountBill_Detail { Invoice_ID = i.ID, AccountBill_ID = bill.ID, InvoicedMoney = 160m });
                    return i;
                };
                invoice(u.ID); invoice(v.ID);
            });
            var html = new CheckedForm("/Reports/InvoiceReport.aspx").Period("2062-04-01", "2062-04-30").Choose(u.Name).Choose(h.Name)
                .Tick("Goods_Name").Tick("UnitNum").Tick("Money").Query();
            Assert.Equal(new[] { "存货名称|报价数量|金额", mark + "乙|4.00|100.00", mark + "甲|6.00|60.00", "合计|10.00|160.00" }, Table(html).Select(r => string.Join("|", r)));
        }

        // ---------------------------------------------------------------- sales summary (B2a-25)

        /// <summary>
        /// B2a-25 销售综合业务汇总表, May–June 2063, zone Z and head office H, by month: May sale 1000 and return −200
        /// (净销售 800), June retail 300; head office O of the same zone (sale 999) is left out.
        /// </summary>
        [Fact]
        public void SaleCollectReportSplitsMoneyByBillType()
        {
            var mark = Mark("SC");
            HeadOffice h = null; Zone z = null;
            Database.Write(s =>
            {
                z = new Zone { Name = mark + "区" }; s.Insert(z);
                var c = new BuyerClass { Name = mark + "类" }; s.Insert(c);
                var d = new Dept { Name = mark + "部" }; s.Insert(d);
                var st = new Staff { Name = mark + "员" }; s.Insert(st);
                h = new HeadOffice { Code = mark + "H", Name = mark + "总店", Zone_ID = z.ID, BuyerClass_ID = c.ID }; s.Insert(h);
                var o = new HeadOffice { Code = mark + "O", Name = mark + "他店", Zone_ID = z.ID, BuyerClass_ID = c.ID }; s.Insert(o);
                Action<HeadOffice, long, DateTime, decimal> bill = (ho, sign, day, money) =>
                    s.Insert(new AccountBill { BillState = 单据状态.已审核, SystemSign_ID = sign, HeadOffice_ID = ho.ID, Dept_ID = d.ID, Staff_ID = st.ID, EntryTime = day, Money = money });
                bill(h, 1, new DateTime(2063, 5, 3), 1000m);
                bill(h, 2, new DateTime(2063, 5, 10), -200m);
                bill(h, 4, new DateTime(2063, 6, 2), 300m);
                bill(o, 1, new DateTime(2063, 5, 4), 999m);
            });
            var html = new CheckedForm("/Reports/SaleCollectReport.aspx").Period("2063-05-01", "2063-06-30").Choose(z.Name).Choose(h.Name)
                .Tick("MonthOfBillDate").Query();
            Assert.Equal(new[] { "每月|零售|销售|退货|冲账|净销售|帐扣费用|内部费用", "2063-05||1000.00|-200.00||800.00||", "2063-06|300.00||||300.00||",
                "合计|300.00|1000.00|-200.00||1100.00||" }, Table(html).Select(r => string.Join("|", r)));
        }
    }
}
