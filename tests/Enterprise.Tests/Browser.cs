using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Host;
using Xunit;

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
    }
}
