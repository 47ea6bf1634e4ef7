// Stand-in for the vendor's web plug-in framework pages (FendaVan.WebPluginFramework.*): the page base that builds
// its form in code and checks the page role, the signed-in user as pages see it, page attributes, title and export
// controls, queued tasks and the small messaging/url helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.DFGrids;
using FendaVan.WebPluginFramework.Security;

namespace FendaVan.WebPluginFramework
{
    /// <summary>The signed-in user as the pages see it (the host's sign-in stand-in: BLContext.User and BLContext.Roles).</summary>
    public class AppUser
    {
        public static AppUser Current { get { return new AppUser(); } }

        public string Name
        {
            get { try { return BLContext.User.Name ?? ""; } catch (InvalidOperationException) { return ""; } }
        }

        public long ID
        {
            get { try { return BLContext.User.ID; } catch (InvalidOperationException) { return 0; } }
        }

        /// <summary>The user's role scheme: "default" (head-office schemes such as "ho" are not used by the stand-in).</summary>
        public string RoleSchema { get { return "default"; } }

        /// <summary>Whether the user holds the role ("*" holds every role).</summary>
        public bool IsInRole(string role)
        {
            var roles = BLContext.Roles;
            return roles != null && (roles.Contains("*") || roles.Contains(role));
        }
    }

    /// <summary>
    /// Base of the platform's pages. The page has no markup: at Init it makes the html/head/body/form skeleton (or takes
    /// the form of its .aspx / master page), checks RoleName, then hands the form to InitForm to build the controls.
    /// </summary>
    public class AppBasePage : Page
    {
        private bool suppressRender;

        public AppBasePage() { EnableEventValidation = false; }

        /// <summary>The page's title: the title of its [PageDescription], else its class name.</summary>
        protected virtual string Caption
        {
            get
            {
                var d = (PageDescriptionAttribute)Attribute.GetCustomAttribute(GetType(), typeof(PageDescriptionAttribute));
                return d != null ? d.Title : GetType().Name;
            }
        }

        /// <summary>The role (below the plug-in) a user must hold to open the page; none when null or empty.</summary>
        protected virtual string RoleName { get { return null; } }

        /// <summary>The plug-in of the page: the second part of its assembly name (QUASALIA.Report.Web → Report).</summary>
        protected virtual string PluginName
        {
            get { var parts = GetType().Assembly.GetName().Name.Split('.'); return parts.Length > 1 ? parts[1] : parts[0]; }
        }

        protected AppUser CurrentUser { get { return AppUser.Current; } }

        /// <summary>Builds the page's controls into the form.</summary>
        protected virtual void InitForm(HtmlForm form) { }

        /// <summary>Refuses the request (HTTP 403) unless the user holds PluginName + "." + RoleName.</summary>
        protected virtual void CheckRole()
        {
            var role = RoleName;
            if (string.IsNullOrEmpty(role)) return;
            if (!CurrentUser.IsInRole(PluginName + "." + role)) throw new AppSecurityException(PluginName + "." + role);
        }

        public static T AddChild<T>(Control parent, T child) where T : Control
        {
            parent.Controls.Add(child);
            return child;
        }

        /// <summary>A page made from its class (no markup) takes its url as its virtual path, for ResolveUrl("~/…").</summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            if (string.IsNullOrEmpty(AppRelativeVirtualPath) && Context != null)
                AppRelativeVirtualPath = VirtualPathUtility.ToAppRelative(Request.Path);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            var form = PrepareForm();
            CheckRole();
            form.Controls.Add(new LiteralControl(PageStyle.Css));
            InitForm(form);
        }

        /// <summary>The form of the markup, or a new page skeleton with one.</summary>
        private HtmlForm PrepareForm()
        {
            var form = Form ?? Find<HtmlForm>(this);
            if (form != null)
            {
                if (string.IsNullOrEmpty(form.Action)) form.Action = Request.RawUrl;
                return form;
            }
            Controls.Add(new LiteralControl("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\" /><title>" + HttpUtility.HtmlEncode(Caption) + "</title></head><body>"));
            form = new HtmlForm { ID = "form1", Action = Request.RawUrl };
            Controls.Add(form);
            Controls.Add(new LiteralControl("</body></html>"));
            return form;
        }

        private static T Find<T>(Control c) where T : Control
        {
            foreach (Control child in c.Controls)
            {
                var t = child as T ?? Find<T>(child);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>A refused role ends the request with HTTP 403 and a short page saying so.</summary>
        public override void ProcessRequest(HttpContext context)
        {
            try { base.ProcessRequest(context); }
            catch (Exception e)
            {
                var denied = e;
                while (denied != null && !(denied is AppSecurityException)) denied = denied.InnerException;
                if (denied == null) throw;
                context.Response.Clear();
                context.Response.StatusCode = 403;
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>403</title></head><body><h2>"
                    + HttpUtility.HtmlEncode(denied.Message) + "</h2></body></html>");
            }
        }

        /// <summary>The response is a file written by the page (an export): the page itself is not rendered.</summary>
        internal void SuppressRender() { suppressRender = true; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!suppressRender) base.Render(writer);
        }
    }

    internal static class PageStyle
    {
        public const string Css = "<style type=\"text/css\">"
            + "body{font-family:sans-serif;font-size:13px}"
            + ".tabstrip a{display:inline-block;padding:4px 12px;border:1px solid #aaa;border-bottom:none;margin-right:2px;text-decoration:none;color:#333;background:#eee}"
            + ".tabstrip a.active{background:#fff;font-weight:bold}"
            + ".tabbody{border:1px solid #aaa;padding:8px}"
            + "table.datagrid{border-collapse:collapse}table.datagrid th,table.datagrid td{border:1px solid #999;padding:2px 6px}"
            + "table.datagrid th{background:#e8eef7}table.datagrid td.num{text-align:right}table.datagrid tr.sum td{font-weight:bold;background:#f6f6f6}"
            + ".label{display:inline-block}.pager{margin:4px 0}.pager .off{color:#999}h2.pagetitle{margin:4px 0 8px 0}"
            + "</style>";
    }

    /// <summary>Menu entry of a page.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PageDescriptionAttribute : Attribute
    {
        public PageDescriptionAttribute(string title) : this(title, true) { }
        public PageDescriptionAttribute(string title, bool showInMenu) { Title = title; ShowInMenu = showInMenu; }
        public string Title { get; private set; }
        public bool ShowInMenu { get; private set; }
    }

    /// <summary>The function (permission entry) a page provides.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PageFunctionAttribute : Attribute
    {
        public PageFunctionAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>Short messages to users (kept in memory by the stand-in).</summary>
    public static class MessageUtil
    {
        private static readonly List<KeyValuePair<string, string>> messages = new List<KeyValuePair<string, string>>();

        public static void SendShortMessage(string content, string user)
        {
            lock (messages) messages.Add(new KeyValuePair<string, string>(user, content));
        }

        public static IList<string> MessagesOf(string user)
        {
            lock (messages) return messages.Where(m => m.Key == user).Select(m => m.Value).ToList();
        }
    }

    /// <summary>Objects kept on the server under an id (e.g. results of queued reports).</summary>
    public class ViewStateUtil
    {
        private static readonly ViewStateUtil current = new ViewStateUtil();
        private readonly Dictionary<string, object> store = new Dictionary<string, object>();

        public static ViewStateUtil Current { get { return current; } }

        public string SaveToPersistenceMediumNotAspx(object value, string prefix)
        {
            var id = (prefix ?? "") + Guid.NewGuid().ToString("N");
            lock (store) store[id] = value;
            return id;
        }

        public object Load(string id)
        {
            lock (store) { object v; return store.TryGetValue(id, out v) ? v : null; }
        }
    }

    public static class WpfPageUrl
    {
        /// <summary>An app-relative url ("~/…") made absolute.</summary>
        public static string ToGlobal(string url)
        {
            if (url != null && url.StartsWith("~")) return VirtualPathUtility.ToAbsolute(url.Split('?')[0]) + (url.Contains("?") ? url.Substring(url.IndexOf('?')) : "");
            return url;
        }
    }
}

namespace FendaVan.WebPluginFramework.Security
{
    /// <summary>The user lacks the page's role: the request ends with HTTP 403.</summary>
    public class AppSecurityException : HttpException
    {
        public AppSecurityException() : base(403, "没有访问此页面的权限。") { }
        public AppSecurityException(string role) : base(403, "没有访问此页面的权限（需要角色 " + role + "）。") { }
    }
}

namespace FendaVan.WebPluginFramework.Controls
{
    /// <summary>The page's heading.</summary>
    public class PageTitle : WebControl
    {
        public PageTitle(string text) : base(HtmlTextWriterTag.H2) { Text = text; CssClass = "pagetitle"; }
        public string Text { get; set; }
        protected override void RenderContents(HtmlTextWriter writer) { writer.Write(HttpUtility.HtmlEncode(Text ?? "")); }
    }

    /// <summary>Saved query inputs of the user (not kept by the stand-in; renders nothing).</summary>
    public class InputStatesControlPanel : WebControl
    {
        public InputStatesControlPanel(VLayoutPanel inputs) : base(HtmlTextWriterTag.Div) { Inputs = inputs; }
        public VLayoutPanel Inputs { get; private set; }
        protected override void Render(HtmlTextWriter writer) { }
    }
}

namespace FendaVan.WebPluginFramework.Exports
{
    /// <summary>Something that writes a file as the response.</summary>
    public interface IExportSource
    {
        void Export(HttpResponse response);
    }

    /// <summary>Sends an export as the response to the current request.</summary>
    public class Exporter : WebControl
    {
        public Exporter() : base(HtmlTextWriterTag.Span) { }

        public void Export(IExportSource source)
        {
            source.Export((Page != null ? Page.Response : HttpContext.Current.Response));
        }

        protected override void Render(HtmlTextWriter writer) { }
    }

    /// <summary>Every row a grid service gives, as an Excel file.</summary>
    public class DFGridServiceExcelExporter : IExportSource
    {
        private readonly string fileName;
        private readonly IDFGridService service;

        public DFGridServiceExcelExporter(string fileName, IDFGridService service)
        {
            this.fileName = fileName;
            this.service = service;
        }

        public Func<QuerySettings> CreateQuerySettings { get; set; }

        public void Export(HttpResponse response)
        {
            var settings = CreateQuerySettings != null ? CreateQuerySettings() : new QuerySettings(Forks.EnterpriseServices.SqlDoms.SelectRange.All);
            var result = service.GetData(settings);
            var shown = service as IDFGridColumnsSource;
            ExcelFile.Write(response, fileName, GridModel.FromResult(result, shown == null ? null : shown.ShownColumns, shown == null ? null : shown.HeaderText));
        }
    }
}

namespace FendaVan.WebPluginFramework.Pages
{
    using FendaVan.WebControls2;
    using FendaVan.WebPluginFramework.Controls;

    /// <summary>Base of list pages: the query container, the tab view and the saved-inputs panel the derived page builds.</summary>
    public abstract class AllListPageBase : AppBasePage
    {
        protected QueryContainer mQueryContainer;
        protected ClientPageView mPageView;
        protected InputStatesControlPanel mInputStatesControlPanel;

        /// <summary>The panel to edit predefined queries (none in the stand-in).</summary>
        protected virtual Control CreatePredefinedQueryEditPanel() { return new PlaceHolder(); }

        /// <summary>Runs the query (wired by the derived page to its query button).</summary>
        protected virtual void StartQuery() { }
    }

    /// <summary>A page that draws its own form.</summary>
    public abstract class ServerPage : AppBasePage
    {
    }
}

namespace FendaVan.WebPluginFramework.QueueTasks
{
    /// <summary>Work run in the background.</summary>
    public interface ITask
    {
        string Name { get; }
        void Execute();
    }

    /// <summary>Runs queued tasks one after another on a background thread.</summary>
    public static class QueueTaskService
    {
        private static readonly object gate = new object();

        public static void Add(ITask task)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                lock (gate)
                {
                    try { task.Execute(); }
                    catch (Exception e) { Console.Error.WriteLine("Task " + task.Name + " failed: " + e); }
                }
            });
        }
    }
}
