/*
 * Shows a title and one link for each of three fixed preset kinds. Each link opens
 * ChartDefineSetEdit in a new window, moved to the corner and resized to the available screen,
 * with the kind passed as the URL-encoded name parameter.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Controls;
using FendaVan.WebControls2;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Operations.ChartDefineSet_
{
    [PageDescription("曲线图预设条件", false)]
    class ChartDefineSetList : AppBasePage
    {
        protected override void InitForm(HtmlForm form)
        {
            form.Controls.Add(new PageTitle("曲线图预设条件"));
            // These strings become the Kind values that the edit page uses to store and filter
            // rows.
            string[] arr = new string[] { "鸡线", "鸭线", "熟食" };
            TableLayoutPanel layout = new TableLayoutPanel(1, arr.Length);
            VLayoutPanel vpanel = new VLayoutPanel();
            form.Controls.Add(vpanel);
            vpanel.Add(layout);
            int count = 0;
            foreach (string s in arr)
            {
                LinkButton bt = new LinkButton();
                bt.Text = s;
                // Arguments are evaluated left to right, so the first link passes 0 and 1, the
                // second 1 and 2, and so on.
                layout.Add(0, 1, count, count += 1, bt);
                string url = "~/Operations/ChartDefineSet_/ChartDefineSetEdit.aspx";
                url = Page.ResolveUrl(url);
                url = FendaVan.Web.Pages.Utils.UrlUtility.AppendParam(url, "name", Server.UrlEncode(s));
                // Returning false stops the link from posting back, so only the client-side window
                // opens.
                bt.OnClientClick = @"var win = window.open('" + url + @"',null,' resizable=yes,scrollbars=yes');win.moveTo(0, 0);win.resizeTo(screen.availWidth,screen.availHeight); return false;";
            }
        }
    }
}
