using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// Work done outside a page request, tried through the pages that start it or show its result: the stock-flow watch
    /// (rebuilt by the ReSync button of StoreFlowSumReport2, which shows its MongoDB collection, kept in a folder of this
    /// run), the unit-sale cache task ("更新缓存" of UnitSaleReport and its drill-down pages) and the queued report of
    /// SaleDFGridReportPage (its message links ~/Tools/QueueReportView.aspx).
    /// </summary>
    [Collection("db")]
    public class BackgroundTests : IDisposable
    {
        private static readonly string MongoDir = Path.Combine(Path.GetTempPath(), "mongo-test-" + Guid.NewGuid().ToString("N"));
        private readonly WebWorker worker;

        public BackgroundTests(Database db)
        {
            Environment.SetEnvironmentVariable("MONGO_STANDIN_DIR", MongoDir);
            worker = Browser.Start(db);
        }

        public void Dispose() { worker.ReleaseConnections(); }

        /// <summary>The page's HTML, after checking it came with status 200 (else the error page is shown).</summary>
        private static string Ok(ResponseData r)
        {
            Assert.True(r.Status == 200, r.Status + ": " + Text(r));
            return Text(r);
        }

        /// <summary>The submit button with that caption: its name.</summary>
        private static string Button(string html, string caption)
        {
            return Regex.Match(html, "<input type=\"submit\" name=\"([^\"]+)\" value=\"" + Regex.Escape(caption) + "\"").Groups[1].Value;
        }

        /// <summary>
        /// Stock rows of two goods in two stores: goods 1 in store A gets 10 in and then 5 in and 3 out on 2041-05-06 (two
        /// rows the same day), 7 in in store B that day; goods 2 gets 4 out in store A on 2041-05-07. After ReSync the
        /// page shows one row per goods, store and day: 15 / 3, 7 / 0 and 0 / 4.
        /// </summary>
        [Fact]
        public void StockFlowWatchSumsStockRowsPerGoodsAndStore()
        {
            var mark = "SF" + Guid.NewGuid().ToString("N").Substring(0, 10);
            long g1 = 0, g2 = 0, a = 0, b = 0;
            Database.Write(s =>
            {
                var goods1 = new Goods { Code = mark + "-1", Name = mark + "甲" };
                var goods2 = new Goods { Code = mark + "-2", Name = mark + "乙" };
                var storeA = new Store { Code = mark + "-A", Name = mark + "仓A" };
                var storeB = new Store { Code = mark + "-B", Name = mark + "仓B" };
                s.Insert(goods1); s.Insert(goods2); s.Insert(storeA); s.Insert(storeB);
                g1 = goods1.ID; g2 = goods2.ID; a = storeA.ID; b = storeB.ID;
                Action<long, long, DateTime, decimal, decimal> row = (g, st, t, inc, dec) => s.Insert(new OutInStoreDetail
                {
                    Goods_ID = g, Store_ID = st, BillTime = t, DmoTypeID = 1,
                    MainUnitIncrease = inc, MainUnitReduce = dec, SecondaryUnit1Increase = inc / 2, SecondaryUnit1Reduce = dec / 2,
                });
                row(g1, a, new DateTime(2041, 5, 6, 9, 0, 0), 10m, 0m);
                row(g1, a, new DateTime(2041, 5, 6, 15, 30, 0), 5m, 3m);
                row(g1, b, new DateTime(2041, 5, 6, 11, 0, 0), 7m, 0m);
                row(g2, a, new DateTime(2041, 5, 7, 8, 0, 0), 0m, 4m);
            });

            const string page = "/Reports/StoreFlowSumReport2.aspx";
            var first = Get(page);
            var html = Ok(first);
            var resync = Post(page, Form(html).Concat(new[] { Pair(Button(html, "ReSync"), "ReSync") }));
            Ok(resync);

            var rows = new List<string[]>();
            html = Text(Get(page));
            while (true)
            {
                var grid = Table(html);
                rows.AddRange(grid.Skip(1));
                var next = Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]+)(?:'|&#39;),(?:'|&#39;)(page:\\d+)(?:'|&#39;)\\)[^>]*>下一页</a>");
                if (!next.Success) break;
                var fields = Form(html).Where(f => f.Key != "__EVENTTARGET" && f.Key != "__EVENTARGUMENT").ToList();
                fields.Add(Pair("__EVENTTARGET", next.Groups[1].Value));
                fields.Add(Pair("__EVENTARGUMENT", next.Groups[2].Value));
                html = Text(Post(page, fields));
            }
            var ids = new[] { g1, g2 }.Select(x => x.ToString()).ToList();
            var mine = rows.Where(r => ids.Contains(r[1])).Select(r => string.Join("|", r)).OrderBy(x => x, StringComparer.Ordinal).ToList();
            Assert.Equal(new[]
            {
                "2041-05-06|" + g1 + "|" + a + "|15|3",
                "2041-05-06|" + g1 + "|" + b + "|7|0",
                "2041-05-07|" + g2 + "|" + a + "|0|4",
            }.OrderBy(x => x, StringComparer.Ordinal), mine);
        }

        /// <summary>A tree node that is its own ancestor at every level (so every TreeDeepN join finds it).</summary>
        private static T Node<T>(IDmoSession s, string name) where T : TreeBaseInfo, new()
        {
            var n = new T { Name = name, Depth = 1 };
            s.Insert(n);
            for (int i = 1; i <= 8; i++) typeof(TreeBaseInfo).GetProperty("TreeDeep" + i + "ID").SetValue(n, n.ID);
            s.Update(n);
            return n;
        }

        /// <summary>The url of the link in the cell of the column with that header in the row starting with rowKey.</summary>
        private static string Link(string html, string header, string rowKey, string folder)
        {
            var table = Regex.Match(html, "<table class=\"datagrid\">(.*?)</table>", RegexOptions.Singleline).Groups[1].Value;
            var rows = Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => Regex.Matches(r.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline).Cast<Match>().Select(c => c.Groups[1].Value).ToArray()).ToList();
            var col = rows[0].Select(h => System.Net.WebUtility.HtmlDecode(Regex.Replace(h, "<[^>]+>", "")).Trim()).ToList().IndexOf(header);
            var row = rows.Skip(1).First(r => System.Net.WebUtility.HtmlDecode(Regex.Replace(r[0], "<[^>]+>", "")).Trim() == rowKey);
            return folder + System.Net.WebUtility.HtmlDecode(Regex.Match(row[col], "href=\"([^\"]+)\"").Groups[1].Value);
        }

        /// <summary>GET (no fields) or POST of a url with its query string.</summary>
        private string Open(string url, IEnumerable<KeyValuePair<string, string>> fields = null)
        {
            var q = url.IndexOf('?');
            var body = fields == null ? new byte[0] : System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => System.Net.WebUtility.UrlEncode(f.Key) + "=" + System.Net.WebUtility.UrlEncode(f.Value))));
            return Ok(worker.Process(new RequestData
            {
                Method = fields == null ? "GET" : "POST", Path = q < 0 ? url : url.Substring(0, q), Query = q < 0 ? "" : url.Substring(q + 1), Body = body,
                Headers = fields == null ? new string[0][] : new[] { new[] { "Content-Type", "application/x-www-form-urlencoded" }, new[] { "Content-Length", body.Length.ToString() } },
            }));
        }

        /// <summary>The rows of the page's grid below the header, each as "a|b|c".</summary>
        private static List<string> Rows(string html) { return Table(html).Skip(1).Select(r => string.Join("|", r)).ToList(); }

        /// <summary>
        /// Two bills of 2061-03-05 (EntryTime 09:00 and 15:00): customer 1 buys goods A 10 for 120 and goods B 5 for 100,
        /// customer 2 buys goods A 20 for 200; 25% tax. "更新缓存" fills the cache from the view; the report by day then
        /// shows 35 / 420 / 12 (420 / 35) / 100.00% / 336 (420 / 1.25); its drill-down pages split it by customer and by
        /// goods.
        /// </summary>
        [Fact]
        public void UnitSaleCacheButtonFillsTheReportAndItsDetailPages()
        {
            var mark = "US" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string a = mark + "甲", b = mark + "乙", c1 = mark + "客户一", c2 = mark + "客户二";
            Database.Write(s =>
            {
                Func<string, Goods> goods = n =>
                {
                    var g = new Goods { Name = n, Code = n, TaxRate = 25m, GoodsClass_ID = Node<GoodsClass>(s, n + "类").ID, Catalog33_ID = Node<Catalog>(s, n + "牌").ID, Catalog34_ID = Node<Catalog>(s, n + "线").ID };
                    s.Insert(g);
                    return g;
                };
                Func<string, Buyer> buyer = n =>
                {
                    var x = new Buyer { Name = n, Code = n, Zone_ID = Node<Zone>(s, n + "区").ID, BuyerClass_ID = Node<BuyerClass>(s, n + "类").ID };
                    s.Insert(x);
                    return x;
                };
                var ga = goods(a); var gb = goods(b); var b1 = buyer(c1); var b2 = buyer(c2);
                var staff = new Staff { Name = mark + "员" }; s.Insert(staff);
                var unit = new AccountingUnit { Name = mark + "单位" }; s.Insert(unit);
                var store = new Store { Name = mark + "仓" }; s.Insert(store);
                var car = new Car { Name = mark + "车" }; s.Insert(car);
                var dept = Node<Dept>(s, mark + "部");
                var price = new BasePrice();
                price.Details.Add(new BasePrice_Detail { Goods_ID = ga.ID, Price = 1m });
                price.Details.Add(new BasePrice_Detail { Goods_ID = gb.ID, Price = 1m });
                s.Insert(price);
                var outStore = new SaleOutStore { BillState = 单据状态.已审核, SaleOutStoreType = 出库单类型.销售出库单, Store_ID = store.ID, Car_ID = car.ID, Staff_ID2 = staff.ID, Staff_ID3 = staff.ID };
                s.Insert(outStore);
                Action<Buyer, DateTime, Tuple<Goods, decimal, decimal, decimal>[]> bill = (x, t, lines) =>
                {
                    var ab = new AccountBill { BillState = 单据状态.已审核, Buyer_ID = x.ID, Dept_ID = dept.ID, Staff_ID = staff.ID, AccountingUnit_ID = unit.ID, EntryTime = t };
                    foreach (var l in lines)
                        ab.Details.Add(new AccountBill_Detail
                        {
                            Goods_ID = l.Item1.ID, SaleOutStore_ID = outStore.ID, SaleOutStoreType = 出库单类型.销售出库单, BasePrice_ID = price.ID,
                            UnitNum = l.Item2, Price = l.Item3, RebatedMoney = l.Item4,
                        });
                    s.Insert(ab);
                };
                bill(b1, new DateTime(2061, 3, 5, 9, 0, 0), new[] { Tuple.Create(ga, 10m, 12m, 120m), Tuple.Create(gb, 5m, 20m, 100m) });
                bill(b2, new DateTime(2061, 3, 5, 15, 0, 0), new[] { Tuple.Create(ga, 20m, 10m, 200m) });
            });

            const string folder = "/Reports/SaleAnalyseSimpleReport_/";
            var html = Ok(Get(folder + "UnitSaleReport.aspx"));
            html = Ok(Post(folder + "UnitSaleReport.aspx", Form(html).Concat(new[] { Pair("btnCache", "更新缓存") })));
            Assert.Matches("数据截止到：(</td><td>)?\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d", html);
            var fields = Form(html).Where(f => f.Key != "begin" && f.Key != "end").ToList();
            fields.Add(Pair("begin", "2061-03-05"));
            fields.Add(Pair("end", "2061-03-05"));
            html = Ok(Post(folder + "UnitSaleReport.aspx", fields.Concat(new[] { Pair("btnQuery", "查询") })));
            var sum = "合计|35.00||420.00||336.00|||";
            Assert.Equal(new[] { "日期", "销售数量", "销售均价", "销售金额", "金额%", "不含税金额", "销售成本", "期间费用", "价值贡献" }, Table(html)[0]);
            Assert.Equal(new[] { "2061-03-05|35.00|12.00|420.00|100.00|336.00|||", sum }, Rows(html));

            // By day → by customer (largest quantity first) → a customer by goods → a goods of that customer by day.
            var all = Open(Link(html, "日期", "2061-03-05", folder));
            Assert.Equal(new[] { c2 + "|20.00|10.00|200.00", c1 + "|15.00|14.67|220.00", "合计|35.00||420.00" }, Rows(all));
            var allGoods = Open(Link(all, "客户", c1, folder));
            Assert.Equal(new[] { a + "|10.00|12.00|120.00", b + "|5.00|20.00|100.00", "合计|15.00||220.00" }, Rows(allGoods));
            var buyerDate = Open(Link(allGoods, "存货", a, folder));
            Assert.Equal(new[] { c1 + "|2061-03-05|10.00|12.00|120.00", "合计||10.00||120.00" }, Rows(buyerDate));
            // The same day shown by goods → a goods by customer → a customer of that goods by day.
            var byGoods = Open(Link(html, "日期", "2061-03-05", folder), Form(all).Concat(new[] { Pair(Button(all, "以存货显示"), "以存货显示") }));
            Assert.Equal(new[] { a + "|30.00|10.67|320.00", b + "|5.00|20.00|100.00", "合计|35.00||420.00" }, Rows(byGoods));
            var allBuyer = Open(Link(byGoods, "存货", a, folder));
            Assert.Equal(new[] { c2 + "|20.00|10.00|200.00", c1 + "|10.00|12.00|120.00", "合计|30.00||320.00" }, Rows(allBuyer));
            var goodsDate = Open(Link(allBuyer, "客户", c1, folder));
            Assert.Equal(new[] { a + "|2061-03-05|10.00|12.00|120.00", "合计||10.00||120.00" }, Rows(goodsDate));
            // The measure columns open the quantity, price and amount per customer.
            Assert.Equal(new[] { c2 + "|20.00", c1 + "|15.00", "合计|35.00" }, Rows(Open(Link(html, "销售数量", "2061-03-05", folder))));
            Assert.Equal(new[] { c1 + "|14.67", c2 + "|10.00" }, Rows(Open(Link(html, "销售均价", "2061-03-05", folder))).OrderBy(x => x, StringComparer.Ordinal));
            Assert.Equal(new[] { c1 + "|220.00", c2 + "|200.00", "合计|420.00" }, Rows(Open(Link(html, "销售金额", "2061-03-05", folder))));
        }

        /// <summary>
        /// A queued report (SaleDFGridReportPage in all-data mode with QueueuTaskQuery; no project page derives from it,
        /// so the test gives one, served from an .aspx of the site): the query goes to the background, the user's
        /// message links the stored result, which shows both goods and the total 4 + 6 = 10.
        /// </summary>
        [Fact]
        public void QueuedReportFinishesAndOpensFromTheMessageLink()
        {
            var mark = "QR" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Database.Write(s =>
            {
                s.Insert(new Goods { Code = mark + "-1", Name = mark + "甲", ReferedPrice = 4m });
                s.Insert(new Goods { Code = mark + "-2", Name = mark + "乙", ReferedPrice = 6m });
            });
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site", "Tests");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "QueuedGoodsReport.aspx"), "<%@ Page Language=\"C#\" Inherits=\"Enterprise.Tests.QueuedGoodsReport\" %>\n");

            const string page = "/Tests/QueuedGoodsReport.aspx";
            var html = Open(page);
            var box = Regex.Match(html, "<input name=\"([^\"]+)\" type=\"text\"|<input type=\"text\" name=\"([^\"]+)\"");
            var boxName = box.Groups[1].Success ? box.Groups[1].Value : box.Groups[2].Value;
            var fields = Form(html).Where(f => f.Key != boxName).ToList();
            fields.Add(Pair(boxName, mark));
            fields.Add(Pair(Button(html, "开始查询"), "开始查询"));
            Assert.Contains("已提交到后台任务执行此查询", Open(page, fields));

            Match link = Match.Empty;
            for (int i = 0; i < 150 && !link.Success; i++)
            {
                if (i > 0) System.Threading.Thread.Sleep(200);
                link = Regex.Match(Open("/Tools/Messages.aspx"), "你提交的后台查询\\[后台存货查询\\]已完成,请<a [^>]*OpenFullScreen\\(&#39;([^&]+)&#39;\\)|你提交的后台查询\\[后台存货查询\\]已完成,请<a [^>]*OpenFullScreen\\('([^']+)'\\)");
            }
            Assert.True(link.Success, "no message");
            var view = Open(link.Groups[1].Success ? link.Groups[1].Value : link.Groups[2].Value);
            Assert.Contains("后台存货查询", view);
            Assert.Equal(new[] { mark + "-1|4.00", mark + "-2|6.00", "合计|10.00" }, Rows(view));
        }
    }

    /// <summary>A goods list on SaleDFGridReportPage that hands its query to the background queue.</summary>
    public class QueuedGoodsReport : FendaVan.Web.Pages.Reports.SaleDFGridReportPage
    {
        public QueuedGoodsReport() { QueueuTaskQuery = () => true; }

        protected override string Caption { get { return "后台存货查询"; } }

        protected override bool AllDataMode { get { return true; } }

        protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            mQueryContainer.RootType = typeof(Goods);
            vPanel.Add(mQueryContainer.Add(new System.Web.UI.WebControls.TextBox { ID = "goodsName" }, "Name"));
        }

        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            var dom = base.GetQueryDom();
            dom.Columns.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQSelectColumn.Field("Code"));
            dom.Columns.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQSelectColumn.Field("ReferedPrice"));
            dom.OrderBy.Expressions.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQOrderByExpression.Create("Code"));
            return dom;
        }

        protected override void InitShowAndSumColumns()
        {
            ColumnNames.Add("Code");
            ColumnNames.Add("ReferedPrice");
            SumColumnNames.Add("ReferedPrice");
        }
    }
}
