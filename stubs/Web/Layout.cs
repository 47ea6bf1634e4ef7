// Stand-in for the vendor's web controls (FendaVan.WebControls2): layout panels, tabs, labels and buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.WebControls2
{
    /// <summary>Alignment of a child of a VLayoutPanel.</summary>
    public class VLayoutOption
    {
        public VLayoutOption(HorizontalAlign align) { Align = align; }
        public HorizontalAlign Align { get; private set; }
    }

    /// <summary>Children one below the other.</summary>
    public class VLayoutPanel : WebControl
    {
        private readonly Dictionary<Control, VLayoutOption> options = new Dictionary<Control, VLayoutOption>();

        public VLayoutPanel() : base(HtmlTextWriterTag.Div) { CssClass = "vlayout"; }

        public T Add<T>(T control) where T : Control { return Add(control, null); }

        public T Add<T>(T control, VLayoutOption option) where T : Control
        {
            Controls.Add(control);
            if (option != null) options[control] = option;
            return control;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Control c in Controls)
            {
                VLayoutOption o;
                var align = options.TryGetValue(c, out o) ? Layouts.Css(o.Align) : null;
                writer.Write(align == null ? "<div>" : "<div style=\"text-align:" + align + "\">");
                c.RenderControl(writer);
                writer.Write("</div>");
            }
        }
    }

    /// <summary>Children side by side.</summary>
    public class HLayoutPanel : WebControl, IEnumerable
    {
        public HLayoutPanel() : base(HtmlTextWriterTag.Table) { CssClass = "hlayout"; }

        public T Add<T>(T control) where T : Control
        {
            Controls.Add(control);
            return control;
        }

        public IEnumerator GetEnumerator() { return Controls.GetEnumerator(); }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<tr>");
            foreach (Control c in Controls)
            {
                writer.Write("<td>");
                c.RenderControl(writer);
                writer.Write("</td>");
            }
            writer.Write("</tr>");
        }
    }

    /// <summary>Flags of a label inside a table layout.</summary>
    public enum TableLayoutFlag { None = 0, Margin = 1 }

    /// <summary>Alignment of a cell of a TableLayoutPanel.</summary>
    public class TableLayoutOption
    {
        public TableLayoutOption(HorizontalAlign align) : this(align, VerticalAlign.NotSet) { }
        public TableLayoutOption(HorizontalAlign align, VerticalAlign verticalAlign) { Align = align; VerticalAlign = verticalAlign; }
        public HorizontalAlign Align { get; private set; }
        public VerticalAlign VerticalAlign { get; private set; }
    }

    /// <summary>A grid of cells; a control takes columns [col0, col1) and rows [row0, row1).</summary>
    public class TableLayoutPanel : WebControl
    {
        private class Cell
        {
            public int Col0, Col1, Row0, Row1;
            public TableLayoutOption Option;
            public readonly List<Control> Controls = new List<Control>();
        }

        private readonly List<Cell> cells = new List<Cell>();

        public TableLayoutPanel(int cols, int rows) : base(HtmlTextWriterTag.Table) { Cols = cols; Rows = rows; CssClass = "tlayout"; }

        public int Cols { get; private set; }
        public int Rows { get; private set; }

        public T Add<T>(int col0, int col1, int row0, int row1, T control) where T : Control
        {
            return Add(col0, col1, row0, row1, control, null);
        }

        public T Add<T>(int col0, int col1, int row0, int row1, T control, TableLayoutOption option) where T : Control
        {
            var cell = cells.FirstOrDefault(c => c.Col0 == col0 && c.Row0 == row0);
            if (cell == null)
            {
                cell = new Cell { Col0 = col0, Col1 = Math.Max(col1, col0 + 1), Row0 = row0, Row1 = Math.Max(row1, row0 + 1) };
                cells.Add(cell);
            }
            if (option != null) cell.Option = option;
            if (control != null)
            {
                Controls.Add(control);
                cell.Controls.Add(control);
            }
            return control;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int cols = Math.Max(Cols, cells.Count == 0 ? 0 : cells.Max(c => c.Col1));
            int rows = Math.Max(Rows, cells.Count == 0 ? 0 : cells.Max(c => c.Row1));
            var covered = new bool[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                writer.Write("<tr>");
                for (int c = 0; c < cols; c++)
                {
                    if (covered[r, c]) continue;
                    var cell = cells.FirstOrDefault(x => x.Row0 == r && x.Col0 == c);
                    if (cell == null) { writer.Write("<td></td>"); continue; }
                    int cs = Math.Min(cell.Col1, cols) - c, rs = Math.Min(cell.Row1, rows) - r;
                    for (int i = r; i < r + rs; i++) for (int j = c; j < c + cs; j++) covered[i, j] = true;
                    writer.Write("<td");
                    if (cs > 1) writer.Write(" colspan=\"" + cs + "\"");
                    if (rs > 1) writer.Write(" rowspan=\"" + rs + "\"");
                    if (cell.Option != null)
                    {
                        var style = "";
                        var h = Layouts.Css(cell.Option.Align);
                        if (h != null) style += "text-align:" + h + ";";
                        if (cell.Option.VerticalAlign != VerticalAlign.NotSet) style += "vertical-align:" + cell.Option.VerticalAlign.ToString().ToLowerInvariant() + ";";
                        if (style != "") writer.Write(" style=\"" + style + "\"");
                    }
                    writer.Write(">");
                    foreach (var ctl in cell.Controls) ctl.RenderControl(writer);
                    writer.Write("</td>");
                }
                writer.Write("</tr>");
            }
        }
    }

    internal static class Layouts
    {
        public static string Css(HorizontalAlign a)
        {
            switch (a)
            {
                case HorizontalAlign.Left: return "left";
                case HorizontalAlign.Right: return "right";
                case HorizontalAlign.Center: return "center";
                case HorizontalAlign.Justify: return "justify";
                default: return null;
            }
        }

        /// <summary>A width given in characters, as the pages give label widths.</summary>
        public static Unit Chars(int n) { return n <= 0 ? Unit.Empty : Unit.Parse((n + 1) + "em"); }
    }

    /// <summary>One tab of a ClientPageView.</summary>
    public class ClientTab : WebControl
    {
        public ClientTab() : this("") { }
        public ClientTab(string text) : base(HtmlTextWriterTag.Div) { Text = text; CssClass = "tab"; }
        public string Text { get; set; }
    }

    public class ClientTabCollection : IEnumerable<ClientTab>
    {
        private readonly ClientPageView owner;
        private readonly List<ClientTab> tabs = new List<ClientTab>();
        internal ClientTabCollection(ClientPageView owner) { this.owner = owner; }

        public void Add(ClientTab tab) { tabs.Add(tab); owner.Controls.Add(tab); }
        public ClientTab this[int index] { get { return tabs[index]; } }
        public int Count { get { return tabs.Count; } }
        public IEnumerator<ClientTab> GetEnumerator() { return tabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Tabs switched in the browser; the shown tab is posted back in a hidden field.</summary>
    public class ClientPageView : WebControl, IPostBackDataHandler
    {
        public ClientPageView() : base(HtmlTextWriterTag.Div) { Tabs = new ClientTabCollection(this); CssClass = "pageview"; }

        public ClientTabCollection Tabs { get; private set; }

        public int ActiveTabIndex
        {
            get { return (int?)ViewState["ActiveTabIndex"] ?? 0; }
            set { ViewState["ActiveTabIndex"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var id = ClientID;
            writer.Write("<input type=\"hidden\" id=\"" + id + "_active\" name=\"" + UniqueID + "\" value=\"" + ActiveTabIndex + "\" />");
            writer.Write("<div class=\"tabstrip\">");
            for (int i = 0; i < Tabs.Count; i++)
                writer.Write("<a href=\"#\" class=\"tablink" + (i == ActiveTabIndex ? " active" : "") + "\" id=\"" + id + "_link" + i
                    + "\" onclick=\"return fvShowTab('" + id + "'," + i + "," + Tabs.Count + ");\">" + HttpUtility.HtmlEncode(Tabs[i].Text) + "</a>");
            writer.Write("</div>");
            for (int i = 0; i < Tabs.Count; i++)
            {
                writer.Write("<div id=\"" + id + "_tab" + i + "\" class=\"tabbody\"" + (i == ActiveTabIndex ? "" : " style=\"display:none\"") + ">");
                Tabs[i].RenderControl(writer);
                writer.Write("</div>");
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
                Page.ClientScript.RegisterClientScriptBlock(typeof(ClientPageView), "tabs",
                    "function fvShowTab(id,i,n){for(var k=0;k<n;k++){document.getElementById(id+'_tab'+k).style.display=k==i?'':'none';"
                    + "document.getElementById(id+'_link'+k).className=k==i?'tablink active':'tablink';}"
                    + "document.getElementById(id+'_active').value=i;return false;}", true);
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            int i;
            if (int.TryParse(postCollection[postDataKey], out i) && i >= 0) ActiveTabIndex = i;
            return false;
        }

        public void RaisePostDataChangedEvent() { }
    }

    /// <summary>How a DFLabel shows its field.</summary>
    public enum DFLabelMode { Prompt, Value }

    /// <summary>A plain text label; the width is given in characters.</summary>
    public class SimpleLabel : Label
    {
        public SimpleLabel() { CssClass = "label"; }
        public SimpleLabel(string text) : this() { Text = text; }
        public SimpleLabel(string text, int width) : this(text) { Width = Layouts.Chars(width); }
        public SimpleLabel(string text, DFLabelMode mode) : this(text) { }
    }

    /// <summary>The caption of a data-form field.</summary>
    public class DFLabel : Label
    {
        public DFLabel(IDFField field) { Field = field; CssClass = "label"; Text = field == null ? "" : field.Prompt; }
        public DFLabel(IDFField field, int width) : this(field) { Width = Layouts.Chars(width); }
        public DFLabel(IDFField field, DFLabelMode mode) : this(field) { }
        public DFLabel(IDFField field, TableLayoutFlag flag) : this(field) { }
        public IDFField Field { get; private set; }
    }

    /// <summary>A button that posts back and raises Click.</summary>
    public class TSButton : Button
    {
        public TSButton() { CssClass = "button"; }
        public TSButton(string text) : this() { Text = text; }
        public TSButton(string text, EventHandler click) : this(text) { if (click != null) Click += click; }
    }

    /// <summary>A button that reloads the page from scratch (clears every input).</summary>
    public class RedirectTSButton : Button
    {
        public RedirectTSButton(string text)
        {
            Text = text;
            CssClass = "button";
            UseSubmitBehavior = false;
            OnClientClick = "window.location.href=window.location.pathname+window.location.search;return false;";
        }
    }

    /// <summary>Browser-side helpers.</summary>
    public static class AspUtil
    {
        /// <summary>Shows a message box in the browser when the page has loaded.</summary>
        public static void Alert(Page page, string message)
        {
            page.ClientScript.RegisterStartupScript(typeof(AspUtil), "alert" + Guid.NewGuid().ToString("N"),
                "alert('" + ConvertToJSAlertString(message) + "');", true);
        }

        /// <summary>Text escaped for a single-quoted JavaScript string.</summary>
        public static string ConvertToJSAlertString(string text)
        {
            return HttpUtility.JavaScriptStringEncode(text ?? "");
        }
    }
}
