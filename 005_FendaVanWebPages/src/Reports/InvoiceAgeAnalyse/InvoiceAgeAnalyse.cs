/*
 * Builds an invoice aging report page that sums each invoice's outstanding amount into
 * configurable day-range buckets up to a chosen cutoff date. AddQueryControls lays out the
 * filters, the seven range selectors, the field and display checkboxes and the credit-days radio
 * pair, and keeps references to them in fields. GetQueryDom must run after that, because it reads
 * those fields to rebuild the base query. It left-joins a registered subquery of cancelled amounts
 * per bill, derives the outstanding amount and an age expression, and replaces the select list
 * with the chosen fields. It then adds the bucket sums and a total, filters by date, applies
 * organization authorization and sets grid grouping and paging.
 */
namespace FendaVan.Web.Pages.Reports.InvoiceAgeAnalyse
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.Ioc;
    using Forks.Utils;
    using FendaVan.Web.Pages.Utils;
    using FendaVan.Web.Pages.WebControls;
    using FendaVan.WebControls2;
    using FendaVan.Sale.BO.Views;
    using QBEsLink = WebControls2.QBELinks;
    using Invoice = Sale.BO.Invoice;
    using CancelAccount_Credit = FendaVan.Sale.BO.CancelAccount_Credit;
    using FendaVan.Sale.Ioc.AccountBillAgeReadIn;
    using Forks.EnterpriseServices.SqlDoms;

    public class InvoiceAgeAnalyse : ReportPageAuthorized<InvoiceAgeAnalyse_View>
    {
        /// <summary>
        /// These three choice boxes are kept so GetQueryDom can read their DisplayValue, both for
        /// the container parameters and for the tree depth of the matching name columns.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox BuyerClassSelect;
        private DFChoiceBox ZoneSelect;
        /// <summary>
        /// Each item's Value names a view field, and GetQueryDom branches on it to decide which
        /// select and group-by columns to emit.
        /// </summary>
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Seven bucket selectors, created in order from the configured sections; the seventh is
        /// open-ended.
        /// </summary>
        private DayRangeSelect dayRangeSelect1;
        private DayRangeSelect dayRangeSelect2;
        private DayRangeSelect dayRangeSelect3;
        private DayRangeSelect dayRangeSelect4;
        private DayRangeSelect dayRangeSelect5;
        private DayRangeSelect dayRangeSelect6;
        private DayRangeSelect dayRangeSelect7;
        /// <summary>
        /// Cutoff date shared by the age expression, the in-period check, the cancellation subquery
        /// and the AccountDate filter.
        /// </summary>
        private DFDateInput endDate;
        /// <summary>
        /// radioBtn1 makes GetQueryDom subtract CreditDays from the age; radioBtn2 is the default
        /// and leaves the age unadjusted.
        /// </summary>
        private RadioButton radioBtn1;
        private RadioButton radioBtn2;
        /// <summary>
        /// Serves only as the typeof key for the registered subquery and its join alias; its
        /// property names match the column names that the subquery is registered with.
        /// </summary>
        private class CanceleDetail
        {
            public long Invoice_ID { get; set; }
            public Money<WPFFrameworks.金额> Money { get; set; }
        }

        #region 定制事项
        protected override string Caption
        {
            get
            {
                return "发票帐龄分析";
            }
        }

        /// <summary>
        /// Built from Caption, so changing the caption text also changes the role name that
        /// authorization checks.
        /// </summary>
        protected override string RoleName
        {
            get { return "发票管理报表." + Caption; }
        }
        #endregion

        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm runs, so the flag is already in place during base
            // initialization.
            base.EnableExcelExport = true;
            base.InitForm(form);
        }

        /// <summary>
        /// GetQueryDom clears the grid columns and calls this again after it rebuilds the query.
        /// </summary>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            var table = new TableLayoutPanel(4, 16);
            vPanel.Add(table);
            // Style value passed to every filter label in the left column.
            int qbestyle = 4;//查询条件的类型
            // i is the current row: each label uses rows i to i+1 in column 0, and the control
            // beside it uses ++i, so each pair advances one row.
            int i = 0;

            HLayoutPanel hlp = new HLayoutPanel();
            LiteralControl middle = new LiteralControl("<h2>查询条件</h2>");
            hlp.Add(middle);
            table.Add(0, 1, i, i + 1, hlp, new TableLayoutOption(HorizontalAlign.Right, VerticalAlign.NotSet));

            i = 1;
            table.Add(0, 1, i, i + 1, new SimpleLabel("帐龄截止日期", qbestyle));
            table.Add(1, 2, i, ++i, endDate = new DFDateInput());
            endDate.Value = DateTime.Today;

            table.Add(0, 1, i, i + 1,
                      new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], qbestyle));

            // Each multi-select link is registered in mQueryContainer under its field name, and
            // long.Parse turns each selected value into an ID; a non-numeric value would throw
            // FormatException.
            table.Add(1, 2, i, ++i,
                      mQueryContainer.AddLink(
                          new QBEsLink.ChoiceBoxMultiSelectLink(
                              QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"],
                                                                           "授权会计单位全部"), s => long.Parse(s)),
                          "AccountingUnit_ID"));

            table.Add(0, 1, i, i + 1,
                      new DFLabel(mDFInfo.Fields["Tax_ID"], qbestyle));
            table.Add(1, 2, i, ++i,
                      mQueryContainer.AddLink(
                          new QBEsLink.ChoiceBoxMultiSelectLink(
                              QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Tax_ID"],
                                                                           "税票信息"), s => long.Parse(s)),
                          "Tax_ID"));


            table.Add(0, 1, i, i + 1,
                      new DFLabel(mDFInfo.Fields["HeadOffice_ID"], qbestyle));
            table.Add(1, 2, i, ++i,
                      mQueryContainer.AddLink(
                          new QBEsLink.ChoiceBoxMultiSelectLink(
                              QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"],
                                                                           "授权往来客户全部"), s => long.Parse(s)),
                          "HeadOffice_ID"));


            table.Add(0, 1, i, i + 1,
                      new DFLabel(mDFInfo.Fields["Zone_ID"], qbestyle));
            // The returned control is cast and kept, unlike the other filters, because GetQueryDom
            // needs its DisplayValue.
            ZoneSelect = (DFChoiceBox)table.Add(1, 2, i, ++i, (Control)mQueryContainer.AddLink(
                          new QBEsLink.ChoiceBoxMultiSelectLink(
                              QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"],
                                                                           "地区全部"), s => long.Parse(s)),
                          "Zone_ID"));


            table.Add(0, 1, i, i + 1,
                      new DFLabel(mDFInfo.Fields["BuyerClass_ID"], qbestyle));
            BuyerClassSelect = (DFChoiceBox)table.Add(1, 2, i, ++i, (Control)mQueryContainer.AddLink(
                          new QBEsLink.ChoiceBoxMultiSelectLink(
                              QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"],
                                                                           "客户分类全部"), s => long.Parse(s)),
                          "BuyerClass_ID"));


            table.Add(0, 1, i, i + 1,
                      new DFLabel(mDFInfo.Fields["Dept_ID"], qbestyle));
            DeptSelect = (DFChoiceBox)table.Add(1, 2, i, ++i, (Control)mQueryContainer.AddLink(
                          new QBEsLink.ChoiceBoxMultiSelectLink(
                              QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"],
                                                                           "授权部门"), s => long.Parse(s)),
                          "Dept_ID"));



            table.Add(0, 1, i, i + 1,
                      new DFLabel(mDFInfo.Fields["Staff_ID"], qbestyle));
            table.Add(1, 2, i, ++i,
                      mQueryContainer.AddLink(
                          new QBEsLink.ChoiceBoxMultiSelectLink(
                              QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"],
                                                                           "授权员工"), s => long.Parse(s)),
                          "Staff_ID"));

            //添加时间段选择控件
            i = 1;
            table.Add(2, 3, i, ++i, new SimpleLabel("时间段选择"));
            // If no list is configured, the defaults stay in force: 1–30, 31–60, 61–90, 91–120,
            // 121–180, 181–360 and 361 upward.
            ArrayList arrayList = IocFactory.Create<ArrayList>("AccountAgeSections");
            int sectionOneFrom = 1, sectionOneTo = 30, sectionTwoFrom = 31, sectionTwoTo = 60,
                sectionThreeFrom = 61, sectionThreeTo = 90, sectionFourFrom = 91, sectionFourTo = 120,
                sectionFiveFrom = 121, sectionFiveTo = 180, sectionSixFrom = 181, sectionSixTo = 360, sectionNPlusFrom = 361;
            List<AccountAgeSectionService> accountAgeSections = new List<AccountAgeSectionService>();

            if (arrayList != null)
            {
                // Every entry is cast directly, so an element of another type throws
                // InvalidCastException.
                foreach (object o in arrayList)
                {
                    accountAgeSections.Add((AccountAgeSectionService)o);
                }

                //获得时间段
                if (accountAgeSections.Count >= 7)
                {
                    // The configured values are used only when at least seven sections exist; with
                    // fewer, all defaults stay, and entries past the seventh are ignored. A
                    // missing MinValue or MaxValue becomes 0, and the seventh section's MaxValue
                    // is never read.
                    sectionOneFrom = accountAgeSections[0].MinValue.HasValue ? (int)accountAgeSections[0].MinValue : 0;
                    sectionOneTo = accountAgeSections[0].MaxValue.HasValue ? (int)accountAgeSections[0].MaxValue : 0;
                    sectionTwoFrom = accountAgeSections[1].MinValue.HasValue ? (int)accountAgeSections[1].MinValue : 0;
                    sectionTwoTo = accountAgeSections[1].MaxValue.HasValue ? (int)accountAgeSections[1].MaxValue : 0;
                    sectionThreeFrom = accountAgeSections[2].MinValue.HasValue ? (int)accountAgeSections[2].MinValue : 0;
                    sectionThreeTo = accountAgeSections[2].MaxValue.HasValue ? (int)accountAgeSections[2].MaxValue : 0;
                    sectionFourFrom = accountAgeSections[3].MinValue.HasValue ? (int)accountAgeSections[3].MinValue : 0;
                    sectionFourTo = accountAgeSections[3].MaxValue.HasValue ? (int)accountAgeSections[3].MaxValue : 0;
                    sectionFiveFrom = accountAgeSections[4].MinValue.HasValue ? (int)accountAgeSections[4].MinValue : 0;
                    sectionFiveTo = accountAgeSections[4].MaxValue.HasValue ? (int)accountAgeSections[4].MaxValue : 0;
                    sectionSixFrom = accountAgeSections[5].MinValue.HasValue ? (int)accountAgeSections[5].MinValue : 0;
                    sectionSixTo = accountAgeSections[5].MaxValue.HasValue ? (int)accountAgeSections[5].MaxValue : 0;
                    sectionNPlusFrom = accountAgeSections[6].MinValue.HasValue ? (int)accountAgeSections[6].MinValue : 0;
                }
            }
            // The range column starts again at row 1 beside the filters: its label takes row 1,
            // and the seven selectors take rows 2 through 8, leaving i at 9.
            dayRangeSelect1 = table.Add(2, 3, i, ++i, new DayRangeSelect(sectionOneFrom, sectionOneTo));
            dayRangeSelect2 = table.Add(2, 3, i, ++i, new DayRangeSelect(sectionTwoFrom, sectionTwoTo));
            dayRangeSelect3 = table.Add(2, 3, i, ++i, new DayRangeSelect(sectionThreeFrom, sectionThreeTo));
            dayRangeSelect4 = table.Add(2, 3, i, ++i, new DayRangeSelect(sectionFourFrom, sectionFourTo));
            dayRangeSelect5 = table.Add(2, 3, i, ++i, new DayRangeSelect(sectionFiveFrom, sectionFiveTo));
            dayRangeSelect6 = table.Add(2, 3, i, ++i, new DayRangeSelect(sectionSixFrom, sectionSixTo));
            // The last selector has only a lower bound and covers every age from sectionNPlusFrom
            // upward.
            dayRangeSelect7 = table.Add(2, 3, i, ++i, new DayRangeSelect(sectionNPlusFrom, DayRangeSelectType.NPlus));

            //显示字段选择
            i++;

            // Both the filter column and the range column end with i at 9, so the increment above
            // leaves row 9 empty; the field list starts at row 10 and spans columns 1 to 4.
            table.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", qbestyle), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;

            table.Add(1, 4, i, ++i, ShowFieldList);

            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Tax_Name"].Prompt, "Tax_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InvoiceSumMoney"].Prompt, "InvoiceSumMoney"));
            // This item has no explicit value, so its Value equals its Text, and GetQueryDom
            // matches it by Text.
            ShowFieldList.Items.Add(new ListItem("账期内金额"));

            //帐龄包含信用期限
            table.Add(0, 1, i, i + 1, new SimpleLabel("帐龄包含信用期限"));
            // Both buttons share GroupName "RB", so only one can be checked; "否" is checked by
            // default.
            radioBtn1= new RadioButton(){Text = "是", Checked = false, GroupName = "RB"};
            radioBtn2 = new RadioButton() { Text = "否", Checked = true, GroupName = "RB" };
            HLayoutPanel temp1 = new HLayoutPanel();
            temp1.Add(radioBtn1);
            temp1.Add(radioBtn2);
            table.Add(1, 2, i, ++i, temp1);

            //显示格式
            table.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", qbestyle), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;

            table.Add(1, 2, i, ++i, ShowTypeList);

            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Merged cells are off and paging is on by default. GetQueryDom finds these items with
            // FindByText, so renaming either text makes that lookup return null and throw.
            ListItem mergeCell = new ListItem("合并单元格");
            mergeCell.Selected = false;
            ListItem paging = new ListItem("分页");
            paging.Selected = true;
            ShowTypeList.Items.Add(mergeCell);
            ShowTypeList.Items.Add(paging);
        }

        protected override DQueryDom GetQueryDom()
        {
            // The three tree parameters are set before base.GetQueryDom, so they are already in
            // the container when the base query is built.
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            DQueryDom queryDom = base.GetQueryDom();
            // Root alias, used to qualify InvoiceSumMoney and Invoice_ID where the join would make
            // plain names ambiguous.
            JoinAlias joinAlias = queryDom.From.RootSource.Alias;//找到主表的别名,得到InvoiceAgeAnalyse_View
            // Alias for the registered cancellation subquery. The subquery selects BillID and the
            // summed ThisTimeCanceledMoney but is registered under the names Invoice_ID and Money.
            JoinAlias dqjoin = new JoinAlias(typeof(CanceleDetail));
            //注册sql语句
            queryDom.RegisterQueryTable(typeof(CanceleDetail), new List<string> { "Invoice_ID", "Money" }, GetCanceleDetail(endDate.Date));
            //添加查询语句用以链接普通查询和上面注册的语句
            queryDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dqjoin), DQCondition.EQ(joinAlias, "Invoice_ID", dqjoin, "Invoice_ID"));

            //添加账龄计算语句,开票日期减去账期结束日期,以获得账龄
            IDQExpression d_Base = DQExpression.DateDiff(DQExpression.Field("AccountDate"), DQExpression.Value(endDate.Date));
            // Outstanding amount per row: the invoice sum minus the cancelled money, with 0 when
            // the left join finds no match. For example, 1000 with 300 cancelled gives 700, and
            // 1000 with no cancellation gives 1000.
            IDQExpression d = DQExpression.Subtract(DQExpression.Field(joinAlias, "InvoiceSumMoney"), DQExpression.IfNull(DQExpression.Field(dqjoin, "Money"), DQExpression.Snippet<Money<WPFFrameworks.金额>>("0")));//计算金额

            // When ageing includes credit terms, CreditDays (0 when null) is subtracted from the
            // age. For example, a DateDiff of 45 with 30 credit days ages the row at 15, so it
            // falls in a lower bucket.
            if (radioBtn1.Checked )
            {
                d_Base = DQExpression.Subtract(d_Base, DQExpression.IfNull(DQExpression.Field("CreditDays"), DQExpression.Value(0)));
            }

            // Only the select list is cleared, so the columns below fully determine the output;
            // group-by expressions are only appended to.
            queryDom.Columns.Clear();
            // colIndex counts the select columns emitted so far, so that the bucket and total
            // columns get their real positions in SumColumnsIndex.
            int colIndex = 0;
            #region 选择字段
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    // Customer name brings three grouped columns: name, CreditDays and
                    // CreditMoney. Adding 2 here plus the shared increment below advances colIndex
                    // by 3.
                    if (item.Value.Equals("HeadOffice_Name"))//如果选择了往来客户的名称则添加往来客户的名称,账期,帐期内金额三个字段,否则则添加一般字段
                    {
                        //添加往来客户名称字段
                        queryDom.Columns.Add(DQSelectColumn.Field("HeadOffice_Name"));
                        queryDom.GroupBy.Expressions.Add(DQExpression.Field("HeadOffice_Name"));
                        //添加往来客户信用期限字段
                        queryDom.Columns.Add(DQSelectColumn.Field("CreditDays"));
                        queryDom.GroupBy.Expressions.Add(DQExpression.Field("CreditDays"));
                        //添加往来客户账期内金额字段
                        queryDom.Columns.Add(DQSelectColumn.Field("CreditMoney"));
                        queryDom.GroupBy.Expressions.Add(DQExpression.Field("CreditMoney"));
                        colIndex += 2;
                    }
                    else if (item.Value.Equals("InvoiceSumMoney"))
                    {
                        // Summed through the root alias and not grouped, so the total spans every
                        // invoice in each group.
                        queryDom.Columns.Add(DQSelectColumn.Sum(joinAlias, "InvoiceSumMoney"));
                    }
                    else if (item.Text=="账期内金额")
                    {
                        // Rows that fail the condition yield NULL, which SUM ignores. Without
                        // credit terms, a row counts when its DateDiff is at most 0. With credit
                        // terms, DateDiff minus CreditDays must be at most 0, so a DateDiff of 20
                        // with 30 credit days gives -10 and counts.
                        if (radioBtn2.Checked)
                        {
                            queryDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.LessThanOrEqual(DQExpression.DateDiff(DQExpression.Field("AccountDate"), DQExpression.Value(endDate.Date)), DQExpression.Value(0)), d,DQExpression.NULL)), "账期内金额"));
                        }
                        else
                        {
                            queryDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.LessThanOrEqual(DQExpression.Subtract(DQExpression.DateDiff(DQExpression.Field("AccountDate"), DQExpression.Value(endDate.Date)), DQExpression.IfNull(DQExpression.Field("CreditDays"), DQExpression.Value(0))), DQExpression.Value(0)), d, DQExpression.NULL)), "账期内金额"));
                        }
                    }
                        //分类，客户层次统计设计
                    else if (item.Value.Equals("Dept_Name"))
                    {
                        // The tree depth comes from the selection in the matching choice box, and
                        // colIndex is passed by ref so the helper can move it for the columns it
                        // emits.
                        FendaVan.Sale.BL.Util.AddTreeColumn(queryDom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref colIndex);

                    }
                    else if (item.Value.Equals("BuyerClass_Name"))
                    {
                        FendaVan.Sale.BL.Util.AddTreeColumn(queryDom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref colIndex);
                    }
                    else if (item.Value.Equals("Zone_Name"))
                    {
                        FendaVan.Sale.BL.Util.AddTreeColumn(queryDom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref colIndex);
                    }
                    else
                    {
                        // Remaining fields (accounting unit, staff, tax, customer code) are
                        // selected and grouped by their plain names.
                        queryDom.Columns.Add(DQSelectColumn.Field(item.Value));
                        queryDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                    }
                    // Shared increment, applied once for each selected item.
                    colIndex++;
                }
            }
            #endregion

            #region 显示时间段汇总
            // A range only gets a column index when its call returns true; each call receives the
            // same age expression d_Base and amount expression d.
            if (dayRangeSelect1.ECreateCaseSumByDayRangeSelect(queryDom, d_Base, d))
            {
                SumColumnsIndex.Add(colIndex++);
            }
            if (dayRangeSelect2.ECreateCaseSumByDayRangeSelect(queryDom, d_Base, d))
            {
                SumColumnsIndex.Add(colIndex++);
            }
            if (dayRangeSelect3.ECreateCaseSumByDayRangeSelect(queryDom, d_Base, d))
            {
                SumColumnsIndex.Add(colIndex++);
            }
            if (dayRangeSelect4.ECreateCaseSumByDayRangeSelect(queryDom, d_Base, d))
            {
                SumColumnsIndex.Add(colIndex++);
            }
            if (dayRangeSelect5.ECreateCaseSumByDayRangeSelect(queryDom, d_Base, d))
            {
                SumColumnsIndex.Add(colIndex++);
            }
            if (dayRangeSelect6.ECreateCaseSumByDayRangeSelect(queryDom, d_Base, d))
            {
                SumColumnsIndex.Add(colIndex++);
            }
            if (dayRangeSelect7.ECreateCaseSumByDayRangeSelect(queryDom, d_Base, d))
            {
                SumColumnsIndex.Add(colIndex++);
            }
            #endregion
            // Sums d over every row regardless of age. Its index is the current colIndex without
            // an increment, because it is the last column.
            queryDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(d), "合计"));
            SumColumnsIndex.Add(colIndex);
            // Only invoices dated on or before the cutoff are included, matching the cutoff used
            // for cancellations and ageing.
            queryDom.Where.Conditions.Add(DQCondition.LessThanOrEqual("AccountDate",endDate.Date));
            // The result is reassigned because the authorization helper returns the query it adds
            // the organization restrictions to.
            queryDom = AuthorizeUtil.AddOrganizationAuthorising(queryDom, "HeadOffice_Organization_ID",
                                                                          "AccountingUnit_Organization_ID",
                                                                          "Dept_Organization_ID",
                                                                          "Staff_Organization_ID");

            // Grid columns are rebuilt after the query is rebuilt.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            #region 是否合并单元格
            // FindByText relies on the exact item text set in AddQueryControls; any other text
            // returns null and throws here.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            #endregion

            #region 是否分页
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            #endregion
            return queryDom;
        } //获取并更改查询条件

        /// <summary>
        /// Builds the per-bill cancellation totals that GetQueryDom left-joins on Invoice_ID. Only
        /// CancelAccount_Credit rows with TypeID 246 count, whose CancelAccount is audited or
        /// finished and whose cancel time is on or before the cutoff.
        /// </summary>
        private static DQueryDom GetCanceleDetail(DateTime dateTime)
        {
            JoinAlias joinAlias = new JoinAlias(typeof(FendaVan.Sale.BO.CancelAccount));
            JoinAlias dqjoin = new JoinAlias(typeof(CancelAccount_Credit));
            DQueryDom query = new DQueryDom(dqjoin);
            // The BillState and time conditions on CancelAccount sit in WHERE, so credit rows with
            // no matching CancelAccount fail those tests and are dropped despite the left join.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinAlias), DQCondition.EQ(joinAlias, "ID", dqjoin, "CancelAccount_ID"));
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(joinAlias, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核),
                                        DQCondition.EQ(joinAlias, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)));
            // Columns come in this order, BillID and then the summed amount, and line up with the
            // names given when the subquery is registered.
            query.Columns.Add(DQSelectColumn.Field("BillID", dqjoin));
            query.Columns.Add(DQSelectColumn.Sum(dqjoin, "ThisTimeCanceledMoney"));
            query.Where.Conditions.Add(DQCondition.EQ(dqjoin, "TypeID", 246));
            query.Where.Conditions.Add(DQCondition.LessThanOrEqual(joinAlias, "CancelAccount_Time", dateTime));
            // Grouping by BillID gives one row per bill, so the outer left join adds at most one
            // cancellation total per invoice.
            query.GroupBy.Expressions.Add(DQExpression.Field(dqjoin, "BillID"));
            return query;
        }
    }
}
