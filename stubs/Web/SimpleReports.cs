// Stand-in for the vendor's cached multi-level report pages (FendaVan.Web.Pages.Reports): SimpleReport (period +
// group-by choice → grid with drill-down links), SimpleReportDetailBase (the drill-down pages) and the cache task base.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebControls2;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Controls;
using FendaVan.WebPluginFramework.QueueTasks;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// The grid of a simple report: one page of the page's query with the totals row; cells of the columns named in
    /// ColumnLinkUrls (by header) link to the drill-down page, handing it the page's link parameters and the row's
    /// first-column value.
    /// </summary>
    public class SimpleReportGrid : WebControl, IPostBackEventHandler
    {
        private readonly SimpleReportBase owner;
        private bool bound;
        private GridModel model;
        private DFDataTable data;

        internal SimpleReportGrid(SimpleReportBase owner) : base(HtmlTextWriterTag.Div) { this.owner = owner; PageSize = 20; CssClass = "grid"; }

        public Dictionary<string, string> ColumnLinkUrls { get; set; }
        public int PageSize { get; set; }
        public int CurrentPage { get { return (int?)ViewState["CurrentPage"] ?? 0; } set { ViewState["CurrentPage"] = value; } }
        public string SortField { get { return (string)ViewState["SortField"]; } set { ViewState["SortField"] = value; } }
        public bool SortDescending { get { return (bool?)ViewState["SortDesc"] ?? false; } set { ViewState["SortDesc"] = value; } }
        public int TotalCount { get; private set; }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            var paged = owner.LoadPage(this);
            TotalCount = paged.TotalCount;
            data = paged.Data;
            model = owner.Model(data);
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
                SortDescending = SortField == f && !SortDescending;
                SortField = f;
                CurrentPage = 0;
            }
            DataBind();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (model == null) return;
            var links = ColumnLinkUrls ?? new Dictionary<string, string>();
            string key = null;
            if (links.Count > 0)
            {
                var param = owner.NewLinkParam();
                key = LinkParams.Put(param, data.Rows.Select(r => r[0]).ToList());
            }
            writer.Write("<table class=\"datagrid\"><tr class=\"head\">");
            for (int c = 0; c < model.Headers.Count; c++)
                writer.Write("<th><a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "sort:" + model.Names[c])) + "\">"
                    + HttpUtility.HtmlEncode(model.Headers[c]) + "</a></th>");
            writer.Write("</tr>");
            for (int r = 0; r < model.Rows.Count; r++)
            {
                writer.Write("<tr>");
                for (int c = 0; c < model.Headers.Count; c++)
                {
                    string url;
                    var text = HttpUtility.HtmlEncode(model.Rows[r][c]);
                    if (key != null && (links.TryGetValue(model.Headers[c], out url) || links.TryGetValue(model.Names[c], out url)))
                        text = "<a href=\"" + HttpUtility.HtmlAttributeEncode(url + (url.Contains("?") ? "&" : "?") + "lp=" + key + "&r=" + r) + "\">" + text + "</a>";
                    writer.Write(model.Numeric[c] ? "<td class=\"num\">" : "<td>");
                    writer.Write(text + "</td>");
                }
                writer.Write("</tr>");
            }
            if (model.Sum != null)
            {
                writer.Write("<tr class=\"sum\">");
                for (int c = 0; c < model.Sum.Length; c++) writer.Write((model.Numeric[c] ? "<td class=\"num\">" : "<td>") + HttpUtility.HtmlEncode(model.Sum[c]) + "</td>");
                writer.Write("</tr>");
            }
            writer.Write("</table>");
            int pages = (TotalCount + PageSize - 1) / PageSize, cur = CurrentPage;
            writer.Write("<div class=\"pager\">共 " + TotalCount + " 条");
            if (pages > 1)
            {
                writer.Write("，第 " + (cur + 1) + "/" + pages + " 页 ");
                if (cur > 0) writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "page:" + (cur - 1))) + "\">上一页</a> ");
                if (cur < pages - 1) writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "page:" + (cur + 1))) + "\">下一页</a>");
            }
            writer.Write("</div>");
        }
    }

    /// <summary>Link parameters handed from a report to its drill-down pages, kept on the server.</summary>
    internal static class LinkParams
    {
        private const int Max = 500;
        private static readonly Dictionary<string, Tuple<IDictionary<string, object>, IList<object>>> store = new Dictionary<string, Tuple<IDictionary<string, object>, IList<object>>>();
        private static readonly Queue<string> order = new Queue<string>();

        public static string Put(IDictionary<string, object> param, IList<object> rowValues)
        {
            lock (store)
            {
                var key = Guid.NewGuid().ToString("N");
                store[key] = Tuple.Create(param, rowValues);
                order.Enqueue(key);
                while (order.Count > Max) store.Remove(order.Dequeue());
                return key;
            }
        }

        public static Tuple<IDictionary<string, object>, IList<object>> Get(string key)
        {
            if (key == null) return null;
            lock (store) { Tuple<IDictionary<string, object>, IList<object>> t; return store.TryGetValue(key, out t) ? t : null; }
        }
    }

    /// <summary>What SimpleReport and its drill-down pages share: the grid, its query and the drill-down links.</summary>
    public abstract class SimpleReportBase : AppBasePage
    {
        protected SimpleReportGrid mGrid;
        private readonly List<string> sumColumns = new List<string>();
        private List<IDQExpression> lastConditions = new List<IDQExpression>();

        /// <summary>Columns totalled (query column names, or "SUM(Field)"-style texts).</summary>
        protected List<string> SumColumns { get { return sumColumns; } }
        /// <summary>Adds the parameters a drill-down link hands to the next page.</summary>
        protected Action<IDictionary<string, object>> SetDetailLinkParam { get; set; }
        /// <summary>The conditions of the last query shown.</summary>
        protected IList<IDQExpression> LastQueryConditions { get { return lastConditions; } }

        protected abstract DQueryDom BuildQueryDom();

        /// <summary>The expression the grid sorts by for a column; the field itself by default.</summary>
        protected virtual IDQExpression GetSortFieldExpression(string field) { return DQExpression.Field(field); }

        /// <summary>Adjusts the page of rows before it is shown.</summary>
        protected virtual void FilterData(PagedDFDataTable table) { }

        /// <summary>The query with its period conditions (none on the drill-down pages).</summary>
        internal virtual DQueryDom CompleteQuery(DQueryDom dom) { return dom; }

        protected SimpleReportGrid CreateGrid() { return new SimpleReportGrid(this) { ID = "grid" }; }

        internal PagedDFDataTable LoadPage(SimpleReportGrid grid)
        {
            sumColumns.Clear();
            var dom = CompleteQuery(BuildQueryDom());
            lastConditions = dom.Where.Conditions.ToList();
            if (!string.IsNullOrEmpty(grid.SortField))
            {
                var e = GetSortFieldExpression(grid.SortField);
                if (e != null)
                {
                    dom.OrderBy.Expressions.Clear();
                    dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(e, grid.SortDescending));
                }
            }
            var args = new LoadArguments(dom);
            var sums = sumColumns.Select(s => ColumnKeys.Resolve(dom, s)).ToList();
            for (int i = 0; i < dom.Columns.Count; i++) if (sums.Contains(dom.Columns[i].Name)) args.SumColumns.Add(i);
            dom.Range = SelectRange.Create(grid.CurrentPage * grid.PageSize, grid.PageSize);
            var paged = new DFDataAdapter(args).PagedFill();
            FilterData(paged);
            columns = dom.Columns.ToList();
            root = dom.From.RootSource.Alias.Type;
            sumIndexes = args.SumColumns.ToList();
            return paged;
        }

        private List<IDQSelectColumn> columns;
        private Type root;
        private List<int> sumIndexes;

        internal GridModel Model(DFDataTable data)
        {
            var cols = new List<DFGridColumn> { new DFBrowseGridAutoColumn() };
            return GridModel.Build(data, cols, columns, root == null ? null : DFInfo.Get(root), sumIndexes);
        }

        /// <summary>The parameters of a drill-down link: this page's own, then what SetDetailLinkParam adds.</summary>
        internal IDictionary<string, object> NewLinkParam()
        {
            var d = new Dictionary<string, object>(OwnLinkParam());
            if (SetDetailLinkParam != null) SetDetailLinkParam(d);
            return d;
        }

        internal virtual IDictionary<string, object> OwnLinkParam() { return new Dictionary<string, object>(); }
    }

    /// <summary>
    /// The cached sales report: period (from–to), group-by choice (mGroupBySelect) and the grid; the query is
    /// BuildQueryDom() with AddDateCondition(period). "更新缓存" runs UpdateCacheTask.
    /// </summary>
    public abstract class SimpleReport : SimpleReportBase
    {
        protected ChoiceBox mGroupBySelect;
        private DateInput mBegin;
        private DateInput mEnd;
        private Literal mCacheTime;

        /// <summary>The task that refills the report's cache table.</summary>
        protected ITask UpdateCacheTask { get; set; }

        protected abstract short DmoTypeID { get; }

        protected override void InitForm(HtmlForm form)
        {
            InitControl();
            form.Controls.Add(new PageTitle(Caption));
            var panel = new HLayoutPanel();
            form.Controls.Add(panel);
            panel.Add(new SimpleLabel("日期"));
            panel.Add(mBegin);
            panel.Add(new LiteralControl("—"));
            panel.Add(mEnd);
            panel.Add(new SimpleLabel("汇总项"));
            panel.Add(mGroupBySelect);
            panel.Add(new TSButton("查询", (s, e) => { mGrid.CurrentPage = 0; mGrid.DataBind(); }) { ID = "btnQuery" });
            if (UpdateCacheTask != null)
            {
                panel.Add(new TSButton("更新缓存", (s, e) => { UpdateCacheTask.Execute(); mCacheTime.Text = CacheTime(); }) { ID = "btnCache" });
                panel.Add(new LiteralControl("数据截止到："));
                mCacheTime = panel.Add(new Literal { Text = CacheTime() });
            }
            form.Controls.Add(mGrid);
            InitGroupBySelect();
            mGroupBySelect.SelectedValueChanged += (s, e) => { mGrid.CurrentPage = 0; mGrid.SortField = null; mGrid.DataBind(); };
        }

        private string CacheTime()
        {
            var t = UpdateCacheTask == null ? null : SimpleReportUpdateTask.LastRun(UpdateCacheTask.GetType());
            return t == null ? "" : t.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>Creates mGrid, mGroupBySelect and the period inputs (the month so far by default).</summary>
        protected virtual void InitControl()
        {
            mGrid = CreateGrid();
            mGroupBySelect = new ChoiceBox { ID = "groupBy" };
            mBegin = new DateInput { ID = "begin", Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1) };
            mEnd = new DateInput { ID = "end", Value = DateTime.Today };
        }

        /// <summary>Sets up the group-by choice.</summary>
        protected virtual void InitGroupBySelect() { }

        /// <summary>Adds the period conditions (begin and end are whole days).</summary>
        protected virtual void AddDateCondition(DQueryDom dom, DateTime begin, DateTime end) { }

        internal override DQueryDom CompleteQuery(DQueryDom dom)
        {
            AddDateCondition(dom, (mBegin.Value ?? new DateTime(1900, 1, 1)).Date, (mEnd.Value ?? DateTime.Today).Date);
            return dom;
        }
    }

    /// <summary>
    /// A drill-down page of a SimpleReport: LinkParam holds what the linking page handed over and ConditionFieldValue
    /// the first-column value of the row clicked. The grid shows BuildQueryDom() when the page loads.
    /// </summary>
    public abstract class SimpleReportDetailBase : SimpleReportBase
    {
        private Tuple<IDictionary<string, object>, IList<object>> link;

        private Tuple<IDictionary<string, object>, IList<object>> Link
        {
            get
            {
                if (link == null)
                {
                    link = LinkParams.Get(Request.QueryString["lp"]);
                    if (link == null) throw new HttpException(400, "链接已失效，请从报表重新打开。");
                }
                return link;
            }
        }

        /// <summary>What the linking page handed over (its conditions, its grouping field …).</summary>
        protected IDictionary<string, object> LinkParam { get { return Link.Item1; } }

        /// <summary>The first-column value of the row clicked on the linking page.</summary>
        protected object ConditionFieldValue
        {
            get
            {
                int r;
                var values = Link.Item2;
                return int.TryParse(Request.QueryString["r"], out r) && r >= 0 && r < values.Count ? values[r] : null;
            }
        }

        internal override IDictionary<string, object> OwnLinkParam() { return LinkParam; }

        protected override void InitForm(HtmlForm form)
        {
            mGrid = CreateGrid();
            form.Controls.Add(new PageTitle(Caption));
            form.Controls.Add(mGrid);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack) mGrid.DataBind();
        }
    }

    /// <summary>A task refilling a report cache: Update runs in a transaction committed at the end.</summary>
    public abstract class SimpleReportUpdateTask : ITask
    {
        public virtual string Name
        {
            get
            {
                var ln = (LogicNameAttribute)Attribute.GetCustomAttribute(GetType(), typeof(LogicNameAttribute));
                return ln == null ? GetType().Name : ln.Name;
            }
        }

        protected abstract void Update(IDmoContext context);

        /// <summary>Runs the update and stores when it finished as the words named by the task's type (IWordsBL).</summary>
        public void Execute()
        {
            using (var tc = new TransactionContext())
            {
                Update(tc);
                BIFactory.Create<FendaVan.WPFFrameworks.IWordsBL>(tc).Save(GetType().Name, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                tc.Commit();
            }
        }

        /// <summary>When the task of that type last finished (null when not yet).</summary>
        public static DateTime? LastRun(Type taskType)
        {
            var words = BIFactory.Create<FendaVan.WPFFrameworks.IWordsBL>().Load(taskType.Name);
            DateTime t;
            return words != null && DateTime.TryParseExact(words.Value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out t) ? t : (DateTime?)null;
        }
    }
}
