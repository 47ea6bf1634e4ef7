using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// Part 005's pages as the host serves them: ASP.NET in an application domain of its own over the test database, a
    /// browser's GET and POST of the page's form. GrossProfitAnalyse (销售毛利分析) is queried over rows put in by hand.
    /// </summary>
    [Collection("db")]
    public class WebTests : IDisposable
    {
        private const string Page = "/Reports/GrossProfitAnalyse.aspx";
        private const string Role = "Report.财务报表.销售毛利分析";
        private readonly WebWorker worker;

        public WebTests(Database db) { worker = Browser.Start(db); }

        /// <summary>
        /// Two goods lines of one checked account bill: 1000 at cost 10 × 60, and 500 less 10% (450) at cost 5 × 50; no
        /// tax. By goods: 1000 / 600 / 400 and 450 / 250 / 200, totals 1450 / 850 / 600; sales margin 600 / 1450 =
        /// 41.379%, cost margin 600 / 850 = 70.588%. The Excel export gives the same rows.
        /// </summary>
        [Fact]
        public void GrossProfitQueryShowsRowsTotalsAndMargins()
        {
            worker.SignInAs("webtester", "*");
            var mark = "GP" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Database.Write(s =>
            {
                var a = new Goods { Code = mark + "-A", Name = mark + "甲", DisplayName = mark + " 甲", TaxRate = 0m };
                var b = new Goods { Code = mark + "-B", Name = mark + "乙", DisplayName = mark + " 乙", TaxRate = 0m };
                s.Insert(a);
                s.Insert(b);
                var bill = new AccountBill { BillState = 单据状态.已审核, EntryTime = new DateTime(2031, 3, 7, 10, 0, 0) };
                s.Insert(bill);
                s.Insert(new AccountBill_Detail { AccountBill_ID = bill.ID, Goods_ID = a.ID, Money = 1000m, UnitNum = 10m, MainUnitNum = 10m, AvgCostPrice = 60m });
                s.Insert(new AccountBill_Detail { AccountBill_ID = bill.ID, Goods_ID = b.ID, Money = 500m, Rebate = 90m, UnitNum = 5m, MainUnitNum = 5m, AvgCostPrice = 50m });
            });

            var form = Get(Page);
            Assert.Equal(200, form.Status);
            var html = Text(form);
            var fields = Form(html);
            var dates = Regex.Matches(html, "<input type=\"text\"[^>]*name=\"([^\"]+)\" class=\"date\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            var name = Regex.Match(html, "<input type=\"text\" name=\"([^\"]+)\" class=\"text\"").Groups[1].Value; // 存货名称 (Goods_DisplayName)
            var goodsNameBox = Regex.Match(html, "name=\"([^\"]+)\" value=\"Goods_Name\"").Groups[1].Value;     // 显示字段: 存货名称
            fields.RemoveAll(f => dates.Contains(f.Key) || f.Key == name);
            fields.Add(Pair(dates[0], "2031-03-07"));
            fields.Add(Pair(dates[1], "2031-03-07"));
            fields.Add(Pair(name, mark));
            fields.Add(Pair(goodsNameBox, "Goods_Name"));

            var result = Post(Page, fields.Concat(new[] { Pair("btnQuery", "查询") }));
            Assert.Equal(200, result.Status);
            var resultHtml = Text(result);
            var expected = new[]
            {
                new[] { mark + "甲", "1000.00", "600.00", "400.00" },
                new[] { mark + "乙", "450.00", "250.00", "200.00" },
                new[] { "合计", "1450.00", "850.00", "600.00" },
            };
            var grid = Table(resultHtml);
            Assert.Equal(new[] { "存货名称", "折扣税后金额", "结转成本", "结转利润" }, grid[0]);
            Assert.Equal(Sorted(expected), Sorted(grid.Skip(1)));
            Assert.Equal("合计", grid.Last()[0]);
            Assert.Contains("<span class=\"label\">销售毛利率</span></td><td><span class=\"label\">41.379%</span>", resultHtml);
            Assert.Contains("<span class=\"label\">成本毛利率</span></td><td><span class=\"label\">70.588%</span>", resultHtml);

            var export = Post(Page, Form(resultHtml).Concat(new[] { Pair("btnExport", "导出Excel") }));
            Assert.Equal(200, export.Status);
            Assert.Contains(export.Headers, h => h[0] == "Content-Type" && h[1].StartsWith("application/vnd.ms-excel"));
            var sheet = Table(Text(export));
            Assert.Equal(grid[0], sheet[0]);
            Assert.Equal(Sorted(expected), Sorted(sheet.Skip(1)));
        }

        /// <summary>A user without the page's role is refused (403, naming the role); the role itself lets the user in.</summary>
        [Fact]
        public void GrossProfitRefusesUserWithoutRole()
        {
            try
            {
                worker.SignInAs("clerk", "Report.财务报表.帐龄分析");
                var refused = Get(Page);
                Assert.Equal(403, refused.Status);
                Assert.Contains(Role, Text(refused));
                Assert.DoesNotContain("btnQuery", Text(refused));

                worker.SignInAs("clerk", Role);
                var allowed = Get(Page);
                Assert.Equal(200, allowed.Status);
                Assert.Contains("btnQuery", Text(allowed));
            }
            finally { worker.SignInAs("webtester", "*"); }
        }

        /// <summary>The plug-in's pick lists Report_存货品牌 and Report_产品线: a brand and a product line of one name stem, each in its own list only.</summary>
        [Fact]
        public void BrandAndProductLineListsKeepToTheirKind()
        {
            var mark = Mark("BL");
            Database.Write(s =>
            {
                Node(s, new FendaVan.WPFFrameworks.Catalog { Code = mark + "B", Name = mark + "牌", Kind = 33 });
                Node(s, new FendaVan.WPFFrameworks.Catalog { Code = mark + "L", Name = mark + "线", Kind = 34 });
            });
            Func<string, string> list = kind => string.Join(",", FendaVan.WebControls2.ChoiceBoxSettings.GetWordPairs(kind, new FendaVan.WebControls2.ChoiceBoxArgument { InputArgument = mark }).Select(p => p.DisplayName.Trim()));
            Assert.Equal(mark + "牌", list(FendaVan.Web.Pages.Utils.Report_ChoiceBoxDataProvider.GOODBRAND));
            Assert.Equal(mark + "线", list(FendaVan.Web.Pages.Utils.Report_ChoiceBoxDataProvider.GOODLINE));
        }

        public void Dispose() { worker.ReleaseConnections(); }

    }
}
