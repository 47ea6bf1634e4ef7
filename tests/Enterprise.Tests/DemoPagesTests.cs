using System;
using System.Linq;
using System.Text.RegularExpressions;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// The demo multi-level reports of part 005 over rows put in by hand: bills created in the current year (the pages'
    /// fixed condition) with goods under a class tree of their own, found by drilling down.
    /// </summary>
    [Collection("db")]
    public class DemoPagesTests : IDisposable
    {
        private readonly WebWorker worker;
        public DemoPagesTests(Database db) { worker = Browser.Start(db); }
        public void Dispose() { worker.ReleaseConnections(); }

        private class Seed { public string Mark; public GoodsClass P, C1, C2; public Goods G1, G2, G3; public Dept D1, D2; }

        /// <summary>
        /// Class P with children C1 (goods 甲, 丙) and C2 (goods 乙). February of this year: 甲 3 / 30 and 丙 4 / 8 in dept
        /// D1, 乙 2 / 50 in dept D2; March: 甲 1 / 10 (D2); 30 December of last year: 甲 100 / 1000 (D1), before the condition.
        /// </summary>
        private static Seed Make()
        {
            var x = new Seed { Mark = "DM" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            int y = DateTime.Now.Year;
            Database.Write(s =>
            {
                var w = AnalyseWorld.Create(s, x.Mark);
                x.P = Node(s, new GoodsClass { Name = x.Mark + "P" });
                x.C1 = w.Child(s, x.P, x.Mark + "C1");
                x.C2 = w.Child(s, x.P, x.Mark + "C2");
                x.G1 = w.Goods(s, x.Mark + "1", x.Mark + "甲", x.C1);
                x.G2 = w.Goods(s, x.Mark + "2", x.Mark + "乙", x.C2);
                x.G3 = w.Goods(s, x.Mark + "3", x.Mark + "丙", x.C1);
                x.D1 = Node(s, new Dept { Name = x.Mark + "部一" });
                x.D2 = Node(s, new Dept { Name = x.Mark + "部二" });
                w.Bill(s, x.D1, new DateTime(y, 2, 5), AnalyseWorld.Line(x.G1, 3m, 30m), AnalyseWorld.Line(x.G3, 4m, 8m));
                w.Bill(s, x.D2, new DateTime(y, 2, 20), AnalyseWorld.Line(x.G2, 2m, 50m));
                w.Bill(s, x.D2, new DateTime(y, 3, 2), AnalyseWorld.Line(x.G1, 1m, 10m));
                w.Bill(s, x.D1, new DateTime(y - 1, 12, 30), AnalyseWorld.Line(x.G1, 100m, 1000m));
            });
            return x;
        }

        /// <summary>Follows the level link shown as the text (a post-back of the page).</summary>
        private static string Open(string page, string html, string text)
        {
            var m = Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]+)(?:'|&#39;),(?:'|&#39;)(open:\\d+)(?:'|&#39;)\\)\">" + Regex.Escape(text) + "</a>");
            Assert.True(m.Success, "no link " + text + " in " + Grid(html));
            var fields = Form(html).Where(f => f.Key != "__EVENTTARGET" && f.Key != "__EVENTARGUMENT").ToList();
            fields.Add(Pair("__EVENTTARGET", m.Groups[1].Value));
            fields.Add(Pair("__EVENTARGUMENT", m.Groups[2].Value));
            var r = Post(page, fields);
            Assert.Equal(200, r.Status);
            return Text(r);
        }

        private static string Month(int m) { return DateTime.Now.Year + "年" + m.ToString("00") + "月"; }

        /// <summary>
        /// 报表一: months of this year only (last December's row is left out); February → class P (3 + 4 + 2 = 9,
        /// 30 + 8 + 50 = 88) → C1 7 / 38, C2 2 / 50 → goods of C1 with their codes.
        /// </summary>
        [Fact]
        public void Report1DrillsFromMonthToGoods()
        {
            var x = Make();
            const string page = "/Demo/Report/AccountBill/Report1.aspx";
            var get = Get(page);
            Assert.Equal(200, get.Status);
            var months = Text(get);
            Assert.Equal(new[] { "月份", "数量", "金额" }, Table(months)[0]);
            Assert.Contains(Table(months), r => r[0] == Month(2));
            Assert.Contains(Table(months), r => r[0] == Month(3));
            Assert.DoesNotContain(Table(months), r => r[0] == (DateTime.Now.Year - 1) + "年12月");

            var classes = Open(page, months, Month(2));
            Assert.Equal(new[] { x.P.Name, "9.00", "88.00" }, Table(classes).Single(r => r[0] == x.P.Name));
            var subs = Open(page, classes, x.P.Name);
            Assert.Equal(new[] { "存货分类二|数量|金额", x.C1.Name + "|7.00|38.00", x.C2.Name + "|2.00|50.00", "合计|9.00|88.00" }, Table(subs).Select(r => string.Join("|", r)));
            var goods = Open(page, subs, x.C1.Name);
            Assert.Equal(new[] { "存货名称|存货编码|数量|金额", x.G1.Name + "|" + x.G1.Code + "|3.00|30.00", x.G3.Name + "|" + x.G3.Code + "|4.00|8.00", "合计||7.00|38.00" },
                Table(goods).Select(r => string.Join("|", r)));
        }

        /// <summary>
        /// 报表二: the same rows with departments as column groups: February → P → C1 all in D1 (7 / 38), C2 in D2
        /// (2 / 50); the goods of C1 under D1 only.
        /// </summary>
        [Fact]
        public void Report2SplitsQuantitiesByDepartment()
        {
            var x = Make();
            const string page = "/Demo/Report/AccountBill/Report2.aspx";
            var get = Get(page);
            Assert.Equal(200, get.Status);
            var subs = Open(page, Open(page, Text(get), Month(2)), x.P.Name);
            Assert.Equal(new[] { "存货分类二|" + x.D1.Name + "|" + x.D2.Name, "数量|金额|数量|金额",
                x.C1.Name + "|7.00|38.00||", x.C2.Name + "|||2.00|50.00", "合计|7.00|38.00|2.00|50.00" }, Table(subs).Select(r => string.Join("|", r)));
            var goods = Open(page, subs, x.C1.Name);
            Assert.Equal(new[] { "存货|" + x.D1.Name, "数量|金额", x.G1.Name + "|3.00|30.00", x.G3.Name + "|4.00|8.00", "合计|7.00|38.00" },
                Table(goods).Select(r => string.Join("|", r)));
        }
    }
}
