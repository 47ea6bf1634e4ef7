/*
 * Base for report pages that show a query-condition tab and a result tab around a DFGrid, with the
 * page itself acting as the grid's data service. InitForm checks the user's role and builds both
 * tabs. StartQuery then either queues the whole query as a background task or rebinds the grid and
 * switches to the result tab. GetData resets the column lists kept in view state and lets the
 * subclass refill them in InitShowAndSumColumns. It then either pages in the database
 * (GetPagedData) or loads every row and sums, drops columns, sorts, subtotals and slices in memory
 * (GetAllData).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using QUASALIA.Report.BL;
using QUASALIA.Report.BO;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.DFGrids;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Controls;
using FendaVan.WebPluginFramework.Exports;
using FendaVan.WebPluginFramework.Pages;
using FendaVan.WebPluginFramework.QueueTasks;
using FendaVan.WebPluginFramework.Security;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.Utils;
using Forks.Utils;
using FendaVan.Web.Pages.FixedQueries;

namespace FendaVan.Web.Pages.Reports
{
    public abstract class SaleDFGridReportPage : AllListPageBase, IDFGridService
    {
        /// <summary>
        /// Set to this page in InitForm before CreateResultTab runs, because the grid and the Excel
        /// exporter both take it when they are constructed.
        /// </summary>
        protected IDFGridService mDFGridService;

        protected DFGrid mDFGrid;
        protected FixedQueriesViewer mFixedQueriesViewer;

        /// <summary>
        /// CheckRole tests PluginName + "." + this value, so the role name ends up prefixed twice.
        /// A subclass that returns null or empty turns the role check off.
        /// </summary>
        protected virtual string RoleName
        {
            get { return "报表系统." + this.Caption; }
        }

        /// <summary>
        /// 是否在相应的AllDataMode模式下将查询任务放到后台，默认为否
        /// </summary>
        public Func<bool> QueueuTaskQuery = () => false;

        /// <summary>
        /// Names of columns to drop from an all-data result when every row holds null in them. The
        /// list lives on the instance, not in view state, and mNotNullColumnNames collects those
        /// columns found to hold a value.
        /// </summary>
        private readonly List<string> mIfNullRemovedColumnNames = new List<string>();
        private readonly List<string> mNotNullColumnNames = new List<string>();

        protected SaleDFGridReportPage()
        {
            // The query definition is an embedded resource named after the concrete subclass's
            // full type name plus ".xml", read from that subclass's assembly, so each concrete
            // report needs its own resource.
            mQueryContainer = QueryContainer.FromResource(GetType().FullName + ".xml", GetType().Assembly);
        }

        protected override void InitForm(HtmlForm form)
        {
            base.InitForm(form);

            // The service must be assigned, and the role checked, before any tab is built: a
            // failed check throws AppSecurityException and no controls are created.
            mDFGridService = this;
            CheckRole();
            mPageView = AppBasePage.AddChild(form, new ClientPageView());
            // The query tab becomes index 0 and the result tab index 1; StartQuery relies on index
            // 1 to show the results.
            mPageView.Tabs.Add(CreateQueryTab());
            mPageView.Tabs.Add(CreateResultTab());
        }

        protected void CheckRole()
        {
            if (string.IsNullOrEmpty(RoleName))
            {
                return;
            }

            if (!CurrentUser.IsInRole(PluginName + "." + RoleName))
            {
                throw new AppSecurityException();
            }
        }

        private void QueueQuery()
        {
            // The task keeps a reference to this page as its data service and the user's name, so
            // it can query later and tell that user when it is done.
            var t = new ReportTask(Caption, this, CurrentUser.Name);
            QueueTaskService.Add(t);
        }

        protected virtual void BeforeStartQuery()
        {

        }

        protected override void StartQuery()
        {
            // Both conditions default to false, so a page only queues when a subclass enables
            // all-data mode and sets QueueuTaskQuery. A queued query leaves the grid unbound and
            // the tab unchanged.
            if (AllDataMode && QueueuTaskQuery())
            {
                QueueQuery();
                AspUtil.Alert(this, "已提交到后台任务执行此查询");
                return;
            }

            BeforeStartQuery();

            // Resetting to the first page keeps a new query from opening on a page index left over
            // from the previous result.
            mDFGrid.CurrentPage = 0;
            mDFGrid.DataBind();
            mPageView.ActiveTabIndex = 1;
        }

        private ClientTab CreateQueryTab()
        {
            var queryTab = new ClientTab("查询条件");

            var vbox = AppBasePage.AddChild(queryTab, new VLayoutPanel());
            vbox.Add(new PageTitle(Caption));
            AddQueryControls(vbox);
            AddQueryButtons(vbox);

            return queryTab;
        }

        private void AddQueryButtons(VLayoutPanel vbox)
        {
            var panel = vbox.Add(new Panel());

            var startButton = new TSButton("开始查询", (sender, e) => StartQuery());
            if (!string.IsNullOrEmpty(QueryConfirmString))
            {
                // When the confirm dialog returns false, the button's postback is cancelled and
                // StartQuery never runs on the server.
                startButton.OnClientClick = "return confirm('" + AspUtil.ConvertToJSAlertString(QueryConfirmString) + "');";
            }
            panel.Controls.Add(startButton);
            panel.Controls.Add(new RedirectTSButton("清除条件"));
            if (new FrameworksConfig().EnableSavedInputStateQuery)
            {
                // mInputStatesControlPanel is only assigned when the framework config enables
                // saved input states.
                mInputStatesControlPanel = vbox.Add(new InputStatesControlPanel(vbox), new VLayoutOption(HorizontalAlign.Center));
            }
            vbox.Add(CreatePredefinedQueryEditPanel());
        }

        protected virtual string QueryConfirmString
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// 增加查询条件面板(VLayoutPanel)
        /// </summary>
        /// <param name="vPanel"></param>
        protected virtual void AddQueryControls(VLayoutPanel vPanel)
        {
        }
        
        private ClientTab CreateResultTab()
        {
            var queryTab = new ClientTab("查询结果");

            var vbox = AppBasePage.AddChild(queryTab, new VLayoutPanel());
            vbox.Add(new PageTitle(Caption));
            mFixedQueriesViewer = CreateFixedQueriesViewer();
            if (mFixedQueriesViewer != null)
                vbox.Add(mFixedQueriesViewer, new VLayoutOption(HorizontalAlign.Left));
            // The column builder reads ColumnNames each time it runs, so the grid shows whatever
            // columns GetData and the subclass put there, each rendered with
            // CustomGridDisplayFormat.
            mDFGrid = new DFGrid(mDFGridService, columns =>
            {
                foreach (var col in ColumnNames)
                {
                    columns.Add(new DFBoundColumn(col, CustomGridDisplayFormat.Instance));
                }
            })
            {
                Width = Unit.Percentage(100),
                IgnoreItemsCount = true
            };
            vbox.Add(mDFGrid);

            var panel = new HLayoutPanel();

            if (EnablePrint)
            {
                var printBtn = panel.Add(new TSButton("打印"));
                // Returning false after print() stops the button from posting back.
                printBtn.OnClientClick = "print();return false;";
            }

            var exporter = new Exporter();
            var excelExporter = new DFGridServiceExcelExporter(ExportExcelName, mDFGridService);
            // Export asks the service for every row (SelectRange.All) in the grid's current sort,
            // not only the visible page.
            excelExporter.CreateQuerySettings = () => new QuerySettings(SelectRange.All, mDFGrid.SortField, mDFGrid.SortDirection);
            panel.Add(new TSButton("导出到Excel", (sender, args) =>
            {
                exporter.Export(excelExporter);
            }));
            panel.Add(exporter);

            vbox.Add(panel, new VLayoutOption(HorizontalAlign.Left));

            return queryTab;
        }

        /// <summary>
        /// 端是否可打印
        /// </summary>
        public bool EnablePrint { get; set; }

        protected virtual string ExportExcelName
        {
            get { return this.Caption + ".xls"; }
        }

        protected virtual FixedQueriesViewer CreateFixedQueriesViewer()
        {
            return null;
        }

        protected Func<string, object> Translate2Long()
        {
            // long.Parse throws on empty or non-numeric text; there is no fallback value.
            return s => long.Parse(s);
        }

        protected string Dept_TreeDepth
        {
            get
            {
                // Missing or empty view state falls back to the 分类显示级别.末级 value as text. The
                // stored value is a '|'-separated list that GetDepth reads. The six properties
                // below follow the same pattern with their own keys.
                var obj = ViewState["Dept_TreeDepth"];
                if (string.IsNullOrEmpty((string)obj))
                {
                    return 分类显示级别.末级.Value.ToString();
                }

                return (string)obj;
            }
            set
            {
                ViewState["Dept_TreeDepth"] = value;
            }
        }

        protected string BuyerClass_TreeDepth
        {
            get
            {
                var obj = ViewState["BuyerClass_TreeDepth"];
                if (string.IsNullOrEmpty((string)obj))
                {
                    return 分类显示级别.末级.Value.ToString();
                }

                return (string)obj;
            }
            set
            {
                ViewState["BuyerClass_TreeDepth"] = value;
            }
        }

        protected string Zone_TreeDepth
        {
            get
            {
                var obj = ViewState["Zone_TreeDepth"];
                if (string.IsNullOrEmpty((string)obj))
                {
                    return 分类显示级别.末级.Value.ToString();
                }

                return (string)obj;
            }
            set
            {
                ViewState["Zone_TreeDepth"] = value;
            }
        }

        protected string GoodsClass_TreeDepth
        {
            get
            {
                var obj = ViewState["GoodsClass_TreeDepth"];
                if (string.IsNullOrEmpty((string)obj))
                {
                    return 分类显示级别.末级.Value.ToString();
                }

                return (string)obj;
            }
            set
            {
                ViewState["GoodsClass_TreeDepth"] = value;
            }
        }

        protected string Catalog33_TreeDepth
        {
            get
            {
                var obj = ViewState["Catalog33_TreeDepth"];
                if (string.IsNullOrEmpty((string)obj))
                {
                    return 分类显示级别.末级.Value.ToString();
                }

                return (string)obj;
            }
            set
            {
                ViewState["Catalog33_TreeDepth"] = value;
            }
        }

        protected string Catalog34_TreeDepth
        {
            get
            {
                var obj = ViewState["Catalog34_TreeDepth"];
                if (string.IsNullOrEmpty((string)obj))
                {
                    return 分类显示级别.末级.Value.ToString();
                }

                return (string)obj;
            }
            set
            {
                ViewState["Catalog34_TreeDepth"] = value;
            }
        }

        protected string Subject_TreeDepth
        {
            get
            {
                var obj = ViewState["Subject_TreeDepth"];
                if (string.IsNullOrEmpty((string)obj))
                {
                    return 分类显示级别.末级.Value.ToString();
                }

                return (string)obj;
            }
            set
            {
                ViewState["Subject_TreeDepth"] = value;
            }
        }

        protected string[] GetDepth(string treeDepth, string treeName)
        {
            // Splits on '|' and skips empty parts. A "9" is replaced by the named tree's depth
            // from Util.GetDeepByTreeName, duplicates are dropped, and the result is sorted as
            // strings. Example: "2|9|2" with a tree depth of 4 gives ["2","4"]. Strings sort by
            // text, so "10" comes before "2".
            var depths = treeDepth.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            var ret = new List<string>();
            string r;
            foreach (var d in depths)
            {
                r = d == "9" ? FendaVan.Sale.BL.Util.GetDeepByTreeName(treeName).ToString() : d;
                if (!ret.Contains(r))
                {
                    ret.Add(r);
                }
            }
            ret.Sort();
            return ret.ToArray();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Profile depths are loaded only on the first request; on postbacks the view-state
            // values, including any set through the setters, are kept.
            if (!IsPostBack)
            {
                var userFilterControlBL = BIFactory.Create<IUserProfileBL>();
                var profile = userFilterControlBL.Load();

                Dept_TreeDepth = profile.DeptTreeDepths;
                BuyerClass_TreeDepth = profile.BuyerClassTreeDepths;
                Zone_TreeDepth = profile.ZoneTreeDepths;
                GoodsClass_TreeDepth = profile.GoodsClassTreeDepths;
                Catalog33_TreeDepth = profile.Catalog33TreeDepths;
                Catalog34_TreeDepth = profile.Catalog34TreeDepths;
                Subject_TreeDepth = profile.SubjectTreeDepths;
            }
        }

        protected virtual DQueryDom GetQueryDom()
        {
            // Both data paths (GetDFDataTable and GetPagedDFDataTable) get their query here, with
            // goods authorization added to the built query.
            return SaleAuthorizeUtil.AddGoodsAuthorising(mQueryContainer.Build());
        }

        /// <summary>
        /// False means paging and summing are done by the database; true means all rows are loaded
        /// and processed in memory by GetAllData.
        /// </summary>
        protected virtual bool AllDataMode
        {
            get { return false; }
        }

        #region IDFGridService Members

        public QueryResult GetAllData(QuerySettings settings)
        {
            DFDataTable data = GetDFDataTable(settings);

            #region 数据计算

            // One pass over every cell does two jobs: it adds values of SumColumnNames columns
            // into each column's Sum, and it records which if-null-removed columns hold at least
            // one value.
            for (int i = 0; i < data.Rows.Count; i++)
            {
                var row = data.Rows[i];
                for (int j = 0; j < data.Columns.Count; j++)
                {
                    var dataColumn = data.Columns[j];
                    SumColumnData(row, j, dataColumn);
                    MarkRemovedColumn(row, j, dataColumn.Name);
                }
            }
            #endregion

            // A flagged column with no value in any row is taken out of ColumnNames, so the grid
            // builds no column for it.
            foreach (var columnName in IfNullRemovedColumnNames)
            {
                if (!mNotNullColumnNames.Contains(columnName))
                {
                    ColumnNames.Remove(columnName);
                }
            }

            #region
            // Names are collected first and removed afterwards, because removing from data.Columns
            // while enumerating it would change the collection mid-loop. Afterwards the table
            // holds only columns listed in ColumnNames.
            var removeColumns = new List<string>(); //要移除的列
            foreach (IDFDataColumn c in data.Columns)
            {
                DFDataColumnBase fc = (DFDataColumnBase)c;
                if (!ColumnNames.Contains(fc.Name))
                {
                    removeColumns.Add(fc.Name);
                }
            }
            foreach (var c in removeColumns)
            {
                data.Columns.Remove(c);
            }
            #endregion

            // Sums were already accumulated from every row above, so rows this hook removes are
            // still counted in the sum row.
            FilterData(data);

            IList dataRows = data.Rows;

            if (!string.IsNullOrEmpty(settings.SortField))
            {
                int index = -1;
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    if (data.Columns[i].Name == settings.SortField)
                    {
                        index = i;
                        break;
                    }
                }

                // Rows are copied to an array for Array.Sort, so data.Rows keeps its loaded order
                // and only the returned list is sorted.
                DFDataRow[] arr = new DFDataRow[data.Rows.Count];
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i] = data.Rows[i];
                }
                SaleDFDataRowComparer comparer = new SaleDFDataRowComparer(index,
                    settings.SortDirection == SortDirection.Descending);
                Array.Sort(arr, comparer);
                dataRows = arr;
            }
            
            if (SubtotalGroupColumnNames.Count > 0)
            {
                // Subtotal rows are inserted after sorting, so they follow the sorted order, and
                // they are included in totalCount below.
                dataRows = DFDataTableUtil.AddSubtotalRows(data, dataRows, SubtotalGroupColumnNames, SumColumnNames);
            }

            int totalCount = dataRows.Count;
            // The requested page is cut from the full list. Example: offset 20, length 10 and 25
            // rows give rows 20 to 24, five rows.
            if(settings.RowRange != SelectRange.All)
            {
                List<object> dataRows2 = new List<object>();
                for (int i = 0; i < settings.RowRange.Length && (settings.RowRange.Offset + i) < totalCount; i++)
                {
                    dataRows2.Add(dataRows[(int)(settings.RowRange.Offset + i)]);
                }
                dataRows = dataRows2;
            }

            // The count returned is totalCount, not the size of this slice.
            return new QueryResult(totalCount, dataRows, data.Columns, data.SumRow);
        }

        public QueryResult GetData(QuerySettings settings)
        {
            // All four lists are emptied and rebuilt by the subclass on every call. Three of them
            // persist in view state, so names left from an earlier query would otherwise pile up.
            ColumnNames.Clear();
            SumColumnNames.Clear();
            SubtotalGroupColumnNames.Clear();
            IfNullRemovedColumnNames.Clear();
            InitShowAndSumColumns();
            if (AllDataMode)
                return GetAllData(settings);
            return GetPagedData(settings);
        }

        /// <summary>
        /// Hook for the paged path; the overload below takes the full table in all-data mode.
        /// </summary>
        protected virtual void FilterData(PagedDFDataTable pagedData)
        {

        }

        protected virtual void FilterData(DFDataTable pagedData)
        {
            
        }

        protected virtual void InitShowAndSumColumns()
        {
            
        }
        
        private QueryResult GetPagedData(QuerySettings settings)
        {
            // No in-memory summing or column removal happens here. Sums come from the database
            // through the SumColumns set in GetPagedDFDataTable.
            PagedDFDataTable pagedData = GetPagedDFDataTable(settings);

            FilterData(pagedData);
            var ret = new QueryResult(
                pagedData.TotalCount,
                pagedData.Data.Rows,
                pagedData.Data.Columns,
                pagedData.Data.SumRow);

            return ret;
        }

        /// <summary>
        /// 求数据库对数据的求和结果后，根据注册的要求求和的列重新对数据求和
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnIndex"></param>
        /// <param name="dataColumn"></param>
        private void SumColumnData(DFDataRow row, int columnIndex, IDFDataColumn dataColumn)
        {
            // Null cells are skipped. The first non-null value starts Sum at 0, and later values
            // add to whatever Sum holds, stored as Money<decimal>. Example: 1.5, null, 2 gives a
            // Sum of 3.5.
            if (!SumColumnNames.Contains(dataColumn.Name))
            {
                return;
            }

            var val = row[columnIndex];

            if (val != null)
            {
                if (dataColumn.Sum == null)
                    dataColumn.Sum = 0;

                dataColumn.Sum = (Money<decimal>)(Convert.ToDecimal(dataColumn.Sum) + Convert.ToDecimal(val));
            }
        }

        private void MarkRemovedColumn(DFDataRow row, int columnIndex, string columnName)
        {
            if (!IfNullRemovedColumnNames.Contains(columnName))
            {
                return;
            }

            // A single non-null value is enough to keep a column, so once it is recorded, later
            // rows skip the check.
            if (mNotNullColumnNames.Contains(columnName))
            {

                return;
            }

            var val = row[columnIndex];

            if (val != null)
            {
                mNotNullColumnNames.Add(columnName);
            }
        }

        protected List<string> ColumnNames
        {
            get
            {
                // The list is created on first access and stored in view state, so it survives
                // postbacks between the query and paging requests.
                if (ViewState["ColumnNames"] == null)
                    ColumnNames = new List<string>();

                return (List<string>)ViewState["ColumnNames"];
            }
            set { ViewState["ColumnNames"] = value; }
        }

        protected List<string> SumColumnNames
        {
            get
            {
                if (ViewState["SumColumnNames"] == null)
                    SumColumnNames = new List<string>();

                return (List<string>)ViewState["SumColumnNames"];
            }
            set { ViewState["SumColumnNames"] = value; }
        }

        protected List<string> SubtotalGroupColumnNames
        {
            get
            {
                if (ViewState["SubtotalGroupColumnNames"] == null)
                    SubtotalGroupColumnNames = new List<string>();

                return (List<string>)ViewState["SubtotalGroupColumnNames"];
            }
            set { ViewState["SubtotalGroupColumnNames"] = value; }
        }

        /// <summary>
        /// Unlike the lists above, this one is not in view state; it only lasts for the current
        /// page instance.
        /// </summary>
        public List<string> IfNullRemovedColumnNames
        {
            get
            {
                return mIfNullRemovedColumnNames;
            }
        }

        /// <summary>
        /// 此方法可获得不分页的统计数据，可以再处理数据后添加合计行
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public virtual DFDataTable GetDFDataTable(QuerySettings settings)
        {
            // No range or sum columns are set, so the adapter returns the whole result unpaged.
            var adapter = new DFDataAdapter(new LoadArguments(GetQueryDom()));
            var data = adapter.Fill();
            return data;
        }

        /// <summary>
        /// 此方法获得分页数据
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public virtual PagedDFDataTable GetPagedDFDataTable(FendaVan.WebControls2.DFGrids.QuerySettings settings)
        {
            var args = new LoadArguments(GetQueryDom());
            args.TotalCount = settings.TotalCount; //如果原来已经知道TotalCount就不重新查

            //使用Range是为了充分利用数据库的分页功能
            args.DQuery.Range = settings.RowRange;

            //指定哪些列要求和
            for (int i = 0; i < args.DQuery.Columns.Count; i++)
            {
                IDQSelectColumn c = args.DQuery.Columns[i];
                if (SumColumnNames.Contains(c.Name))
                {
                    args.SumColumns.Add(i);
                }
            }
           
            //客户端排序后，需要根据扩展过的字段再次设置OrderBy子句
            if (!string.IsNullOrEmpty(settings.SortField))
            {
                // The first query column whose name matches the sort field replaces the whole
                // OrderBy with its own expression. When no name matches, the query's original
                // ordering is kept.
                foreach (var c in args.DQuery.Columns)
                {
                    if (settings.SortField == c.Name)
                    {
                        args.DQuery.OrderBy.Expressions.Clear();
                        args.DQuery.OrderBy.Expressions.Add(
                            DQOrderByExpression.Create(c.Expression, settings.SortDirection == SortDirection.Descending));
                        break;
                    }
                }
            }

            var adapter = new DFDataAdapter(args);
            args.TotalCount = settings.TotalCount;
            PagedDFDataTable pagedData = adapter.PagedFill();
            return pagedData;
        }

        protected void AddTreeBaseInfoShowFields<T>(DQueryDom query, JoinAlias otherJoinAlias, string otherJoinField, string displayName, bool group)
            where T : TreeBaseInfo
        {
            // Every field the helper adds is appended to ColumnNames so that it shows in the grid.
            // Because GetData clears ColumnNames first, this only takes effect when called from
            // InitShowAndSumColumns or later.
            ReportUtil.AddTreeBaseInfoShowFields<T>(query, otherJoinAlias, otherJoinField, displayName, group,
                field =>
                {
                    ColumnNames.Add(field);
                });
        }
        #endregion
        #region 内部类
        /// <summary>
        /// Runs a queued report outside the request. It fetches every row through the page's
        /// GetData, saves the result under "rpt" with ViewStateUtil, and sends the user a short
        /// message whose link opens QueueReportView with the saved ID.
        /// </summary>
        private class ReportTask : ITask
        {
            private readonly string mName;
            private readonly IDFGridService mService;
            private readonly string mUser;
            public ReportTask(string name, IDFGridService service, string user)
            {
                this.mName = name;
                this.mService = service;
                this.mUser = user;
            }
            #region ITask成员

            public string Name
            {
                get { return this.mName; }
            }

            public void Execute()
            {
                // No sort field is given, so the saved result keeps the query's own row order.
                var r = mService.GetData(new QuerySettings(SelectRange.All));
                ReportResult ret = new ReportResult()
                {
                    Result = r,
                    Title = this.mName
                };
                var id = ViewStateUtil.Current.SaveToPersistenceMediumNotAspx(ret, "rpt");

                string url = "~/Tools/QueueReportView.aspx?ID=" + id;
                url = WpfPageUrl.ToGlobal(url);
                string content = "你提交的后台查询[{title}]已完成,请<a href=\"#\" onclick=\"OpenFullScreen('{url}');return false;\">点此察看</a>"
                    .Replace("{title}", this.mName).Replace("{url}", url);

                MessageUtil.SendShortMessage(content, this.mUser);
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Ascending order puts nulls first and treats two nulls as equal; values that are not
    /// IComparable also compare equal. Descending negates the result, so nulls go last. Example:
    /// null against 5 gives -1 ascending and 1 descending.
    /// </summary>
    class SaleDFDataRowComparer : IComparer<DFDataRow>
    {
        public readonly int mIndex;
        public readonly bool mDesc;
        public SaleDFDataRowComparer(int index, bool desc)
        {
            this.mIndex = index;
            this.mDesc = desc;
        }

        #region IComparer<DFDataRow> 成员

        public int Compare(DFDataRow x, DFDataRow y)
        {
            var vx = x[mIndex];
            var vy = y[mIndex];
            int ret;
            if (vx != null && vy == null)
            {
                ret = 1;
            }
            else if (vx == null && vy == null)
            {
                return 0;
            }
            else if (vx == null)
            {
                ret = -1;
            }
            else
            {
                IComparable ic = vx as IComparable;
                if (ic != null)
                {
                    ret = ic.CompareTo(vy);
                }
                else
                {
                    return 0;
                }
            }
            if (mDesc)
            {
                ret = -1 * ret;
            }
            return ret;
        }

        #endregion
    }
}
