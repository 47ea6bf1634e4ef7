// Stand-in for the platform's pages of queued reports: ~/Tools/QueueReportView.aspx (the result a queued report
// stored, by its ID) and ~/Tools/Messages.aspx (the signed-in user's short messages, whose links open those results).
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.DFGrids;
using FendaVan.WebPluginFramework.Controls;

namespace FendaVan.WebPluginFramework.Tools
{
    /// <summary>The result a queued report stored with ViewStateUtil, by the ID in the url: its title and every row.</summary>
    public class QueueReportView : AppBasePage, IDFGridService
    {
        private ReportResult report;

        protected override string Caption { get { return "后台查询结果"; } }

        protected override void InitForm(HtmlForm form)
        {
            report = ViewStateUtil.Current.Load(Request.QueryString["ID"] ?? "") as ReportResult;
            if (report == null) throw new HttpException(404, "后台查询结果不存在。");
            form.Controls.Add(new PageTitle(report.Title));
            var grid = new DFGrid(this, null) { ID = "grid", AllowPaging = false };
            form.Controls.Add(grid);
            grid.DataBind();
        }

        public QueryResult GetData(QuerySettings settings) { return report.Result; }
    }

    /// <summary>The signed-in user's short messages (as sent, HTML), oldest first.</summary>
    public class Messages : AppBasePage
    {
        protected override string Caption { get { return "短消息"; } }

        protected override void InitForm(HtmlForm form)
        {
            form.Controls.Add(new PageTitle(Caption));
            form.Controls.Add(new LiteralControl("<script type=\"text/javascript\">function OpenFullScreen(url){window.open(url);}</script><ul class=\"messages\">"));
            foreach (var m in MessageUtil.MessagesOf(CurrentUser.Name)) form.Controls.Add(new LiteralControl("<li>" + m + "</li>"));
            form.Controls.Add(new LiteralControl("</ul>"));
        }
    }
}
