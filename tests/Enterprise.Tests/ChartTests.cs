/*
 * Checks the sale and average-price chart pages and the chart-preset list, editor and BL against
 * rows each test writes through Database.Write. Each test uses a random mark prefix, so its names
 * stay apart from other tests' rows in the one database that the "db" collection shares. The pages
 * are driven through this class's WebWorker: a GET, then form posts that set __EVENTTARGET (and
 * __EVENTARGUMENT where needed) to follow post-back links, each built from the previous response's
 * form. Chart values are read back from the SVG tooltips.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Host;
using QUASALIA.Report.BL;
using QUASALIA.Report.BO;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// Part 005's chart pages (销量曲线, 均价曲线) over sale out-store rows put in by hand, and the chart presets
    /// (曲线图预设条件 list and editor, ChartDefineSet_Catalog34BL).
    /// </summary>
    [Collection("db")]
    public class ChartTests : IDisposable
    {
        /// <summary>
        /// Belongs to this test instance and is released in Dispose; every request below goes
        /// through it.
        /// </summary>
        private readonly WebWorker worker;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts its own worker over the
        /// shared Database fixture.
        /// </summary>
        public ChartTests(Database db) { worker = Browser.Start(db); }

        public void Dispose() { worker.ReleaseConnections(); }

        /// <summary>
        /// Builds the request itself so that a raw query string can go with the path, with no
        /// headers and an empty body.
        /// </summary>
        private ResponseData GetQ(string path, string query)
        {
            return worker.Process(new RequestData { Method = "GET", Path = path, Query = query, Headers = new string[0][], Body = new byte[0] });
        }

        /// <summary>
        /// Two product lines (A, B) of the test, a saved query set with one line per product line, and three checked
        /// out-store bills of last year (an unchecked one and a checked one not yet loaded are left out): 5 March A 1500 (15000 元) and B 800 (12000 元),
        /// 20 March A 500 (6000 元), 10 July B 2000 (24000 元). Returns the set's ID and the two line names.
        /// </summary>
        private static long SeedLines(string mark, int year)
        {
            // Set inside the lambda because Write returns nothing.
            long setId = 0;
            Database.Write(s =>
            {
                var lineA = new Catalog { Code = mark + "A", Name = mark + "A", Kind = 34 };
                var lineB = new Catalog { Code = mark + "B", Name = mark + "B", Kind = 34 };
                s.Insert(lineA);
                s.Insert(lineB);
                // Goods reach their product line through Catalog34_ID, the same field the query
                // set's conditions filter on.
                var a = new Goods { Code = mark + "-a", Name = mark + "a", Catalog34_ID = lineA.ID };
                var b = new Goods { Code = mark + "-b", Name = mark + "b", Catalog34_ID = lineB.ID };
                s.Insert(a);
                s.Insert(b);
                // A null t gives a bill with no load time; check picks the checked or unchecked
                // state.
                Func<DateTime?, bool, SaleOutStore> head = (t, check) =>
                {
                    var o = new SaleOutStore { BillState = check ? 单据状态.已审核 : 单据状态.未审核, LoadTime = t };
                    s.Insert(o);
                    return o;
                };
                Action<SaleOutStore, Goods, decimal, decimal> line = (o, g, num, money) =>
                    s.Insert(new SaleOutStore_Detail { SaleOutStore_ID = o.ID, Goods_ID = g.ID, MainUnitNum = num, Money = money });
                // s1 carries both A and B lines, so 5 March has a point on each chart line.
                var s1 = head(new DateTime(year, 3, 5, 9, 0, 0), true);
                line(s1, a, 1500m, 15000m);
                line(s1, b, 800m, 12000m);
                line(head(new DateTime(year, 3, 20, 23, 30, 0), true), a, 500m, 6000m);
                line(head(new DateTime(year, 7, 10, 8, 0, 0), true), b, 2000m, 24000m);
                // The very large quantities would stand out in every expected series if either of
                // these bills were counted, e.g. 9999 would add about 10 tonnes.
                line(head(new DateTime(year, 3, 5, 9, 0, 0), false), a, 9999m, 99990m);
                line(head(null, true), a, 7777m, 77770m);

                // Ties the set to the SendMsgOutStore_View type; the child rows hang off it
                // through ParentID.
                var type = DmoTypeIDAttribute.GetID(typeof(SendMsgOutStore_View));
                var set = new FixedQueriesSet { DmoTypeID = type, Name = mark };
                s.Insert(set);
                foreach (var c in new[] { lineA, lineB })
                    s.Insert(new FixedQueriesSet
                    {
                        DmoTypeID = type, ParentID = set.ID, Name = c.Name,
                        Set = "<And><Condition Field=\"Catalog34_ID\" Operator=\"=\" Value=\"" + c.ID + "\" Type=\"Int64\" /></And>",
                    });
                // Each child row is named after its product line, which is why the chart's line
                // names are mark + "A" and mark + "B".
                setId = set.ID;
            });
            return setId;
        }

        /// <summary>
        /// Returns the control name from __doPostBack('name', …) in the anchor whose text is
        /// linkText. The quote may be rendered as &amp;#39;, and [^'&amp;]+ stops at either form.
        /// </summary>
        private static string PostBackTarget(string html, string linkText)
        {
            var m = Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]+)(?:'|&#39;)[^>]*>" + Regex.Escape(linkText) + "</a>");
            Assert.True(m.Success, "no link " + linkText);
            return m.Groups[1].Value;
        }

        /// <summary>The chart's points by line name: the tooltips "line:value" in x order.</summary>
        private static Dictionary<string, List<decimal>> Points(string html)
        {
            // Looks only inside the first svg element; Singleline lets . cross line breaks, and
            // the lazy match ends at the first </svg>.
            var svg = Regex.Match(html, "<svg.*?</svg>", RegexOptions.Singleline).Value;
            // The title is split at its first colon. Values are parsed with the invariant culture,
            // so "0.8" reads the same on any machine, and they keep document order within each
            // group.
            return Regex.Matches(svg, "<title>([^<:]*):([^<]*)</title>").Cast<Match>()
                .GroupBy(m => WebUtility.HtmlDecode(m.Groups[1].Value))
                .ToDictionary(g => g.Key, g => g.Select(m => decimal.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)).ToList());
        }

        /// <summary>Opens the chart, picks the test's query set and last year, then March of that year.</summary>
        private Tuple<string, string> Chart(string page, long setId, int year)
        {
            var first = Get(page);
            Assert.Equal(200, first.Status);
            var html = Text(first);
            // Finds the select whose options include setId; the negative lookahead keeps the match
            // inside one select element. Group 1 is that select's name.
            var viewer = Regex.Match(html, "<select name=\"([^\"]+)\"[^>]*>(?:(?!</select>).)*value=\"" + setId + "\"", RegexOptions.Singleline).Groups[1].Value;
            Assert.NotEqual("", viewer);
            // Removes the viewer and event-target keys before adding the new values, so each is
            // posted once.
            var fields = Form(html).Where(f => f.Key != viewer && f.Key != "__EVENTTARGET").ToList();
            fields.Add(Pair(viewer, setId.ToString()));
            fields.Add(Pair("__EVENTTARGET", PostBackTarget(html, year + "年")));
            var yearResp = Post(page, fields);
            Assert.Equal(200, yearResp.Status);
            var yearHtml = Text(yearResp);

            // Built from the year page's response, so the month post carries on from the state
            // left by the year post.
            fields = Form(yearHtml).Where(f => f.Key != "__EVENTTARGET").ToList();
            fields.Add(Pair("__EVENTTARGET", PostBackTarget(yearHtml, "3月")));
            var monthResp = Post(page, fields);
            Assert.Equal(200, monthResp.Status);
            return Tuple.Create(yearHtml, Text(monthResp));
        }

        /// <summary>
        /// x is 1-based: Series(12, At(3, 2m)) gives twelve zeros with v[2] = 2. A repeated x keeps
        /// the last value.
        /// </summary>
        private static decimal[] Series(int count, params KeyValuePair<int, decimal>[] at)
        {
            var v = new decimal[count];
            foreach (var p in at) v[p.Key - 1] = p.Value;
            return v;
        }

        private static KeyValuePair<int, decimal> At(int x, decimal v) { return new KeyValuePair<int, decimal>(x, v); }

        /// <summary>Tonnes per month and per day of March, one line per product line (unchecked bill left out).</summary>
        [Fact]
        public void SaleChartPlotsTonnesPerProductLine()
        {
            var mark = "SC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Every seeded bill falls in this year, and the page's link text is year + "年".
            int year = DateTime.Today.Year - 1;
            var setId = SeedLines(mark, year);
            var r = Chart("/ChartReport/SaleChartReport_/SaleChartReport.aspx", setId, year);

            Assert.Contains(year + "年销量曲线", r.Item1);
            var months = Points(r.Item1);
            Assert.Equal(new[] { mark + "A", mark + "B" }, months.Keys.OrderBy(k => k).ToArray());
            // MainUnitNum is in kg: A in March is 1500 + 500 = 2000 kg, so 2 t. B is 800 kg (0.8
            // t) in March and 2000 kg (2 t) in July.
            Assert.Equal(Series(12, At(3, 2m)), months[mark + "A"]);
            Assert.Equal(Series(12, At(3, 0.8m), At(7, 2m)), months[mark + "B"]);
            Assert.Contains(mark + "A销量(吨)", r.Item1);

            Assert.Contains(year + "年3月销量曲线", r.Item2);
            var days = Points(r.Item2);
            // The 23:30 bill still counts on day 20.
            Assert.Equal(Series(31, At(5, 1.5m), At(20, 0.5m)), days[mark + "A"]);
            Assert.Equal(Series(31, At(5, 0.8m)), days[mark + "B"]);
        }

        /// <summary>Σ money × 1000 ÷ Σ tonnes-in-kg = 元 per tonne; A March (15000 + 6000) × 1000 ÷ 2000 = 10500.</summary>
        [Fact]
        public void AvgPriceChartPlotsYuanPerTonne()
        {
            var mark = "AP" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int year = DateTime.Today.Year - 1;
            var setId = SeedLines(mark, year);
            var r = Chart("/ChartReport/AvgPriceReport_/AvgPriceReport.aspx", setId, year);

            Assert.Contains(year + "年均价曲线", r.Item1);
            var months = Points(r.Item1);
            // B: March 12000 × 1000 ÷ 800 = 15000, July 24000 × 1000 ÷ 2000 = 12000.
            Assert.Equal(Series(12, At(3, 10500m)), months[mark + "A"]);
            Assert.Equal(Series(12, At(3, 15000m), At(7, 12000m)), months[mark + "B"]);
            Assert.Contains(mark + "B均价(元/吨)", r.Item1);

            // Item2 is the March page.
            var days = Points(r.Item2);
            // A day 5: 15000 × 1000 ÷ 1500 = 10000; day 20: 6000 × 1000 ÷ 500 = 12000. B day 5:
            // 12000 × 1000 ÷ 800 = 15000.
            Assert.Equal(Series(31, At(5, 10000m), At(20, 12000m)), days[mark + "A"]);
            Assert.Equal(Series(31, At(5, 15000m)), days[mark + "B"]);
        }

        /// <summary>The list offers 鸡线, 鸭线, 熟食; each link opens the editor of that kind.</summary>
        [Fact]
        public void PresetListLinksOpenTheEditor()
        {
            var list = Text(Get("/Operations/ChartDefineSet_/ChartDefineSetList.aspx"));
            Assert.Contains("<title>曲线图预设条件</title>", list);
            foreach (var kind in new[] { "鸡线", "鸭线", "熟食" })
            {
                // Group 1 is the editor path and group 2 its query string, which are passed
                // separately to GetQ.
                var m = Regex.Match(list, "window\\.open\\((?:'|&#39;)([^'&]+)\\?([^'&]+)(?:'|&#39;)[^>]*>" + kind + "</a>");
                Assert.True(m.Success, kind);
                Assert.Equal("/Operations/ChartDefineSet_/ChartDefineSetEdit.aspx", m.Groups[1].Value);
                var editor = GetQ(m.Groups[1].Value, m.Groups[2].Value);
                Assert.Equal(200, editor.Status);
                Assert.Matches("<h2 class=\"pagetitle\">\\s*" + kind + "\\s*</h2>", Text(editor));
            }
        }

        /// <summary>
        /// Two product lines picked, one of them deleted from the grid, saved (保存成功); the saved preset is what the
        /// editor shows when opened again. Without a name the editor refuses (链接错误).
        /// </summary>
        [Fact]
        public void PresetEditorSavesChosenProductLines()
        {
            var mark = "PE" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var ids = new long[3];
            Database.Write(s =>
            {
                // Only the first two lines are picked later; the third stays as an unpicked
                // option.
                for (int i = 0; i < 3; i++) { var c = new Catalog { Code = mark + i, Name = mark + "线" + i, Kind = 34 }; s.Insert(c); ids[i] = c.ID; }
            });
            const string page = "/Operations/ChartDefineSet_/ChartDefineSetEdit.aspx";
            var query = "name=" + WebUtility.UrlEncode(mark);
            var html = Text(GetQ(page, query));
            // The name of the multi-select box that lists the product lines.
            var box = Regex.Match(html, "<select id=\"[^\"]+\" name=\"([^\"]+)\" multiple=").Groups[1].Value;
            // Full-width spaces are stripped before matching, so padding inside the option text
            // does not break the check.
            Assert.Contains(">" + mark + "线1</option>", html.Replace("　", ""));

            // Both IDs go under the same key, as a browser posts a multi-select.
            var fields = Form(html).Where(f => f.Key != box).ToList();
            fields.Add(Pair(box, ids[0].ToString()));
            fields.Add(Pair(box, ids[1].ToString()));
            html = Text(PostQ(page, query, fields));
            // Row 0 of the table is the header; column 1 holds the line name.
            Assert.Equal(new[] { mark + "线0", mark + "线1" }, Table(html).Skip(1).Select(r => r[1]).ToArray());

            fields = Form(html).Where(f => f.Key != "__EVENTTARGET" && f.Key != "__EVENTARGUMENT").ToList();
            // The argument del:0 targets the grid's first row, 线0, leaving only 线1.
            var del = Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]+)(?:'|&#39;),(?:'|&#39;)del:0(?:'|&#39;)\\)");
            fields.Add(Pair("__EVENTTARGET", del.Groups[1].Value));
            fields.Add(Pair("__EVENTARGUMENT", "del:0"));
            html = Text(PostQ(page, query, fields));
            Assert.Equal(new[] { mark + "线1" }, Table(html).Skip(1).Select(r => r[1]).ToArray());

            // The submit button's name is looked up, then posted with its caption as its value, as
            // a browser posts a clicked button.
            var save = Regex.Match(html, "<input type=\"submit\" name=\"([^\"]+)\" value=\"保存\"").Groups[1].Value;
            html = Text(PostQ(page, query, Form(html).Concat(new[] { Pair(save, "保存") })));
            Assert.Contains("alert('保存成功')", html);

            var again = Table(Text(GetQ(page, query)));
            // A fresh GET with the same name shows one saved row: its ID, then its name.
            Assert.Equal(new[] { ids[1].ToString(), mark + "线1" }, again.Skip(1).Single().Take(2).ToArray());
            var refused = GetQ(page, "");
            Assert.Equal(500, refused.Status);
            Assert.Contains("链接错误", Text(refused));
        }

        private ResponseData PostQ(string path, string query, IEnumerable<KeyValuePair<string, string>> fields)
        {
            // Keys and values are URL-encoded and joined with &; Content-Length is the byte length
            // of the UTF-8 body.
            var body = System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
            return worker.Process(new RequestData
            {
                Method = "POST", Path = path, Query = query, Body = body,
                Headers = new[] { new[] { "Content-Type", "application/x-www-form-urlencoded" }, new[] { "Content-Length", body.Length.ToString() } },
            });
        }

        /// <summary>A preset row inserted through the BL loads back with its product line's name looked up.</summary>
        [Fact]
        public void PresetBLInsertsAndLoadsRow()
        {
            var mark = "PB" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var line = new Catalog { Code = mark, Name = mark + "线", Kind = 34 };
            Database.Write(s => s.Insert(line));
            var row = new ChartDefineSet_Catalog34 { Kind = mark, Catalog34_ID = line.ID };
            // Insert fills row.ID, which Load then uses to read the row back.
            var bl = BIFactory.Create<IChartDefineSet_Catalog34BL>();
            bl.Insert(row);
            Assert.NotEqual(0, row.ID);
            var loaded = bl.Load(row.ID);
            Assert.Equal(mark, loaded.Kind);
            Assert.Equal(line.ID, loaded.Catalog34_ID);
            Assert.Equal(mark + "线", loaded.Catalog34_Name);
        }
    }
}
