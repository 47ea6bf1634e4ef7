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
    /// More finance/invoice report pages of part 005 queried through the host over rows put in by hand (a mark in the
    /// names, dates in 2061–2069), two or more filters each.
    /// </summary>
    [Collection("db")]
    public class FinanceMorePagesTests : IDisposable
    {
        private readonly WebWorker worker;
        public FinanceMorePagesTests(Database db) { worker = Browser.Start(db); }
        public void Dispose() { worker.ReleaseConnections(); }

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

        // ---------------------------------------------------------------- guarantee money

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
        /// 保证金明细帐, March 2061, unit U and buyer B, by bill: deposits are credits (balance −1000, −1500), the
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

        /// <summary>保证金明细帐汇总: 10–31 March 2061 for buyer B gives one row: 期初 −1000, 借方 300, 贷方 500, 余额 −1200.</summary>
        [Fact]
        public void GuaranteeSummaryGivesDebitCreditBalance()
        {
            var x = SeedGuarantee();
            var html = new CheckedForm("/Reports/GuaranteeMoney/GuaranteeMoneyGatherReport.aspx").Period("2061-03-10", "2061-03-31")
                .Choose(x.Unit.Name).Choose(x.Buyer.Name).Tick("Buyer_Name").Query();
            Assert.Equal(new[] { "购货客户|期初余额|借方|贷方|余额", x.Buyer.Name + "|-1000.00|300.00|500.00|-1200.00", "合计|-1000.00|300.00|500.00|-1200.00" }, Table(html).Select(r => string.Join("|", r)));
        }

        // ---------------------------------------------------------------- invoices

        /// <summary>
        /// 销售发票分析, April 2062, unit U and head office H: invoice I of bill A (甲 6 × 10 = 60, 乙 4 × 25 = 100);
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

        // ---------------------------------------------------------------- sales summary

        /// <summary>
        /// 销售综合业务汇总表, May–June 2063, zone Z and head office H, by month: May sale 1000 and return −200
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

        // ---------------------------------------------------------------- write-offs, collection, receivables, profit

        /// <summary>One customer's set-up: unit U (and V), dept, staff, zone, class, head office H with buyers B and O, credit policy P, goods 甲/乙.</summary>
        private class Books
        {
            public string Mark; public AccountingUnit U, V; public Dept Dept; public Staff Staff; public HeadOffice H; public Buyer B, O;
            public SaleCreditPolicy P; public Goods G1, G2;

            /// <summary>A checked account bill of buyer b (unit u) entered on the day, money = the sum of its lines (goods, quantity, price).</summary>
            public AccountBill Bill(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, Buyer b, AccountingUnit u, DateTime day, params object[] lines)
            {
                var bill = new AccountBill { BillState = 单据状态.已审核, Buyer_ID = b.ID, HeadOffice_ID = H.ID, AccountingUnit_ID = u.ID, Dept_ID = Dept.ID, Staff_ID = Staff.ID,
                    SaleCreditPolicy_ID = P.ID, SystemSign_ID = 1, EntryTime = day, Money = 0m };
                s.Insert(bill);
                decimal total = 0;
                for (int i = 0; i < lines.Length; i += 3)
                {
                    decimal num = Convert.ToDecimal(lines[i + 1]), money = num * Convert.ToDecimal(lines[i + 2]);
                    var d = new AccountBill_Detail { AccountBill_ID = bill.ID, Goods_ID = ((Goods)lines[i]).ID, MainUnitNum = num, UnitNum = num, Price = Convert.ToDecimal(lines[i + 2]), Money = money, RebatedMoney = money };
                    s.Insert(d); bill.Details.Add(d); total += money;
                }
                bill.Money = total; s.Update(bill);
                return bill;
            }

            /// <summary>A checked write-off at the time: credit lines (bill, money) and goods lines (detail, quantity, money).</summary>
            public CancelAccount WriteOff(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, DateTime time, object[] credits, params object[] goods)
            {
                var c = new CancelAccount { BillState = 单据状态.已审核, CancelAccount_Time = time, Dept_ID = Dept.ID, Staff_ID = Staff.ID }; s.Insert(c);
                for (int i = 0; i < credits.Length; i += 2)
                    s.Insert(new CancelAccount_Credit { CancelAccount_ID = c.ID, BillID = ((AccountBill)credits[i]).ID, TypeID = 196, ThisTimeCanceledMoney = Convert.ToDecimal(credits[i + 1]) });
                for (int i = 0; i < goods.Length; i += 3)
                {
                    var d = (AccountBill_Detail)goods[i];
                    s.Insert(new CancelAccount_AccountBillGoodsDetail { CancelAccount_ID = c.ID, AccountBill_ID = d.AccountBill_ID.Value, AccountBill_Detail_ID = d.ID,
                        ThisTimeCanceledNum = Convert.ToDecimal(goods[i + 1]), ThisTimeCanceledMoney = Convert.ToDecimal(goods[i + 2]) });
                }
                return c;
            }
        }

        private static Books SeedBooks(string prefix, Action<Forks.EnterpriseServices.DomainObjects2.IDmoSession, Books> bills)
        {
            var x = new Books { Mark = Mark(prefix) };
            Database.Write(s =>
            {
                x.U = new AccountingUnit { Name = x.Mark + "单位" }; s.Insert(x.U);
                x.V = new AccountingUnit { Name = x.Mark + "他单位" }; s.Insert(x.V);
                x.Dept = Node(s, new Dept { Name = x.Mark + "部" });
                x.Staff = new Staff { Name = x.Mark + "员" }; s.Insert(x.Staff);
                var zone = Node(s, new Zone { Name = x.Mark + "区" });
                var cls = Node(s, new BuyerClass { Name = x.Mark + "类" });
                x.H = new HeadOffice { Code = x.Mark + "H", Name = x.Mark + "总店", Zone_ID = zone.ID, BuyerClass_ID = cls.ID, Dept_ID = x.Dept.ID, Staff_ID = x.Staff.ID }; s.Insert(x.H);
                x.B = new Buyer { Code = x.Mark + "B", Name = x.Mark + "店", HeadOffice_ID = x.H.ID, Zone_ID = zone.ID, BuyerClass_ID = cls.ID }; s.Insert(x.B);
                x.O = new Buyer { Code = x.Mark + "O", Name = x.Mark + "他店", HeadOffice_ID = x.H.ID, Zone_ID = zone.ID, BuyerClass_ID = cls.ID }; s.Insert(x.O);
                x.P = new SaleCreditPolicy { BillState = 单据状态.已审核, CreditDays = 30, CreditMoney = 1000m }; s.Insert(x.P);
                var gc = Node(s, new GoodsClass { Name = x.Mark + "货类" });
                var brand = Node(s, new Catalog { Name = x.Mark + "牌" });
                var line = Node(s, new Catalog { Name = x.Mark + "线" });
                x.G1 = new Goods { Code = x.Mark + "1", Name = x.Mark + "甲", GoodsClass_ID = gc.ID, Catalog33_ID = brand.ID, Catalog34_ID = line.ID }; s.Insert(x.G1);
                x.G2 = new Goods { Code = x.Mark + "2", Name = x.Mark + "乙", GoodsClass_ID = gc.ID, Catalog33_ID = brand.ID, Catalog34_ID = line.ID }; s.Insert(x.G2);
                bills(s, x);
            });
            return x;
        }

        /// <summary>
        /// 已核销完成存货分析, March 2071, buyer B and unit U: bill A (甲 10 × 10, 乙 5 × 20) and bill C (甲 4 × 10) written off by W on
        /// 2071-04-05 — 甲 of A and of C in full, 乙 of A only 60 of 100 (left out: not fully written off); buyer O's fully written-off bill
        /// and bill D of unit V are left out by the filters.
        /// </summary>
        [Fact]
        public void StocksCheckedListsFullyWrittenOffLines()
        {
            AccountBill a = null, c = null; CancelAccount w = null;
            var x = SeedBooks("WC", (s, k) =>
            {
                a = k.Bill(s, k.B, k.U, new DateTime(2071, 3, 3), k.G1, 10, 10, k.G2, 5, 20);
                c = k.Bill(s, k.B, k.U, new DateTime(2071, 3, 9), k.G1, 4, 10);
                var o = k.Bill(s, k.O, k.U, new DateTime(2071, 3, 9), k.G1, 7, 10);
                var d = k.Bill(s, k.B, k.V, new DateTime(2071, 3, 9), k.G1, 8, 10);
                w = k.WriteOff(s, new DateTime(2071, 4, 5), new object[0], a.Details[0], 10, 100, a.Details[1], 3, 60, c.Details[0], 4, 40, o.Details[0], 7, 70, d.Details[0], 8, 80);
            });
            var html = new CheckedForm("/Reports/AccountBillStocksAnalyseChecked.aspx").Period("2071-03-01", "2071-03-31").Choose(x.B.Name).Choose(x.U.Name)
                .Tick("AccountBill_ID").Tick("ReckonAccounts_ID").Tick("Goods_Name").Tick("MainUnitNum").Tick("RebatedMoney").Tick("AlreadyCanceledMoney").Query();
            Assert.Equal(new[] { "帐单号|核销单号|存货名称|数量|折扣后金额|已核销金额", a.ID + "|" + w.ID + "|" + x.Mark + "甲|10.00|100.00|100.00",
                c.ID + "|" + w.ID + "|" + x.Mark + "甲|4.00|40.00|40.00", "合计|||14.00|140.00|140.00" }, Table(html).Select(r => string.Join("|", r)));
        }

        /// <summary>
        /// 回款分析, Jan–Apr 2064, unit U and buyer B: bill A 1000 (2064-01-10) written off 600 on 01-20 (10 days: band &lt;30) and 300 on
        /// 03-01 (51 days: 31~60); bill C 500 (02-01) written off on 2064-06-01, after the period. 本期应收 1500, 本期核销 900, 期末未核销 600;
        /// bill E 1000 (2063-12-10) written off 400 on 2063-12-20, before the period: 期初 600, 期末 2500 − 1300 = 1200.
        /// Buyer O's bill and bill D of unit V are left out.
        /// </summary>
        [Fact]
        public void MortgageSplitsWriteOffsByCollectionPeriod()
        {
            var x = SeedBooks("MA", (s, k) =>
            {
                var a = k.Bill(s, k.B, k.U, new DateTime(2064, 1, 10), k.G1, 10, 100);
                var c = k.Bill(s, k.B, k.U, new DateTime(2064, 2, 1), k.G1, 5, 100);
                var o = k.Bill(s, k.O, k.U, new DateTime(2064, 1, 10), k.G1, 1, 77);
                var d = k.Bill(s, k.B, k.V, new DateTime(2064, 1, 10), k.G1, 1, 88);
                k.WriteOff(s, new DateTime(2064, 1, 20), new object[] { a, 600, o, 77, d, 88 });
                k.WriteOff(s, new DateTime(2064, 3, 1), new object[] { a, 300 });
                k.WriteOff(s, new DateTime(2064, 6, 1), new object[] { c, 500 });
                var e = k.Bill(s, k.B, k.U, new DateTime(2063, 12, 10), k.G1, 10, 100);
                k.WriteOff(s, new DateTime(2063, 12, 20), new object[] { e, 400 });
            });
            var html = new CheckedForm("/Reports/MortgageAnalyse.aspx").Period("2064-01-01", "2064-04-30").Choose(x.U.Name).Choose(x.B.Name).Tick("Buyer_Name").Query();
            Assert.Equal(new[] { "购货客户|期初未核销金额|本期应收金额|本期核销金额|30天以下|31~60天|61~90天|91~120天|121~180天|181天以上|期末未核销金额",
                x.B.Name + "|600.00|1500.00|900.00|600.00|300.00|||||1200.00", "合计||1500.00|900.00|600.00|300.00|||||" }, Table(html).Select(r => string.Join("|", r)));
        }

        /// <summary>
        /// 应收款分析, head office H and unit U (policy P: 30 days, credit 1000): bill A 1000 of 2020-01-10 (overdue), written off 200, invoiced
        /// 500; bill C 600 of today, written off 100, invoiced 300. 未开票应收款 300 + 200, 已开票 500 + 300, 应收款合计 800 + 500 = 1300, overdue
        /// only A: 未开票 300, 已开票 500; 超信用额 1300 − 1000 = 300. H's bill D of unit V is left out. Unit V also holds bill E (2020-01-10, 300,
        /// invoiced 100, never written off) and F (today, 200, written off 50, never invoiced); both count in V's receivables.
        /// </summary>
        [Fact]
        public void OverDateDueSplitsInvoicedAndOverdueReceivables()
        {
            var x = SeedBooks("OD", (s, k) =>
            {
                Action<AccountingUnit, DateTime, decimal, decimal?, decimal?> bill = (u, day, money, off, invoiced) =>
                {
                    var b = k.Bill(s, k.B, u, day, k.G1, 1, money);
                    if (off != null) k.WriteOff(s, day, new object[] { b, off });
                    if (invoiced == null) return;
                    var i = new Invoice { BillState = 单据状态.已审核, HeadOffice_ID = k.H.ID, AccountingUnit_ID = u.ID, Invoice_Date = day, InvoiceSumMoney = invoiced }; s.Insert(i);
                    s.Insert(new Invoice_AccountBill_Detail { Invoice_ID = i.ID, AccountBill_ID = b.ID, InvoicedMoney = invoiced });
                };
                bill(k.U, new DateTime(2020, 1, 10), 1000m, 200m, 500m);
                bill(k.U, DateTime.Today, 600m, 100m, 300m);
                bill(k.V, new DateTime(2020, 1, 10), 999m, 1m, 1m);
                bill(k.V, new DateTime(2020, 1, 10), 300m, null, 100m);
                bill(k.V, DateTime.Today, 200m, 50m, null);
            });
            var html = new CheckedForm("/Reports/OverDateDueAnalyse.aspx").Choose(x.H.Name).Choose(x.U.Name).Tick("AccountingUnit_Name").Query();
            Assert.Equal(new[] { "会计单位|往来客户编号|往来客户名称|信用金额|未开票应收款|已开票应收款|应收款合计|未开票超帐期金额|已开票超帐期金额|超信用额",
                x.U.Name + "|" + x.H.Code + "|" + x.H.Name + "|1000.00|500.00|800.00|1300.00|300.00|500.00|300.00", "合计||||500.00|800.00|1300.00|300.00|500.00|" },
                Table(html).Select(r => string.Join("|", r)));

            // Unit V: D 998 open (1 invoiced), E 300 open with no write-off (100 invoiced), F 150 open with no invoice. 未开票 997 + 200 + 150,
            // 已开票 1 + 100, 合计 1448, overdue D and E: 997 + 200 and 101; 超信用额 1448 − 1000 = 448.
            html = new CheckedForm("/Reports/OverDateDueAnalyse.aspx").Choose(x.H.Name).Choose(x.V.Name).Tick("AccountingUnit_Name").Query();
            Assert.Equal(new[] { "会计单位|往来客户编号|往来客户名称|信用金额|未开票应收款|已开票应收款|应收款合计|未开票超帐期金额|已开票超帐期金额|超信用额",
                x.V.Name + "|" + x.H.Code + "|" + x.H.Name + "|1000.00|1347.00|101.00|1448.00|1197.00|101.00|448.00", "合计||||1347.00|101.00|1448.00|1197.00|101.00|" },
                Table(html).Select(r => string.Join("|", r)));
        }

        /// <summary>
        /// 利润分析, May 2072, unit U and buyer B, cost sheet K (甲: 制造 8, 销售 9, 考核 10; 乙: 30, 35, 40), no average price: 甲 10 × 12
        /// and 5 × 12 = 180, profit 180 − 15 × 8 = 60, − 15 × 9 = 45, − 15 × 10 = 30; 乙 2 × 50 = 100, profit 40, 30, 20. Bill of unit V is left out.
        /// With average price on, the unit costs are quantity-weighted and come to the same rows.
        /// </summary>
        [Fact]
        public void ProfitAnalyseGivesGrossProfitOnTheChosenCostSheet()
        {
            CostBill k = null;
            var x = SeedBooks("PA", (s, b) =>
            {
                b.Bill(s, b.B, b.U, new DateTime(2072, 5, 3), b.G1, 10, 12, b.G2, 2, 50);
                b.Bill(s, b.B, b.U, new DateTime(2072, 5, 9), b.G1, 5, 12);
                b.Bill(s, b.B, b.V, new DateTime(2072, 5, 9), b.G1, 9, 12);
                k = new CostBill { BillState = 单据状态.已审核 }; s.Insert(k);
                s.Insert(new CostBill_Detail { CostBill_ID = k.ID, Goods_ID = b.G1.ID, Factoryprice = 8m, CostOfSales = 9m, CostOfExamine = 10m });
                s.Insert(new CostBill_Detail { CostBill_ID = k.ID, Goods_ID = b.G2.ID, Factoryprice = 30m, CostOfSales = 35m, CostOfExamine = 40m });
            });
            var html = new CheckedForm("/Reports/ProfitAnalyse.aspx").Period("2072-05-01", "2072-05-31").Choose(x.U.Name).Choose(x.B.Name).Choose(k.ID.ToString())
                .Tick("平均单价", false).Tick("Goods_Name").Tick("MainUnitNum").Tick("Money").Tick("成本单价").Query();
            Assert.Equal(new[] { "存货名称|数量|金额|基于制造成本\u00a0单价|基于制造成本\u00a0毛利|基于销售成本\u00a0单价|基于销售成本\u00a0毛利|基于考核成本\u00a0单价|基于考核成本\u00a0毛利",
                x.Mark + "乙|2.00|100.00|30.00|40.00|35.00|30.00|40.00|20.00", x.Mark + "甲|15.00|180.00|8.00|60.00|9.00|45.00|10.00|30.00",
                "合计|17.00|280.00||100.00||75.00||50.00" }, Table(html).Select(r => string.Join("|", r)));

            // 平均单价 on: quantity-weighted unit costs, 甲 (10 × 8 + 5 × 8) / 15 = 8 (not (8 + 8) / 15), 乙 2 × 30 / 2 = 30 — the same rows.
            html = new CheckedForm("/Reports/ProfitAnalyse.aspx").Period("2072-05-01", "2072-05-31").Choose(x.U.Name).Choose(x.B.Name).Choose(k.ID.ToString())
                .Tick("Goods_Name").Tick("MainUnitNum").Tick("Money").Tick("成本单价").Query();
            Assert.Equal(new[] { "存货名称|数量|金额|基于制造成本\u00a0单价|基于制造成本\u00a0毛利|基于销售成本\u00a0单价|基于销售成本\u00a0毛利|基于考核成本\u00a0单价|基于考核成本\u00a0毛利",
                x.Mark + "乙|2.00|100.00|30.00|40.00|35.00|30.00|40.00|20.00", x.Mark + "甲|15.00|180.00|8.00|60.00|9.00|45.00|10.00|30.00",
                "合计|17.00|280.00||100.00||75.00||50.00" }, Table(html).Select(r => string.Join("|", r)));
        }
    }
}
