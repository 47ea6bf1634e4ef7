/*
 * Checks database views against values worked out by hand, in the xunit "db" collection. Each test
 * seeds rows through Database.Write, then reads the view back through Read, which is the same kind
 * of DQueryDom query a report issues: one equality filter, one ordering, and the listed columns in
 * order. M turns each money cell into a decimal? so rows can be compared with literals. Node
 * creates tree nodes that point to themselves at every depth, so views that join tree levels find
 * them. Two tests also load view rows as objects through the statically imported All helper, which
 * checks nulls as typed properties rather than raw cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using QUASALIA.Report.BO.Views;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>Views of parts 001–004 over seeded rows return what SQL Server returns, worked out by hand.</summary>
    [Collection("db")]
    public class ViewTests
    {
        /// <summary>
        /// The collection fixture that xunit passes to the constructor; the tests seed and read
        /// through static helpers.
        /// </summary>
        private readonly Database db;
        public ViewTests(Database db) { this.db = db; }

        /// <summary>Reads fields of a view as a report page does: a DQueryDom over the view class.</summary>
        private static List<object[]> Read(Type view, string filterField, object filterValue, string orderField, params string[] fields)
        {
            // The view class is the query's root alias, so field names are the view's own property
            // names.
            var dom = new DQueryDom(new JoinAlias(view));
            // Columns are added in the order given, so cell i of each returned row belongs to
            // fields[i].
            foreach (var f in fields) dom.Columns.Add(DQSelectColumn.Field(f));
            // The filter field is matched for equality and need not be one of the selected
            // columns.
            dom.Where.Conditions.Add(DQCondition.EQ(filterField, filterValue));
            // Tests that expect several rows index them as rows[0], rows[1] and so rely on this
            // ordering.
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(orderField));
            var rows = new List<object[]>();
            using (var s = Dmo.NewSession())
            using (var r = s.ExecuteReader(dom))
                while (r.Read()) rows.Add(Enumerable.Range(0, fields.Length).Select(i => r[i]).ToArray());
            return rows;
        }

        /// <summary>
        /// Null stays null; any other value goes through SqlTypes.ToDb and then Convert.ToDecimal,
        /// so money and plain numbers both compare as decimal?.
        /// </summary>
        private static decimal? M(object money) { return money == null ? (decimal?)null : Convert.ToDecimal(SqlTypes.ToDb(money)); }

        /// <summary>A tree node that is its own ancestor at every level (so every TreeDeepN join finds it).</summary>
        private static T Node<T>(IDmoSession s, string name) where T : TreeBaseInfo, new()
        {
            var n = new T { Name = name, Depth = 1 };
            // The node is inserted first because the self-references below need the ID that the
            // insert assigns.
            s.Insert(n);
            // Sets TreeDeep1ID through TreeDeep8ID by reflection to the node's own ID, one
            // property name per level.
            for (int i = 1; i <= 8; i++) typeof(TreeBaseInfo).GetProperty("TreeDeep" + i + "ID").SetValue(n, n.ID);
            // The second write saves the eight self-references made after the insert.
            s.Update(n);
            return n;
        }

        [Fact]
        public void CurrentAccountUnionListsBillAndGatheringWithTheirBalances()
        {
            var longName = "客户" + new string('甲', 38);       // 40 characters: a union column must not cut it
            // Captured from the write lambda so the query afterwards can filter on the new head
            // office.
            long headOffice = 0;
            Database.Write(s =>
            {
                var ho = new HeadOffice { Name = "往来客户U" }; s.Insert(ho); headOffice = ho.ID;
                var buyer = new Buyer { Name = longName, Code = "U-01" }; s.Insert(buyer);
                var dept = Node<Dept>(s, "往来部U");
                // The 15:30 entry time checks that the day and month keys drop the time part.
                var bill = new AccountBill { BillState = 单据状态.已审核, HeadOffice_ID = ho.ID, Buyer_ID = buyer.ID, Dept_ID = dept.ID, Money = 1000m, EntryTime = new DateTime(2026, 3, 4, 15, 30, 0) };
                s.Insert(bill);
                s.Insert(new AccountBill { BillState = 单据状态.未审核, HeadOffice_ID = ho.ID, Money = 99m, EntryTime = new DateTime(2026, 3, 5) });
                var cancel = new CancelAccount { BillState = 单据状态.已审核 }; s.Insert(cancel);
                // The 300 written off against this bill through BillID is what takes its left
                // money from 1000 down to 700.
                s.Insert(new CancelAccount_Debit { CancelAccount_ID = cancel.ID, BillID = bill.ID, TypeID = 196, ThisTimeCanceledMoney = 300m });
                // The gathering has state 已完毕 rather than 已审核, and no buyer or department.
                s.Insert(new Gathering { BillState = 单据状态.已完毕, HeadOffice_ID = ho.ID, Money = 250m, GatheringDate = new DateTime(2026, 4, 1) });
            });

            // Ordering by BillDate puts the 03-04 bill before the 04-01 gathering.
            var rows = Read(typeof(CurrentAccount_Union_View), "HeadOffice_ID", headOffice, "BillDate",
                "BillType", "Buyer_Name", "Debit", "Credit", "Balance", "LeftMoney", "DayOfBillDate", "MonthOfBillDate",
                "Dept_TreeDeep1Name", "OtherAccountingUnit_ID", "OtherAccountingUnit_Organization_ID");

            // The unaudited bill is left out. Bill: debit = balance = 1000, left = 1000 − 300 written off = 700,
            // keys from CONVERT(…,23) of 2026-03-04 15:30. Gathering: credit 250, balance −250, left 250, no debit.
            Assert.Equal(2, rows.Count);
            Assert.Equal(new object[] { "帐单", longName }, rows[0].Take(2));
            // Cells 2 to 5 are Debit, Credit, Balance and LeftMoney.
            Assert.Equal(new decimal?[] { 1000m, null, 1000m, 700m }, rows[0].Skip(2).Take(4).Select(M));
            // Cells 6 onward are the day key, month key, first-level department name, and the two
            // accounting-unit columns. The view gives the first of these as the long −1 and the
            // second as null.
            Assert.Equal(new object[] { "2026-03-04", "2026-03", "往来部U", -1L, null }, rows[0].Skip(6));
            // With no buyer, the gathering's buyer name comes back as an empty string, not null.
            Assert.Equal(new object[] { "收款单", "" }, rows[1].Take(2));
            Assert.Equal(new decimal?[] { null, 250m, -250m, 250m }, rows[1].Skip(2).Take(4).Select(M));
            Assert.Equal(new object[] { "2026-04-01", "2026-04", null, -1L, null }, rows[1].Skip(6));

            // Totals as a report sums them: balance 1000 − 250 = 750, left 700 + 250 = 950.
            var dom = new DQueryDom(new JoinAlias(typeof(CurrentAccount_Union_View)));
            // Sums over both rows of the head office, with no grouping.
            dom.Columns.Add(DQSelectColumn.Sum("Balance"));
            dom.Columns.Add(DQSelectColumn.Sum("LeftMoney"));
            dom.Where.Conditions.Add(DQCondition.EQ("HeadOffice_ID", headOffice));
            using (var s = Dmo.NewSession())
            using (var r = s.ExecuteReader(dom))
            {
                // An aggregate without grouping yields exactly one row.
                Assert.True(r.Read());
                Assert.Equal(new decimal?[] { 750m, 950m }, new[] { M(r[0]), M(r[1]) });
            }
        }

        [Fact]
        public void AccountBillDetailAnalyseGivesDateKeysAndStatisticPrices()
        {
            // The second bill differs only in entry time and tests the week key for a Sunday.
            long billId = 0, sundayId = 0;
            Database.Write(s =>
            {
                // TaxRate 13 gives the 1.13 divisor, and StatisticUnitRatio 0.5 gives the 0.5 × 40
                // statistic quantity.
                var goods = new Goods
                {
                    Name = "分析存货", Code = "A-01", TaxRate = 13m, StatisticUnitRatio = 0.5m,
                    GoodsClass_ID = Node<GoodsClass>(s, "分类A").ID, Catalog33_ID = Node<Catalog>(s, "品牌A").ID, Catalog34_ID = Node<Catalog>(s, "产品线A").ID,
                };
                s.Insert(goods);
                var buyer = new Buyer { Name = "分析客户", Zone_ID = Node<Zone>(s, "地区A").ID, BuyerClass_ID = Node<BuyerClass>(s, "客户类A").ID };
                s.Insert(buyer);
                var staff = new Staff { Name = "业务员A" }; s.Insert(staff);
                var kind = new SaleKind { Name = "零售" }; s.Insert(kind);
                var unit = new AccountingUnit { Name = "会计单位A" }; s.Insert(unit);
                var ho = new HeadOffice { Name = "往来A" }; s.Insert(ho);
                var policy = new SaleCreditPolicy(); s.Insert(policy);
                var store = new Store { Name = "仓库A" }; s.Insert(store);
                var car = new Car { Name = "车A" }; s.Insert(car);
                // The base price of 5 gives the 5 × 40 = 200 that is taken from money 260 to get
                // the diff of 60.
                var price = new BasePrice(); price.Details.Add(new BasePrice_Detail { Goods_ID = goods.ID, Price = 5m }); s.Insert(price);
                var dept = Node<Dept>(s, "部门A");
                // A factory for bills that are identical except for entry time, so only the
                // entry-time keys can differ between them.
                Func<DateTime, AccountBill> bill = entry =>
                {
                    var b = new AccountBill
                    {
                        BillState = 单据状态.已审核, Buyer_ID = buyer.ID, Dept_ID = dept.ID, Staff_ID = staff.ID, Staff_ID2 = staff.ID,
                        SaleKind_ID = kind.ID, AccountingUnit_ID = unit.ID, HeadOffice_ID = ho.ID, SaleCreditPolicy_ID = policy.ID,
                        EntryTime = entry, OrderTime = new DateTime(2026, 2, 28, 23, 59, 0),
                    };
                    // One detail line per bill, so filtering by bill gives a single view row.
                    b.Details.Add(new AccountBill_Detail
                    {
                        Goods_ID = goods.ID, Store_ID = store.ID, Car_ID = car.ID, Staff_ID3 = staff.ID, BasePrice_ID = price.ID,
                        MainUnitNum = 40m, UnitNum = 40m, Money = 260m, RebatedMoney = 240m,
                    });
                    s.Insert(b);
                    return b;
                };
                billId = bill(new DateTime(2026, 3, 4, 9, 15, 0)).ID;
                sundayId = bill(new DateTime(2026, 3, 8, 18, 30, 0)).ID;
            });

            // Only the first bill is read here; the Sunday bill is read on its own below.
            var rows = Read(typeof(AccountBill_Detail_Analyse_View), "AccountBill_ID", billId, "AccountBill_ID",
                "DayOfEntryTime", "MonthOfEntryTime", "YearOfEntryTime", "WeekOfEntryTime", "TenDaysOfEntryTime", "DayOfOrderTime", "MonthOfOrderTime",
                "StatisticPrice", "NotInclude_TaxMoney", "DiffMoney");

            // 2026-03-04 is a Wednesday: its week runs Monday 03-02 to Sunday 03-08; day 4 is the first third (上旬).
            // Statistic price 240 / (0.5 × 40) = 12; without tax round(240 / 1.13, 2) = 212.39; diff 260 − 5 × 40 = 60.
            Assert.Single(rows);
            // Order time 23:59 on 02-28 must stay in February, with no rounding into March.
            Assert.Equal(new object[] { "2026-03-04", "2026-03", "2026", "2026-03-02～2026-03-08", "2026年3月上旬", "2026-02-28", "2026-02" }, rows[0].Take(7));
            // The remaining three cells are StatisticPrice, NotInclude_TaxMoney and DiffMoney.
            Assert.Equal(new decimal?[] { 12m, 212.39m, 60m }, rows[0].Skip(7).Select(M));

            // 2026-03-08 is a Sunday, the last day of that same week (not the first of the week after, 03-09～03-15).
            var sunday = Read(typeof(AccountBill_Detail_Analyse_View), "AccountBill_ID", sundayId, "AccountBill_ID", "DayOfEntryTime", "WeekOfEntryTime");
            Assert.Equal(new object[] { "2026-03-08", "2026-03-02～2026-03-08" }, sunday.Single());
        }

        [Fact]
        public void UnLoadGoodsStatisticCountsCalendarDaysSinceTheLastShipment()
        {
            long buyerId = 0, idleBuyerId = 0;
            // A placeholder, replaced inside the write by the server's date.
            DateTime today = DateTime.Today;
            Database.Write(s =>
            {
                today = ((DateTime)s.ExecuteSqlScalar("SELECT getdate()")).Date;   // the server's today, as getdate() sees it
                var buyer = new Buyer { Name = "发货客户", Code = "L-01", Available = true }; s.Insert(buyer); buyerId = buyer.ID;
                var idle = new Buyer { Name = "未发货客户", Available = true }; s.Insert(idle); idleBuyerId = idle.ID;
                // Audited, but five days back, so it is older than yesterday's shipment and is not
                // the last one.
                s.Insert(new SaleOutStore { Buyer_ID = buyer.ID, BillState = 单据状态.已审核, LoadTime = today.AddDays(-5).AddHours(10), Money = 100m });
                s.Insert(new SaleOutStore { Buyer_ID = buyer.ID, BillState = 单据状态.已完毕, LoadTime = today.AddDays(-1).AddHours(23).AddMinutes(59), Money = 200m });
                // Voided three days back; it is later than the audited one but must not be chosen.
                s.Insert(new SaleOutStore { Buyer_ID = buyer.ID, BillState = 单据状态.已作废, LoadTime = today.AddDays(-3), Money = 300m });
                // Unaudited and the latest of the four, yet excluded.
                s.Insert(new SaleOutStore { Buyer_ID = buyer.ID, BillState = 单据状态.未审核, LoadTime = today.AddHours(1), Money = 400m });
            });

            // Selected cells are Buyer_Name, LoadTime, Money and LoadSpace.
            var rows = Read(typeof(UnLoadGoodsStatistic_View), "Buyer_ID", buyerId, "Buyer_ID", "Buyer_Name", "LoadTime", "Money", "LoadSpace");
            // Last audited/finished shipment: yesterday 23:59 with 200 (the unaudited one of today does not count).
            // DATEDIFF(day) counts day boundaries, so 1 though less than a day may have passed.
            Assert.Equal(new object[] { "发货客户", today.AddDays(-1).AddHours(23).AddMinutes(59), 200m, 1 }, new[] { rows.Single()[0], rows[0][1], M(rows[0][2]), rows[0][3] });

            // A buyer with no shipment still has a row, with the shipment columns all null.
            var idleRow = Read(typeof(UnLoadGoodsStatistic_View), "Buyer_ID", idleBuyerId, "Buyer_ID", "LoadTime", "Money", "LoadSpace").Single();
            Assert.Equal(new object[] { null, null, null }, idleRow);
            // Loaded as an object, the idle buyer has no last shipment date and no interval either (not 0001-01-01 and 0).
            var idle = All<UnLoadGoodsStatistic_View>("Buyer_ID", idleBuyerId).Single();
            Assert.Equal(new object[] { null, null }, new object[] { idle.LoadTime, idle.LoadSpace });
        }

        [Fact]
        public void GrossProfitAppliesRebateTaxAndCosts()
        {
            long billId = 0;
            Database.Write(s =>
            {
                // ReferedPrice 4 is the source of the reference cost 4 × 100.
                var taxed = new Goods { Name = "毛利甲", Code = "GP-1", TaxRate = 13m, ReferedPrice = 4m }; s.Insert(taxed);
                var plain = new Goods { Name = "毛利乙", Code = "GP-2" }; s.Insert(plain);
                var bill = new AccountBill { BillState = 单据状态.已审核, EntryTime = new DateTime(2026, 5, 6) };
                // Rebate 90 acts as a percentage, 1130 × 90 × 0.01 = 1017, and the tax rate
                // divides after the rebate.
                bill.Details.Add(new AccountBill_Detail { Goods_ID = taxed.ID, Money = 1130m, Rebate = 90m, AvgCostPrice = 5m, UnitNum = 100m });
                // Leaves tax rate, rebate, cost price and reference price unset, and marks the
                // line as a present.
                bill.Details.Add(new AccountBill_Detail { Goods_ID = plain.ID, Money = 200m, UnitNum = 10m, IsPresent = true });
                s.Insert(bill);
                billId = bill.ID;
                var draft = new AccountBill { BillState = 单据状态.未审核 };
                draft.Details.Add(new AccountBill_Detail { Goods_ID = taxed.ID, Money = 1m });
                s.Insert(draft);
            });

            // Ordering by goods code puts GP-1 (甲) before GP-2 (乙).
            var rows = Read(typeof(GrossProfit_View), "AccountBill_ID", billId, "Goods_Code",
                "Money", "LeftMoney", "AvgCost", "AvgProfit", "ReferedCost", "ReferedProfit", "IsPresent");
            // 甲: money 1130 × 90 × 0.01 = 1017; without tax 1017 / 1.13 = 900; cost 5 × 100 = 500, profit 517;
            //     reference cost 4 × 100 = 400, profit 617.
            // 乙: no rebate counts as 100 and no tax rate as 0, so 200 both; no cost price and no reference price → nulls.
            Assert.Equal(2, rows.Count);
            Assert.Equal(new decimal?[] { 1017m, 900m, 500m, 517m, 400m, 617m }, rows[0].Take(6).Select(M));
            Assert.Equal(new decimal?[] { 200m, 200m, null, null, null, null }, rows[1].Take(6).Select(M));
            // Cell 6 is IsPresent, false for 甲 and true for 乙.
            Assert.Equal(new object[] { false, true }, new[] { rows[0][6], rows[1][6] });
        }

        [Fact]
        public void CarLoadingAnalyseLeavesTheOutStoreColumnsEmptyForASlipWithoutOne()
        {
            long slipId = 0;
            // A bare slip with no linked sales out-store.
            Database.Write(s => { var slip = new QUASALIA.UseCar.BO.CarLoading(); s.Insert(slip); slipId = slip.ID; });

            // Read as objects, a slip with no linked sales out-store has no load time and no out-store state
            // (not 0001-01-01 and 未审核).
            var row = All<QUASALIA.UseCar.BO.Views.CarLoadingAnalyse_View>("CarLoading_ID", slipId).Single();
            // LoadTime must be null rather than a default date.
            Assert.Null(row.LoadTime);
            // The out-store state must be null rather than the first enum value.
            Assert.Null(row.SaleOutStore_State);
        }

        /// <summary>
        /// Order detail totals: two lines of one goods at one price make one row, whose money fields, read by the
        /// view's own property names, are the sums 30 + 50 and 27 + 45 (折后金额).
        /// </summary>
        [Fact]
        public void OrderDetailSumTotalsItsMoneyFields()
        {
            long orderId = 0;
            Database.Write(s =>
            {
                var order = new Order(); s.Insert(order); orderId = order.ID;
                var goods = new Goods { Code = "汇总", Name = "汇总存货" }; s.Insert(goods);
                // Same goods and same price as the next line, so the view folds both into one row.
                s.Insert(new Order_Detail { Order_ID = order.ID, Goods_ID = goods.ID, Price = 10m, MainUnitNum = 3m, Money = 30m, RebatedMoney = 27m });
                s.Insert(new Order_Detail { Order_ID = order.ID, Goods_ID = goods.ID, Price = 10m, MainUnitNum = 5m, Money = 50m, RebatedMoney = 45m });
            });
            // The money fields are found by reflection, taking every property of type Money<金额>?,
            // so the names come from the view itself.
            var fields = typeof(Order_Detail_Sum_View).GetProperties().Where(p => p.PropertyType == typeof(Money<金额>?)).Select(p => p.Name).ToArray();
            // Single asserts that the two details were grouped into one row.
            var row = Read(typeof(Order_Detail_Sum_View), "Order_ID", orderId, "Order_ID", fields).Single();
            Assert.Equal(new decimal?[] { 80m, 72m }, row.Select(M));
        }
    }
}
