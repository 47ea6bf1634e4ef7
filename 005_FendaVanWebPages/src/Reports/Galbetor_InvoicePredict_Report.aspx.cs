/*
 * Builds a filterable web report that sums sales, receipts, balances, costs and expenses per
 * chosen grouping. AddQueryControls creates the filter and display controls and keeps several of
 * them in fields, and GetQueryDom later reads those fields to assemble a single grouped query
 * whose column order follows the order of its Add calls. A second dom from the base class is
 * grouped the same way and run first to find which expense bill types have non-zero totals, and
 * each such type becomes its own column. After the data arrives, the grid's DataFilter rewrites
 * the ratio columns as percentages.
 */
namespace FendaVan.Web.Pages.Reports
{
    using System;
    using System.Collections;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using FendaVan.Sale.BO;
    using FendaVan.Sale.BO.Views;
    using FendaVan.Sale.BL;
    using FendaVan.WebControls2;
    using FendaVan.WebControls2.QBELinks;
    using FendaVan.Web.Pages.Utils;
    using FendaVan.Web.Pages.WebControls;
    using WPFFrameworks;
    using Forks.Utils;
    using QUASALIA.Report.BO.Views;
    using QUASALIA.Report.BO;

    /// <summary>
    /// Sales report page built on WorkAnalyse_View. GetQueryDom builds one grouped query:
    /// dimension columns from the "显示字段" ticks, then sales, receipts, balance, cost, expense and
    /// ratio columns. Column captions of the form "group|name" are matched by exact text in
    /// CreateQueryResult.
    /// </summary>
    public class Galbetor_InvoicePredict_Report : ReportPageAuthorized<Sale.BO.Views.WorkAnalyse_View>
    {
        #region 私有字段

        /// <summary>
        /// Its Value is the cost bill id; GetQueryDom puts it in the cost-view join and in the cost
        /// conditions, and an empty value is handled separately there.
        /// </summary>
        private ChoiceBox chbCost;//成本单选择条件web控件

        #endregion

        #region 控件

        /// <summary>
        /// Join alias for WorkAnalyse_CostBillDetailSum_View; GetQueryDom creates a new one on each
        /// query, and every cost, gross-profit and net-profit expression reads the cost fields
        /// through it, so it must be set before those builders run.
        /// </summary>
        private JoinAlias costView;
        /// <summary>
        /// The department, zone and buyer-class pickers are kept as fields because GetQueryDom and
        /// AddSelectedColumns read their DisplayValue to set container parameters and tree depths.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// Item order matters: GetQueryDom reads Items[9], which is the tenth item added,
        /// "CostDetail", to decide whether per-type expense columns are added.
        /// </summary>
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Values "1", "2" and "3" pick the cost-view field Factoryprice, CostOfSales or
        /// CostOfExamine in every cost-based column.
        /// </summary>
        private DropDownList ddlCostBill;
        /// <summary>
        /// Its "含税" or "不含税" selection decides whether ratios and profits use sales money as stored
        /// or sales divided by one plus the tax rate; when neither is selected, those columns are
        /// left out.
        /// </summary>
        private DropDownList quota;

        /// <summary>
        /// The date range is read by GetDQExpression for every column condition, and MaxInput also
        /// gives the cut-off date for the closing balance.
        /// </summary>
        private DFDateInput MinInput;
        private DFDateInput MaxInput;
        /// <summary>
        /// Alias of the query's root source, set in GetQueryDom from the main dom; almost every
        /// column expression refers to it, so all column builders depend on GetQueryDom having set
        /// it first.
        /// </summary>
        private JoinAlias alias;
        #endregion

        #region 重载实现
        /// <summary>
        /// Page title; RoleName below builds the permission name from it, so changing this text
        /// also changes the role that is checked.
        /// </summary>
        protected override string Caption
        {
            get
            {
                return "示例客户回款计划表";
            }
        }

        /// <summary>
        /// The role is the fixed prefix "定制报表." followed by Caption.
        /// </summary>
        protected override string RoleName
        {
            get
            {
                return "定制报表." + Caption;
            }
        }
        #endregion

        #region 界面设计
        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm runs, so the flag is already in place while the base class
            // builds the form.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        /// <summary>
        /// 结果Grid
        /// </summary>
        /// <param name="grid"></param>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column; GetQueryDom clears the grid columns and calls this again on
            // each query, so the displayed columns follow the query's select list.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// 条件
        /// </summary>
        /// <param name="vPanel"> 容器</param>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            //设置界面
            const int LabelWidth = 4;

            // Two columns (label, input) by fourteen rows; every row index used below has to stay
            // under fourteen.
            TableLayoutPanel table = new TableLayoutPanel(2, 14);
            HLayoutPanel hPanel = new HLayoutPanel();
            vPanel.Add(table);
            // A one-cell panel holds hPanel, which receives the buyer tree condition added further
            // down.
            TableLayoutPanel panel = new TableLayoutPanel(1, 1);
            panel.Add(0, 1, 0, 1, hPanel);
            vPanel.Add(panel);

            // Row counter: each label uses rows i to i+1, and the paired input's "i = i + 1"
            // argument is evaluated after the row start i has been read, so both share the row and
            // i then moves on. Example: i = 0 puts date label and input in row 0, and i becomes 1.
            int i = 0;

            //日期的区间控件
            this.MinInput = new DFDateInput();
            this.MaxInput = new DFDateInput();
            // MaxTime makes an end date cover the whole of that day, so bills dated later on the
            // last day still pass the "Date <= MaxInput.Date" conditions.
            this.MaxInput.DefaultTime = DateInputDefaultTime.MaxTime;
            Panel panel1 = new Panel();
            panel1.Controls.Add(this.MinInput);
            panel1.Controls.Add(new LiteralControl("→"));
            panel1.Controls.Add(this.MaxInput);

            #region 条件添加
            #region 日期
            //条件添加
            //日期
            table.Add(0, 1, i, i + 1, new SimpleLabel("日期", LabelWidth));
            // After this call i is 1; the filters below fill rows 1 to 9 in turn.
            table.Add(1, 2, i, i = i + 1, panel1);
            #endregion

            #region 会计单位

            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"],
                LabelWidth));
            // Each multi-select link registers its control with mQueryContainer under the view
            // field name, turning the selected text values into long ids with long.Parse.
            table.Add(1, 2, i, i = i + 1, mQueryContainer.AddLink(
                 new ChoiceBoxMultiSelectLink(
                     Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"),
                     value => long.Parse(value)), "AccountingUnit_ID"));
            #endregion

            #region 部门
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], LabelWidth));
            // The returned control is cast to DFChoiceBox and kept in DeptSelect, whose
            // DisplayValue GetQueryDom and AddSelectedColumns read later.
            DeptSelect = table.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(new
                 ChoiceBoxMultiSelectLink(Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"),
                 s => long.Parse(s)), "Dept_ID"));
            #endregion

            #region 地区
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], LabelWidth));
            ZoneSelect = table.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"],
                "地区全部"), s => long.Parse(s)), "Zone_ID"));
            #endregion

            #region 业务员
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], LabelWidth));
            table.Add(1, 2, i, i = i + 1,mQueryContainer.AddLink(
                 new ChoiceBoxMultiSelectLink(Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"],
                     "授权员工"), s => long.Parse(s)), "Staff_ID"));
            #endregion

            #region 客户类别
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], LabelWidth));
            BuyerClassSelect = table.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(
                 new ChoiceBoxMultiSelectLink(Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                 mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));
            #endregion

            #region 往来客户
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"],
                LabelWidth));
            table.Add(1, 2, i, i = i + 1, mQueryContainer.AddLink(
                 new ChoiceBoxMultiSelectLink(Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"],
                "授权往来客户"), s => long.Parse(s)), "HeadOffice_ID"));
            #endregion                       

            #region 成本单选择
            table.Add(0, 1, i, i + 1, new SimpleLabel("成本单选择", LabelWidth));
            // Free-text entry is allowed and a top item is shown; whatever Value this box holds
            // becomes the CostBill_ID in the cost join.
            chbCost = table.Add(1, 2, i, i = i + 1, new ChoiceBox("成本全部"));
            chbCost.EnableInputArgument = true;
            chbCost.EnableTopItem = true;
            chbCost.Width = Unit.Pixel(130);
            #endregion
            #endregion

            #region 增加成本车位的选择
            //条件选项
            //成本车位的选择
            table.Add(0, 1, i, i + 1, new SimpleLabel("成本选择", LabelWidth));
            // Row 8 is the cost-type choice; InitDropDownList also stores the list in ddlCostBill.
            table.Add(1, 2, i, i = i + 1, InitDropDownList());

            //考核指标的选项
            table.Add(0, 1, i, i + 1, new SimpleLabel("经营指标", LabelWidth));
            table.Add(1, 2, i, i = i + 1, InitQuotaDropDownList());

            //插入销售客户分类
            mQueryContainer.Add(hPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), "添加购货客户分类条件")),
                "$tree");
            #endregion

            #region 显示条件设置
            //显示条件
            i++;

            #region 显示字段的勾定
            // The i++ above leaves row 10 empty, so the display settings start at row 11 and end
            // at row 12, inside the fourteen-row table.
            table.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", LabelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            // Items are added after the list is placed in the table; the values are view field
            // names used directly as select and group-by fields.
            table.Add(1, 2, i, i = i + 1, ShowFieldList);

            ShowFieldList.Items.Add(new ListItem("会计单位", "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            // "CostDetail" is not a view field: AddSelectedColumns skips it, and GetQueryDom
            // treats its tick as the switch for per-type expense columns.
            ShowFieldList.Items.Add(new ListItem("费用明细", "CostDetail"));
            #endregion
            #region 显示格式的样式
            table.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", LabelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, i, i = i + 1, ShowTypeList);

            //注册显示格式和显示字段
            mQueryControls.Add("显示格式", ShowTypeList);
            // Both check lists are registered in mQueryControls under these captions, next to the
            // filter links in mQueryContainer.
            mQueryControls.Add("显示字段", ShowFieldList);

            ListItem mergeCell = new ListItem("合并单元格");
            mergeCell.Selected = false;
            ListItem showPage = new ListItem("分页");
            // Merged cells start off and paging starts on; GetQueryDom finds these two items by
            // their text, so renaming either text breaks that lookup.
            showPage.Selected = true;

            ShowTypeList.Items.Add(mergeCell);
            ShowTypeList.Items.Add(showPage);
            #endregion
            #endregion
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <returns>查询Dom树</returns>
        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            //查询Dom树
            Util.SetContainerParameters(mQueryContainer, "Dept", this.DeptSelect.DisplayValue);
            // These parameter calls come before both base.GetQueryDom calls, so the main dom and
            // expenseDom are built with the container in the same state.
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", this.BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", this.ZoneSelect.DisplayValue);
            IDQSelectColumn col = null;
            // dom is the report query; expenseDom is a second, separate dom used only to list the
            // expense bill types that have amounts.
            DQueryDom dom = base.GetQueryDom();
            // expenseDom gets the same grouping fields as dom in AddSelectedColumns, which runs
            // before AddExpenseColumns, so the expense-type lookup is split the same way as the
            // report.
            DQueryDom expenseDom = base.GetQueryDom();

            //创建dmo表
            alias = dom.From.RootSource.Alias;
            // The date conditions are not added to the WHERE clause here; every column repeats
            // them inside its own case expression.
            IDQExpression[] filterConditions = GetDQExpression();
            List<IDQExpression> dqeCostConditions = new List<IDQExpression>();
            // The chosen cost bill id is read once; an empty value still goes into the join
            // condition below and makes the cost branch compare CostBill_ID with a null value.
            string costBill_ID = chbCost.Value;
            // A fresh alias per query; the cost builders called below read this field, so it must
            // be assigned before them.
            costView = new JoinAlias(typeof(Sale.BO.Views.WorkAnalyse_CostBillDetailSum_View));
            // Left join: a row with no match in the cost view for the chosen cost bill (an expense
            // row has no goods) keeps its other columns and has no cost.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(costView), DQCondition.And(
                DQCondition.EQ(alias, "Goods_ID", costView, "Goods_ID"),
                DQCondition.EQ(costView, "CostBill_ID", costBill_ID)));

            //销售成本和成本及费用合计统计
            if (!string.IsNullOrEmpty(costBill_ID))
            {
                // With a cost bill chosen, cost amounts only count rows whose joined cost record
                // belongs to that bill.
                dqeCostConditions.Add(DQExpression.EQ(DQExpression.Field(costView, "CostBill_ID"),
                     DQExpression.Value(costBill_ID)));
            }
            else
            {
                // Without a chosen cost bill, the condition compares CostBill_ID with a null value
                // instead of a bill id.
                dqeCostConditions.Add(DQExpression.EQ(DQExpression.Field(costView, "CostBill_ID"), DQExpression.Value(null)));
            }
            //维度设置“在销售台账明细报表的“维度”增加“费用明细”选项。该选项用于显示月份内每一笔费用记录，默认是不勾选“费用明细”
            //，即按会计单位维度汇总月份内的费用。
            AddSelectedColumns(dom, expenseDom);
            // Column order in the grid follows this call order: dimensions, sales, receipts and
            // balance, cost, per-type expenses, expense total, cost plus expense, then the
            // indicators.
            AddSaleColumns(dom, col, filterConditions);
            AddCurrentColumns(col, dom, filterConditions);
            AddCostColumns(dom, col, filterConditions, dqeCostConditions.ToArray());
            // Items[9] is the "CostDetail" (费用明细) item; only when it is ticked does the report add
            // one column per expense bill type, otherwise expenses appear only as totals.
            if (ShowFieldList.Items[9].Selected)
            {
                // This runs a separate query at build time through GetDistinctSubjectName, so the
                // set of expense columns depends on the data and the date range.
                AddExpenseColumns(dom, expenseDom, col, expenseDom.From.RootSource.Alias, filterConditions);
            }
            // The expense total, cost-plus-expense and indicator columns are added whether or not
            // per-type expenses are shown.
            AddSumExpenseColumns(dom, col, filterConditions);
            AddSumCostAndExpenseColumn(dom, col, filterConditions, dqeCostConditions.ToArray());
            //建立经营指标
            AddTargetColumns(dom, col, filterConditions, dqeCostConditions.ToArray());

            // The authorising call returns the dom that is used from here on, so its result has to
            // be assigned back to dom.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Buyer_Organization_ID", "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID", "Staff_Organization_ID", "Dept_Organization_ID");
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "Date");

            // Columns are rebuilt on every query because the result columns change with the ticked
            // fields and options.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);

            // FindByText matches the exact item text set in AddQueryControls.
            if (this.ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // Paging is on by default because the "分页" item starts selected.
            if (this.ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;

        }
        /// <summary>
        /// 设置Grid
        /// </summary>
        /// <param name="vPanel">放置表格的容器</param>
        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);

            // The filter runs over the fetched table and changes four ratio columns in place,
            // matching them by exact caption; a renamed caption in the column builders silently
            // stops the conversion.
            mResultGrid.DataFilter =
                delegate(DFDataTable tbl)
                {
                    int colCount = tbl.Columns.Count;
                    // Ratio cells arrive as nullable Money<金额>; a null cell (for example from
                    // NullIfZero dividing by null) is left as it is.
                    Money<金额>? valueQuota;
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        DFDataRow row = tbl.Rows[i];
                        for (int j = 0; j < colCount; j++)
                        {
                            // Each matched cell is rewritten with the same numeric value typed as
                            // Money<百分数>, so only the display changes; for example 0.25 stays 0.25
                            // but is shown as a percentage.
                            if (tbl.Columns[j].Name == "经营指标|毛利率")
                            {
                                // The four caption checks below repeat the same cast and rewrite,
                                // one for each ratio column.
                                valueQuota = (Money<金额>?)row[j];
                                if (valueQuota.HasValue)
                                {
                                    row[j] = (Money<百分数>)valueQuota.Value.Value;
                                }
                            }
                            if (tbl.Columns[j].Name == "经营指标|销售费用率")
                            {
                                valueQuota = (Money<金额>?)row[j];
                                if (valueQuota.HasValue)
                                {
                                    row[j] = (Money<百分数>)valueQuota.Value.Value;
                                }
                            }
                            if (tbl.Columns[j].Name == "经营指标|回款费用率")
                            {
                                valueQuota = (Money<金额>?)row[j];
                                if (valueQuota.HasValue)
                                {
                                    row[j] = (Money<百分数>)valueQuota.Value.Value;
                                }
                            }
                            if (tbl.Columns[j].Name == "经营指标|净利润率")
                            {
                                valueQuota = (Money<金额>?)row[j];
                                if (valueQuota.HasValue)
                                {
                                    row[j] = (Money<百分数>)valueQuota.Value.Value;
                                }
                            }
                        }
                    }
                };
        }
        #endregion

        #region 添加列
        /// <summary>
        /// Adds each ticked dimension to both doms: to expenseDom as a plain group-by field, and to
        /// dom either as a tree column or as a field column plus group-by on the root alias.
        /// </summary>
        private void AddSelectedColumns(DQueryDom dom, DQueryDom expenseDom)
        {
            // Items are visited in list order, so the dimension columns appear in the order the
            // check list shows them, not the order they were ticked.
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    // The expense-detail tick is a switch, not a field, so it adds no grouping.
                    if (item.Value == "CostDetail")
                    {
                        continue;
                    }
                    // expenseDom groups by the bare field name without an alias, so an expense
                    // type is found once per dimension combination.
                    expenseDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                    switch (item.Value)
                    {
                        case "Dept_Name":
                            // Tree dimensions go through Util.AddTreeColumn with a depth from
                            // GetDepth, fed with the same picker's DisplayValue used in
                            // GetQueryDom.
                            Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue));
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue));
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue));
                            break;
                        default:
                            // Every other ticked field becomes both a selected column and a
                            // group-by expression, keeping the aggregate columns valid.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value, alias));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(alias, item.Value));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the sales amount columns: one sum per sales bill type, the net total, the amount
        /// before tax and the tax. Each one keeps a row only when its bill type matches and it
        /// passes all date conditions; other rows give null, which the sum skips.
        /// </summary>
        private void AddSaleColumns(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions)
        {
            // Each of these types becomes a column captioned "销售|<type>"; the caption text is
            // exactly the bill type value it filters on.
            string[] billTypes = { "销售发货", "销售退货", "冲帐" };
            foreach (string billType in billTypes)
            {
                //Billtype
                col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(
                    DQCondition.EQ(alias, "BillType", billType), DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"), DQExpression.NULL)),
                    string.Format("{0}|{1}", "销售", billType));

                // Every amount column's position is added to SumColumnsIndex; ratio columns
                // further down are not added there.
                dom.Columns.Add(col);
                // The position is taken right after adding, so it matches the column's place in
                // the select list.
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }

                

            //净销售额
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                DQExpression.Field(alias, "Money"), DQExpression.NULL)), string.Format("{0}|{1}", "销售", "净销售额"));
            // Net sales covers all three types; a month with 1000 shipped, -100 returned and -20
            // offset gives 880.
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));

            //不含税额
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Divide(DQExpression.LogicCase(
                DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"),DQExpression.Value(0))))), "销售|不含税额");
            // Only shipments and returns are divided by one plus TaxRate, and a missing rate
            // counts as 0. Example: Money 113 at TaxRate 0.13 gives 100. "冲帐" rows are left out of
            // this column.
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));

            //税额

            IDQExpression sumMoney = DQExpression.LogicCase(
                DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                DQExpression.Field(alias, "Money"), DQExpression.NULL);
            // Tax per row is the row's amount minus its amount before tax. Example: 113 at TaxRate
            // 0.13 gives 113 - 100 = 13. A "冲帐" row has no amount-before-tax part, so the
            // subtraction has a null operand.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(sumMoney,
                    DQExpression.Divide(DQExpression.LogicCase(DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                    DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0)))))),
                    "销售|税额");

            // Both amount-before-tax and tax are added to SumColumnsIndex like the other amount
            // columns.
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }

        /// <summary>
        /// Adds current receipts and the closing balance, except when an item with the text "购货客户"
        /// is ticked, in which case neither column is added.
        /// </summary>
        private void AddCurrentColumns(IDQSelectColumn col, DQueryDom dom, IDQExpression[] expressions)
        {
            // The check looks up the item by its text, which for these items comes from field
            // prompts.
            if (ShowFieldList.Items.FindByText("购货客户").Selected)
            {
                return;
            }

            // Each receipt row gives its Money and every other row gives 0, so the difference
            // below can be computed on every row without nulls.
            IDQExpression sumMoney = DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "收款单"),
                DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0));

            //本期收款
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(sumMoney,
                            DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "退款单"),
                            DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0)))),
            "本期收款");
            // Current receipts = receipts minus refunds within the date range. Example: 600
            // received and 100 refunded gives 500.
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            DateTime maxDate;
            // The balance counts everything up to the end date, with no start date, because a
            // balance carries over from earlier periods.
            if (MaxInput.IsEmpty)
            {
                // With no end date, this fixed date serves as the upper bound for the balance
                // condition.
                maxDate = new DateTime(2079, 6, 6, 23, 0, 0);
            }
            else
            {
                maxDate = MaxInput.Date;
            }
            // Only this upper bound limits the balance rows; MinInput does not apply to them.
            IDQExpression dqeMaxDate = DQCondition.LessThanOrEqual(alias, "Date", maxDate);
            // Shipments, returns, offsets and refunds all add to what is owed.
            IDQExpression bills = DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType",
                    "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"),
                    DQCondition.EQ(alias, "BillType", "冲帐"),
                    DQCondition.EQ(alias, "BillType", "退款单")), dqeMaxDate),
                    DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0));
            // Owed minus receipts, each row giving 0 when it does not match, so the sum stays a
            // number.
            IDQExpression moneyNeedReceive = DQExpression.Subtract(
                bills,
                DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "收款单"), dqeMaxDate),
                DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0)));

            //期末往来余额
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(
                 moneyNeedReceive,
                DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "其他冲帐单"), dqeMaxDate),
                DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0)))),
                "期末往来余额");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }

        /// <summary>
        /// Picks the cost field from the selected cost-type item and adds one "销售成本" column; if no
        /// item reports Selected, no cost column is added.
        /// </summary>
        private void AddCostColumns(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            // The same loop and switch over ddlCostBill appear in the cost-plus-expense,
            // gross-profit and net-profit builders, so a new cost type has to be added to all
            // four.
            foreach (ListItem item in ddlCostBill.Items)
            {

                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            this.CreateCostColumn("Factoryprice", dom, col, expressions, expCost);
                            break;
                        case "2":
                            this.CreateCostColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            this.CreateCostColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one column per expense bill type found by GetDistinctSubjectName, each summing that
        /// type's Money within the date range.
        /// </summary>
        private void AddExpenseColumns(DQueryDom dom, DQueryDom expenseDom, IDQSelectColumn col, JoinAlias expenseAlias, IDQExpression[] expressions)
        {
            // The names come from running expenseDom now, before the main query runs.
            ArrayList subjectNames = GetDistinctSubjectName(expenseDom, GetDQExpression());
            string billType;
            foreach (object item in subjectNames)
            {
                // An empty bill type gets the caption "费用|(空)", while the filter still compares
                // with the original empty value, so the column still sums those rows.
                if (item.ToString().Length == 0)
                {
                    billType = "(空)";
                }
                else
                {
                    billType = item.ToString();
                }
                // Matching rows give their Money, with null treated as 0.
                col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                   DQCondition.And(DQExpression.EQ(DQExpression.Field(alias, "BillType"), DQExpression.Value(item)),
                   DQCondition.And(expressions)), DQExpression.IfNull(DQExpression.Field(alias, "Money"), DQExpression.Value(0)))), "费用|" + billType);
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
        }

        /// <summary>
        /// Adds "费用合计": the sum of Money over every row whose bill type is none of the six sales
        /// and receipt types, within the date range.
        /// </summary>
        private void AddSumExpenseColumns(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions)
        {
            // The same six-type exclusion defines expenses in GetDistinctSubjectName and in the
            // indicator columns; changing one list without the others makes those totals disagree.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
               DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货"), DQCondition.InEQ(alias, "BillType", "销售退货"),
               DQCondition.InEQ(alias, "BillType", "冲帐"), DQCondition.InEQ(alias, "BillType", "收款单"),
               DQCondition.InEQ(alias, "BillType", "其他冲帐单"), DQCondition.InEQ(alias, "BillType", "退款单"),
               DQCondition.And(expressions)),
               DQExpression.Field(alias, "Money"), DQExpression.NULL)), "费用合计");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }

        /// <summary>
        /// Adds "成本及费用合计" for the selected cost type, using the same loop over ddlCostBill as
        /// AddCostColumns.
        /// </summary>
        private void AddSumCostAndExpenseColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            foreach (ListItem item in ddlCostBill.Items)
            {

                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            this.CreateSumCostAndExpenseColumn("Factoryprice", dom, col, expressions, expCost);
                            break;
                        case "2":
                            this.CreateSumCostAndExpenseColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            this.CreateSumCostAndExpenseColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Indicators are added in this order: gross profit and margin, sales expense rate, receipt
        /// expense rate, then net profit and net margin. Only the profit amounts are added to
        /// SumColumnsIndex.
        /// </summary>
        private void AddTargetColumns(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,
             IDQExpression[] expCost)
        {
            //经营指标
            this.AddGrossProfit(dom, col, expressions, expCost);
            this.AddSaleCostColumn(dom, col, expressions);
            this.AddGatheringCostColumn(dom, col, expressions);
            this.AddNetColumn(dom, col, expressions, expCost);
        }

        ///<summary>
        ///根据选择的成本段显示毛利率或毛利润
        ///</summary>
        private void AddGrossProfit(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,
             IDQExpression[] expCost)
        {
            // One gross-profit pair per selected cost type, built by CreateGrossProfitColumn.
            foreach (ListItem item in ddlCostBill.Items)
            {

                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            this.CreateGrossProfitColumn("Factoryprice", dom, col, expressions, expCost);
                            break;
                        case "2":
                            this.CreateGrossProfitColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            this.CreateGrossProfitColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sales expense rate = expense total divided by sales, where sales depend on the "含税" or
        /// "不含税" choice; with neither selected, no column is added.
        /// </summary>
        private void AddSaleCostColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions)
        {
            //销售费用率
            if (this.quota.Items.FindByText("含税").Selected)
            {
                // The numerator is the same expense sum as "费用合计".
                IDQExpression sumMoney = DQExpression.Sum(DQExpression.LogicCase(
                       DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货"),
                       DQCondition.InEQ(alias, "BillType", "销售退货"), DQCondition.InEQ(alias, "BillType", "冲帐"),
                       DQCondition.InEQ(alias, "BillType", "收款单"), DQCondition.InEQ(alias, "BillType", "其他冲帐单"),
                       DQCondition.InEQ(alias, "BillType", "退款单"), DQCondition.And(expressions)),
                       DQExpression.Field(alias, "Money"), DQExpression.NULL));

                // With tax included, the divisor is net sales of all three types. Example:
                // expenses 50 over sales 1000 give 0.05. NullIfZero makes a zero divisor give null
                // instead of failing.
                col = DQSelectColumn.Create(DQExpression.Divide(sumMoney, DQExpression.NullIfZero(DQExpression.Sum(DQExpression.LogicCase(
                   DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                       DQCondition.EQ(alias, "BillType", "销售退货"),
                       DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                   DQExpression.Field(alias, "Money"), DQExpression.NULL)))),
                       "经营指标|销售费用率");
                dom.Columns.Add(col);
            }
            else if (this.quota.Items.FindByText("不含税").Selected)
            {
                // Same numerator as the tax-included branch; only the divisor changes.
                IDQExpression sumMoney = DQExpression.Sum(DQExpression.LogicCase(
                   DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货"), DQCondition.InEQ(alias, "BillType", "销售退货"),
                       DQCondition.InEQ(alias, "BillType", "冲帐"), DQCondition.InEQ(alias, "BillType", "收款单"),
                       DQCondition.InEQ(alias, "BillType", "其他冲帐单"), DQCondition.InEQ(alias, "BillType", "退款单"),
                       DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL));

                // Without tax, the divisor is shipments and returns divided by one plus TaxRate,
                // leaving out "冲帐". Example: expenses 50 over 1130 at 0.13, that is 1000, give
                // 0.05.
                col = DQSelectColumn.Create(DQExpression.Divide(sumMoney, DQExpression.NullIfZero(DQExpression.Sum
                    (DQExpression.Divide(DQExpression.LogicCase(DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                    DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"), DQExpression.NULL),
                    DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"),
                   DQExpression.Value(0))))))), "经营指标|销售费用率");
                dom.Columns.Add(col);
            }
        }

        /// <summary>
        /// Receipt expense rate = expense total divided by net receipts; skipped under the same
        /// "购货客户" tick as the receipt columns.
        /// </summary>
        private void AddGatheringCostColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions)
        {
            //回款费用率
            if (ShowFieldList.Items.FindByText("购货客户").Selected)
            {
                // Returning here also leaves "经营指标|回款费用率" out of the table, so the DataFilter
                // finds no such column.
                return;
            }

            // Numerator: the same expense sum as "费用合计".
            IDQExpression sumMoney = DQExpression.Sum(DQExpression.LogicCase(
                   DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货"), DQCondition.InEQ(alias, "BillType",
                   "销售退货"),
                   DQCondition.InEQ(alias, "BillType", "冲帐"), DQCondition.InEQ(alias, "BillType", "收款单"),
                   DQCondition.InEQ(alias, "BillType", "其他冲帐单"), DQCondition.InEQ(alias, "BillType", "退款单"),
                   DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL));

            // Receipt rows give their Money and others give 0, so the subtraction below always
            // works on numbers.
            IDQExpression moneyTemp = DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType",
                "收款单"), DQCondition.And(expressions)),
               DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0));

            // Divisor = receipts minus refunds. Example: expenses 30 over 600 received and 100
            // refunded give 0.06; when net receipts are 0, NullIfZero gives a null rate.
            col = DQSelectColumn.Create(DQExpression.Divide(sumMoney, DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Subtract(
                    moneyTemp, DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType",
                    "退款单"), DQCondition.And(expressions)),
                   DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0)))))),
                   "经营指标|回款费用率");
            dom.Columns.Add(col);
        }

        /// <summary>
        /// Adds net profit and net margin for the selected cost type through CreateNetColumn.
        /// </summary>
        private void AddNetColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            foreach (ListItem item in ddlCostBill.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            this.CreateNetColumn("Factoryprice", dom, col, expressions, expCost);
                            break;
                        case "2":
                            this.CreateNetColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            this.CreateNetColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 成本车位的选择
        /// </summary>
        /// <returns></returns>
        private DropDownList InitDropDownList()
        {
            // The list is stored in ddlCostBill before it is returned, because the cost builders
            // read its items later.
            ddlCostBill = new DropDownList();
            ddlCostBill.Items.Add(new ListItem("制造成本", "1"));
            ddlCostBill.Items.Add(new ListItem("销售成本", "2"));
            ddlCostBill.Items.Add(new ListItem("考核成本", "3"));
            return ddlCostBill;
        }

        /// <summary>
        /// 指标的选择
        /// </summary>
        /// <returns></returns>
        private DropDownList InitQuotaDropDownList()
        {
            // The texts "含税" and "不含税" are looked up with FindByText by several builders, so they
            // must stay exactly as written.
            quota = new DropDownList();
            quota.Items.Add(new ListItem("含税", "1"));
            quota.Items.Add(new ListItem("不含税", "2"));
            return quota;
        }

        /// <summary>
        /// 获取不重复的费用项目
        /// </summary>
        /// <param name="expenseDom"></param>
        /// <param name="expressions"></param>
        /// <returns></returns>
        private ArrayList GetDistinctSubjectName(DQueryDom expenseDom, IDQExpression[] expressions)
        {
            // Returns each bill type with a non-zero summed Money, each at most once, in the order
            // the reader returns them.
            ArrayList names = new ArrayList();
            expenseDom.Columns.Add(DQSelectColumn.Field("BillType"));
            expenseDom.Columns.Add(DQSelectColumn.Sum("Money", "Money"));
            // Grouping by BillType adds to the dimension grouping set up in AddSelectedColumns, so
            // one type can come back in several rows, one per dimension combination.
            expenseDom.GroupBy.Expressions.Add(DQExpression.Field("BillType"));
            // Keeps only non-sales, non-receipt rows within the date range; the conditions are
            // built here again with GetDQExpression.
            expenseDom.Where.Conditions.Add(DQCondition.And(DQCondition.InEQ("BillType", "销售发货"), DQCondition.InEQ("BillType", "销售退货"),
                DQCondition.InEQ("BillType", "冲帐"), DQCondition.InEQ("BillType", "收款单"),
                DQCondition.InEQ("BillType", "其他冲帐单"), DQCondition.InEQ("BillType", "退款单"),
                DQCondition.And(GetDQExpression())
                ));
            // Authorising here uses three organisation fields, while the main query uses five.
            expenseDom = AuthorizeUtil.AddOrganizationAuthorising(expenseDom, "Buyer_Organization_ID", "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID");
            using (Forks.EnterpriseServices.DomainObjects2.IDmoSession session = Forks.EnterpriseServices.DomainObjects2.Dmo.NewSession())
            {
                using (Forks.EnterpriseServices.DomainObjects2.DQuery.IDQDataReader dataReader = session.ExecuteReader(expenseDom))
                {
                    while (dataReader.Read())
                    {
                        // Duplicates occur because of the dimension grouping. Example: type X in
                        // two departments gives two rows, and X is added once.
                        if (!names.Contains(dataReader[0]))
                        {
                            // A row whose sum is exactly 0 is skipped, but the same type is still
                            // added if another row for it has a non-zero sum.
                            if (!Convert.ToDecimal(dataReader[1]).Equals((decimal)0))
                            {
                                names.Add(dataReader[0]);
                            }
                        }
                    }
                }
            }
            // The session and reader are disposed by the using blocks before the list is returned.
            return names;
        }


        /// <summary>
        /// 初始化日期条件
        /// </summary>
        /// <returns></returns>
        private IDQExpression[] GetDQExpression()
        {
            // Builds the date conditions on the unaliased "Date" field; with both inputs empty it
            // returns an empty array.
            List<IDQExpression> list = new List<IDQExpression>();
            if (!MinInput.IsEmpty)
            {
                if (!MinInput.IsValid)
                {
                    // A filled-in but invalid date stops building the query with this message,
                    // before any column is added.
                    throw new ApplicationException("请输入正确日期！");
                }
                // The lower bound is inclusive.
                list.Add(DQExpression.GreaterThanOrEqual(DQExpression.Field("Date"), DQExpression.Value(MinInput.Date)));
            }
            if (!MaxInput.IsEmpty)
            {
                if (!MaxInput.IsValid)
                {
                    throw new ApplicationException("请输入正确日期！");
                }
                // The upper bound is inclusive; with MaxTime as the default time it covers the
                // whole last day.
                list.Add(DQExpression.LessThanOrEqual(DQExpression.Field("Date"), DQExpression.Value(MaxInput.Date)));
            }
            return list.ToArray();
        }

        #endregion

        #region 不同的复用
        /// <summary>
        /// 销售成本的创建
        /// </summary>
        /// <param name="costType"></param>
        /// <param name="dom"></param>
        /// <param name="expressions"></param>
        private void CreateCostColumn(string costType, DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            // Cost = unit cost from the cost view times MainUnitNum, for sales rows in the date
            // range that also meet the cost-bill condition. Example: unit cost 5 times 20 units
            // gives 100. The caption is "销售成本" for every cost type.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(
                    DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"),
                    DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                    DQExpression.Multiply(DQExpression.Field(costView, costType),
                          DQExpression.Field(alias, "MainUnitNum")))), "销售成本");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }

        /// <summary>
        /// Adds cost plus expense as one column, using the selected cost field.
        /// </summary>
        private void CreateSumCostAndExpenseColumn(string costType, DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            // Per row, cost becomes 0 when the row is not a matching sales row, so adding the
            // expense part never meets a null.
            IDQExpression costMoneyTemp = DQExpression.IfNull(
                                       DQExpression.LogicCase(DQCondition.And(
                                       DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                                       DQCondition.EQ(alias, "BillType", "销售退货"),
                                       DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                                       DQExpression.Multiply(DQExpression.Field(costView, costType),
                                       DQExpression.Field(alias, "MainUnitNum"))), DQExpression.Value(0));

            //成本及费用合计
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Add(
                    costMoneyTemp, DQExpression.IfNull(DQExpression.LogicCase(
                        DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货"), DQCondition.InEQ(alias, "BillType", "销售退货"),
                        DQCondition.InEQ(alias, "BillType", "冲帐"), DQCondition.InEQ(alias, "BillType", "收款单"),
                        DQCondition.InEQ(alias, "BillType", "其他冲帐单"), DQCondition.InEQ(alias, "BillType", "退款单"),
                        DQCondition.And(expressions)),
                        DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0))
                        )), "成本及费用合计");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }

        /// <summary>
        /// Adds a margin and a profit column for one cost type; the tax choice decides whether
        /// sales are taken with or without tax, while cost always covers all three sales types.
        /// </summary>
        private void CreateGrossProfitColumn(string costType, DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            IDQExpression sumMoney;
            // With neither tax option selected, neither gross column is added.
            if (this.quota.Items.FindByText("含税").Selected)
            {
                sumMoney = DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(
                                         DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                                         DQCondition.EQ(alias, "BillType", "销售退货"),
                                         DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Value(0));

                // Margin = sum of (sales - cost) over net sales. Example: sales 1000 and cost 700
                // give 300 / 1000 = 0.3. NullIfZero gives null when net sales are 0.
                col = DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Subtract(sumMoney, DQExpression.IfNull(
                       DQExpression.LogicCase(DQCondition.And(
                       DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                       DQCondition.EQ(alias, "BillType", "销售退货"),
                       DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost))
                       , DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")), DQExpression.Value(0)), DQExpression.Value(0)))),
                       DQExpression.NullIfZero(DQExpression.Sum(
                       DQExpression.LogicCase(DQCondition.And(
                       DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"),
                       DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                       DQExpression.Field(alias, "Money"), DQExpression.NULL)))), "经营指标|毛利率");
                dom.Columns.Add(col);

                // The profit amount repeats the same sales-minus-cost numerator without dividing
                // it.
                IDQExpression sumMoney1 = DQExpression.IfNull(
                   DQExpression.LogicCase(DQCondition.And(
                   DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                   DQCondition.EQ(alias, "BillType", "销售退货"),
                   DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Value(0));

                // Gross profit amount, e.g. 1000 - 700 = 300; unlike the margin, it is added to
                // SumColumnsIndex.
                col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(sumMoney1, DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(
                         DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                         DQCondition.EQ(alias, "BillType", "销售退货"),
                         DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions),
                         DQCondition.And(expCost)), DQExpression.Multiply(DQExpression.Field(costView, costType),
                         DQExpression.Field(alias, "MainUnitNum")), DQExpression.Value(0)), DQExpression.Value(0)))),
                    "经营指标|毛利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
            else if (this.quota.Items.FindByText("不含税").Selected)
            {
                // Without tax, only shipments and returns are divided by one plus TaxRate; "冲帐"
                // rows give 0 here but still carry cost.
                sumMoney = DQExpression.IfNull(
                    DQExpression.Divide(DQExpression.LogicCase(DQCondition.And(
                                          DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                                           DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                                         DQExpression.Field(alias, "Money"), DQExpression.NULL),
                                         DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"),
                                         DQExpression.Value(0)))), DQExpression.Value(0));

                // Example: 1130 at TaxRate 0.13 gives 1000, minus cost 700, giving 300.
                IDQExpression sumMoney1 = DQExpression.Sum(DQExpression.Subtract(sumMoney, DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                    DQCondition.EQ(alias, "BillType", "销售退货"),
                    DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                    DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")),
                    DQExpression.Value(0)), DQExpression.Value(0))));

                // Margin without tax divides by untaxed shipments and returns, e.g. 300 / 1000 =
                // 0.3.
                col = DQSelectColumn.Create(DQExpression.Divide(sumMoney1, DQExpression.NullIfZero(DQExpression.Sum(
                    DQExpression.Divide(
                    DQExpression.LogicCase(DQCondition.And(
                    DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")),
                    DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL),
                 DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"),
                 DQExpression.Value(0))))))), "经营指标|毛利率");

                dom.Columns.Add(col);

                // Same before-tax sales as above, built again for the profit amount.
                IDQExpression sumMoney2 = DQExpression.IfNull(DQExpression.Divide(DQExpression.LogicCase(DQCondition.And(
                   DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                   DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                   DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Add(DQExpression.Value(1),
                   DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0)))), DQExpression.Value(0));

                // Gross profit without tax, added to SumColumnsIndex.
                col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(sumMoney2,
                  DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(
                  DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                  DQCondition.EQ(alias, "BillType", "销售退货"),
                  DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                  DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")),
                  DQExpression.Value(0)), DQExpression.Value(0)))),
                  "经营指标|毛利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
        }

        /// <summary>
        /// Adds net margin and net profit for one cost type: sales minus cost minus expenses, as a
        /// ratio and as an amount.
        /// </summary>
        private void CreateNetColumn(string costType, DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            if (this.quota.Items.FindByText("含税").Selected)
            {
                // Sales rows give their Money, other rows 0, so each later subtraction is done per
                // row.
                IDQExpression sumMoney = DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(
                                         DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                                         DQCondition.EQ(alias, "BillType", "销售退货"),
                                         DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Value(0));

                // Sales minus cost for the selected cost field and cost bill.
                IDQExpression sumMoney1 = DQExpression.Subtract(sumMoney, DQExpression.IfNull(
                       DQExpression.LogicCase(DQCondition.And(
                       DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                       DQCondition.EQ(alias, "BillType", "销售退货"),
                       DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost))
                       , DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")), DQExpression.Value(0)), DQExpression.Value(0)));

                // Expenses (rows of none of the six sales and receipt types) are subtracted last,
                // then summed.
                IDQExpression sumMoney2 = DQExpression.Sum(DQExpression.Subtract(sumMoney1, DQExpression.IfNull(
                    DQExpression.LogicCase(DQCondition.And(
                    DQCondition.InEQ(alias, "BillType", "销售发货"), DQCondition.InEQ(alias, "BillType", "销售退货"),
                    DQCondition.InEQ(alias, "BillType", "冲帐"), DQCondition.InEQ(alias, "BillType", "收款单"),
                    DQCondition.InEQ(alias, "BillType", "其他冲帐单"), DQCondition.InEQ(alias, "BillType", "退款单"),
                    DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0))));

                // Net margin with tax. Example: sales 1000, cost 700 and expenses 50 give 250 /
                // 1000 = 0.25; a zero divisor gives null.
                col = DQSelectColumn.Create(DQExpression.Divide(sumMoney2,
                        DQExpression.NullIfZero(DQExpression.Sum(DQExpression.LogicCase(
                            DQCondition.And(
                            DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"),
                            DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                            DQExpression.Field(alias, "Money"), DQExpression.NULL)))), "经营指标|净利润率");

                dom.Columns.Add(col);

                // The amount column builds the same sales, cost and expense chain again.
                IDQExpression sumMoney3 = DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(
                                         DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                                         DQCondition.EQ(alias, "BillType", "销售退货"),
                                         DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                                         DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Value(0));

                IDQExpression sumMoney4 = DQExpression.Subtract(sumMoney3, DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(
                       DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                       DQCondition.EQ(alias, "BillType", "销售退货"),
                       DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                       DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")), DQExpression.Value(0)), DQExpression.Value(0)));

                // Example: 1000 - 700 - 50 = 250.
                IDQExpression sumMoney5 = DQExpression.Subtract(sumMoney4, DQExpression.IfNull(DQExpression.LogicCase(
                                       DQCondition.And(
                                       DQCondition.InEQ(alias, "BillType", "销售发货"),
                                       DQCondition.InEQ(alias, "BillType", "销售退货"), DQCondition.InEQ(alias, "BillType", "冲帐"),
                                       DQCondition.InEQ(alias, "BillType", "收款单"), DQCondition.InEQ(alias, "BillType", "其他冲帐单"),
                                       DQCondition.InEQ(alias, "BillType", "退款单"),
                                       DQCondition.And(expressions)),
                                       DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0)));

                // Net profit amount, added to SumColumnsIndex; the ratio column above is not.
                col = DQSelectColumn.Create(DQExpression.Sum(sumMoney5), "经营指标|净利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
            else if (this.quota.Items.FindByText("不含税").Selected)
            {
                // The before-tax chain starts from shipments and returns divided by one plus
                // TaxRate, a missing rate counting as 0.
                IDQExpression sumMoney = DQExpression.IfNull(
                    DQExpression.Divide(DQExpression.LogicCase(DQCondition.And(
                                          DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                                           DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                                         DQExpression.Field(alias, "Money"), DQExpression.NULL),
                                         DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"),
                                         DQExpression.Value(0)))), DQExpression.Value(0));

                IDQExpression sumMoney1 = DQExpression.Subtract(sumMoney, DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                    DQCondition.EQ(alias, "BillType", "销售退货"),
                    DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                    DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")),
                    DQExpression.Value(0)), DQExpression.Value(0)));

                // Cost and expenses are subtracted in the same order as in the tax-included
                // branch.
                IDQExpression sumMoney2 = DQExpression.Sum(DQExpression.Subtract(sumMoney1, DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(
                    DQCondition.InEQ(alias, "BillType", "销售发货"), DQCondition.InEQ(alias, "BillType", "销售退货"),
                    DQCondition.InEQ(alias, "BillType", "冲帐"), DQCondition.InEQ(alias, "BillType", "收款单"),
                    DQCondition.InEQ(alias, "BillType", "其他冲帐单"), DQCondition.InEQ(alias, "BillType", "退款单"),
                    DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0))));

                // The divisor is untaxed shipments and returns. Example: 1130 at 0.13 gives 1000,
                // so (1000 - 700 - 50) / 1000 = 0.25.
                col = DQSelectColumn.Create(DQExpression.Divide(sumMoney2, DQExpression.NullIfZero(
                    DQExpression.Sum(
                   DQExpression.Divide(DQExpression.LogicCase(DQCondition.And(
                    DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")),
                    DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"), DQExpression.NULL),
                 DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"),
                 DQExpression.Value(0))))))), "经营指标|净利润率");
                dom.Columns.Add(col);

                IDQExpression sumMoney3 = DQExpression.IfNull(DQExpression.Divide(
                    DQExpression.LogicCase(DQCondition.And(
                    DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                    DQCondition.EQ(alias, "BillType", "销售退货")),
                    DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Add(DQExpression.Value(1),
                    DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0)))), DQExpression.Value(0));

                IDQExpression sumMoney4 = DQExpression.Subtract(sumMoney3, DQExpression.IfNull(
                    DQExpression.LogicCase(DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"),
                    DQCondition.EQ(alias, "BillType", "销售退货"),
                    DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                    DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")),
                    DQExpression.Value(0)), DQExpression.Value(0)));

                IDQExpression sumMoney5 = DQExpression.Subtract(sumMoney4, DQExpression.IfNull(DQExpression.LogicCase(
                                        DQCondition.And(
                                        DQCondition.InEQ(alias, "BillType", "销售发货"),
                                        DQCondition.InEQ(alias, "BillType", "销售退货"), DQCondition.InEQ(alias,
                                        "BillType", "冲帐"),
                                        DQCondition.InEQ(alias, "BillType", "收款单"), DQCondition.InEQ(alias, "BillType", "其他冲帐单"), DQCondition.InEQ(alias, "BillType", "退款单"),
                                        DQCondition.And(expressions)),
                                        DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0)));

                // Net profit without tax, the last column added to the query.
                col = DQSelectColumn.Create(DQExpression.Sum(sumMoney5), "经营指标|净利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
        }

        #endregion
    }
}
