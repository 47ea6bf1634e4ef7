// Stand-in for the vendor's web application, inside the ASP.NET application domain: loads the
// plug-ins, sets the database up, signs the configured user in and runs requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Hosting;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Install;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace Host
{
    public class WebWorker : MarshalByRefObject
    {
        /// <summary>
        /// Returning null gives the object an unlimited remoting lease, so the proxy that Program
        /// holds in the default domain does not expire between requests.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        /// <summary>Loads the plug-in assemblies of the bin folder and sets everything up; returns what was done.</summary>
        public string Start(string connectionString, string user, string roles)
        {
            Dmo.ConnectionString = connectionString;
            LoadPlugins(Path.Combine(HttpRuntime.AppDomainAppPath, "bin"));
            var log = new StringWriter();
            Installer.Setup(log);
            SignIn(user, roles);
            log.Write("Signed in as " + user + " with roles " + roles);
            return log.ToString();
        }

        /// <summary>The plug-in assemblies: the product's and the customer's parts.</summary>
        public static void LoadPlugins(string dir)
        {
            // Only assemblies named QUASALIA.* and FendaVan.Sale.dll are added as plug-ins. Any
            // other DLL in bin stays out of PluginManager.
            foreach (var f in Directory.GetFiles(dir, "*.dll").Where(f => Path.GetFileName(f).StartsWith("QUASALIA.") || Path.GetFileName(f) == "FendaVan.Sale.dll"))
                PluginManager.Current.Add(Assembly.Load(AssemblyName.GetAssemblyName(f)));
        }

        /// <summary>Sign-in stand-in: the configured user (created when missing) holds the configured roles.</summary>
        public static void SignIn(string name, string roles)
        {
            using (var tc = new TransactionContext())
            {
                var q = new DmoQuery(typeof(WpfUser));
                q.Where.Conditions.Add(DQCondition.EQ("Name", name));
                var user = (WpfUser)tc.Session.ExecuteScalar(q);
                // Nothing is checked here, such as a password. Any name given is signed in, and a
                // user who is not in the database is inserted and committed first.
                if (user == null) { user = new WpfUser { Name = name }; tc.Session.Insert(user); }
                tc.Commit();
                BLContext.User = user;
            }
            // Roles are split on commas, trimmed, and empty entries are dropped. "*" gives {"*"},
            // "a, ,b" gives {"a","b"}, and an empty string gives no roles.
            BLContext.Roles = new HashSet<string>(roles.Split(',').Select(r => r.Trim()).Where(r => r.Length > 0));
        }

        /// <summary>Signs another user in (the sign-in stand-in), e.g. one without a page's role.</summary>
        public void SignInAs(string user, string roles) { SignIn(user, roles); }

        /// <summary>Closes the pooled database connections of this application domain (so the database can be dropped).</summary>
        public void ReleaseConnections() { Npgsql.NpgsqlConnection.ClearAllPools(); }

        public ResponseData Process(RequestData req)
        {
            var res = new ResponseData();
            var wr = new WorkerRequest(req, res);
            HttpRuntime.ProcessRequest(wr);
            wr.Done.WaitOne(TimeSpan.FromMinutes(10));
            res.Body = wr.Output.ToArray();
            return res;
        }
    }

    /// <summary>One request handed to ASP.NET, its response captured.</summary>
    internal class WorkerRequest : SimpleWorkerRequest
    {
        private readonly RequestData req;
        private readonly ResponseData res;
        public readonly MemoryStream Output = new MemoryStream();
        public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

        public WorkerRequest(RequestData req, ResponseData res) : base(req.Path.TrimStart('/'), req.Query, TextWriter.Null)
        {
            this.req = req;
            this.res = res;
        }

        private string Header(string name)
        {
            var h = req.Headers.FirstOrDefault(x => string.Equals(x[0], name, StringComparison.OrdinalIgnoreCase));
            return h == null ? null : h[1];
        }

        public override string GetHttpVerbName() { return req.Method; }
        public override string GetUriPath() { return req.Path; }
        public override string GetFilePath() { return req.Path; }
        public override string GetPathInfo() { return ""; }
        public override string GetFilePathTranslated() { return Path.Combine(GetAppPathTranslated(), req.Path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar)); }
        public override string GetRawUrl() { return req.Path + (string.IsNullOrEmpty(req.Query) ? "" : "?" + req.Query); }
        public override string GetKnownRequestHeader(int index) { return Header(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return Header(name); }
        public override string[][] GetUnknownRequestHeaders() { return req.Headers; }
        public override byte[] GetPreloadedEntityBody() { return req.Body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int GetPreloadedEntityBodyLength() { return req.Body.Length; }
        public override int GetTotalEntityBodyLength() { return req.Body.Length; }
        /// <summary>
        /// Always returns 0 because IsEntireEntityBodyIsPreloaded is true and the whole body is
        /// already handed over by GetPreloadedEntityBody.
        /// </summary>
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        public override void SendStatus(int statusCode, string statusDescription) { res.Status = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { res.Headers.Add(new[] { GetKnownResponseHeaderName(index), value }); }
        public override void SendUnknownResponseHeader(string name, string value) { res.Headers.Add(new[] { name, value }); }
        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }
        public override void SendResponseFromMemory(IntPtr data, int length)
        {
            var buf = new byte[length];
            System.Runtime.InteropServices.Marshal.Copy(data, buf, 0, length);
            Output.Write(buf, 0, length);
        }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var f = File.OpenRead(filename)) { f.Seek(offset, SeekOrigin.Begin); var b = new byte[length]; f.Read(b, 0, b.Length); Output.Write(b, 0, b.Length); }
        }
        public override void EndOfRequest() { Done.Set(); }
    }

    /// <summary>Maps URLs to the plug-ins' page classes; "/" lists them by caption.</summary>
    public class PageHandlerFactory : IHttpHandlerFactory
    {
        private static readonly string[] Roots = { "FendaVan.Web.Pages.", "QUASALIA.Web.Pages." };

        /// <summary>Each page class of the loaded plug-ins by its URL.</summary>
        public static IDictionary<string, Type> Pages
        {
            get
            {
                var map = new SortedDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (var t in PluginManager.Current.Types.Where(t => typeof(System.Web.UI.Page).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition))
                {
                    var root = Roots.FirstOrDefault(r => t.FullName.StartsWith(r));
                    if (root != null) map["/" + t.FullName.Substring(root.Length).Replace('.', '/') + ".aspx"] = t;
                }
                return map;
            }
        }

        public static string CaptionOf(Type t)
        {
            try
            {
                var p = t.GetProperty("Caption", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var v = p == null ? null : p.GetValue(Activator.CreateInstance(t, true)) as string;
                if (!string.IsNullOrEmpty(v)) return v;
            }
            catch (Exception) { }
            return t.Name;
        }

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            var path = context.Request.Path;
            if (path == "/" || path.Equals("/default.aspx", StringComparison.OrdinalIgnoreCase)) return new IndexHandler();
            if (File.Exists(pathTranslated) && pathTranslated.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
                return System.Web.UI.PageParser.GetCompiledPageInstance(url, pathTranslated, context);
            Type page;
            if (Pages.TryGetValue(path, out page)) return (IHttpHandler)Activator.CreateInstance(page, true);
            throw new HttpException(404, "Not found: " + path);
        }

        public void ReleaseHandler(IHttpHandler handler) { }
    }

    /// <summary>
    /// The start page: every page of the loaded plug-ins, by caption, with its link. Pages that only open from another
    /// page (the drill-down pages of a simple report, an XEdit page of an XList page) are listed with the page that
    /// opens them.
    /// </summary>
    public class IndexHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        /// <summary>The pages of the same folder that open the page; none when it opens by itself.</summary>
        public static IList<KeyValuePair<string, Type>> OpenedFrom(Type page, IDictionary<string, Type> pages)
        {
            var siblings = pages.Where(p => p.Value != page && p.Value.Namespace == page.Namespace).ToList();
            if (typeof(FendaVan.Web.Pages.Reports.SimpleReportDetailBase).IsAssignableFrom(page))
                return siblings.Where(p => typeof(FendaVan.Web.Pages.Reports.SimpleReport).IsAssignableFrom(p.Value)).ToList();
            if (page.Name.EndsWith("Edit"))
                return siblings.Where(p => p.Value.Name == page.Name.Substring(0, page.Name.Length - 4) + "List").ToList();
            return new List<KeyValuePair<string, Type>>();
        }

        public void ProcessRequest(HttpContext context)
        {
            var pages = PageHandlerFactory.Pages;
            var sb = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Pages</title></head><body><h1>Pages</h1><ul>");
            var inner = new StringBuilder();
            foreach (var p in pages)
            {
                var caption = HttpUtility.HtmlEncode(PageHandlerFactory.CaptionOf(p.Value));
                var from = OpenedFrom(p.Value, pages);
                if (from.Count == 0) { sb.AppendFormat("<li><a href=\"{0}\">{1}</a></li>", HttpUtility.HtmlAttributeEncode(p.Key), caption); continue; }
                inner.AppendFormat("<li>{0} <small>{1}</small> — 由 {2} 打开</li>", caption, HttpUtility.HtmlEncode(p.Key),
                    string.Join("、", from.Select(f => string.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(f.Key), HttpUtility.HtmlEncode(PageHandlerFactory.CaptionOf(f.Value))))));
            }
            sb.Append("</ul>");
            if (inner.Length > 0) sb.Append("<h2>从其他页面打开</h2><ul>").Append(inner).Append("</ul>");
            sb.Append("</body></html>");
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.Write(sb.ToString());
        }
    }
}
