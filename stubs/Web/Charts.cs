// Stand-in for the vendor's chart control (FendaVan.WebControls2.OpenFlashCharts, drawn as inline SVG lines) and the
// fixed-query picker of the chart pages (FendaVan.Web.Pages.FixedQueries).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.WebControls2.OpenFlashCharts
{
    public class Title
    {
        public Title(string text) { Text = text; }
        public string Text { get; set; }
    }

    public class Legend
    {
        public Legend(string text) { Text = text; }
        public string Text { get; set; }
    }

    /// <summary>The texts under the x axis.</summary>
    public class XAxisLabels
    {
        public XAxisLabels(string[] labels) { Labels = labels ?? new string[0]; }
        public string[] Labels { get; private set; }
        public static explicit operator XAxisLabels(string[] labels) { return new XAxisLabels(labels); }
    }

    public class XAxis
    {
        public string Color { get; set; }
        public string GridColor { get; set; }
        public XAxisLabels Labels { get; set; }
    }

    public class YAxis
    {
        public string Color { get; set; }
        public string GridColor { get; set; }
        public decimal Max { get; set; }
        public decimal Min { get; set; }
        public int Steps { get; set; }
    }

    /// <summary>A point of a line: its value and tooltip.</summary>
    public class LineDotValue
    {
        public decimal? Value { get; set; }
        public string Tip { get; set; }
    }

    /// <summary>A line with dots.</summary>
    public class LineDot
    {
        public LineDot() { Values = new List<LineDotValue>(); }
        public string Color { get; set; }
        public string Text { get; set; }
        public List<LineDotValue> Values { get; set; }
    }

    public class Chart
    {
        public Chart() { Elements = new List<LineDot>(); }
        public Title Title { get; set; }
        public string Bgcolor { get; set; }
        public Legend X_Legend { get; set; }
        public XAxis X_Axis { get; set; }
        public Legend Y_Legend { get; set; }
        public YAxis Y_Axis { get; set; }
        public List<LineDot> Elements { get; private set; }
    }

    /// <summary>A configured text setting.</summary>
    public class StringConfig
    {
        public StringConfig(string value) { Value = value; }
        public string Value { get; set; }
    }

    /// <summary>How chart values are formatted in tooltips (off: the plain value).</summary>
    public class ChartDisplayFormat
    {
        public ChartDisplayFormat() { FormatStringConfig = new StringConfig("0.00"); }
        public bool EnabledConfig { get; set; }
        public StringConfig FormatStringConfig { get; private set; }
    }

    /// <summary>The chart, drawn as an SVG picture of its lines (each point's tip as its tooltip) with a legend.</summary>
    public class OpenFlashChart : WebControl
    {
        public OpenFlashChart() : base(HtmlTextWriterTag.Div) { Width = "700px"; Height = "450px"; CssClass = "chart"; }

        public new string Width { get; set; }
        public new string Height { get; set; }
        public string LoadingMsg { get; set; }
        /// <summary>The chart shown (set on each request that draws it).</summary>
        public Chart Chart { get; set; }

        private static double Px(string s, double otherwise)
        {
            double d;
            return double.TryParse((s ?? "").Replace("px", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : otherwise;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var c = Chart;
            if (c == null) { writer.Write("<div class=\"chartempty\">" + HttpUtility.HtmlEncode(LoadingMsg ?? "") + "</div>"); return; }
            double w = Px(Width, 700), h = Px(Height, 450), left = 50, right = 10, top = 30, bottom = 40;
            var labels = c.X_Axis != null && c.X_Axis.Labels != null ? c.X_Axis.Labels.Labels : new string[0];
            int n = Math.Max(labels.Length, c.Elements.Count == 0 ? 0 : c.Elements.Max(e => e.Values.Count));
            double min = c.Y_Axis != null ? (double)c.Y_Axis.Min : 0, max = c.Y_Axis != null ? (double)c.Y_Axis.Max : 0;
            if (max <= min) max = min + 1;
            Func<int, double> x = i => left + (n <= 1 ? 0 : i * (w - left - right) / (n - 1));
            Func<double, double> y = v => h - bottom - (v - min) * (h - top - bottom) / (max - min);
            var sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\" style=\"background:{2}\">", w, h, HttpUtility.HtmlAttributeEncode(c.Bgcolor ?? "#fff"));
            if (c.Title != null) sb.AppendFormat(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"18\" text-anchor=\"middle\" font-size=\"14\">{1}</text>", w / 2, HttpUtility.HtmlEncode(c.Title.Text));
            sb.AppendFormat(CultureInfo.InvariantCulture, "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{1}\" stroke=\"#000\"/><line x1=\"{0}\" y1=\"{3}\" x2=\"{0}\" y2=\"{1}\" stroke=\"#000\"/>", left, h - bottom, w - right, top);
            int steps = c.Y_Axis != null && c.Y_Axis.Steps > 0 ? Math.Max(1, (int)Math.Ceiling((max - min) / c.Y_Axis.Steps)) : 5;
            for (int s = 0; s <= steps; s++)
            {
                var v = min + (max - min) * s / steps;
                sb.AppendFormat(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" text-anchor=\"end\" font-size=\"10\">{2}</text>", left - 4, y(v) + 3, v.ToString("0.##", CultureInfo.InvariantCulture));
            }
            for (int i = 0; i < labels.Length; i++)
                sb.AppendFormat(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" text-anchor=\"middle\" font-size=\"10\">{2}</text>", x(i), h - bottom + 14, HttpUtility.HtmlEncode(labels[i]));
            foreach (var line in c.Elements)
            {
                var pts = line.Values.Select((v, i) => new { i, v }).Where(p => p.v != null && p.v.Value.HasValue).ToList();
                var color = HttpUtility.HtmlAttributeEncode(line.Color ?? "#00f");
                sb.Append("<polyline fill=\"none\" stroke=\"" + color + "\" stroke-width=\"2\" points=\"");
                sb.Append(string.Join(" ", pts.Select(p => x(p.i).ToString("0.#", CultureInfo.InvariantCulture) + "," + y((double)p.v.Value.Value).ToString("0.#", CultureInfo.InvariantCulture))));
                sb.Append("\"/>");
                foreach (var p in pts)
                    sb.AppendFormat(CultureInfo.InvariantCulture, "<circle cx=\"{0:0.#}\" cy=\"{1:0.#}\" r=\"3\" fill=\"{2}\"><title>{3}</title></circle>", x(p.i), y((double)p.v.Value.Value), color, HttpUtility.HtmlEncode(p.v.Tip ?? ""));
            }
            if (c.X_Legend != null && !string.IsNullOrEmpty(c.X_Legend.Text))
                sb.AppendFormat(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" text-anchor=\"middle\" font-size=\"11\">{2}</text>", w / 2, h - 6, HttpUtility.HtmlEncode(c.X_Legend.Text));
            sb.Append("</svg><div class=\"legend\">");
            foreach (var line in c.Elements)
                sb.Append("<span style=\"color:" + HttpUtility.HtmlAttributeEncode(line.Color ?? "#00f") + "\">■</span> " + HttpUtility.HtmlEncode(line.Text ?? "") + " ");
            sb.Append("</div>");
            writer.Write(sb.ToString());
        }
    }
}

namespace FendaVan.Web.Pages.FixedQueries
{
    public enum FixedQueryiesViewerMode { Normal, Simple }

    /// <summary>
    /// Picks one of the fixed query sets of a class (by DmoTypeID, IFixedQueriesSetBL); choosing one raises RefreshUI.
    /// </summary>
    public class FixedQueriesViewer : WebControl, IPostBackDataHandler
    {
        public FixedQueriesViewer(int dmoTypeID) : base(HtmlTextWriterTag.Span) { DmoTypeID = dmoTypeID; }

        public int DmoTypeID { get; private set; }
        public FixedQueryiesViewerMode WorkMode { get; set; }
        public event Action<object> RefreshUI;

        public long? CurrentSetID
        {
            get { return (long?)ViewState["CurrentSetID"] ?? Sets().Select(s => (long?)s.Key).FirstOrDefault(); }
            set { ViewState["CurrentSetID"] = value; }
        }

        /// <summary>The top-level sets of the class: ID and name.</summary>
        private IList<KeyValuePair<long, string>> Sets()
        {
            return Forks.EnterpriseServices.BusinessInterfaces.BIFactory.Create<FendaVan.WPFFrameworks.IFixedQueriesSetBL>().Load(DmoTypeID, null)
                .Select(x => new KeyValuePair<long, string>(x.ID, x.Name)).ToList();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null) Page.ClientScript.GetPostBackEventReference(this, "");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var sets = Sets();
            var cur = CurrentSetID;
            writer.Write("<select name=\"" + UniqueID + "\" onchange=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, "")) + "\">");
            if (sets.Count == 0) writer.Write("<option value=\"\">（没有预设条件）</option>");
            foreach (var s in sets)
                writer.Write("<option value=\"" + s.Key + "\"" + (s.Key == cur ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(s.Value) + "</option>");
            writer.Write("</select>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            long id;
            var v = long.TryParse(postCollection[postDataKey], out id) ? id : (long?)null;
            if (v == (long?)ViewState["CurrentSetID"]) return false;
            CurrentSetID = v;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            if (RefreshUI != null) RefreshUI(null);
        }
    }
}
