using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// Pages as the host serves them: ASP.NET in an application domain of its own over the test database (started once
    /// per run), and a browser's GET and POST of a page's form. Test classes call worker.ReleaseConnections() in
    /// Dispose so that the shared database can be dropped at the end.
    /// </summary>
    public static class Browser
    {
        private static WebWorker worker;
        private static string workerDb;

        public static WebWorker Start(Database db)
        {
            if (workerDb != db.Name)
            {
                string log;
                worker = Program.StartWorker(AppDomain.CurrentDomain.BaseDirectory, Forks.EnterpriseServices.DomainObjects2.Dmo.ConnectionString, "webtester", "*", out log);
                workerDb = db.Name;
                Assert.DoesNotContain("error:", log);
            }
            worker.SignInAs("webtester", "*");
            return worker;
        }

        public static ResponseData Get(string path)
        {
            return worker.Process(new RequestData { Method = "GET", Path = path, Query = "", Headers = new string[0][], Body = new byte[0] });
        }

        public static ResponseData Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            var body = Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
            return worker.Process(new RequestData
            {
                Method = "POST", Path = path, Query = "", Body = body,
                Headers = new[] { new[] { "Content-Type", "application/x-www-form-urlencoded" }, new[] { "Content-Length", body.Length.ToString() } },
            });
        }

        public static string Text(ResponseData r) { return Encoding.UTF8.GetString(r.Body); }

        public static KeyValuePair<string, string> Pair(string k, string v) { return new KeyValuePair<string, string>(k, v); }

        public static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The fields a browser posts for the form as shown (no button): inputs, checked boxes, chosen options.</summary>
        public static List<KeyValuePair<string, string>> Form(string html)
        {
            var fields = new List<KeyValuePair<string, string>>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>"))
            {
                var type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
                var name = Attr(m.Value, "name");
                if (name == null || type == "submit" || type == "button") continue;
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked=")) continue;
                fields.Add(Pair(name, Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "")));
            }
            foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                var name = Attr(m.Groups[1].Value, "name");
                foreach (Match o in Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>"))
                    if (name != null && o.Value.Contains("selected=")) fields.Add(Pair(name, Attr(o.Value, "value") ?? ""));
            }
            return fields;
        }

        /// <summary>The cells of the first data table: the header row, then the rows.</summary>
        public static List<string[]> Table(string html)
        {
            var table = Regex.Match(html, "<table (class=\"datagrid\"|border=\"1\")>(.*?)</table>", RegexOptions.Singleline).Groups[2].Value;
            return Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => Regex.Matches(r.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim()).ToArray())
                .ToList();
        }

        public static List<string> Sorted(IEnumerable<string[]> rows) { return rows.Select(r => string.Join("|", r)).OrderBy(x => x, StringComparer.Ordinal).ToList(); }

        /// <summary>The first data table has the header and, in any order, the rows.</summary>
        public static void Rows(string html, string[] header, params string[][] rows)
        {
            var grid = Table(html);
            Assert.True(grid.Count > 0, "no grid: " + Regex.Match(html, "alert\\([^)]*\\)|exceptionMessage\">[^<]*").Value);
            Assert.Equal(header, grid[0]);
            Assert.Equal(Sorted(rows), Sorted(grid.Skip(1)));
        }

        /// <summary>A prefix made unique to the test, for codes and names that filters then find.</summary>
        public static string Mark(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        // Form helpers of the report-page tests.

        /// <summary>The name of the n-th input after the label (skipping filter boxes of choice lists).</summary>
        public static string Input(string html, string label, int n = 0)
        {
            var m = Regex.Match(html, "<span class=\"label\"[^>]*>" + Regex.Escape(label) + "</span>");
            Assert.True(m.Success, "no label " + label);
            return Regex.Matches(html.Substring(m.Index), "name=\"([^\"]+)\"").Cast<Match>().Select(x => x.Groups[1].Value)
                .Where(x => !x.EndsWith("$arg")).Distinct().ElementAt(n);
        }

        /// <summary>The name of the check box or radio button with the value.</summary>
        public static string Box(string html, string value)
        {
            var m = Regex.Match(html, "type=\"(checkbox|radio)\" name=\"([^\"]+)\" (checked=\"checked\" )?value=\"" + Regex.Escape(value) + "\"");
            Assert.True(m.Success, "no box " + value);
            return m.Groups[2].Value;
        }

        /// <summary>
        /// Opens the page, sets the inputs (label, or label#n for the n-th input after it) and ticks the boxes named by
        /// their values (unticking the other 显示字段), posts the query and returns the response text.
        /// </summary>
        public static string Query(string page, IDictionary<string, string> inputs, params string[] boxes)
        {
            var get = Get(page);
            Assert.Equal(200, get.Status);
            var html = Text(get);
            var fields = Form(html);
            foreach (var i in inputs)
            {
                var parts = i.Key.Split('#');
                var name = Input(html, parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 0);
                fields.RemoveAll(f => f.Key == name);
                foreach (var v in i.Value.Split(',')) fields.Add(Pair(name, v));
            }
            foreach (var b in boxes)
            {
                var name = Box(html, b);
                if (Regex.IsMatch(html, "type=\"radio\" name=\"" + Regex.Escape(name) + "\"")) fields.RemoveAll(f => f.Key == name);
                fields.Add(Pair(name, b));
            }
            var result = Post(page, fields.Concat(new[] { Pair("btnQuery", "查询") }));
            var text = Text(result);
            Assert.True(result.Status == 200, page + ": " + Regex.Match(text, "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value
                + " " + Regex.Match(text, "exceptionMessage\">(.*?)</h2>", RegexOptions.Singleline).Groups[1].Value.Trim()
                + " " + Regex.Match(text, "Exception stack trace:(.{0,600})", RegexOptions.Singleline).Groups[1].Value);
            return text;
        }

        public static Dictionary<string, string> In(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>A tree node (class, brand or product line) that is its own ancestor at every depth, so the views' left-joined levels all show its name.</summary>
        public static T Node<T>(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, T node) where T : FendaVan.WPFFrameworks.TreeBaseInfo
        {
            s.Insert(node);
            node.TreeDeep1ID = node.TreeDeep2ID = node.TreeDeep3ID = node.TreeDeep4ID = node.ID;
            node.TreeDeep5ID = node.TreeDeep6ID = node.TreeDeep7ID = node.TreeDeep8ID = node.ID;
            s.Update(node);
            return node;
        }

        /// <summary>The objects of an entity or view whose field equals the value, loaded as the ORM loads them.</summary>
        public static List<T> All<T>(string field, object value)
        {
            using (var tc = new Forks.EnterpriseServices.BusinessInterfaces.TransactionContext())
            {
                var q = new Forks.EnterpriseServices.DomainObjects2.DQuery.DmoQuery(typeof(T));
                q.Where.Conditions.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(field, value));
                return tc.Session.ExecuteList(q).Cast<T>().ToList();
            }
        }

        /// <summary>A goods with its class, brand and product line, named mark + name.</summary>
        public static FendaVan.Sale.BO.Goods NewGoods(Forks.EnterpriseServices.DomainObjects2.IDmoSession s, string mark, string name)
        {
            var gc = Node(s, new FendaVan.Sale.BO.GoodsClass { Name = mark + "类" + name });
            var c33 = Node(s, new FendaVan.WPFFrameworks.Catalog { Name = mark + "牌" + name });
            var c34 = Node(s, new FendaVan.WPFFrameworks.Catalog { Name = mark + "线" + name });
            var g = new FendaVan.Sale.BO.Goods { Code = mark + "-" + name, Name = mark + name, DisplayName = mark + " " + name, GoodsClass_ID = gc.ID, Catalog33_ID = c33.ID, Catalog34_ID = c34.ID, MainUnit = "kg", SecondaryUnit1 = "箱" };
            s.Insert(g);
            return g;
        }

        /// <summary>A number as shown, without trailing zeros after the point.</summary>
        public static string Num(string cell) { return decimal.Parse(cell).ToString("0.########"); }

        public static string Grid(string html) { return string.Join("\n", Table(html).Select(r => string.Join("|", r))); }

        /// <summary>Follows the post-back link shown as text (a grid's "下一页" …): the page's response, or null when the page shows no such link.</summary>
        public static string Follow(string url, string html, string text)
        {
            var link = Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]+)(?:'|&#39;),(?:'|&#39;)([^'&]*)(?:'|&#39;)\\)[^>]*>" + Regex.Escape(text) + "</a>");
            if (!link.Success) return null;
            var fields = Form(html).Where(f => f.Key != "__EVENTTARGET" && f.Key != "__EVENTARGUMENT").ToList();
            fields.Add(Pair("__EVENTTARGET", link.Groups[1].Value));
            fields.Add(Pair("__EVENTARGUMENT", link.Groups[2].Value));
            var r = Post(url, fields);
            Assert.Equal(200, r.Status);
            return Text(r);
        }
    }

    /// <summary>A page's form as GET shows it, with helpers to fill it the way a user does.</summary>
    public class PageForm
    {
        public readonly string Url, Html;
        public readonly List<KeyValuePair<string, string>> Fields;
        public PageForm(string url) : this(url, Text(Get(url))) { }
        public PageForm(string url, string html) { Url = url; Html = html; Fields = Form(html); }

        public List<string> Dates { get { return Regex.Matches(Html, "<input type=\"text\"[^>]*name=\"([^\"]+)\" class=\"date\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList(); } }

        public PageForm Set(string name, string value) { Fields.RemoveAll(f => f.Key == name); Fields.Add(Pair(name, value)); return this; }
        public PageForm Period(string from, string to) { var d = Dates; Set(d[0], from); return Set(d[1], to); }

        /// <summary>Picks the entry shown as text in the one choice box that lists it.</summary>
        public PageForm Choose(string text)
        {
            var m = Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline).Cast<Match>()
                .Select(s => new { Name = Attr(s.Groups[1].Value, "name"), Opt = Regex.Match(s.Groups[2].Value, "<option value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>") })
                .Single(x => x.Opt.Success);
            Fields.Add(Pair(m.Name, m.Opt.Groups[1].Value));
            return this;
        }

        /// <summary>Ticks (or with on = false, unticks) the check box whose value is given.</summary>
        public PageForm Tick(string value, bool on = true)
        {
            var name = Regex.Match(Html, "name=\"([^\"]+)\"( checked=\"checked\")? value=\"" + Regex.Escape(value) + "\"").Groups[1].Value;
            Assert.NotEqual("", name);
            Fields.RemoveAll(f => f.Key == name);
            if (on) Fields.Add(Pair(name, value));
            return this;
        }

        /// <summary>Sets the input after the label (label#n: the n-th) to the values, several for a multiple choice.</summary>
        public PageForm Fill(string label, params string[] values)
        {
            var parts = label.Split('#');
            var name = Input(Html, parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 0);
            Fields.RemoveAll(f => f.Key == name);
            foreach (var v in values) Fields.Add(Pair(name, v));
            return this;
        }

        /// <summary>Sets the from and to inputs after the label.</summary>
        public PageForm Range(string label, string from, string to) { return Fill(label, from).Fill(label + "#1", to); }

        /// <summary>Ticks exactly the check boxes of the values ("显示字段"), unticking the others of the first one's list.</summary>
        public PageForm Show(params string[] values)
        {
            var first = Box(Html, values[0]);
            var list = first.Substring(0, first.LastIndexOf('$') + 1);
            Fields.RemoveAll(f => f.Key.StartsWith(list) && Regex.IsMatch(f.Key.Substring(list.Length), "^\\d+$"));
            foreach (var v in values) Fields.Add(Pair(Box(Html, v), v));
            return this;
        }

        public virtual string Query()
        {
            var button = Regex.Match(Html, "<input type=\"submit\" name=\"([^\"]*btnQuery)\"").Groups[1].Value; // ctl00$btnQuery under the master page
            var r = Post(Url, Fields.Concat(new[] { Pair(button, "查询") }));
            Assert.Equal(200, r.Status);
            return Text(r);
        }
    }
}
