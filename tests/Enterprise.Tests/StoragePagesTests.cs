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
    /// <summary>The storage &amp; transport report pages of part 005 (储运报表), queried over rows put in by hand.</summary>
    [Collection("db")]
    public class StoragePagesTests : IDisposable
    {
        private readonly WebWorker worker;

        public StoragePagesTests(Database db) { worker = Browser.Start(db); }

        public void Dispose() { worker.ReleaseConnections(); }

        private static readonly string Mark = "SP" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>成品入库单分析: two checked bills of 甲 in February 2041 (3 + 4), one in March (100) outside the range.</summary>
        [Fact]
        public void GoodsInStoreSumsGoodsInRange()
        {
            Goods a = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                foreach (var x in new[] { Tuple.Create(3m, 3), Tuple.Create(4m, 20), Tuple.Create(100m, 40) })
                {
                    var b = new GoodsInStore { BillState = 单据状态.已审核, GoodInStoreDate = new DateTime(2041, 2, 1).AddDays(x.Item2) };
                    s.Insert(b);
                    s.Insert(new GoodsInStore_Detail { GoodsInStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item1, SecondaryUnit1Num = x.Item1 / 2 });
                }
            });
            var html = Query("/Reports/GoodsInStoreReport.aspx", In("入帐时间#0", "2041-02-01", "入帐时间#1", "2041-02-28", "存货ID", a.ID.ToString()), "Goods_Name", "MainUnitNum", "SecondaryUnit1Num");
            Assert.Equal("存货名称|辅单位数量|数量\n" + Mark + "甲|3.50|7.00\n合计|3.50|7.00", Grid(html));
        }

        /// <summary>其他出库单分析, March 2041: two lines of 甲 from one warehouse (5 for 50, 7 for 84); one from another warehouse and one in April stay out.</summary>
        [Fact]
        public void OtherOutStoreSumsByWarehouseAndGoods()
        {
            Goods a = null; Store st = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                st = new Store { Name = Mark + "库", Code = Mark };
                var other = new Store { Name = Mark + "库2", Code = Mark + "2" };
                s.Insert(st); s.Insert(other);
                foreach (var x in new[] { Tuple.Create(st, 5m, 50m, 3), Tuple.Create(st, 7m, 84m, 3), Tuple.Create(other, 11m, 11m, 3), Tuple.Create(st, 3m, 30m, 4) })
                {
                    var b = new OtherOutStore { BillState = 单据状态.已审核, Store_ID = x.Item1.ID, OtherOutStoreReason = "样品", BillTime = new DateTime(2041, x.Item4, 9) };
                    s.Insert(b);
                    s.Insert(new OtherOutStore_Detail { OtherOutStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item2, Money = x.Item3 });
                }
            });
            var html = Query("/Reports/OtherOutStoreReport.aspx", In("入帐时间#0", "2041-03-01", "入帐时间#1", "2041-03-31", "仓库", st.ID.ToString(), "存货ID", a.ID.ToString()), "Store_Name", "Goods_Name", "MainUnitNum", "Money");
            Assert.Equal("仓库|存货名称|数量|金额\n" + Mark + "库|" + Mark + "甲|12.00|134.00\n合计||12.00|134.00", Grid(html));
        }

        /// <summary>库存查询 and 库存二维查询: stock of 甲 in two warehouses (10 + 2.5 and 6), 乙 in the first (4).</summary>
        [Fact]
        public void StoreDetailShowsStockPerWarehouse()
        {
            Goods a = null, b = null; Store s1 = null, s2 = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲"); b = NewGoods(s, Mark, "乙");
                var batch = new BatchNo { Name = Mark + "批" };
                s.Insert(batch);
                s1 = new Store { Name = Mark + "库1", Code = Mark + "1" }; s2 = new Store { Name = Mark + "库2", Code = Mark + "2" };
                s.Insert(s1); s.Insert(s2);
                s.Insert(new StoreDetail { Store_ID = s1.ID, Goods_ID = a.ID, BatchNo_ID = batch.ID, MainUnitNum = 10m, SecondaryUnit1Num = 1m });
                s.Insert(new StoreDetail { Store_ID = s1.ID, Goods_ID = a.ID, BatchNo_ID = batch.ID, MainUnitNum = 2.5m, SecondaryUnit1Num = 0m });
                s.Insert(new StoreDetail { Store_ID = s2.ID, Goods_ID = a.ID, BatchNo_ID = batch.ID, MainUnitNum = 6m, SecondaryUnit1Num = 1m });
                s.Insert(new StoreDetail { Store_ID = s1.ID, Goods_ID = b.ID, BatchNo_ID = batch.ID, MainUnitNum = 4m, SecondaryUnit1Num = 1m });
            });
            var html = Query("/Reports/StoreDetailReport.aspx", In("仓库", s1.ID.ToString(), "存货编号", Mark), "Store_Name", "Goods_Name", "MainUnitNum");
            var grid = Table(html);
            Assert.Equal(new[] { "仓库名称", "存货名称", "数量" }, grid[0]);
            Assert.Equal(new[] { Mark + "库1|" + Mark + "乙|4.00", Mark + "库1|" + Mark + "甲|12.50", "合计||16.50" }, Sorted(grid.Skip(1)));
            var html2 = Query("/Reports/StoreDetail/StoreDetail2DReport.aspx", In("仓库", s1.ID + "," + s2.ID, "存货编号", Mark), "总库存");
            Assert.Equal("存货编号|存货名称|主单位|总库存|" + Mark + "库1|" + Mark + "库2\n" + Mark + "-乙|" + Mark + "乙|kg|4.00|4.00|\n"
                + Mark + "-甲|" + Mark + "甲|kg|18.50|12.50|6.00\n合计|||22.50|16.50|6.00", Grid(html2));
        }

        /// <summary>待出库明细查询: unchecked sale out-store lines (3 + 2 of 甲) count; a checked bill (9) does not.</summary>
        [Fact]
        public void WillOutStoreShowsUncheckedLines()
        {
            Goods a = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                foreach (var x in new[] { Tuple.Create(单据状态.未审核, 3m), Tuple.Create(单据状态.未审核, 2m), Tuple.Create(单据状态.已审核, 9m) })
                {
                    var b = new SaleOutStore { BillState = x.Item1, LoadTime = new DateTime(2041, 5, 6) };
                    s.Insert(b);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item2 });
                }
            });
            var html = Query("/Reports/WillOutStoreDetailReport.aspx", In("存货ID", a.ID.ToString()), "Goods_Name", "BillState", "MainUnitNum");
            Assert.Equal("单据状态|存货名称|数量\n未审核|" + Mark + "甲|5.00\n合计||5.00", Grid(html));
        }

        /// <summary>动态货龄分析 with no 显示字段 ticked shows the page's own message.</summary>
        [Fact]
        public void DynamicStoreDaysAsksForAField()
        {
            var html = Query("/Reports/SaleDynamicStoreDaysAnalyse_/SaleDynamicStoreDaysAnalyse.aspx", In());
            Assert.Contains("没有选择一个有效的显示字段！", html);
        }

        /// <summary>
        /// 库存申报时点库存查询: a checked declaration of 甲 (8 in stock + 2 finished) on 2041-06-01. Another one of the same
        /// day, of an accounting unit, has 乙 6 + 1 and 4 with no finished count: 时点库存 10, the unit's 总数量 7 + 4 = 11.
        /// </summary>
        [Fact]
        public void StorageDeclare2DShowsDeclaredStock()
        {
            Goods a = null, b = null; FendaVan.WPFFrameworks.AccountingUnit u = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                var d = new StorageDeclare { BillState = 单据状态.已审核, Declare_Time = new DateTime(2041, 6, 1) };
                s.Insert(d);
                s.Insert(new StorageDeclare_Detail { StorageDeclare_ID = d.ID, Goods_ID = a.ID, StoreMainUnitNum = 8m, ProduceFinishNum = 2m });
                b = NewGoods(s, Mark, "乙");
                u = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "申报单位" }; s.Insert(u);
                var d2 = new StorageDeclare { BillState = 单据状态.已审核, AccountingUnit_ID = u.ID, Declare_Time = new DateTime(2041, 6, 1) };
                s.Insert(d2);
                s.Insert(new StorageDeclare_Detail { StorageDeclare_ID = d2.ID, Goods_ID = b.ID, StoreMainUnitNum = 6m, ProduceFinishNum = 1m });
                s.Insert(new StorageDeclare_Detail { StorageDeclare_ID = d2.ID, Goods_ID = b.ID, StoreMainUnitNum = 4m });
            });
            var html = Query("/Reports/StorageDeclare2DReport_/StorageDeclare2DReport.aspx", In("库存申报日期#0", "2041-06-01", "库存申报日期#1", "2041-06-01", "存货", a.ID.ToString()), "Goods_Name", "StoreMainUnitNum");
            Assert.Equal("存货名称|时点库存\n" + Mark + "甲|8.00\n合计|8.00", Grid(html));
            var units = Query("/Reports/StorageDeclare2DReport_/StorageDeclare2DReport.aspx", In("库存申报日期#0", "2041-06-01", "库存申报日期#1", "2041-06-01", "会计单位", u.ID.ToString(), "存货", b.ID.ToString()), "Goods_Name", "StoreMainUnitNum", "总数量");
            Assert.Equal("存货名称|时点库存|" + Mark + "申报单位\n" + Mark + "乙|10.00|11.00\n合计|10.00|", Grid(units));
        }

        /// <summary>
        /// Stock movements of 甲 in one warehouse, booked as 成品入库单 lines: +10 on 2041-07-01 (before the range), +5 on
        /// 07-10 and −3 on 07-20. Opening 10, closing 12. Another goods given gets +4 on 07-01.
        /// </summary>
        private static Goods StoreFlowRows(out Store store, Goods other = null)
        {
            Goods a = null; Store st = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                var unit = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "单位" };
                s.Insert(unit);
                st = new Store { Name = Mark + "库", Code = Mark, AccountingUnit_ID = unit.ID };
                s.Insert(st);
                var batch = new BatchNo { Name = Mark + "批" };
                s.Insert(batch);
                var sort = 0;
                foreach (var x in new[] { Tuple.Create(1, 10m, a), Tuple.Create(10, 5m, a), Tuple.Create(20, -3m, a), Tuple.Create(1, 4m, other) }.Where(x => x.Item3 != null))
                    Movement(s, st, x.Item3, batch.ID, sort++, new DateTime(2041, 7, x.Item1), x.Item2);
            });
            store = st;
            return a;
        }

        /// <summary>A checked goods-in bill of one stock movement (positive in, negative out).</summary>
        private static void Movement(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, Store st, Goods g, long? batch, int sort, DateTime day, decimal num, DateTime? produced = null)
        {
            var type = Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(GoodsInStore));
            var bill = new GoodsInStore { BillState = 单据状态.已审核 };
            s.Insert(bill);
            s.Insert(new CatalogTreeAppCache { DmoTypeID = type, EntityID = bill.ID });
            s.Insert(new OutInStoreDetail
            {
                DmoTypeID = type, BillID = bill.ID, Store_ID = st.ID, Goods_ID = g.ID, BatchNo_ID = batch, Sort = sort,
                BillTime = day, CreateDate = day, MainUnitNum = num, ProductionDate = produced,
                MainUnitIncrease = num > 0 ? num : 0m, MainUnitReduce = num < 0 ? -num : 0m,
                SecondaryUnit1Num = 0m, SecondaryUnit1Increase = 0m, SecondaryUnit1Reduce = 0m,
            });
        }

        /// <summary>
        /// 库存明细帐: the two movements in July (单据类型 named by the bill class) with the running balance from the opening 10.
        /// A movement of −2 on 2041-08-05 has no batch; August with the warehouse's 会计单位 chosen opens with 10 + 5 − 3 = 12
        /// and lists it: balance 10.
        /// </summary>
        [Fact]
        public void StoreFlowShowsRunningBalance()
        {
            Store st;
            var a = StoreFlowRows(out st);
            Database.Write(s => Movement(s, st, a, null, 9, new DateTime(2041, 8, 5), -2m));
            var html = Query("/Reports/StoreFlowReport.aspx", In("日期#0", "2041-07-05", "日期#1", "2041-07-31", "仓库", st.ID.ToString(), "存货", a.ID.ToString()));
            var grid = Table(html);
            Assert.Equal("余额期初:10", Regex.Replace(grid[0].Last(), "\\.0+$", ""));
            Assert.Equal("成品入库单", grid[1][Array.IndexOf(grid[0], "单据类型")]);
            Assert.Equal(new[] { "2041-07-10", "5.00", "0.00", "15" }, new[] { grid[1][0], grid[1][11], grid[1][12], Num(grid[1][13]) });
            Assert.Equal(new[] { "2041-07-20", "0.00", "3.00", "12" }, new[] { grid[2][0], grid[2][11], grid[2][12], Num(grid[2][13]) });
            Assert.Equal(new[] { "合计", "5.00", "3.00", "12" }, new[] { grid[3][0], grid[3][11], grid[3][12], Num(grid[3][13]) });
            var august = Table(Query("/Reports/StoreFlowReport.aspx", In("会计单位", st.AccountingUnit_ID.ToString(), "日期#0", "2041-08-01", "日期#1", "2041-08-31", "仓库", st.ID.ToString(), "存货", a.ID.ToString())));
            Assert.Equal("余额期初:12", Regex.Replace(august[0].Last(), "\\.0+$", ""));
            Assert.Equal(new[] { "2041-08-05", "", "0.00", "2.00", "10" }, new[] { august[1][0], august[1][7], august[1][11], august[1][12], Num(august[1][13]) });
            Assert.Equal(new[] { "合计", "0.00", "2.00", "10" }, new[] { august[2][0], august[2][11], august[2][12], Num(august[2][13]) });
        }

        /// <summary>进销存汇总 from 5 July 2041: 甲 opens with 10 (1 July), gains 5 and loses 3 (both booked as 成品入库单), closes with 12.</summary>
        [Fact]
        public void StoreFlowSumShowsOpeningMovesAndClosing()
        {
            Store st;
            var a = StoreFlowRows(out st);
            var html = Query("/Reports/StoreFlowSumReport.aspx", In("日期#0", "2041-07-05", "日期#1", "2041-07-31", "仓库", st.ID.ToString(), "存货", a.ID.ToString()), "Goods_Name");
            var grid = Table(html);
            Assert.Equal(new[] { "存货名称", "单位", "期初", "本期增加成品入库单" }, grid[0].Take(4).ToArray());
            Assert.Equal(new[] { "本期增加合计", "期末" }, new[] { grid[0][9], grid[0][16] });
            Assert.Equal(new[] { Mark + "甲", "kg", "10.00", "5.00", "5.00", "3.00", "12.00" }, new[] { grid[1][0], grid[1][1], grid[1][2], grid[1][3], grid[1][9], grid[1][15], grid[1][16] });
            Assert.Equal(3, grid.Count);
        }

        /// <summary>
        /// 库存台帐: the book of 甲 for July, chosen with 乙 (opening 4) of the same warehouse, opens with 甲's own 10; with no
        /// goods chosen, 下一帐本 reaches the last goods.
        /// </summary>
        [Fact]
        public void StoreAccountShowsBookOfGoods()
        {
            Store st; Goods b = null;
            Database.Write(s => b = NewGoods(s, Mark, "乙"));
            var a = StoreFlowRows(out st, b);
            var get = Get("/Reports/StoreAccountReport.aspx");
            var html0 = Text(get);
            var fields = Form(html0);
            fields.RemoveAll(f => f.Key == Input(html0, "日期", 0) || f.Key == Input(html0, "日期", 1));
            fields.Add(Pair(Input(html0, "日期", 0), "2041-07-05")); fields.Add(Pair(Input(html0, "日期", 1), "2041-07-31"));
            fields.Add(Pair(Input(html0, "仓库"), st.ID.ToString())); fields.Add(Pair(Input(html0, "存货"), a.ID.ToString())); fields.Add(Pair(Input(html0, "存货"), b.ID.ToString()));
            var r = Post("/Reports/StoreAccountReport.aspx", fields.Concat(new[] { Pair("btnQuery", "查询") }));
            Assert.Equal(200, r.Status);
            var grid = Table(Text(r));
            Assert.Equal(new[] { "日期", "货位", "批号", "摘要", "增加辅单位", "增加主单位", "减少辅单位", "减少主单位" }, grid[0].Take(8).ToArray());
            Assert.Equal("余额主单位期初:10", Regex.Replace(grid[0][9], "\\.0+$", ""));
            Assert.Equal(new[] { "2041-07-10", "5.00", "0.00", "15.00" }, new[] { grid[1][0], grid[1][5], grid[1][7], grid[1][9] });
            Assert.Equal(new[] { "2041-07-20", "0.00", "3.00", "12.00" }, new[] { grid[2][0], grid[2][5], grid[2][7], grid[2][9] });
            Assert.Equal(new[] { "合计", "5.00", "3.00", "12.00" }, new[] { grid[3][0], grid[3][5], grid[3][7], grid[3][9] });
            // With no goods chosen, 下一帐本 steps through the goods by ID up to the last one, made here.
            Goods last = null;
            Database.Write(s => last = NewGoods(s, Mark, "末"));
            var page = Text(Post("/Reports/StoreAccountReport.aspx", Form(html0).Concat(new[] { Pair("btnQuery", "查询") })));
            string next;
            while ((next = Regex.Match(page, "<input[^>]*value=\"下一帐本\"[^>]*>").Value) != "" && !next.Contains("disabled"))
                page = Text(Post("/Reports/StoreAccountReport.aspx", Form(page).Concat(new[] { Pair(Attr(next, "name"), "下一帐本") })));
            Assert.Equal(Mark + "末", Regex.Match(page, "存货:</td><td><span>([^<]*)<").Groups[1].Value);
        }

        /// <summary>
        /// 动态货龄分析: the balance of 甲 up to the cut-off 2041-07-15 is 10 + 5 = 15 (the −3 of 07-20 comes after); the age
        /// bands count the days from the production date to the cut-off.
        /// </summary>
        [Fact]
        public void DynamicStoreDaysSumsBalanceToCutOff()
        {
            Store st;
            var a = StoreFlowRows(out st);
            var html = Query("/Reports/SaleDynamicStoreDaysAnalyse_/SaleDynamicStoreDaysAnalyse.aspx", In("截止日期", "2041-07-15", "仓库", st.ID.ToString(), "存货", a.ID.ToString()), "Goods_Name", "数量");
            var grid = Table(html);
            Assert.Equal(new[] { "存货名称", "数量" }, grid[0]);
            Assert.Equal(new[] { Mark + "甲", "15" }, new[] { grid[1][0], Num(grid[1][1]) });
            // 丙, made 2041-06-01, is 44 days old at the cut-off: its 6 fall in the bands 0 and over and 31 ~ 60.
            Goods c = null;
            Database.Write(s => { c = NewGoods(s, Mark, "丙"); Movement(s, st, c, null, 0, new DateTime(2041, 6, 1), 6m, new DateTime(2041, 6, 1)); });
            var ages = Table(Query("/Reports/SaleDynamicStoreDaysAnalyse_/SaleDynamicStoreDaysAnalyse.aspx", In("截止日期", "2041-07-15", "仓库", st.ID.ToString(), "存货", c.ID.ToString()), "Goods_Name", "各货龄段数量"));
            Assert.Equal(new[] { "存货名称", "0天以上(含)", "31天以下", "31~60天", "61~90天", "91~120天", "121~180天", "180天以上" }, ages[0]);
            Assert.Equal(new[] { Mark + "丙", "6.00", "", "6.00", "", "", "", "" }, ages[1]);
        }

        /// <summary>
        /// 可用库存分析: 20 of 甲 in stock in the warehouse, 6 on an unchecked sale out-store bill of it (a checked one of 4
        /// does not count); pending in: unchecked finished goods-in 3, transfer-in 2, other goods-in 7; pending out: unchecked
        /// order 1, checked order with nothing out 5 (one with goods out does not count), unchecked transfer-out 8, other
        /// out 9: current 20, available 20 + 12 − 29 = 3.
        /// </summary>
        [Fact]
        public void CanUsedStoreSubtractsPendingOut()
        {
            Goods a = null; Store st = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                st = new Store { Name = Mark + "库", Code = Mark };
                s.Insert(st);
                s.Insert(new StoreDetail { Store_ID = st.ID, Goods_ID = a.ID, MainUnitNum = 20m, SecondaryUnit1Num = 2m });
                foreach (var x in new[] { Tuple.Create(单据状态.未审核, 6m), Tuple.Create(单据状态.已审核, 4m) })
                {
                    var b = new SaleOutStore { BillState = x.Item1, Store_ID = st.ID };
                    s.Insert(b);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item2, SecondaryUnit1Num = 0m });
                }
                var gi = new GoodsInStore { BillState = 单据状态.未审核, Store_ID = st.ID }; s.Insert(gi);
                s.Insert(new GoodsInStore_Detail { GoodsInStore_ID = gi.ID, Goods_ID = a.ID, MainUnitNum = 3m });
                var ti = new TransferIn { BillState = 单据状态.未审核, InStore_ID = st.ID }; s.Insert(ti);
                s.Insert(new TransferIn_Detail { TransferIn_ID = ti.ID, Goods_ID = a.ID, MainUnitNum = 2m });
                var oi = new OtherInStore { BillState = 单据状态.未审核, Store_ID = st.ID }; s.Insert(oi);
                s.Insert(new OtherInStore_Detail { OtherInStore_ID = oi.ID, Goods_ID = a.ID, MainUnitNum = 7m });
                foreach (var x in new[] { Tuple.Create(单据状态.未审核, 0m, 1m), Tuple.Create(单据状态.已审核, 0m, 5m), Tuple.Create(单据状态.已审核, 1m, 50m) })
                {
                    var o = new Order { BillState = x.Item1, OutStore_ID = st.ID, AlreadyOutStoreNum = x.Item2 }; s.Insert(o);
                    s.Insert(new Order_Detail { Order_ID = o.ID, Goods_ID = a.ID, MainUnitNum = x.Item3 });
                }
                var to = new TransferOut { BillState = 单据状态.未审核, OutStore_ID = st.ID }; s.Insert(to);
                s.Insert(new TransferOut_Detail { TransferOut_ID = to.ID, Goods_ID = a.ID, MainUnitNum = 8m });
                var oo = new OtherOutStore { BillState = 单据状态.未审核, Store_ID = st.ID }; s.Insert(oo);
                s.Insert(new OtherOutStore_Detail { OtherOutStore_ID = oo.ID, Goods_ID = a.ID, MainUnitNum = 9m });
            });
            var html = Query("/Reports/CanUsedStoreAnalyse.aspx", In("仓库", st.ID.ToString(), "存货ID", a.ID.ToString()), "Goods_Name", "当前库存数量", "当前可用库存数量", "未审核成品入库单数量", "未审核调入单数量",
                "未审核其他入库单数量", "未审核销售订单数量", "已审核未转出库销售订单数量", "未审核销售出库单数量", "未审核调出单数量", "未审核其他出库单数量");
            Assert.Equal("存货名称|当前库存数量|当前可用库存数量|待入库未审核成品入库单数量|待入库未审核调入单数量|待入库未审核其他入库单数量|待出库未审核销售订单数量|待出库已审核未转出库销售订单数量|待出库未审核销售出库单数量|待出库未审核调出单数量|待出库未审核其他出库单数量\n"
                + Mark + "甲|20.00|3.00|3.00|2.00|7.00|1.00|5.00|6.00|8.00|9.00\n合计|20.00|3.00|3.00|2.00|7.00|1.00|5.00|6.00|8.00|9.00", Grid(html));
        }

        /// <summary>
        /// 调入分析: an inner transfer of 10 of 甲 out of one warehouse, 8 received by a checked transfer-in on 2041-08-05:
        /// out 10, in 8, difference 2.
        /// </summary>
        [Fact]
        public void TransferInShowsOutInAndDifference()
        {
            Goods a = null; Store from = null, to = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                from = new Store { Name = Mark + "出库", Code = Mark + "o" }; to = new Store { Name = Mark + "入库", Code = Mark + "i" };
                s.Insert(from); s.Insert(to);
                var t = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = from.ID, InStore_ID = to.ID, TransferDate = new DateTime(2041, 8, 1) };
                s.Insert(t);
                var d = new TransferOut_Detail { TransferOut_ID = t.ID, Goods_ID = a.ID, MainUnitNum = 10m, SecondaryUnit1Num = 1m };
                s.Insert(d);
                var tin = new TransferIn { BillState = 单据状态.已审核, InStore_ID = to.ID, TransferOut_ID = t.ID, TransferDate = new DateTime(2041, 8, 5) };
                s.Insert(tin);
                s.Insert(new TransferIn_Detail { TransferIn_ID = tin.ID, TransferOut_Detail_ID = d.ID, Goods_ID = a.ID, MainUnitNum = 8m, SecondaryUnit1Num = 1m });
            });
            var html = Query("/Reports/SaleTransferInAnalyse.aspx", In("调出时间#0", "", "调出时间#1", "", "调入时间#0", "2041-08-01", "调入时间#1", "2041-08-31", "存货ID", a.ID.ToString()), "Goods_Name", "OutStore_Name", "MainUnitNum", "TransferInMainUnitNum", "Differ");
            var grid = Table(html);
            Assert.Equal(new[] { "调出仓库名称", "存货名称", "数量", "调入数量", "差异数量" }, grid[0]);
            Assert.Equal(new[] { Mark + "出库", Mark + "甲", "10.00", "8.00", "2.00" }, grid[1]);
            Assert.Equal(3, grid.Count);
        }

        /// <summary>
        /// A checked stock declaration of an accounting unit on 2041-09-01: 甲 30 in stock + 5 finished; its warehouse has
        /// an unchecked sale out-store bill of 7 and a checked one of 4 loaded after the declaration: total 35, pending
        /// out 7, already out 4, available 35 − 7 − 4 = 24.
        /// </summary>
        private static Goods DeclaredRows(out FendaVan.WPFFrameworks.AccountingUnit unit)
        {
            Goods a = null; FendaVan.WPFFrameworks.AccountingUnit u = null;
            Database.Write(s =>
            {
                a = NewGoods(s, Mark, "甲");
                u = new FendaVan.WPFFrameworks.AccountingUnit { Name = Mark + "单位" };
                s.Insert(u);
                var st = new Store { Name = Mark + "库", Code = Mark, AccountingUnit_ID = u.ID };
                s.Insert(st);
                var d = new StorageDeclare { BillState = 单据状态.已审核, AccountingUnit_ID = u.ID, Declare_Time = new DateTime(2041, 9, 1) };
                s.Insert(d);
                s.Insert(new StorageDeclare_Detail { StorageDeclare_ID = d.ID, Goods_ID = a.ID, StoreMainUnitNum = 30m, ProduceFinishNum = 5m });
                foreach (var x in new[] { Tuple.Create(单据状态.未审核, 7m), Tuple.Create(单据状态.已审核, 4m) })
                {
                    var b = new SaleOutStore { BillState = x.Item1, Store_ID = st.ID, LoadTime = new DateTime(2041, 9, 2) };
                    s.Insert(b);
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = b.ID, Goods_ID = a.ID, MainUnitNum = x.Item2 });
                }
            });
            unit = u;
            return a;
        }

        /// <summary>可用库存二维查询 (库存申报 rows above): 甲's available 24 in total, in the units' sum and in the unit's own column.</summary>
        [Fact]
        public void CanUsedStore2DGivesColumnPerUnit()
        {
            FendaVan.WPFFrameworks.AccountingUnit u;
            var a = DeclaredRows(out u);
            var html = Query("/Reports/CanUsedStore/CanUsedStoreReport.aspx", In("会计单位", u.ID.ToString(), "存货ID", a.ID.ToString()), "总可用库存", "显示会计单位可用库存合计");
            Assert.Equal("存货编号|存货名称|总可用库存|显示会计单位可用库存合计|" + Mark + "单位\n" + Mark + "-甲|" + Mark + "甲|24.00|24.00|24.00\n合计||24.00|24.00|24.00", Grid(html));
        }

        /// <summary>
        /// 未发货客户统计 for October 2041: 甲 was last loaded on 10-03 (inside, left out); 乙 was last loaded on 08-15
        /// (a checked bill; an unchecked one of 10-20 does not count), so 乙 is listed with 上次发货日期 2041-08-15.
        /// </summary>
        [Fact]
        public void UnLoadGoodsListsBuyersWithoutLoadInPeriod()
        {
            Buyer a = null, b = null;
            Database.Write(s =>
            {
                a = new Buyer { Name = Mark + "甲", Code = Mark + "1", Available = true };
                b = new Buyer { Name = Mark + "乙", Code = Mark + "2", Available = true };
                s.Insert(a); s.Insert(b);
                foreach (var x in new[] { Tuple.Create(a, 单据状态.已审核, 10, 3), Tuple.Create(b, 单据状态.已审核, 8, 15), Tuple.Create(b, 单据状态.未审核, 10, 20) })
                    s.Insert(new SaleOutStore { Buyer_ID = x.Item1.ID, BillState = x.Item2, LoadTime = new DateTime(2041, x.Item3, x.Item4) });
            });
            var html = Query("/Reports/UnLoadGoodsStatistic_/UnLoadGoodsStatistic.aspx", In("日期#0", "2041-10-01", "日期#1", "2041-10-31", "购货客户", a.ID + "," + b.ID), "Buyer_Name");
            // 发货间隔时间: from 2041-08-15 to the period's start 2041-10-01 is 47 days.
            Assert.Equal("购货客户名称|上次发货日期|上次发货金额|发货间隔时间\n" + Mark + "乙|2041-08-15||47", Grid(html));
        }
    }
}
