// Stand-in for the vendor's report page bases (FendaVan.Web.Pages): ReportPage<T> (query tab → GetQueryDom() →
// result grid → Excel export), DFGridReportPage (service-fed grid), MultiLevelReportPage<T> (drill-down levels)
// and UserProfileEditPage<TProfile, TBL> (the per-user settings page).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebControls2;
using FendaVan.WebControls2.DFGrids;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Controls;
using FendaVan.WebPluginFramework.Profiles;

namespace FendaVan.Web.Pages
{
    /// <summary>
    /// A report page: tab "查询条件" (AddQueryControls, then 查询 / 清除条件), tab "查询结果" (AddQueryDateRange,
    /// CreateQueryResult → mResultGrid with CreateGridColumns, AddResultControls → export). The query button runs
    /// GetQueryDom() (by default the container's query) and shows it in mResultGrid with the totals of SumColumnsIndex.
    /// </summary>
    public abstract class ReportPage : AppBasePage
    {
        protected DFInfo mDFInfo;
        protected QueryContainer mQueryContainer;
        protected QueryControls mQueryControls = new QueryControls();
        protected DFBrowseGrid mResultGrid;
        protected DFBrowseGrid mBrowseGrid;
        protected ClientPageView mPageView;
        private readonly List<int> sumColumnsIndex = new List<int>();

        internal ReportPage() { }

        /// <summary>Indexes of the query's columns totalled in the grid's last row (filled by GetQueryDom).</summary>
        protected List<int> SumColumnsIndex { get { return sumColumnsIndex; } }
        /// <summary>Offer the "导出Excel" button (set before base.InitForm).</summary>
        protected bool EnableExcelExport { get; set; }
        /// <summary>Applied to the exported rows (the grid's DataFilter when not set).</summary>
        protected Action<DFDataTable> FiltExportData { get; set; }
        /// <summary>Width of the query labels, in characters.</summary>
        protected int LabelWidthKind { get { return 6; } }

        public void CreateGridColumns(DFBrowseGrid grid) { CreateGridColumnsCore(grid); }
        internal abstract void CreateGridColumnsCore(DFBrowseGrid grid);

        protected override void InitForm(HtmlForm form)
        {
            mPageView = AddChild(form, new ClientPageView());
            var queryTab = new ClientTab("查询条件");
            var resultTab = new ClientTab("查询结果");
            mPageView.Tabs.Add(queryTab);
            mPageView.Tabs.Add(resultTab);

            var query = AddChild(queryTab, new VLayoutPanel());
            query.Add(new PageTitle(Caption));
            AddQueryControls(query);
            var buttons = query.Add(new HLayoutPanel(), new VLayoutOption(HorizontalAlign.Center));
            buttons.Add(new TSButton("查询", (s, e) => StartQuery()) { ID = "btnQuery" });
            buttons.Add(new RedirectTSButton("清除条件"));

            var result = AddChild(resultTab, new VLayoutPanel());
            result.Add(new PageTitle(Caption));
            AddQueryDateRange(result);
            CreateQueryResult(result);
            AddResultControls(result);
        }

        protected virtual void AddQueryControls(VLayoutPanel vPanel) { }

        /// <summary>Above the result: the period queried (pages add a QueryDateRange here).</summary>
        protected virtual void AddQueryDateRange(VLayoutPanel vPanel) { }

        /// <summary>Creates mResultGrid and its columns.</summary>
        protected virtual void CreateQueryResult(VLayoutPanel vPanel)
        {
            mResultGrid = vPanel.Add(new DFBrowseGrid { ID = "grid", DFInfo = mDFInfo, Requery = Requery });
            CreateGridColumns(mResultGrid);
        }

        /// <summary>Below the result: the export button.</summary>
        protected virtual void AddResultControls(VLayoutPanel vPanel)
        {
            mBrowseGrid = mResultGrid;
            if (EnableExcelExport)
            {
                var panel = vPanel.Add(new HLayoutPanel(), new VLayoutOption(HorizontalAlign.Left));
                panel.Add(new TSButton("导出Excel", (s, e) => ExportExcel()) { ID = "btnExport" });
            }
        }

        /// <summary>The report's query; the default is the query inputs' (FROM T WHERE the inputs; with no columns chosen every field of T is shown).</summary>
        protected virtual DQueryDom GetQueryDom() { return mQueryContainer.Build(); }

        private DQueryDom Requery()
        {
            sumColumnsIndex.Clear();
            var dom = GetQueryDom();
            if (dom.Columns.Count == 0) mQueryContainer.SelectAllFields(dom);
            mResultGrid.SumColumnsIndex = new List<int>(sumColumnsIndex);
            return dom;
        }

        /// <summary>
        /// A message a page raises for the user: an ApplicationException, or a plain Exception (not a derived system
        /// error such as a database or null-reference failure) that the page's own code throws with its text.
        /// </summary>
        internal static bool IsBusinessMessage(Exception e) { return e is ApplicationException || e.GetType() == typeof(Exception); }

        /// <summary>The query button: shows the first page of the query in the result tab.</summary>
        protected virtual void StartQuery()
        {
            DQueryDom dom;
            try { dom = Requery(); }
            catch (Exception e) when (IsBusinessMessage(e)) { AspUtil.Alert(this, e.Message); return; }
            mResultGrid.Query = dom;
            mResultGrid.CurrentPage = 0;
            mResultGrid.DataBind();
            mPageView.ActiveTabIndex = 1;
        }

        private void ExportExcel()
        {
            DQueryDom dom;
            try { dom = Requery(); }
            catch (Exception e) when (IsBusinessMessage(e)) { AspUtil.Alert(this, e.Message); return; }
            mResultGrid.Export(Response, Caption + ".xls", dom, FiltExportData ?? mResultGrid.DataFilter);
        }
    }

    /// <summary>A report over the data-form class T (mDFInfo, and the query inputs' root class).</summary>
    public abstract class ReportPage<T> : ReportPage
    {
        protected ReportPage()
        {
            mDFInfo = DFInfo.Get(typeof(T));
            mQueryContainer = new QueryContainer(typeof(T));
        }

        internal override void CreateGridColumnsCore(DFBrowseGrid grid) { CreateGridColumns(grid); }

        /// <summary>The result grid's columns; the default shows every column of the query.</summary>
        protected new virtual void CreateGridColumns(DFBrowseGrid grid) { grid.Columns.Add(new DFBrowseGridAutoColumn()); }
    }

    /// <summary>
    /// A report whose grid asks the page for its rows: GetQueryDom() builds the query, and ColumnNames /
    /// SumColumnNames (filled while building) name the columns shown and totalled. BeforeStartQuery runs before the
    /// query button shows the first page.
    /// </summary>
    public abstract class DFGridReportPage : AppBasePage, IDFGridService, IDFGridColumnsSource
    {
        protected QueryContainer mQueryContainer = new QueryContainer();
        protected QueryControls mQueryControls = new QueryControls();
        protected DFGrid mDFGrid;
        protected ClientPageView mPageView;
        private readonly List<string> columnNames = new List<string>();
        private readonly List<string> sumColumnNames = new List<string>();
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        protected List<string> ColumnNames { get { return columnNames; } }
        protected List<string> SumColumnNames { get { return sumColumnNames; } }
        /// <summary>Whether every row is read and paged here instead of by the database.</summary>
        protected virtual bool AllDataMode { get { return false; } }

        protected override void InitForm(HtmlForm form)
        {
            mPageView = AddChild(form, new ClientPageView());
            var queryTab = new ClientTab("查询条件");
            var resultTab = new ClientTab("查询结果");
            mPageView.Tabs.Add(queryTab);
            mPageView.Tabs.Add(resultTab);

            var query = AddChild(queryTab, new VLayoutPanel());
            query.Add(new PageTitle(Caption));
            AddQueryControls(query);
            var buttons = query.Add(new HLayoutPanel(), new VLayoutOption(HorizontalAlign.Center));
            buttons.Add(new TSButton("开始查询", (s, e) => StartQuery()) { ID = "btnQuery" });
            buttons.Add(new RedirectTSButton("清除条件"));

            var result = AddChild(resultTab, new VLayoutPanel());
            result.Add(new PageTitle(Caption));
            mDFGrid = result.Add(new DFGrid(this, cols => { foreach (var c in ColumnNames) cols.Add(new DFBoundColumn(c, CustomGridDisplayFormat.Instance)); })
            { ID = "grid", Width = Unit.Percentage(100), HeaderText = Header });
            var panel = result.Add(new HLayoutPanel(), new VLayoutOption(HorizontalAlign.Left));
            panel.Add(new TSButton("导出Excel", (s, e) => new FendaVan.WebPluginFramework.Exports.DFGridServiceExcelExporter(Caption + ".xls", this)
            {
                CreateQuerySettings = () => new QuerySettings(SelectRange.All, mDFGrid.SortField, mDFGrid.SortDirection)
            }.Export(Response)) { ID = "btnExport" });
        }

        protected virtual void AddQueryControls(VLayoutPanel vPanel) { }

        protected virtual DQueryDom GetQueryDom() { return mQueryContainer.Build(); }

        protected virtual void BeforeStartQuery() { }

        IList<DFBoundColumn> IDFGridColumnsSource.ShownColumns { get { return ColumnNames.Select(c => new DFBoundColumn(c)).ToList(); } }
        Func<string, string> IDFGridColumnsSource.HeaderText { get { return Header; } }

        protected virtual void StartQuery()
        {
            BeforeStartQuery();
            mDFGrid.CurrentPage = 0;
            try { mDFGrid.DataBind(); }
            catch (Exception e) when (ReportPage.IsBusinessMessage(e)) { AspUtil.Alert(this, e.Message); return; }
            mPageView.ActiveTabIndex = 1;
        }

        private string Header(string name)
        {
            string h;
            if (headers.TryGetValue(name, out h)) return h;
            var root = mQueryContainer.RootType;
            if (root != null)
            {
                var info = DFInfo.Get(root);
                if (info.Fields.Contains(name)) return info.Fields[name].Prompt;
            }
            return name;
        }

        public QueryResult GetData(QuerySettings settings)
        {
            ColumnNames.Clear();
            SumColumnNames.Clear();
            headers.Clear();
            var dom = GetQueryDom();
            // Each listed name is a query column's name, or the aggregate text of its expression ("SUM(Money)").
            for (int i = 0; i < ColumnNames.Count; i++) ColumnNames[i] = ColumnKeys.Resolve(dom, ColumnNames[i]);
            for (int i = 0; i < SumColumnNames.Count; i++) SumColumnNames[i] = ColumnKeys.Resolve(dom, SumColumnNames[i]);
            var args = new LoadArguments(dom);
            for (int i = 0; i < dom.Columns.Count; i++)
            {
                if (SumColumnNames.Contains(dom.Columns[i].Name)) args.SumColumns.Add(i);
                var cap = ColumnKeys.Caption(dom.Columns[i]);
                if (cap != null) headers[dom.Columns[i].Name] = cap;
            }
            var sort = string.IsNullOrEmpty(settings.SortField) ? null : dom.Columns.FirstOrDefault(c => c.Name == settings.SortField);
            if (sort != null)
            {
                dom.OrderBy.Expressions.Clear();
                dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(sort.Expression, settings.SortDirection == SortDirection.Descending));
            }
            var range = settings.RowRange;
            if (AllDataMode || range == null || range.IsAll)
            {
                var data = new DFDataAdapter(args).Fill();
                IList<DFDataRow> rows = data.Rows;
                int total = rows.Count;
                if (range != null && !range.IsAll) rows = rows.Skip((int)range.Offset).Take((int)range.Length).ToList();
                return new QueryResult(total, rows.ToList(), data.Columns, data.SumRow);
            }
            dom.Range = range;
            args.TotalCount = settings.TotalCount;
            var paged = new DFDataAdapter(args).PagedFill();
            return new QueryResult(paged.TotalCount, paged.Data.Rows, paged.Data.Columns, paged.Data.SumRow);
        }
    }

    /// <summary>Names of query columns as the pages write them.</summary>
    internal static class ColumnKeys
    {
        /// <summary>The name of the query column meant by a name: its own name, or "SUM(Field)"-style text of its expression.</summary>
        public static string Resolve(DQueryDom dom, string name)
        {
            if (dom.Columns.Any(c => c.Name == name)) return name;
            var key = Normalize(name);
            foreach (var c in dom.Columns)
                if (Normalize(Sql(dom, c)) == key) return c.Name;
            return name;
        }

        /// <summary>The column's caption when the query gives it one apart from its name.</summary>
        public static string Caption(IDQSelectColumn column)
        {
            var p = column.GetType().GetProperty("Caption");
            var cap = p == null ? null : p.GetValue(column, null) as string;
            return string.IsNullOrEmpty(cap) || cap == column.Name ? null : cap;
        }

        private static string Sql(DQueryDom dom, IDQSelectColumn c)
        {
            try { return ((DQExpression)c.Expression).Sql(new SqlContext(true) { Root = dom.From.RootSource.Alias }); }
            catch (Exception) { return null; }
        }

        private static string Normalize(string s)
        {
            if (s == null) return null;
            s = Regex.Replace(s, @"\b[A-Za-z_][A-Za-z0-9_]*\.", "");
            return Regex.Replace(s, @"[\s()]", "").ToUpperInvariant();
        }
    }

    /// <summary>A grouping level of a multi-level report: the text shown, the key it filters on, the next level.</summary>
    public class GroupColumn
    {
        public GroupColumn(string name, IDQExpression displayExpression, IDQExpression keyExpression) : this(name, displayExpression, keyExpression, null) { }
        public GroupColumn(string name, IDQExpression displayExpression, IDQExpression keyExpression, string ownerGroupColumnName)
        {
            Name = name;
            DisplayExpression = displayExpression;
            KeyExpression = keyExpression;
            OwnerGroupColumnName = ownerGroupColumnName;
            ColumnType = 1;
        }

        public string Name { get; private set; }
        public IDQExpression DisplayExpression { get; private set; }
        public IDQExpression KeyExpression { get; private set; }
        /// <summary>The level this column is shown with (an extra column of that level); null for a level of its own.</summary>
        public string OwnerGroupColumnName { get; private set; }
        /// <summary>1: rows are grouped by it; 2: a column group (its values head blocks of the result columns naming it).</summary>
        public int ColumnType { get; set; }
        public string NextGroupColumnName { get; set; }
    }

    public class GroupColumnCollection : List<GroupColumn> { }

    /// <summary>A totalled result column of a multi-level report.</summary>
    public class ResultColumn
    {
        public ResultColumn(string name, IDQExpression expression) { Name = name; Expression = expression; }
        public string Name { get; private set; }
        public IDQExpression Expression { get; private set; }
        /// <summary>The column group it is split by: one column per value of that group.</summary>
        public string GroupColummName { get; set; }
    }

    public class ResultColumnCollection : List<ResultColumn> { }

    /// <summary>
    /// A drill-down report over T: the first level groups by the first group column and totals the result columns;
    /// a click on a group value opens its NextGroupColumnName level filtered by that value ("返回上级" goes back).
    /// A column group (ColumnType 2) splits the result columns that name it into one block per value of the group.
    /// </summary>
    public abstract class MultiLevelReportPage<T> : AppBasePage, IPostBackEventHandler
    {
        private GroupColumnCollection groups;
        private ResultColumnCollection results;
        private HtmlGenericControl output;

        protected abstract GroupColumnCollection CreateGroupColumns();
        protected abstract ResultColumnCollection CreateResultColumns();

        /// <summary>The report's rows before grouping: every row of T.</summary>
        protected virtual DQueryDom GetQueryDom() { return new DQueryDom(new JoinAlias(typeof(T))); }

        /// <summary>The levels opened: group name, key value and its text.</summary>
        private List<object[]> Path
        {
            get { var p = (List<object[]>)ViewState["Path"]; if (p == null) ViewState["Path"] = p = new List<object[]>(); return p; }
        }

        private List<object> Keys { get { return (List<object>)ViewState["Keys"] ?? new List<object>(); } set { ViewState["Keys"] = value; } }
        private List<string> Texts { get { return (List<string>)ViewState["Texts"] ?? new List<string>(); } set { ViewState["Texts"] = value; } }

        protected override void InitForm(HtmlForm form)
        {
            groups = CreateGroupColumns();
            results = CreateResultColumns();
            form.Controls.Add(new PageTitle(Caption));
            output = new HtmlGenericControl("div") { EnableViewState = false };
            form.Controls.Add(output);
        }

        private GroupColumn Level
        {
            get
            {
                var rowGroups = groups.Where(g => g.OwnerGroupColumnName == null && g.ColumnType != 2).ToList();
                if (Path.Count == 0) return rowGroups.FirstOrDefault();
                var last = groups.FirstOrDefault(g => g.Name == (string)Path[Path.Count - 1][0]);
                return last == null ? null : rowGroups.FirstOrDefault(g => g.Name == last.NextGroupColumnName);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Show();
        }

        private void Show()
        {
            var level = Level;
            if (level == null) return;
            var dom = GetQueryDom();
            foreach (var p in Path)
            {
                var g = groups.First(x => x.Name == (string)p[0]);
                dom.Where.Conditions.Add(DQCondition.EQ(g.KeyExpression, DQExpression.Value(p[1])));
            }
            var extras = groups.Where(g => g.OwnerGroupColumnName == level.Name).ToList();
            var split = groups.FirstOrDefault(g => g.ColumnType == 2 && g.OwnerGroupColumnName == null);
            dom.Columns.Clear();
            dom.Columns.Add(DQSelectColumn.Create(level.DisplayExpression, level.Name));
            dom.Columns.Add(DQSelectColumn.Create(level.KeyExpression, "__key"));
            dom.GroupBy.Expressions.Add(level.DisplayExpression);
            dom.GroupBy.Expressions.Add(level.KeyExpression);
            foreach (var x in extras) { dom.Columns.Add(DQSelectColumn.Create(x.DisplayExpression, x.Name)); dom.GroupBy.Expressions.Add(x.DisplayExpression); }
            if (split != null)
            {
                dom.Columns.Add(DQSelectColumn.Create(split.DisplayExpression, "__col"));
                dom.Columns.Add(DQSelectColumn.Create(split.KeyExpression, "__colkey"));
                dom.GroupBy.Expressions.Add(split.DisplayExpression);
                dom.GroupBy.Expressions.Add(split.KeyExpression);
            }
            foreach (var r in results) dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(r.Expression), r.Name));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(level.KeyExpression));
            var data = new DFDataAdapter(new LoadArguments(dom)).Fill();
            int colAt = 2 + extras.Count, first = colAt + (split == null ? 0 : 2);

            // Column groups (ColumnType 2): one block of their result columns per value, in key order; other results follow.
            var colKeys = new List<object>();
            var colTexts = new List<string>();
            if (split != null)
                foreach (var c in Enumerable.Range(0, data.Rows.Count).Select(i => data.Rows[i]).Select(row => new { Key = row[colAt + 1], Text = GridModel.Format(row[colAt]) })
                    .GroupBy(c => c.Key).Select(c => c.First()).OrderBy(c => c.Key, Comparer<object>.Default))
                { colKeys.Add(c.Key); colTexts.Add(c.Text); }
            var cols = new List<int[]>();
            for (int c = 0; c < colKeys.Count; c++)
                for (int k = 0; k < results.Count; k++) if (results[k].GroupColummName == split.Name) cols.Add(new[] { c, k });
            for (int k = 0; k < results.Count; k++) if (split == null || results[k].GroupColummName != split.Name) cols.Add(new[] { -1, k });

            var keys = new List<object>();
            var texts = new List<string>();
            var extraTexts = new List<string[]>();
            var values = new List<decimal?[]>();
            var money = new bool[cols.Count];
            for (int i = 0; i < data.Rows.Count; i++)
            {
                var row = data.Rows[i];
                int ri = keys.FindIndex(k => object.Equals(k, row[1]));
                if (ri < 0)
                {
                    ri = keys.Count;
                    keys.Add(row[1]);
                    texts.Add(GridModel.Format(row[0]));
                    extraTexts.Add(Enumerable.Range(0, extras.Count).Select(k => GridModel.Format(row[2 + k])).ToArray());
                    values.Add(new decimal?[cols.Count]);
                }
                int ci = split == null ? -1 : colKeys.FindIndex(k => object.Equals(k, row[colAt + 1]));
                for (int j = 0; j < cols.Count; j++)
                {
                    if (cols[j][0] != -1 && cols[j][0] != ci) continue;
                    var v = row[first + cols[j][1]];
                    var db = SqlTypes.ToDb(v);
                    if (!(db is DBNull)) values[ri][j] = (values[ri][j] ?? 0) + Convert.ToDecimal(db);
                    if (v != null && SqlTypes.IsMoney(v.GetType())) money[j] = true;
                }
            }
            Func<int, decimal?, string> cell = (j, v) => money[j] && v != null ? v.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : GridModel.Format(v);

            var sb = new System.Text.StringBuilder();
            if (Path.Count > 0)
            {
                sb.Append("<div>").Append(HttpUtility.HtmlEncode(string.Join(" / ", Path.Select(p => (string)p[0] + "：" + p[2]))))
                  .Append(" <a href=\"").Append(HttpUtility.HtmlAttributeEncode(ClientScript.GetPostBackClientHyperlink(this, "up"))).Append("\">返回上级</a></div>");
            }
            string span = colKeys.Count > 0 ? " rowspan=\"2\"" : "";
            sb.Append("<table class=\"datagrid\"><tr class=\"head\"><th").Append(span).Append(">").Append(HttpUtility.HtmlEncode(level.Name)).Append("</th>");
            foreach (var x in extras) sb.Append("<th").Append(span).Append(">").Append(HttpUtility.HtmlEncode(x.Name)).Append("</th>");
            for (int c = 0; c < colKeys.Count; c++)
                sb.Append("<th colspan=\"").Append(cols.Count(x => x[0] == c)).Append("\">").Append(HttpUtility.HtmlEncode(colTexts[c])).Append("</th>");
            foreach (var x in cols.Where(x => x[0] == -1)) sb.Append("<th").Append(span).Append(">").Append(HttpUtility.HtmlEncode(results[x[1]].Name)).Append("</th>");
            sb.Append("</tr>");
            if (colKeys.Count > 0)
            {
                sb.Append("<tr class=\"head\">");
                foreach (var x in cols.Where(x => x[0] != -1)) sb.Append("<th>").Append(HttpUtility.HtmlEncode(results[x[1]].Name)).Append("</th>");
                sb.Append("</tr>");
            }
            var totals = new decimal?[cols.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                var text = HttpUtility.HtmlEncode(texts[i]);
                sb.Append("<tr><td>").Append(level.NextGroupColumnName == null ? text
                    : "<a href=\"" + HttpUtility.HtmlAttributeEncode(ClientScript.GetPostBackClientHyperlink(this, "open:" + i)) + "\">" + text + "</a>").Append("</td>");
                foreach (var e in extraTexts[i]) sb.Append("<td>").Append(HttpUtility.HtmlEncode(e)).Append("</td>");
                for (int j = 0; j < cols.Count; j++)
                {
                    if (values[i][j] != null) totals[j] = (totals[j] ?? 0) + values[i][j];
                    sb.Append("<td class=\"num\">").Append(HttpUtility.HtmlEncode(cell(j, values[i][j]))).Append("</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("<tr class=\"sum\"><td>合计</td>");
            foreach (var x in extras) sb.Append("<td></td>");
            for (int j = 0; j < cols.Count; j++) sb.Append("<td class=\"num\">").Append(cell(j, totals[j])).Append("</td>");
            sb.Append("</tr></table>");
            Keys = keys;
            Texts = texts;
            output.InnerHtml = sb.ToString();
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == "up") { if (Path.Count > 0) Path.RemoveAt(Path.Count - 1); return; }
            int i;
            if (eventArgument != null && eventArgument.StartsWith("open:") && int.TryParse(eventArgument.Substring(5), out i) && i < Keys.Count)
            {
                var level = Level;
                if (level == null || level.NextGroupColumnName == null) return;
                Path.Add(new[] { level.Name, Keys[i], i < Texts.Count ? Texts[i] : Convert.ToString(Keys[i]) });
            }
        }
    }

    /// <summary>A data-form object kept with the page, with labels for its fields.</summary>
    public class DFContainer<T> : WebControl where T : class
    {
        public DFContainer() : base(HtmlTextWriterTag.Div) { }

        /// <summary>The object edited (kept in the page's view state).</summary>
        public T DFObject
        {
            get { return (T)ViewState["DFObject"]; }
            set { ViewState["DFObject"] = value; }
        }

        public DFLabel CreateLabelFor(string field, int width)
        {
            var info = DFInfo.Get(typeof(T));
            return new DFLabel(info.Fields.Contains(field) ? info.Fields[field] : null, width) { Text = info.Fields.Contains(field) ? info.Fields[field].Prompt : field };
        }

        /// <summary>Takes the inputs into DFObject (the pages edit the object through their own controls).</summary>
        public void GetFromUI() { }
    }

    /// <summary>The signed-in user's profile of a plug-in: BuildBody lays out the page, BL loads and saves the profile.</summary>
    public abstract class UserProfileEditPage<TProfile, TBL> : AppBasePage
        where TProfile : UserProfileBase
        where TBL : FendaVan.WebPluginFramework.IUserProfileBaseBL<TProfile>
    {
        protected DFContainer<TProfile> mDFContainer = new DFContainer<TProfile>();
        private TBL bl;

        protected override string Caption { get { return "个人设置"; } }

        protected TBL BL { get { if (bl == null) bl = BIFactory.Create<TBL>(); return bl; } }

        protected abstract void BuildBody(VLayoutPanel vPanel);

        protected override void InitForm(HtmlForm form)
        {
            form.Controls.Add(mDFContainer);
            var vPanel = new VLayoutPanel();
            form.Controls.Add(vPanel);
            vPanel.Add(new PageTitle(Caption));
            BuildBody(vPanel);
            vPanel.Add(new TSButton("保存", (s, e) =>
            {
                mDFContainer.GetFromUI();
                BL.Save(mDFContainer.DFObject);
                AspUtil.Alert(this, "保存成功!");
            }));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack && mDFContainer.DFObject == null) mDFContainer.DFObject = BL.Load();
        }
    }
}
