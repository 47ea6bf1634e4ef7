// Stand-in for the vendor's service-fed grid (FendaVan.WebControls2.DFGrids): a grid that asks an IDFGridService
// for one page of rows, with paging, sorting, merged group cells and the totals row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.SqlDoms;

namespace FendaVan.WebControls2.DFGrids
{
    /// <summary>Which rows a grid asks for, and its sort.</summary>
    [Serializable]
    public class QuerySettings
    {
        public QuerySettings(SelectRange range) : this(range, null, SortDirection.Ascending) { }
        public QuerySettings(SelectRange range, string sortField, SortDirection sortDirection)
        {
            RowRange = range ?? SelectRange.All;
            SortField = sortField;
            SortDirection = sortDirection;
        }

        public SelectRange RowRange { get; private set; }
        public string SortField { get; private set; }
        public SortDirection SortDirection { get; private set; }
        /// <summary>The row count already known (0 when not known yet).</summary>
        public int TotalCount { get; set; }
    }

    /// <summary>Rows of one page, the columns, the totals, and the count of all rows.</summary>
    [Serializable]
    public class QueryResult
    {
        public QueryResult(int totalCount, IList rows, DFDataColumnCollection columns, DFDataRow sumRow)
        {
            TotalCount = totalCount;
            Rows = rows;
            Columns = columns;
            SumRow = sumRow;
        }

        public int TotalCount { get; private set; }
        public IList Rows { get; private set; }
        public DFDataColumnCollection Columns { get; private set; }
        public DFDataRow SumRow { get; private set; }
    }

    /// <summary>A queued report's result.</summary>
    [Serializable]
    public class ReportResult
    {
        public QueryResult Result { get; set; }
        public string Title { get; set; }
    }

    /// <summary>Gives a grid its rows.</summary>
    public interface IDFGridService
    {
        QueryResult GetData(QuerySettings settings);
    }

    /// <summary>How a bound column formats its cells (the grid's usual formatting).</summary>
    public class CustomGridDisplayFormat
    {
        public static readonly CustomGridDisplayFormat Instance = new CustomGridDisplayFormat();
        public virtual string Format(object value) { return GridModel.Format(value); }
    }

    /// <summary>A column of the result by its name.</summary>
    public class DFBoundColumn
    {
        public DFBoundColumn(string name) : this(name, CustomGridDisplayFormat.Instance) { }
        public DFBoundColumn(string name, CustomGridDisplayFormat format) { Name = name; DisplayFormat = format ?? CustomGridDisplayFormat.Instance; }
        public string Name { get; private set; }
        public string Header { get; set; }
        public CustomGridDisplayFormat DisplayFormat { get; private set; }
    }

    public class DFBoundColumnCollection : List<DFBoundColumn> { }

    /// <summary>A grid service that names the columns it shows and their headers.</summary>
    internal interface IDFGridColumnsSource
    {
        IList<DFBoundColumn> ShownColumns { get; }
        Func<string, string> HeaderText { get; }
    }

    /// <summary>Subtotal rows of a table.</summary>
    public static class DFDataTableUtil
    {
        /// <summary>
        /// The rows with a subtotal row after each run of equal group values (groupColumns), totalling sumColumns;
        /// the subtotal row shows "小计" in its first group column.
        /// </summary>
        public static IList AddSubtotalRows(DFDataTable data, IList rows, List<string> groupColumns, List<string> sumColumns)
        {
            var result = new List<object>();
            var groups = groupColumns.Select(c => data.Columns.IndexOf(c)).Where(i => i >= 0).ToList();
            var sums = sumColumns.Select(c => data.Columns.IndexOf(c)).Where(i => i >= 0).ToList();
            if (groups.Count == 0) { foreach (var r in rows) result.Add(r); return result; }
            var run = new List<DFDataRow>();
            Action flush = () =>
            {
                if (run.Count == 0) return;
                var sub = data.Rows.NewRow();
                data.Rows.Remove(sub);
                sub[groups[0]] = "小计";
                foreach (var i in sums)
                {
                    decimal? t = null;
                    foreach (var r in run) { var v = Forks.EnterpriseServices.DomainObjects2.SqlTypes.ToDb(r[i]); if (!(v is DBNull)) t = (t ?? 0) + Convert.ToDecimal(v); }
                    sub[i] = t;
                }
                result.Add(sub);
                run.Clear();
            };
            foreach (DFDataRow r in rows)
            {
                if (run.Count > 0 && groups.Any(g => !Equals(run[0][g], r[g]))) flush();
                run.Add(r);
                result.Add(r);
            }
            flush();
            return result;
        }
    }
}

namespace FendaVan.WebControls2
{
    using FendaVan.WebControls2.DFGrids;

    /// <summary>
    /// A grid fed by a service: DataBind asks for the current page (sorted as chosen), then the column callback says
    /// which columns to show. Paging and sorting post back to the grid, which asks the service again.
    /// </summary>
    public class DFGrid : WebControl, IPostBackEventHandler
    {
        private readonly IDFGridService service;
        private readonly Action<DFBoundColumnCollection> createColumns;
        private bool bound;
        private QueryResult result;
        private DFBoundColumnCollection columns;

        public DFGrid(IDFGridService service, Action<DFBoundColumnCollection> createColumns) : base(HtmlTextWriterTag.Div)
        {
            this.service = service;
            this.createColumns = createColumns;
            CssClass = "grid";
            Style["overflow"] = "auto";
        }

        public int PageSize { get { return (int?)ViewState["PageSize"] ?? 20; } set { ViewState["PageSize"] = value; } }
        public bool AllowPaging { get { return (bool?)ViewState["AllowPaging"] ?? true; } set { ViewState["AllowPaging"] = value; } }
        public bool AllowSorting { get { return (bool?)ViewState["AllowSorting"] ?? false; } set { ViewState["AllowSorting"] = value; } }
        public bool AllowRowGroup { get { return (bool?)ViewState["AllowRowGroup"] ?? false; } set { ViewState["AllowRowGroup"] = value; } }
        public bool AllowColGroup { get; set; }
        public bool HeaderPagerLock { get; set; }
        public int LockedColumns { get; set; }
        public bool IgnoreItemsCount { get; set; }
        public int CurrentPage { get { return (int?)ViewState["CurrentPage"] ?? 0; } set { ViewState["CurrentPage"] = value; } }
        public string SortField { get { return (string)ViewState["SortField"]; } set { ViewState["SortField"] = value; } }
        public SortDirection SortDirection { get { return (SortDirection?)ViewState["SortDirection"] ?? SortDirection.Ascending; } set { ViewState["SortDirection"] = value; } }
        /// <summary>Header of a column name (the name itself when not given).</summary>
        public Func<string, string> HeaderText { get; set; }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            var range = AllowPaging ? SelectRange.Create(CurrentPage * PageSize, PageSize) : SelectRange.All;
            result = service.GetData(new QuerySettings(range, SortField, SortDirection));
            if (AllowPaging && result.TotalCount > 0 && CurrentPage * PageSize >= result.TotalCount && CurrentPage > 0)
            {
                CurrentPage = (result.TotalCount - 1) / PageSize;
                result = service.GetData(new QuerySettings(SelectRange.Create(CurrentPage * PageSize, PageSize), SortField, SortDirection));
            }
            columns = new DFBoundColumnCollection();
            if (createColumns != null) createColumns(columns);
            bound = true;
            ViewState["Bound"] = true;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!bound && ((bool?)ViewState["Bound"] ?? false)) DataBind();
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == null) return;
            if (eventArgument.StartsWith("page:")) CurrentPage = Math.Max(0, int.Parse(eventArgument.Substring(5), CultureInfo.InvariantCulture));
            else if (eventArgument.StartsWith("sort:"))
            {
                var f = eventArgument.Substring(5);
                SortDirection = SortField == f && SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
                SortField = f;
                CurrentPage = 0;
            }
            DataBind();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (result == null) return;
            var m = GridModel.FromResult(result, columns, HeaderText);
            var rows = new List<HtmlTableRow>();
            var table = new HtmlTable();
            table.Attributes["class"] = "datagrid";
            var head = new HtmlTableRow();
            for (int c = 0; c < m.Headers.Count; c++)
            {
                var th = new HtmlTableCell("th");
                var text = HttpUtility.HtmlEncode(m.Headers[c]).Replace("|", "<br/>");
                th.InnerHtml = AllowSorting && Page != null
                    ? "<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "sort:" + m.Names[c])) + "\">" + text + "</a>"
                    : text;
                head.Cells.Add(th);
            }
            table.Rows.Add(head);
            foreach (var r in m.Rows)
            {
                var tr = new HtmlTableRow();
                for (int c = 0; c < r.Length; c++)
                {
                    var td = new HtmlTableCell { InnerText = r[c] };
                    if (m.Numeric[c]) td.Attributes["class"] = "num";
                    tr.Cells.Add(td);
                }
                table.Rows.Add(tr);
                rows.Add(tr);
            }
            if (AllowRowGroup) GridModel.MergeGroups(rows, m.GroupColumns);
            if (m.Sum != null)
            {
                var tr = new HtmlTableRow();
                tr.Attributes["class"] = "sum";
                for (int c = 0; c < m.Sum.Length; c++)
                {
                    var td = new HtmlTableCell { InnerText = m.Sum[c] };
                    if (m.Numeric[c]) td.Attributes["class"] = "num";
                    tr.Cells.Add(td);
                }
                table.Rows.Add(tr);
            }
            table.RenderControl(writer);
            int total = result.TotalCount;
            if (AllowPaging && total > PageSize && Page != null)
            {
                int pages = (total + PageSize - 1) / PageSize, cur = CurrentPage;
                writer.Write("<div class=\"pager\">共 " + total + " 条，第 " + (cur + 1) + "/" + pages + " 页 ");
                foreach (var l in new[] { Tuple.Create("首页", 0, cur > 0), Tuple.Create("上一页", cur - 1, cur > 0), Tuple.Create("下一页", cur + 1, cur < pages - 1), Tuple.Create("末页", pages - 1, cur < pages - 1) })
                    writer.Write(l.Item3 ? "<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "page:" + l.Item2)) + "\">" + l.Item1 + "</a> " : "<span class=\"off\">" + l.Item1 + "</span> ");
                writer.Write("</div>");
            }
            else writer.Write("<div class=\"pager\">共 " + total + " 条</div>");
        }
    }
}
