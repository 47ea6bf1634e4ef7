// Stand-in for the vendor's web application: listens on 127.0.0.1, sets the database up for the
// plug-ins beside it, and hands every request to ASP.NET running in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Hosting;

namespace Host
{
    public static class Program
    {
        /// <summary>Usage: mono Host.exe [port] [--user NAME] [--roles ROLE,ROLE|*]; ERP_DB names the database.</summary>
        public static int Main(string[] args)
        {
            var port = 8080;
            var user = "admin";
            var roles = "*";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--user" && i + 1 < args.Length) user = args[++i];
                else if (args[i] == "--roles" && i + 1 < args.Length) roles = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else port = int.Parse(args[i]);
            }
            string log;
            var worker = StartWorker(AppDomain.CurrentDomain.BaseDirectory, Forks.EnterpriseServices.DomainObjects2.Dmo.ConnectionString, user, roles, out log);
            Console.WriteLine(log);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                var ctx = listener.GetContext();
                try { Serve(worker, ctx); }
                catch (Exception e) { Console.Error.WriteLine(e); try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { } }
            }
        }

        private static void Serve(WebWorker worker, HttpListenerContext ctx)
        {
            var req = new RequestData
            {
                Method = ctx.Request.HttpMethod,
                Path = ctx.Request.Url.AbsolutePath,
                Query = ctx.Request.Url.Query.TrimStart('?'),
                Headers = ctx.Request.Headers.AllKeys.Select(k => new[] { k, ctx.Request.Headers[k] }).ToArray(),
            };
            using (var ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); req.Body = ms.ToArray(); }
            var res = worker.Process(req);
            ctx.Response.StatusCode = res.Status;
            foreach (var h in res.Headers)
            {
                if (string.Equals(h[0], "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                if (string.Equals(h[0], "Content-Type", StringComparison.OrdinalIgnoreCase)) ctx.Response.ContentType = h[1];
                else ctx.Response.AddHeader(h[0], h[1]);
            }
            ctx.Response.ContentLength64 = res.Body.Length;
            ctx.Response.OutputStream.Write(res.Body, 0, res.Body.Length);
            ctx.Response.Close();
        }

        /// <summary>
        /// ASP.NET in an application domain of its own over the site made from dir (see PrepareSite), with the database
        /// set up and the user signed in; log tells what was done.
        /// </summary>
        public static WebWorker StartWorker(string dir, string connectionString, string user, string roles, out string log)
        {
            var worker = (WebWorker)ApplicationHost.CreateApplicationHost(typeof(WebWorker), "/", PrepareSite(dir));
            log = worker.Start(connectionString, user, roles);
            return worker;
        }

        /// <summary>
        /// The web site folder dir/site: bin/ with this program and the plug-ins beside it, and the files of dir/web (web.config,
        /// markup); only files that differ are copied, so another host's site from the same build stays loaded.
        /// </summary>
        public static string PrepareSite(string dir)
        {
            var site = Path.Combine(dir, "site");
            var bin = Path.Combine(site, "bin");
            Directory.CreateDirectory(bin);
            foreach (var f in Directory.GetFiles(dir).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe")))
                CopyChanged(f, Path.Combine(bin, Path.GetFileName(f)));
            var web = Path.Combine(dir, "web");
            if (Directory.Exists(web))
                foreach (var f in Directory.GetFiles(web, "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(site, f.Substring(web.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    CopyChanged(f, target);
                }
            return site;
        }

        /// <summary>Copies the file unless the target holds the same bytes: ASP.NET unloads a running site whose files are rewritten.</summary>
        private static void CopyChanged(string from, string to)
        {
            if (!File.Exists(to) || !File.ReadAllBytes(from).SequenceEqual(File.ReadAllBytes(to))) File.Copy(from, to, true);
        }
    }

    [Serializable]
    public class RequestData
    {
        public string Method, Path, Query;
        public string[][] Headers;
        public byte[] Body;
    }

    [Serializable]
    public class ResponseData
    {
        public int Status = 200;
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body = new byte[0];
    }
}
