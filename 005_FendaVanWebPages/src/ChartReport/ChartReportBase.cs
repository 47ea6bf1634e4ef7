/*
 * Renders a line chart where each line is one aggregated column of a grouped query over the record
 * type given by DmoTypeID, plotted per day of a chosen month or per month of a chosen year.
 * InitForm builds the layout: a fixed-query viewer, year and month link buttons, the chart control
 * and an optional cache-update button. On first load OnPreRender selects the current year and
 * month. After that, each link click or viewer refresh runs the same sequence: SetChartTitle, then
 * FillData, then GetChart, whose SetChartData reads the table FillData stored in mTables. The
 * selected year, month, axis field, line count and Y range live in ViewState so they survive
 * postbacks, and subclasses supply the line columns and may add conditions or a second table
 * through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Configuration;
using FendaVan.Web.Pages.FixedQueries;
using FendaVan.WebControls2;
using FendaVan.WebControls2.OpenFlashCharts;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.QueueTasks;
using FendaVan.WPFFrameworks;

namespace FendaVan.Web.Pages.ChartReport {
    public abstract class ChartReportBase : AppBasePage {
        private string mChartTitle = "";
        /// <summary>
        /// Default group-by field returned by DomXAxis while ViewState holds nothing; month clicks
        /// set the same value, and year clicks switch it to Months.
        /// </summary>
        private string mDomXAxis = "Days";
        /// <summary>
        /// Supplies the optional format string that FormatValueWithConfigFormat applies to point
        /// tooltips.
        /// </summary>
        protected ChartDisplayFormat mConfigFormat = new ChartDisplayFormat();
        protected HLayoutPanel hPanelYear;
        protected HLayoutPanel hPanelMonth;
        protected OpenFlashChart mChart;
        protected DFDataTable mTables;
        /// <summary>
        /// Optional second table; when it is filled and ProcessLinesInfo has an entry for a line,
        /// its first-row value for that line's name is added to every point of the line.
        /// </summary>
        protected DFDataTable mProcessTable;
        public FixedQueriesViewer mViewer;
        protected Literal mLastUpdateCacheTime;
        /// <summary>
        /// Each row is a red, green, blue triple in 0..255, the same shape that GetRandomColor(red,
        /// green, blue) accepts.
        /// </summary>
        public readonly int[,] colors =
            {
                { 255, 160, 122 }, { 32, 178, 170 }, { 135, 206, 250 }, { 119, 136, 153 }, { 255, 255, 224 }, { 0, 255, 0 }, { 50, 205, 50 },
                { 250, 240, 230 }, { 255, 0, 255 }, { 128, 0, 0 }, { 102, 205, 170 }, { 0, 0, 205 }, { 186, 85, 211 }, { 147, 112, 219 },
                { 60, 179, 113 }, { 123, 104, 238 }, { 0, 250, 154 }, { 72, 209, 204 }, { 199, 21, 112 }, { 245, 255, 250 }, { 255, 228, 225 },
                { 255, 228, 181 }, { 255, 222, 173 }, { 253, 245, 230 }, { 255, 165, 0 }, { 152, 251, 152 }, { 219, 112, 147 }, { 175, 238, 238 }
            };

        /// <summary>
        /// SetChartData picks an entry by the line's column index, which starts at 1, so the first
        /// line takes the second colour and LineCount has to stay below the array length.
        /// </summary>
        public readonly string[] LineColors = { "#FFE4C4", "#7FFFD4", "#000000", "#0000FF", "#8A2BE2", "#A52A2A", "#5F9EA0", "#7FFFA0", "#D2691E", "#6495ED", "#DC143C", "#00FFFF", "#556B2F", "#FF8C00", "#00FFFF", "#EE82EE", "#4169E1", "#8B4513" };

        public abstract short DmoTypeID { get; }

        /// <summary>
        /// Returns the aggregate columns to plot for one query set; each returned column becomes
        /// one line, and dateExp holds the time-range condition for the selected period.
        /// </summary>
        protected abstract List<IDQSelectColumn> GetLineColumns(FixedQueriesSet set, IDQExpression dateExp, DQueryDom dom);

        public virtual int IntervalDays => 7;

        public virtual string ChartTitle {
            get => mChartTitle;
            set => mChartTitle = value;
        }

        public virtual string ReportName => string.Empty;

        public virtual string XLegend => string.Empty;

        public virtual string YLegend => string.Empty;

        public virtual int ChartWidth => 700;

        public virtual int ChartHeight => 450;

        /// <summary>
        /// Rounds YAxisMax to a whole number and divides by 5 with integer division, giving about
        /// five grid steps: 237.6 rounds to 238, which gives 47, while a maximum below 5 gives 0.
        /// Any exception, such as reading YAxisMax before SetChartData stored it, yields
        /// int.MaxValue.
        /// </summary>
        public virtual int YAxisSteps {
            get {
                try {
                    decimal dValue = Math.Round(YAxisMax, 0);
                    return (int)dValue / 5;
                } catch {
                    return int.MaxValue;
                }
            }
        }

        public virtual string LineText => string.Empty;

        //点击年记录的值
        public int ClickYear {
            // Unboxing a missing ViewState entry throws, so ClickYear must be set before it is
            // read; InitLinkButtonUnderLine sets it on first load. The same holds for the other
            // ViewState-backed properties below, except DomXAxis.
            get => (int)ViewState["ClickYear"];
            set => ViewState["ClickYear"] = value;
        }

        //点击月记录的值
        public int ClickMonth {
            get => (int)ViewState["ClickMonth"];
            set => ViewState["ClickMonth"] = value;
        }

        //加工线合并
        public Dictionary<int, string> ProcessLinesInfo {
            // Maps a line's column index to a display name; GetChartDom resets it to an empty map,
            // so only entries added after that reset affect SetChartData.
            get => (Dictionary<int, string>)ViewState["ProcessLinesInfo"];
            set => ViewState["ProcessLinesInfo"] = value;
        }

        /// <summary>
        /// Number of points per line. In year view it is 12 for a past year and the current month
        /// number otherwise. In month view, the current month counts the days up to yesterday (1 on
        /// the first), a later month of this year gives 1, and any other month gives its full
        /// length; on 15 March with March selected, the result is 14.
        /// </summary>
        public int DaysCount {
            get {
                if (IsYearClick) {
                    return (ClickYear < DateTime.Today.Year) ? 12 : DateTime.Today.Month;
                }
                if ((ClickYear == DateTime.Today.Year) && (ClickMonth == DateTime.Today.Month)) {
                    return (DateTime.Today.Day == 1) ? 1 : DateTime.Today.Day - 1;
                }
                if ((ClickYear == DateTime.Today.Year) && (ClickMonth > DateTime.Today.Month)) {
                    return 1;
                }

                return DateTime.DaysInMonth(ClickYear, ClickMonth);
            }
        }

        public int LineCount {
            get => (int)ViewState["LineCount"];
            set => ViewState["LineCount"] = value;
        }

        public bool IsYearClick {
            get => (bool)ViewState["IsYearClick"];
            set => ViewState["IsYearClick"] = value;
        }

        public virtual string DomXAxis {
            // Falls back to the field default when ViewState has no value.
            get => (string)ViewState["DomXAxis"] ?? mDomXAxis;
            set => ViewState["DomXAxis"] = value;
        }

        //手动更新数据缓存的功能
        protected virtual bool ManualUpdateCacheEnabled => false;

        public decimal YAxisMax {
            get => (decimal)ViewState["YAxisMax"];
            set => ViewState["YAxisMax"] = value;
        }

        public decimal YAxisMin {
            get => (decimal)ViewState["YAxisMin"];
            set => ViewState["YAxisMin"] = value;
        }

        /// <summary>
        /// Must be assigned before InitForm runs when ManualUpdateCacheEnabled is true: the time
        /// label is only added when it is set, and the button handler calls Execute on it.
        /// </summary>
        protected ITask UpdateCacheTask { get; set; }

        /// <summary>
        /// Order matters: AddDateLink creates hPanelYear and hPanelMonth, and AddFixedQueriesViewer
        /// creates mViewer, and OnPreRender reads all of these on first load.
        /// </summary>
        protected override void InitForm(HtmlForm form) {
            var vPanel = new VLayoutPanel();
            form.Controls.Add(vPanel);
            HtmlTable table = CreateHtmlTable(vPanel);
            HtmlTableRow tableRow1 = CreateHtmlRow(table);
            HtmlTableCell tableCell11 = CreateHtmlCell(tableRow1, "left", "bottom");
            HtmlTableCell tableCell12 = CreateHtmlCell(tableRow1, "right", "bottom");
            AddDateLink(tableCell12);
            AddFixedQueriesViewer(tableCell11);
            AddChart(vPanel);
            AddUpdateCache(vPanel);
        }

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);

            // Postbacks are handled by the link and viewer event handlers, which rebuild the chart
            // themselves, so only the first request builds the default chart here.
            if (IsPostBack) {
                return;
            }
            // First load defaults to month view; InitLinkButtonUnderLine then stores the current
            // year and month in ClickYear and ClickMonth.
            IsYearClick = false;
            InitLinkButtonUnderLine();
            // When the viewer's current set has no child query sets, first load leaves the chart
            // empty.
            if (GetData(mViewer.CurrentSetID) == null) {
                return;
            }
            FillData();
            mChart.Chart = GetChart();
        }

        private void AddFixedQueriesViewer(HtmlTableCell cell) {
            mViewer = new FixedQueriesViewer((int)DmoTypeID) { WorkMode = FixedQueryiesViewerMode.Simple };
            cell.Controls.Add(mViewer);

            // Changing the query in the viewer redraws the chart for the year or month already
            // selected.
            mViewer.RefreshUI += conditon => {
                SetChartTitle();
                FillData();
                mChart.Chart = GetChart();
            };
        }

        private static HtmlTable CreateHtmlTable(VLayoutPanel vPanel) {
            var table = new HtmlTable { Width = "100%" };
            vPanel.Add(table);

            return table;
        }

        private static HtmlTableRow CreateHtmlRow(HtmlTable table) {
            var row = new HtmlTableRow();
            table.Rows.Add(row);

            return row;
        }

        private static HtmlTableCell CreateHtmlCell(HtmlTableRow row, string align, string vAlign) {
            var cell = new HtmlTableCell { Align = align, VAlign = vAlign };
            row.Cells.Add(cell);

            return cell;
        }

        private void AddChart(VLayoutPanel vPanel) {
            mChart = new OpenFlashChart {
                Width = ChartWidth + "px",
                Height = ChartHeight + "px",
                LoadingMsg = "载入"
            };
            vPanel.Add(mChart);
        }

        private Chart GetChart() {
            // Labels cover the whole month (or all 12 months), while SetChartData adds only
            // DaysCount points per line, so in the current month the later labels have no points.
            int daysCount = IsYearClick ? 12 : DateTime.DaysInMonth(ClickYear, ClickMonth);

            var dataValues = new string[daysCount];
            for (int i = 1; i <= daysCount; i++) {
                dataValues[i - 1] = i.ToString();
            }

            var chart = new Chart {
                Title = new Title(ChartTitle),
                Bgcolor = "#F0F8FF",
                X_Legend = new Legend(XLegend),
                X_Axis = new XAxis {
                    Color = "#000000",
                    GridColor = "#ffffff",
                    Labels = (XAxisLabels)dataValues
                },
                Y_Legend = new Legend(YLegend),
                Y_Axis = new YAxis {
                    Color = "#000000",
                    GridColor = "#ffffff"
                }
            };

            // SetChartData has to run before the axis range is set, because it computes YAxisMax
            // and YAxisMin.
            SetChartData(chart);
            chart.Y_Axis.Max = YAxisMax;
            chart.Y_Axis.Min = YAxisMin;
            chart.Y_Axis.Steps = YAxisSteps;

            return chart;
        }

        protected virtual void SetChartData(Chart chart) {
            // The range starts at zero so the axis always includes 0; the check after the loop
            // pulls a positive minimum back to 0.
            YAxisMax = 0;
            YAxisMin = 0;
            // The loop starts at 1 because column 0 of mTables is the x-axis group field that
            // GetChartDom adds first.
            for (int i = 1; i <= LineCount; i++) {
                var line = new LineDot {
                    Color = LineColors[i],
                    Values = new List<LineDotValue>(DaysCount)
                };

                // A line takes the merged name and the extra value only when its index is a key of
                // ProcessLinesInfo and mProcessTable was filled.
                bool extraParam = ProcessLinesInfo != null && mProcessTable != null && ProcessLinesInfo.Keys.Contains(i);
                var values = new List<decimal>();
                line.Text = extraParam ? ProcessLinesInfo[i] + LineText : mTables.Columns[i].Name + LineText;

                for (int j = 1; j <= DaysCount; j++) {
                    var dotValue = new LineDotValue();
                    line.Values.Add(dotValue);

                    string lineDotItemName = string.Empty;
                    if (extraParam) {
                        // The process-table value does not depend on j, so it shifts every point
                        // of the line by the same amount.
                        dotValue.Value = GetDotValue(mTables, j, i) + GetProcessDotValue(mProcessTable, ProcessLinesInfo[i]);
                        lineDotItemName = ProcessLinesInfo[i];
                    } else {
                        dotValue.Value = GetDotValue(mTables, j, i);
                        lineDotItemName = mTables.Columns[i].Name;
                    }
                    dotValue.Tip = lineDotItemName + ":" + FormatValueWithConfigFormat(dotValue.Value);
                    values.Add(dotValue.Value.Value);
                }

                // Widens the shared Y range with this line's extremes; for example, lines peaking
                // at 40 and 90 leave YAxisMax at 90.
                decimal max = values.Max();
                decimal min = values.Min();
                if (YAxisMax < max) {
                    YAxisMax = max;
                }
                if (YAxisMin > min) {
                    YAxisMin = min;
                }

                chart.Elements.Add(line);
            }
            if (YAxisMin > 0) {
                YAxisMin = 0;
            }
        }

        //获取点的值
        private decimal GetDotValue(DFDataTable table, int x, int col) {
            // Matches rows whose first column, read as a string of digits, equals the day or month
            // number x; a day or month with no row plots as 0.
            IEnumerable<DFDataRow> rows = table.Rows.Where(row => long.Parse((string)row[0]) == x);
            var dRows = rows as DFDataRow[] ?? rows.ToArray();
            if (dRows.Count() == 0) {
                return 0;
            }

            // Only the first matching row is used, since grouping by the x-axis field yields one
            // row per value.
            return ParseWithConfigFormat(dRows.Cast<DFDataRow>().ToArray()[0][col]);
        }

        //数据缓存表
        protected virtual decimal GetProcessDotValue(DFDataTable table, string colName) {
            // Reads only the first row of the cache table, so the same value applies to every
            // point of the line.
            object value = table.Rows[0][colName];

            return ParseWithConfigFormat(value);
        }

        //真实数据表
        protected virtual decimal GetProcessDotValue(DFDataTable table, int x, string colName) {
            throw new ApplicationException();
        }

        protected decimal ParseWithConfigFormat(object value) {
            if (value == null) {
                return 0;
            }

            // Parses the value's text with the current culture's decimal rules; null counts as 0.
            return decimal.Parse(value.ToString());
        }

        private string FormatValueWithConfigFormat(decimal? value) {
            // Without configuration, a null value prints as an empty string.
            if (!mConfigFormat.EnabledConfig) {
                return value.ToString();
            }

            if (!value.HasValue) {
                // Builds a composite format such as {0:N2} from the configured string; a missing
                // value is shown as 0 in that format.
                return string.Format("{0:" + mConfigFormat.FormatStringConfig.Value + "}", 0);
            }

            return string.Format("{0:" + mConfigFormat.FormatStringConfig.Value + "}", value.Value);
        }

        /// <summary>
        /// Rebuilds the query, so LineCount and ProcessLinesInfo are reset before GetChart reads
        /// them; SecondProcessTable runs after mTables is loaded so it can use that table.
        /// </summary>
        protected virtual void FillData() {
            DQueryDom chartDqueryDom = GetChartDom();
            SetChartDomCondition(chartDqueryDom);
            mTables = new DFDataAdapter(new LoadArguments(chartDqueryDom)).Fill();

            SecondProcessTable();
        }

        protected virtual DQueryDom GetChartDom() {
            // Groups and orders by the x-axis field, which becomes column 0. The line columns
            // follow in the order GetLineColumns returns them across all sets, and LineCount
            // counts them so that column i is line i.
            var dqueryDom = new DQueryDom(new JoinAlias(DmoTypeIDAttribute.ResolveID(DmoTypeID)));
            dqueryDom.Columns.Add(DQSelectColumn.Field(DomXAxis));
            dqueryDom.GroupBy.Expressions.Add(DQExpression.Field(DomXAxis));
            dqueryDom.OrderBy.Expressions.Add(DQOrderByExpression.Create(DomXAxis));

            LineCount = 0;
            ProcessLinesInfo = new Dictionary<int, string>();
            foreach (FixedQueriesSet set in GetFixedQueriesSets()) {
                foreach (IDQSelectColumn column in GetLineColumns(set, GetDateExp(), dqueryDom)) {
                    dqueryDom.Columns.Add(column);
                    ++LineCount;
                }
            }

            return dqueryDom;
        }

        /// <summary>
        /// Hook for subclasses to fill mProcessTable or adjust data after mTables is loaded.
        /// </summary>
        protected virtual void SecondProcessTable() { }

        /// <summary>
        /// Hook for adding conditions to the chart query before it is executed.
        /// </summary>
        protected virtual void SetChartDomCondition(DQueryDom dom) {
        }

        /// <summary>
        /// Builds a half-open range on the Time field. Year view covers 1 January up to the next 1
        /// January. Month view runs from the 1st up to the day after DaysCount, so 15 March with
        /// March selected gives 1 March to 15 March exclusive, and today is left out.
        /// </summary>
        protected virtual IDQExpression GetDateExp() {
            if (IsYearClick) {
                var lastDay = new DateTime(ClickYear, 12, 31);
                return DQCondition.And(
                    DQCondition.GreaterThanOrEqual("Time", new DateTime(ClickYear, 1, 1)),
                    DQCondition.LessThan("Time", lastDay.AddDays(1)));
            }

            var endDay = new DateTime(ClickYear, ClickMonth, DaysCount);
            return DQCondition.And(
                DQCondition.GreaterThanOrEqual("Time", new DateTime(ClickYear, ClickMonth, 1)),
                DQCondition.LessThan("Time", endDay.AddDays(1)));
        }

        protected FixedQueriesSetCollection GetFixedQueriesSets() {
            // Prefers the child sets of the viewer's current set; when there are none, the current
            // set itself is loaded and used alone.
            FixedQueriesSetCollection sets = GetData(mViewer.CurrentSetID);
            if (sets == null || sets.Count == 0) {
                long? rootId = mViewer.CurrentSetID;
                if (!rootId.HasValue) {
                    throw new ApplicationException("请先设置查询条件！");
                }
                var data = BIFactory.Create<IFixedQueriesSetBL>().Load(mViewer.CurrentSetID.Value);
                sets = new FixedQueriesSetCollection();
                sets.Add(data);
            }

            return sets;
        }

        /// <summary>
        /// Shared by every page instance in the process and seeded from the current millisecond.
        /// </summary>
        private static readonly Random random = new Random(DateTime.Now.Millisecond);

        public string GetRandomColor() {
            // Next(255) yields 0 to 254 per channel; masking with 0xFFFFFF drops the alpha byte so
            // that x6 gives exactly six hex digits.
            return "#" + (System.Drawing.Color.FromArgb(random.Next(255), random.Next(255), random.Next(255)).ToArgb() & 0xFFFFFF).ToString("x6");
        }

        public string GetRandomColor(int red, int green, int blue) {
            return "#" + (System.Drawing.Color.FromArgb(red, green, blue).ToArgb() & 0xFFFFFF).ToString("x6");
        }

        private FixedQueriesSetCollection GetData(long? parentID) {
            // Loads the sets under parentID for this record type; an empty result becomes null, so
            // callers only test for null.
            var setCollection = BIFactory.Create<IFixedQueriesSetBL>().Load((int)DmoTypeID, parentID);
            if (setCollection.Count == 0) {
                setCollection = null;
            }

            return setCollection;
        }

        private void AddDateLink(HtmlTableCell cell) {
            VLayoutPanel panel = new VLayoutPanel();
            cell.Controls.Add(panel);
            hPanelYear = new HLayoutPanel();
            hPanelMonth = new HLayoutPanel();
            panel.Add(hPanelYear, new VLayoutOption(HorizontalAlign.Right));
            panel.Add(hPanelMonth, new VLayoutOption(HorizontalAlign.Right));

            // These links only offer last year and this year.
            var year = new[] { DateTime.Today.Year - 1, DateTime.Today.Year };
            AddLinkButton(year, "年", hPanelYear);
            var month = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            AddLinkButton(month, "月", hPanelMonth);
        }

        private void AddLinkButton(int[] arrText, string unit, HLayoutPanel hPanel) {
            // The number goes into CommandName and the handler parses it back from there, so Text
            // can carry the unit suffix.
            foreach (int txt in arrText) {
                var linkButton = new LinkButton {
                    Text = txt + unit,
                    CommandName = txt.ToString()
                };
                linkButton.Click += (sender, e) => {
                    var temp = sender as LinkButton;
                    if (temp == null) {
                        return;
                    }
                    SetControlUnderLine(temp);
                    SetLinkButtonClickStyle(hPanel, temp.Text);

                    // A year click switches grouping to months and clears the month underlines.
                    // ClickMonth keeps its old value, but year view ignores it for the data range.
                    if (unit == "年") {
                        ClickYear = int.Parse(temp.CommandName);
                        IsYearClick = true;
                        DomXAxis = "Months";
                        ClearMonthLinkStyle();
                    }
                    // A month click keeps ClickYear, so it shows that month of the currently
                    // selected year.
                    if (unit == "月") {
                        ClickMonth = int.Parse(temp.CommandName);
                        IsYearClick = false;
                        DomXAxis = "Days";
                    }
                    SetChartTitle();
                    FillData();
                    mChart.Chart = GetChart();
                };
                hPanel.Add(linkButton);
            }
        }

        private void SetChartTitle() {
            if (IsYearClick) {
                ChartTitle = ClickYear + "年" + ReportName;
            } else {
                ChartTitle = ClickYear + "年" + ClickMonth + "月" + ReportName;
            }
        }

        /// <summary>
        /// Called only on first load; it is also the first place that writes ClickYear and
        /// ClickMonth, which every later read of those properties needs.
        /// </summary>
        private void InitLinkButtonUnderLine() {
            //默认加载时显示当年当月的下划线
            foreach (object control in hPanelYear.Controls) {
                if (!(control is LinkButton)) {
                    continue;
                }

                var temp = control as LinkButton;
                if (temp.CommandName != DateTime.Today.Year.ToString()) {
                    continue;
                }
                SetControlUnderLine(temp);
                ClickYear = int.Parse(temp.CommandName);
                break;
            }

            foreach (object control in hPanelMonth.Controls) {
                if (!(control is LinkButton)) {
                    continue;
                }

                var temp = control as LinkButton;
                if (temp.CommandName != DateTime.Today.Month.ToString()) {
                    continue;
                }
                SetControlUnderLine(temp);
                ClickMonth = int.Parse(temp.CommandName);
                break;
            }

            ChartTitle = ClickYear + "年" + ClickMonth + "月" + ReportName;
        }

        /// <summary>
        /// Removes the underline from every other link button in the panel, matched by text; the
        /// clicked button was underlined just before this call.
        /// </summary>
        private static void SetLinkButtonClickStyle(HLayoutPanel hPanle, string btnText) {
            foreach (object control in hPanle.Controls) {
                if (!(control is LinkButton)) {
                    continue;
                }

                var temp = control as LinkButton;
                if (temp.Text == btnText) {
                    continue;
                }

                SetControlNone(temp);
            }
        }

        private void ClearMonthLinkStyle() {
            foreach (object control in hPanelMonth) {
                if (!(control is LinkButton)) {
                    continue;
                }

                var temp = control as LinkButton;
                SetControlNone(temp);
            }
        }

        private static void SetControlUnderLine(WebControl control) {
            control.Style.Add("text-decoration", "underline");
        }

        private static void SetControlNone(WebControl control) {
            control.Style.Add("text-decoration", "none");
        }

        /// <summary>
        /// Returns without adding anything unless ManualUpdateCacheEnabled is overridden to true.
        /// </summary>
        private void AddUpdateCache(VLayoutPanel vPanel) {
            if (!ManualUpdateCacheEnabled) {
                return;
            }

            var hPanel = new HLayoutPanel();
            vPanel.Add(hPanel, new VLayoutOption(HorizontalAlign.Left));

            hPanel.Add(new TSButton("更新缓存", (d, e) => {
                // Runs the task during the postback, then refreshes the label from the stored
                // time.
                UpdateCacheTask.Execute();
                mLastUpdateCacheTime.Text = GetLastUpdateCacheTime();
            }));

            if (UpdateCacheTask != null) {
                hPanel.Add(new LiteralControl("数据截止到："));
                mLastUpdateCacheTime = hPanel.Add(new Literal());
                mLastUpdateCacheTime.Text = GetLastUpdateCacheTime();
            }
        }

        private string GetLastUpdateCacheTime() {
            // Looks up a record through IWordsBL keyed by the task's class name and returns its
            // Value, or null when no record exists.
            string taskName = UpdateCacheTask.GetType().Name;
            var data = BIFactory.Create<IWordsBL>().Load(taskName);
            if (data != null) {
                return data.Value;
            }

            return null;
        }
    }
}
