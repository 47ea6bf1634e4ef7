// Stand-in for the vendor's data grids (FendaVan.WebControls2): the result grid of report pages (query → table
// with paging, merged group cells and a totals row), the edit grid of object lists, and the Excel export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;

namespace FendaVan.WebControls2
{
    /// <summary>A column of a grid.</summary>
    public abstract class DFGridColumn { }

    /// <summary>One result column by field name, with its header ("a|b" shows as two lines).</summary>
    public class DFBrowseGridColumn : DFGridColumn
    {
        public DFBrowseGridColumn(string field, string header) { Field = field; Header = header; }
        public string Field { get; private set; }
        public string Header { get; private set; }
    }

    /// <summary>Every column of the result (except the names given).</summary>
    public class DFBrowseGridAutoColumn : DFGridColumn
    {
        public DFBrowseGridAutoColumn() : this(new string[0]) { }
        public DFBrowseGridAutoColumn(string[] excluded) { Excluded = excluded ?? new string[0]; }
        public string[] Excluded { get; private set; }
    }

    /// <summary>
    /// The result grid: runs Query (or asks the table editor), shows one page of rows, merges equal leading group
    /// cells when EnableRowsGroup is on, and ends with the totals row of SumColumnsIndex. Paging and sorting post back
    /// to the grid, which runs the same query again.
    /// </summary>
    public class DFBrowseGrid : WebControl, IPostBackEventHandler
    {
        private readonly IDFDataTableEditor editor;
        private HtmlTable table;
        private bool bound;
        private GridModel model;

        public DFBrowseGrid() : base(HtmlTextWriterTag.Div)
        {
            Columns = new List<DFGridColumn>();
            CssClass = "grid";
        }

        public DFBrowseGrid(IDFDataTableEditor editor, DQueryDom query) : this()
        {
            this.editor = editor;
            Query = query;
        }

        public List<DFGridColumn> Columns { get; private set; }
        /// <summary>The query shown; kept on the server between requests for paging.</summary>
        public DQueryDom Query { get; set; }
        /// <summary>Field captions for the headers.</summary>
        public DFInfo DFInfo { get; set; }
        /// <summary>Called for a new query when the grid must show its rows again and the last one is gone.</summary>
        public Func<DQueryDom> Requery { get; set; }
        public Action<DFDataTable> DataFilter { get; set; }
        public event Action<HtmlTableRow, object> OnDetailDataBound;

        public int PageSize { get { return (int?)ViewState["PageSize"] ?? 20; } set { ViewState["PageSize"] = value; } }
        public bool AllowPaging { get { return (bool?)ViewState["AllowPaging"] ?? true; } set { ViewState["AllowPaging"] = value; } }
        public bool EnableRowsGroup { get { return (bool?)ViewState["RowsGroup"] ?? false; } set { ViewState["RowsGroup"] = value; } }
        public bool AllowSorting { get { return (bool?)ViewState["AllowSorting"] ?? true; } set { ViewState["AllowSorting"] = value; } }
        /// <summary>Whether the user may choose the grid's columns (kept; every column is shown).</summary>
        public bool DFGridSetEnabled { get; set; }
        public string GridSubKey { get; set; }
        public int CurrentPage { get { return (int?)ViewState["CurrentPage"] ?? 0; } set { ViewState["CurrentPage"] = value; } }
        public string SortField { get { return (string)ViewState["SortField"]; } set { ViewState["SortField"] = value; } }
        public bool SortDescending { get { return (bool?)ViewState["SortDesc"] ?? false; } set { ViewState["SortDesc"] = value; } }

        /// <summary>Indexes (in the query's columns) of the columns totalled in the last row.</summary>
        public List<int> SumColumnsIndex
        {
            get { var l = (List<int>)ViewState["SumColumnsIndex"]; if (l == null) ViewState["SumColumnsIndex"] = l = new List<int>(); return l; }
            set { ViewState["SumColumnsIndex"] = value; }
        }

        /// <summary>Whether the grid has shown a result (it shows it again on later post-backs).</summary>
        public bool HasResult { get { return (bool?)ViewState["Bound"] ?? false; } private set { ViewState["Bound"] = value; } }

        /// <summary>The rows last shown (null before the first binding).</summary>
        public DFDataTable Data { get; private set; }
        public int TotalCount { get; private set; }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            if (Query == null && editor == null) return;
            Bind();
        }

        private void Bind()
        {
            if (Query != null) ViewState["QueryKey"] = QueryCache.Put(Query, (string)ViewState["QueryKey"]);
            var columns = Query == null ? new List<IDQSelectColumn>() : Query.Columns.ToList();
            var sums = SumColumnsIndex.Where(i => i >= 0).Distinct().ToList();
            int total;
            Data = Load(Query, AllowPaging, sums, out total);
            if (AllowPaging && total > 0 && CurrentPage * PageSize >= total)
            {
                CurrentPage = (total - 1) / PageSize;
                Data = Load(Query, true, sums, out total);
            }
            TotalCount = total;
            if (DataFilter != null) DataFilter(Data);
            model = GridModel.Build(Data, Columns, columns, DFInfo, sums);
            BuildTable();
            bound = true;
            HasResult = true;
        }

        private DFDataTable Load(DQueryDom query, bool paged, IList<int> sums, out int total)
        {
            var oldRange = query == null ? null : query.Range;
            var oldOrder = query == null ? null : query.OrderBy.Expressions.ToList();
            try
            {
                var args = new LoadArguments(query);
                foreach (var i in sums) args.SumColumns.Add(i);
                if (query != null && !string.IsNullOrEmpty(SortField))
                {
                    var col = query.Columns.FirstOrDefault(c => c.Name == SortField);
                    if (col != null)
                    {
                        query.OrderBy.Expressions.Clear();
                        query.OrderBy.Expressions.Add(DQOrderByExpression.Create(col.Expression, SortDescending));
                    }
                }
                if (paged && query != null) query.Range = SelectRange.Create(CurrentPage * PageSize, PageSize);
                if (editor != null)
                {
                    var p = editor.Load(args);
                    total = p.TotalCount;
                    return p.Data;
                }
                if (paged)
                {
                    var p = new DFDataAdapter(args).PagedFill();
                    total = p.TotalCount;
                    return p.Data;
                }
                var t = new DFDataAdapter(args).Fill();
                total = t.Rows.Count;
                return t;
            }
            finally
            {
                if (query != null)
                {
                    query.Range = oldRange;
                    query.OrderBy.Expressions.Clear();
                    query.OrderBy.Expressions.AddRange(oldOrder);
                }
            }
        }

        private void BuildTable()
        {
            Controls.Clear();
            table = new HtmlTable { EnableViewState = false };
            table.Attributes["class"] = "datagrid";
            Controls.Add(table);
            var head = new HtmlTableRow();
            head.Attributes["class"] = "head";
            for (int c = 0; c < model.Headers.Count; c++)
            {
                var cell = new HtmlTableCell("th");
                // "a|b" is a header over two lines; a "&nbsp;" the page writes in a header stays a space.
                var text = HttpUtility.HtmlEncode(model.Headers[c]).Replace("|", "<br/>").Replace("&amp;nbsp;", "&nbsp;");
                if (AllowSorting && Page != null && model.Names[c] != null)
                    cell.InnerHtml = "<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "sort:" + model.Names[c])) + "\">" + text
                        + (SortField == model.Names[c] ? (SortDescending ? " ▼" : " ▲") : "") + "</a>";
                else cell.InnerHtml = text;
                head.Cells.Add(cell);
            }
            table.Rows.Add(head);
            var rows = new List<HtmlTableRow>();
            for (int r = 0; r < model.Rows.Count; r++)
            {
                var tr = new HtmlTableRow();
                for (int c = 0; c < model.Headers.Count; c++)
                {
                    var cell = new HtmlTableCell { InnerText = model.Rows[r][c] };
                    if (model.Numeric[c]) cell.Attributes["class"] = "num";
                    tr.Cells.Add(cell);
                }
                table.Rows.Add(tr);
                rows.Add(tr);
                if (OnDetailDataBound != null) OnDetailDataBound(tr, model.DataRows[r]);
            }
            if (EnableRowsGroup) GridModel.MergeGroups(rows, model.GroupColumns);
            if (model.Sum != null)
            {
                var tr = new HtmlTableRow();
                tr.Attributes["class"] = "sum";
                for (int c = 0; c < model.Headers.Count; c++)
                {
                    var cell = new HtmlTableCell { InnerText = model.Sum[c] };
                    if (model.Numeric[c]) cell.Attributes["class"] = "num";
                    tr.Cells.Add(cell);
                }
                table.Rows.Add(tr);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!bound && HasResult)
            {
                if (Query == null) Query = QueryCache.Get((string)ViewState["QueryKey"]) ?? (Requery == null ? null : Requery());
                if (Query != null || editor != null) Bind();
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == null) return;
            if (eventArgument.StartsWith("page:")) CurrentPage = Math.Max(0, int.Parse(eventArgument.Substring(5), CultureInfo.InvariantCulture));
            else if (eventArgument.StartsWith("sort:"))
            {
                var f = eventArgument.Substring(5);
                SortDescending = SortField == f && !SortDescending;
                SortField = f;
                CurrentPage = 0;
            }
            if (Query == null) Query = QueryCache.Get((string)ViewState["QueryKey"]) ?? (Requery == null ? null : Requery());
            if (Query != null || editor != null) Bind();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (model == null) return;
            if (table != null) table.RenderControl(writer);
            if (AllowPaging && TotalCount > PageSize && Page != null)
            {
                int pages = (TotalCount + PageSize - 1) / PageSize, cur = CurrentPage;
                writer.Write("<div class=\"pager\">共 " + TotalCount + " 条，第 " + (cur + 1) + "/" + pages + " 页 ");
                Link(writer, "首页", 0, cur > 0);
                Link(writer, "上一页", cur - 1, cur > 0);
                Link(writer, "下一页", cur + 1, cur < pages - 1);
                Link(writer, "末页", pages - 1, cur < pages - 1);
                writer.Write("</div>");
            }
            else writer.Write("<div class=\"pager\">共 " + TotalCount + " 条</div>");
        }

        private void Link(HtmlTextWriter writer, string text, int page, bool enabled)
        {
            if (!enabled) { writer.Write("<span class=\"off\">" + text + "</span> "); return; }
            writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "page:" + page)) + "\">" + text + "</a> ");
        }

        /// <summary>Every row of the query (no paging), filtered, as a table file Excel opens (HTML table, .xls).</summary>
        public void Export(HttpResponse response, string fileName, DQueryDom query, Action<DFDataTable> filter)
        {
            var cols = query.Columns.ToList();
            var sums = SumColumnsIndex.Where(i => i >= 0).Distinct().ToList();
            int total;
            var data = Load(query, false, sums, out total);
            if (filter != null) filter(data);
            var m = GridModel.Build(data, Columns, cols, DFInfo, sums);
            ExcelFile.Write(response, fileName, m);
        }
    }

    /// <summary>What a grid shows: headers, formatted cells, the totals row.</summary>
    internal class GridModel
    {
        public List<string> Headers = new List<string>();
        public List<string> Names = new List<string>();
        public List<bool> Numeric = new List<bool>();
        public List<string[]> Rows = new List<string[]>();
        public List<object> DataRows = new List<object>();
        public string[] Sum;
        public int GroupColumns;

        /// <summary>The columns to show: the listed ones, and for an auto column every other column of the data.</summary>
        public static GridModel Build(DFDataTable data, IList<DFGridColumn> gridColumns, IList<IDQSelectColumn> queryColumns, DFInfo info, IList<int> sumIndexes)
        {
            var m = new GridModel();
            var shown = new List<KeyValuePair<int, string>>();
            var auto = gridColumns.OfType<DFBrowseGridAutoColumn>().FirstOrDefault();
            foreach (var c in gridColumns.OfType<DFBrowseGridColumn>())
            {
                var i = data.Columns.IndexOf(c.Field);
                if (i >= 0) shown.Add(new KeyValuePair<int, string>(i, c.Header));
            }
            if (auto != null || gridColumns.Count == 0)
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    var name = data.Columns[i].Name;
                    if (shown.Any(s => s.Key == i) || (auto != null && auto.Excluded.Contains(name))) continue;
                    shown.Add(new KeyValuePair<int, string>(i, Caption(name, i, queryColumns, info)));
                }
            var sumNames = new HashSet<string>(sumIndexes.Where(i => i < queryColumns.Count).Select(i => queryColumns[i].Name));
            foreach (var s in shown)
            {
                m.Headers.Add(s.Value);
                m.Names.Add(data.Columns[s.Key].Name);
                m.Numeric.Add(IsNumeric(data.Columns[s.Key].Type));
            }
            var typeIDs = shown.Select(s => IsTypeID(info, data.Columns[s.Key])).ToArray();
            foreach (var row in data.Rows)
            {
                m.Rows.Add(shown.Select((s, k) => Format(row[s.Key], data.Columns[s.Key].Type, typeIDs[k])).ToArray());
                m.DataRows.Add(row);
            }
            // Leading columns that are not totalled are the group columns.
            while (m.GroupColumns < shown.Count && !sumNames.Contains(m.Names[m.GroupColumns]) && !m.Numeric[m.GroupColumns]) m.GroupColumns++;
            var sumCells = shown.Select(s => data.SumRow[s.Key]).ToArray();
            if (sumIndexes.Count > 0 || sumCells.Any(v => v != null))
            {
                m.Sum = shown.Select(s => Format(data.SumRow[s.Key], data.Columns[s.Key].Type)).ToArray();
                if (m.Sum.Length > 0 && m.Sum[0] == "") m.Sum[0] = "合计";
            }
            return m;
        }

        /// <summary>The model of a grid service's result: the bound columns (all when none), headed by name or header.</summary>
        public static GridModel FromResult(FendaVan.WebControls2.DFGrids.QueryResult result, IList<FendaVan.WebControls2.DFGrids.DFBoundColumn> columns, Func<string, string> header)
        {
            var m = new GridModel();
            var shown = new List<int>();
            if (columns != null && columns.Count > 0)
            {
                foreach (var c in columns)
                {
                    var i = result.Columns.IndexOf(c.Name);
                    if (i < 0 || shown.Contains(i)) continue;
                    shown.Add(i);
                    m.Headers.Add(c.Header ?? (header == null ? null : header(c.Name)) ?? c.Name);
                }
            }
            else
                for (int i = 0; i < result.Columns.Count; i++)
                {
                    shown.Add(i);
                    m.Headers.Add((header == null ? null : header(result.Columns[i].Name)) ?? result.Columns[i].Name);
                }
            foreach (var i in shown)
            {
                m.Names.Add(result.Columns[i].Name);
                m.Numeric.Add(IsNumeric(result.Columns[i].Type));
            }
            foreach (DFDataRow row in result.Rows)
            {
                m.Rows.Add(shown.Select(i => Format(row[i])).ToArray());
                m.DataRows.Add(row);
            }
            var sumCells = shown.Select(i => result.SumRow == null ? result.Columns[i].Sum : (result.SumRow[i] ?? result.Columns[i].Sum)).ToArray();
            while (m.GroupColumns < shown.Count && sumCells[m.GroupColumns] == null && !m.Numeric[m.GroupColumns]) m.GroupColumns++;
            if (sumCells.Any(v => v != null))
            {
                m.Sum = sumCells.Select(Format).ToArray();
                if (m.Sum.Length > 0 && m.Sum[0] == "") m.Sum[0] = "合计";
            }
            return m;
        }

        /// <summary>A column's header: the caption the query gives it, the field's prompt, or its name.</summary>
        private static string Caption(string name, int index, IList<IDQSelectColumn> queryColumns, DFInfo info)
        {
            var q = index < queryColumns.Count && queryColumns[index].Name == name ? queryColumns[index] : queryColumns.FirstOrDefault(c => c.Name == name);
            if (q != null)
            {
                var p = q.GetType().GetProperty("Caption", BindingFlags.Public | BindingFlags.Instance);
                var cap = p == null ? null : p.GetValue(q, null) as string;
                if (!string.IsNullOrEmpty(cap) && cap != name) return cap;
            }
            var field = Prompt(info, name);
            if (field != null) return field;
            var agg = System.Text.RegularExpressions.Regex.Match(name ?? "", @"^(SUM|AVG|MAX|MIN|COUNT)\((\w+)\)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (agg.Success) return Prompt(info, agg.Groups[2].Value) ?? name;
            return name;
        }

        private static string Prompt(DFInfo info, string name)
        {
            if (info == null || string.IsNullOrEmpty(name) || !info.Fields.Contains(name)) return null;
            return info.Fields[name].Prompt;
        }

        private static bool IsNumeric(Type t)
        {
            if (t == null) return false;
            t = SqlTypes.Underlying(t);
            return t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short) || SqlTypes.IsMoney(t);
        }

        /// <summary>Whether the column shows a field of the data form marked [DmoTypeIDFormat] (by its source field or its name).</summary>
        private static bool IsTypeID(DFInfo info, IDFDataColumn column)
        {
            var name = (column as DFDataColumnBase)?.SourceField ?? column.Name;
            var field = info != null && info.Fields.Contains(name) ? info.Fields[name] as DFField : null;
            return field != null && field.Property.IsDefined(typeof(DmoTypeIDFormatAttribute), true);
        }

        /// <summary>
        /// A cell of a money column that a page's filter set to a plain decimal still shows as money; a DMO type id
        /// ([DmoTypeIDFormat]) shows as the LogicName of the class with that id.
        /// </summary>
        public static string Format(object v, Type column, bool typeID = false)
        {
            var type = typeID && (v is short || v is int || v is long) ? DmoTypeIDAttribute.ResolveID(Convert.ToInt16(v)) : null;
            if (type != null) return DFInfo.Get(type).LogicName;
            return v is decimal && SqlTypes.IsMoney(column) ? ((decimal)v).ToString("0.00", CultureInfo.InvariantCulture) : Format(v);
        }

        public static string Format(object v)
        {
            if (v == null || v is DBNull) return "";
            if (v is INamedValue) return ((INamedValue)v).Name;
            if (v is bool) return (bool)v ? "是" : "否";
            if (v is DateTime)
            {
                var d = (DateTime)v;
                return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            var t = v.GetType();
            if (v is Money<FendaVan.WPFFrameworks.百分数>) return (((Money<FendaVan.WPFFrameworks.百分数>)v).Value * 100).ToString("0.00", CultureInfo.InvariantCulture) + "%";
            if (SqlTypes.IsMoney(t)) return ((decimal)SqlTypes.ToDb(v)).ToString("0.00", CultureInfo.InvariantCulture);
            if (v is decimal) return ((decimal)v).ToString("0.####", CultureInfo.InvariantCulture);
            if (v is double || v is float) return Convert.ToDouble(v).ToString("0.####", CultureInfo.InvariantCulture);
            var f = v as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        /// <summary>Merges equal cells of the leading group columns down the rows (each column within the merge of the one before).</summary>
        public static void MergeGroups(IList<HtmlTableRow> rows, int groupColumns)
        {
            if (rows.Count < 2 || groupColumns == 0) return;
            var cells = rows.Select(r => r.Cells.Cast<HtmlTableCell>().ToList()).ToList();
            var remove = new bool[rows.Count, groupColumns];
            var breaks = new bool[rows.Count];
            breaks[0] = true;
            for (int c = 0; c < groupColumns; c++)
            {
                int start = 0;
                for (int r = 1; r <= rows.Count; r++)
                {
                    bool same = r < rows.Count && !breaks[r] && c < cells[r].Count && cells[r][c].InnerText == cells[start][c].InnerText;
                    if (same) { remove[r, c] = true; continue; }
                    if (r - start > 1) cells[start][c].RowSpan = r - start;
                    if (r < rows.Count) { breaks[r] = true; start = r; }
                }
            }
            for (int r = 0; r < rows.Count; r++)
                for (int c = groupColumns - 1; c >= 0; c--)
                    if (remove[r, c]) rows[r].Cells.Remove(cells[r][c]);
        }

        /// <summary>The model as an HTML table.</summary>
        public string ToHtml()
        {
            var sb = new StringBuilder("<table border=\"1\"><tr>");
            foreach (var h in Headers) sb.Append("<th>").Append(HttpUtility.HtmlEncode(h)).Append("</th>");
            sb.Append("</tr>");
            foreach (var r in Rows.Concat(Sum == null ? new string[0][] : new[] { Sum }))
            {
                sb.Append("<tr>");
                for (int c = 0; c < r.Length; c++)
                    sb.Append(Numeric[c] ? "<td>" : "<td style=\"mso-number-format:'\\@'\">").Append(HttpUtility.HtmlEncode(r[c])).Append("</td>");
                sb.Append("</tr>");
            }
            return sb.Append("</table>").ToString();
        }
    }

    /// <summary>Writes a grid as the response: an HTML table with the .xls name, which Excel opens.</summary>
    internal static class ExcelFile
    {
        public static void Write(HttpResponse response, string fileName, GridModel model)
        {
            response.ClearContent();
            response.ContentType = "application/vnd.ms-excel";
            response.ContentEncoding = Encoding.UTF8;
            var name = string.IsNullOrEmpty(fileName) ? "export.xls" : fileName;
            if (!name.EndsWith(".xls", StringComparison.OrdinalIgnoreCase)) name += ".xls";
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + HttpUtility.UrlPathEncode(name) + "\"");
            response.Write("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/></head><body>");
            response.Write(model.ToHtml());
            response.Write("</body></html>");
            var page = HttpContext.Current == null ? null : HttpContext.Current.Handler as FendaVan.WebPluginFramework.AppBasePage;
            if (page != null) page.SuppressRender();
        }
    }

    /// <summary>Queries of the grids shown lately, kept in memory for paging and re-showing.</summary>
    internal static class QueryCache
    {
        private const int Max = 500;
        private static readonly Dictionary<string, DQueryDom> queries = new Dictionary<string, DQueryDom>();
        private static readonly Queue<string> order = new Queue<string>();

        public static string Put(DQueryDom query, string oldKey)
        {
            lock (queries)
            {
                DQueryDom old;
                if (oldKey != null && queries.TryGetValue(oldKey, out old) && ReferenceEquals(old, query)) return oldKey;
                var key = Guid.NewGuid().ToString("N");
                queries[key] = query;
                order.Enqueue(key);
                while (order.Count > Max) queries.Remove(order.Dequeue());
                return key;
            }
        }

        public static DQueryDom Get(string key)
        {
            if (key == null) return null;
            lock (queries) { DQueryDom q; return queries.TryGetValue(key, out q) ? q : null; }
        }
    }

    /// <summary>A column of an edit grid (a field of the edited class).</summary>
    public class DFEditGridColumn
    {
        public DFEditGridColumn(string field) { Field = field; }
        public string Field { get; private set; }
    }

    /// <summary>The objects of a collection editor as a table, with a delete link per row when the editor allows it.</summary>
    public class DFEditGrid : WebControl, IPostBackEventHandler
    {
        private readonly IDFCollectionEditor editor;
        private bool bound;
        private IList items;

        public DFEditGrid(IDFCollectionEditor editor) : base(HtmlTextWriterTag.Div)
        {
            this.editor = editor;
            Columns = new List<DFEditGridColumn>();
            CssClass = "grid";
        }

        public List<DFEditGridColumn> Columns { get; private set; }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            items = editor.GetData();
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
            int i;
            if (eventArgument != null && eventArgument.StartsWith("del:") && int.TryParse(eventArgument.Substring(4), out i))
            {
                var list = editor.GetData();
                if (list != null && i >= 0 && i < list.Count && editor.AllowDeletion && editor.CanDelete(list[i])) list.RemoveAt(i);
            }
            DataBind();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (items == null) return;
            var info = DFInfo.Get(editor.DFClass);
            writer.Write("<table class=\"datagrid\"><tr class=\"head\">");
            foreach (var c in Columns)
                writer.Write("<th>" + HttpUtility.HtmlEncode(info.Fields.Contains(c.Field) ? info.Fields[c.Field].Prompt : c.Field) + "</th>");
            if (editor.AllowDeletion) writer.Write("<th></th>");
            writer.Write("</tr>");
            for (int r = 0; r < items.Count; r++)
            {
                var o = items[r];
                writer.Write("<tr>");
                foreach (var c in Columns)
                {
                    var p = o == null ? null : o.GetType().GetProperty(c.Field);
                    writer.Write("<td>" + HttpUtility.HtmlEncode(GridModel.Format(p == null ? null : p.GetValue(o, null))) + "</td>");
                }
                if (editor.AllowDeletion)
                    writer.Write("<td>" + (editor.CanDelete(o) && Page != null
                        ? "<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "del:" + r)) + "\">删除</a>" : "") + "</td>");
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }
    }
}
