/*
 * Builds the report page for an account age analysis of bills. AddQueryControls lays out the
 * filter form: a cut-off date, multi-select filters linked into the query container, a buyer tree
 * condition, seven day-range buckets, display-field checkboxes, a credit-period switch and
 * display-format options. GetQueryDom reads those controls and joins each bill to its settled
 * amount up to the cut-off, which GetCanceleDetail builds. It then adds grouped columns for the
 * selected fields, one summed column for each active day range, and a grand total. GetQueryDom
 * uses the controls that AddQueryControls assigns to fields, so AddQueryControls must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.Ioc;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.Ioc.AccountBillAgeReadIn;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WPFFrameworks.NameValueTemplate;
using CheckBoxList = System.Web.UI.WebControls.CheckBoxList;
using RadioButton = System.Web.UI.WebControls.RadioButton;

namespace FendaVan.Web.Pages.Reports
{
    public class AccountBillAgeAnalyse : ReportPageAuthorized<AccountBillAge_View>
    {
        /// <summary>
        /// Row shape for the settlement subquery registered in GetQueryDom. AccountBill_ID and
        /// Money line up, in order, with the BillID and summed ThisTimeCanceledMoney columns that
        /// GetCanceleDetail selects.
        /// </summary>
        class CanceleDetail
        {
            public long AccountBill_ID { get; set; }
            public Money<金额> Money { get; set; }
        }

        /// <summary>
        /// These three choice boxes are kept in fields because GetQueryDom reads their
        /// DisplayValue. It uses that value for the container parameters and to pick the tree depth
        /// of the Dept, BuyerClass and Zone columns.
        /// </summary>
        private DFChoiceBox DeptSelect;

        private DFChoiceBox BuyerClassSelect;

        private DFChoiceBox ZoneSelect;

        /// <summary>
        /// Fields the user picks as grouping and output columns. GetQueryDom walks these items in
        /// list order, so the item order here is the column order of the result.
        /// </summary>
        private CheckBoxList ShowFieldList;

        private CheckBoxList ShowTypeList;

        /// <summary>
        /// Seven age buckets. GetQueryDom asks each one in turn to add its case-sum column, so
        /// their order fixes the order of the bucket columns.
        /// </summary>
        private DayRangeSelect dayRangeSelect1;

        private DayRangeSelect dayRangeSelect2;

        private DayRangeSelect dayRangeSelect3;

        private DayRangeSelect dayRangeSelect4;

        private DayRangeSelect dayRangeSelect5;

        private DayRangeSelect dayRangeSelect6;

        private DayRangeSelect dayRangeSelect7;

        private DFDateInput _endDate;

        /// <summary>
        /// radioBtn1 means the credit period is counted in the age, and radioBtn2 means it is not.
        /// They share one group, so only one can be checked.
        /// </summary>
        private RadioButton radioBtn1;

        private RadioButton radioBtn2;

        protected override string Caption
        {
            get { return "帐龄分析"; }
        }

        /// <summary>
        /// The required role is built from Caption. Changing the caption text also changes which
        /// role may open the page.
        /// </summary>
        protected override string RoleName
        {
            get { return "财务报表." + Caption; }
        }


        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // Excel export is switched on before base.InitForm runs, so the base form setup
            // already sees the flag.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column. GetQueryDom clears the grid and calls this again each time it
            // builds a query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Four columns wide and fourteen rows tall. The left pair of columns holds the filters
            // and the third column holds the day ranges. Rows 11 to 13, spanning more columns,
            // hold the display options.
            var tableLayoutPanel = new TableLayoutPanel(4, 14);
            vPanel.Add(tableLayoutPanel);


            int i = 4;
            int row = 0;
            var hlPanel = new HLayoutPanel();

            // Holds the buyer tree condition below the main table. It is added to vPanel only at
            // the end of this method.
            var tlPanel = new TableLayoutPanel(1, 2);
            tlPanel.Add(0, 1, 0, 1, hlPanel);


            var labelTitle = new HLayoutPanel();
            labelTitle.Add(new System.Web.UI.LiteralControl("<h2>查询条件</h2>"));
            tableLayoutPanel.Add(0, 1, row, row + 1, labelTitle,
                                 new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Right));

            row = 1;
            tableLayoutPanel.Add(0, 1, row, row + 1, new SimpleLabel("帐龄截止日期", i));
            // The pattern row, row += 1 passes the current row and row + 1, and leaves row one
            // higher, because C# evaluates arguments left to right. The filters below therefore
            // fill rows 2 to 8 without any explicit counter. The date defaults to today.
            tableLayoutPanel.Add(1, 2, row, row += 1, _endDate = new DFDateInput()).Value = DateTime.Today;


            tableLayoutPanel.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Zone_ID"], i));
            // Each filter is registered under the DMO field name, and the selected texts are
            // parsed back to long IDs. ZoneSelect, BuyerClassSelect and DeptSelect are kept
            // because GetQueryDom needs them later.
            ZoneSelect = tableLayoutPanel.Add(1, 2, row, row += 1, (DFChoiceBox) this.mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Zone_ID"],
                                                                 allItemText: "地区全部"),
                    s => long.Parse(s)),
                "Zone_ID"));


            tableLayoutPanel.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["BuyerClass_ID"], i));
            BuyerClassSelect = tableLayoutPanel.Add(1, 2, row, row += 1, (DFChoiceBox)this.mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["BuyerClass_ID"],
                                                                 allItemText: "客户分类全部"),
                    s => long.Parse(s)),
                "BuyerClass_ID"));

            tableLayoutPanel.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Dept_ID"], i));
            DeptSelect = tableLayoutPanel.Add(1, 2, row, row += 1, (DFChoiceBox) this.mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Dept_ID"], allItemText: "授权部门"),
                    s => long.Parse(s)), "Dept_ID"));


            tableLayoutPanel.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Staff_ID"], i));
            tableLayoutPanel.Add(1, 2, row, row += 1, this.mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Staff_ID"], allItemText: "授权员工"),
                    s => long.Parse(s)), "Staff_ID"));


            tableLayoutPanel.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["HeadOffice_ID"], i));
            tableLayoutPanel.Add(1, 2, row, row += 1, this.mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["HeadOffice_ID"],
                                                                 allItemText: "授权往来客户全部"),
                    s => long.Parse(s)), "HeadOffice_ID"));


            tableLayoutPanel.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Buyer_ID"], i));
            tableLayoutPanel.Add(1, 2, row, row += 1, this.mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Buyer_ID"],
                                                                 allItemText: "授权购货客户全部"),
                    s => long.Parse(s)), "Buyer_ID"));


            tableLayoutPanel.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["AccountingUnit_ID"], i));
            tableLayoutPanel.Add(1, 2, row, row += 1, this.mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["AccountingUnit_ID"],
                                                                 allItemText: "授权会计单位"),
                    s => long.Parse(s)), "AccountingUnit_ID"));


            // The tree condition filters on Buyer attributes, which the bill rows do not hold.
            // AddAlias inner-joins Buyer on the root source's Buyer_ID before the condition
            // applies, and the whole condition is registered under "$tree".
            var buyerAlias = new JoinAlias(typeof(Buyer));
            mQueryContainer.Add(
                hlPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof (Buyer)), "添加购货客户分类条件")
                {
                    AddAlias =
                        ((DQueryDom d) =>
                        d.From.AddJoin(JoinType.Inner, new DQDmoSource(buyerAlias),
                                       DQCondition.EQ(d.From.RootSource.Alias, "Buyer_ID", buyerAlias, "ID")))

                }), "$tree");






            //时间段选择
            row = 1;
            // The day-range column restarts at row 1, beside the filters, so its header lands on
            // row 1 and the seven ranges take rows 2 to 8.
            tableLayoutPanel.Add(2, 3, row, row += 1, new SimpleLabel("时间段选择"));

            // Bucket bounds can come from the IoC container. The defaults below give 1–30, 31–60,
            // 61–90, 91–120, 121–180, 181–360 and 361 or more days.
            var l = IocFactory.Create<ArrayList>("AccountAgeSections");
            int l1 = 1, l2 = 30, l3 = 31, l4 = 60, l5 = 61, l6 = 90, l7 = 91, l8 = 120, l9 = 121,
                l10 = 180, l11 = 181, l12 = 360, l13 = 361;
            var coll = new List<AccountAgeSectionService>();
            // If no list is registered, the defaults stay. Every element must be an
            // AccountAgeSectionService, or the cast below throws.
            if (l != null)
            {
                foreach (var o in l)
                {
                    coll.Add((AccountAgeSectionService)o);
                }
                
                // The list overrides the defaults only when it has seven or more entries, and only
                // the first seven are used. With fewer entries all the defaults stay. A missing
                // Min or Max becomes 0, and the seventh entry's MaxValue is ignored because the
                // last bucket is open-ended.
                if(coll.Count>=7)
                {
                    l1 = coll[0].MinValue ?? 0;
                    l2 = coll[0].MaxValue ?? 0;
                    l3 = coll[1].MinValue ?? 0;
                    l4 = coll[1].MaxValue ?? 0;
                    l5 = coll[2].MinValue ?? 0;
                    l6 = coll[2].MaxValue ?? 0;
                    l7 = coll[3].MinValue ?? 0;
                    l8 = coll[3].MaxValue ?? 0;
                    l9 = coll[4].MinValue ?? 0;
                    l10 = coll[4].MaxValue ?? 0;
                    l11 = coll[5].MinValue ?? 0;
                    l12 = coll[5].MaxValue ?? 0;
                    l13 = coll[6].MinValue ?? 0;
                }

                
            }
            this.dayRangeSelect1 = tableLayoutPanel.Add(2, 3, row, row += 1, new DayRangeSelect(l1, l2));
            this.dayRangeSelect2 = tableLayoutPanel.Add(2, 3, row, row += 1, new DayRangeSelect(l3, l4));
            this.dayRangeSelect3 = tableLayoutPanel.Add(2, 3, row, row += 1, new DayRangeSelect(l5, l6));
            this.dayRangeSelect4 = tableLayoutPanel.Add(2, 3, row, row += 1, new DayRangeSelect(l7, l8));
            this.dayRangeSelect5 = tableLayoutPanel.Add(2, 3, row, row += 1, new DayRangeSelect(l9, l10));
            this.dayRangeSelect6 = tableLayoutPanel.Add(2, 3, row, row += 1, new DayRangeSelect(l11, l12));
            // The last bucket has only a lower bound and covers every age at or above l13, 361 by
            // default.
            this.dayRangeSelect7 = tableLayoutPanel.Add(2, 3, row, row += 1, new DayRangeSelect(l13, DayRangeSelectType.GreaterThanOrEqual));


            //显示字段
            row += 2;
            // After the seven ranges row is 9, and the extra two put the display fields on row 11.
            // The credit switch then falls on row 12 and the display format on row 13, the last of
            // the fourteen rows.
            tableLayoutPanel.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", i),
                                 new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left,
                                                       System.Web.UI.WebControls.VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;

            tableLayoutPanel.Add(1, 4, row, row += 1, ShowFieldList);
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Money"].Prompt, "Money"));
            // This item has no explicit value, so ListItem returns its text as the value.
            // GetQueryDom therefore matches it by Text rather than by a field name.
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem("账期内金额"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));

            tableLayoutPanel.Add(0, 1, row, row + 1, new SimpleLabel("帐龄包含信用期限"));
            // The default is No, so unless the user changes it, ages are measured without
            // subtracting CreditDays.
            radioBtn1 = new RadioButton{Text = "是", Checked = false, GroupName = "RB"};
            radioBtn2 = new RadioButton{Text = "否", Checked = true,GroupName = "RB"};
            var hLayoutPanel = new HLayoutPanel();
            hLayoutPanel.Add(radioBtn1);
            hLayoutPanel.Add(radioBtn2);
            tableLayoutPanel.Add(1, 2, row, row += 1, hLayoutPanel);

            //显示类型
            tableLayoutPanel.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", i),
                                 new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left,
                                                       System.Web.UI.WebControls.VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            tableLayoutPanel.Add(1, 2, row, row += 1, ShowTypeList);


            // The two checkbox lists are registered with the query controls under their display
            // captions, alongside the linked filters.
            this.mQueryControls.Add("显示格式", this.ShowTypeList);
            this.mQueryControls.Add("显示字段", this.ShowFieldList);
            var item1 = new System.Web.UI.WebControls.ListItem("合并单元格") { Selected = false };
            // Paging starts on and cell merging starts off. GetQueryDom finds both items by these
            // exact texts, so renaming one here breaks that lookup with a null item.
            var item2 = new System.Web.UI.WebControls.ListItem("分页") { Selected = true };
            this.ShowTypeList.Items.Add(item1);
            this.ShowTypeList.Items.Add(item2);

            vPanel.Add(tlPanel, new VLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Center));
        }


        protected override DQueryDom GetQueryDom()
        {
            //帐龄截止日期为空时
            var endDate = _endDate.Value;
            // A missing cut-off date stops the query with an ApplicationException, so every later
            // use of Value.Value has a date.
            if (endDate == null)
                throw new ApplicationException("帐龄截止日期不能为空");

            // Adding 86399 seconds moves the cut-off from midnight to 23:59:59 of the chosen day.
            // Bills and settlements entered at any time on that day are then still included.
            var dateTime = _endDate.Value.Value.Date.AddSeconds(86399);
            // The display values of the three tree filters are pushed into the container before
            // base.GetQueryDom builds the base query.
            Util.SetContainerParameters(this.mQueryContainer, "Dept", this.DeptSelect.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "BuyerClass", this.BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "Zone", this.ZoneSelect.DisplayValue);


            var dQueryDom = base.GetQueryDom();
            var fAlias = dQueryDom.From.RootSource.Alias;//单据来源表

            var detail = new JoinAlias(typeof (CanceleDetail));
            // The settlement subquery is registered as a virtual CanceleDetail table. Its two
            // output columns are named AccountBill_ID and Money, so they can be joined and
            // referenced like a normal source.
            dQueryDom.RegisterQueryTable(typeof(CanceleDetail),
                new List<string> { "AccountBill_ID", "Money" }, GetCanceleDetail(dateTime));
            // A left join keeps bills with nothing settled by the cut-off; their settled money is null.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(detail),
                                   DQCondition.EQ(fAlias, "AccountBill_ID", detail, "AccountBill_ID"));

            // c is the age expression that every day bucket tests. It is the DateDiff between the
            // bill's EntryTime and the cut-off.
            IDQExpression c = DQExpression.DateDiff(DQExpression.Field("EntryTime"), DQExpression.Value(dateTime));
            // ex is the outstanding amount per bill: bill Money minus settled money, with no
            // settlement counted as 0. For example, a bill of 1000 with 300 settled gives 700, and
            // an unsettled bill of 1000 gives 1000.
            var ex = DQExpression.Subtract(DQExpression.Field(fAlias, "Money"),
                             DQExpression.IfNull(DQExpression.Field(detail, "Money"),
                                                 DQExpression.Snippet<Money<金额>>("0")));
            // When the credit period is counted, CreditDays is subtracted from the age, and a null
            // CreditDays counts as 0. For example, 45 days with 30 credit days gives an age of 15,
            // so the bill falls in the first default bucket.
            if (radioBtn1.Checked)
                c = DQExpression.Subtract(c, DQExpression.IfNull(DQExpression.Field("CreditDays"), DQExpression.Value(0)));

            // index tracks the position of the next added column, starting after the base columns.
            // It must advance exactly as columns are added so that SumColumnsIndex points at the
            // right columns.
            var index = dQueryDom.Columns.Count;
            foreach (var o in ShowFieldList.Items)
            {
                var item = (System.Web.UI.WebControls.ListItem) o;
                if (!item.Selected)
                    continue;
                // Selecting HeadOffice_Name also brings in CreditDays and CreditMoney, three
                // columns in all. Adding 2 here plus the shared increment below moves index by 3.
                if (item.Value.Equals("HeadOffice_Name"))
                {
                    dQueryDom.Columns.Add(DQSelectColumn.Field("HeadOffice_Name"));
                    dQueryDom.GroupBy.Expressions.Add(DQExpression.Field("HeadOffice_Name"));
                    dQueryDom.Columns.Add(DQSelectColumn.Field("CreditDays"));
                    dQueryDom.GroupBy.Expressions.Add(DQExpression.Field("CreditDays"));
                    dQueryDom.Columns.Add(DQSelectColumn.Field("CreditMoney"));
                    dQueryDom.GroupBy.Expressions.Add(DQExpression.Field("CreditMoney"));
                    index += 2;
                }
                else if (item.Value.Equals("Money"))
                {
                    // Summed, not grouped, so it adds no GROUP BY term. Its position is not
                    // recorded in SumColumnsIndex.
                    dQueryDom.Columns.Add(DQSelectColumn.Sum(fAlias, "Money"));
                }
                else if (item.Text == "账期内金额")
                {
                    // Only bills whose DateDiff to the cut-off is below 0 are summed. In the other
                    // branch the test is DateDiff minus CreditDays below 0, with null CreditDays
                    // as 0. Rows that fail the test contribute NULL to the sum.
                    if (this.radioBtn2.Checked)
                        dQueryDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                                            DQExpression.LessThan(DQExpression.DateDiff(DQExpression.Field("EntryTime"),
                                           DQExpression.Value(dateTime)), DQExpression.Value(0)), ex, DQExpression.NULL)), "账期内金额"));
                    else
                        dQueryDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                        DQExpression.LessThan(DQExpression.Subtract(DQExpression.DateDiff(DQExpression.Field("EntryTime"),
                        DQExpression.Value(dateTime)), DQExpression.IfNull(DQExpression.Field("CreditDays"), DQExpression.Value(0))),
                        DQExpression.Value(0)), ex, DQExpression.NULL)), "账期内金额"));
                }
                else if (item.Value.Equals("Dept_Name"))//如果有部门全部，则按所选层次添加
                {
                    // Util.AddTreeColumn receives index by reference, because the depth chosen by
                    // GetDepth may add more than one column. The shared increment below still runs
                    // after it returns.
                    Util.AddTreeColumn(dQueryDom, "Dept", GetDepth(this.Dept_TreeDepth, this.DeptSelect.DisplayValue), ref index);
                }
                else if (item.Value.Equals("BuyerClass_Name"))//如果有购货客户分类全部，则按所选层次添加
                {
                    Util.AddTreeColumn(dQueryDom, "BuyerClass", GetDepth(this.BuyerClass_TreeDepth, this.BuyerClassSelect.DisplayValue), ref index);
                }
                else if (item.Value.Equals("Zone_Name"))//如果有地区全部，则按所选层次添加
                {
                    Util.AddTreeColumn(dQueryDom, "Zone", GetDepth(this.Zone_TreeDepth, this.ZoneSelect.DisplayValue), ref index);
                }
                else
                {
                    // All other fields, such as codes and names, become a plain column and a GROUP
                    // BY term each.
                    dQueryDom.Columns.Add(DQSelectColumn.Field(item.Value));
                    dQueryDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                }

                index++;
            }


            // Each bucket is given the age expression c and the outstanding amount ex. A true
            // return is taken to mean that a column was added, so its position is recorded for
            // summing and index moves on.
            if (this.dayRangeSelect1.ECreateCaseSumByDayRangeSelect(dQueryDom, c, ex))
                this.SumColumnsIndex.Add(index++);
            if (this.dayRangeSelect2.ECreateCaseSumByDayRangeSelect(dQueryDom, c, ex))
                this.SumColumnsIndex.Add(index++);
            if (this.dayRangeSelect3.ECreateCaseSumByDayRangeSelect(dQueryDom, c, ex))
                this.SumColumnsIndex.Add(index++);
            if (this.dayRangeSelect4.ECreateCaseSumByDayRangeSelect(dQueryDom, c, ex))
                this.SumColumnsIndex.Add(index++);
            if (this.dayRangeSelect5.ECreateCaseSumByDayRangeSelect(dQueryDom, c, ex))
                this.SumColumnsIndex.Add(index++);
            if (this.dayRangeSelect6.ECreateCaseSumByDayRangeSelect(dQueryDom, c, ex))
                this.SumColumnsIndex.Add(index++);
            if (this.dayRangeSelect7.ECreateCaseSumByDayRangeSelect(dQueryDom, c, ex))
                this.SumColumnsIndex.Add(index++);
            

            // The grand total sums the outstanding amount of every bill up to the cut-off,
            // whichever buckets are active. Its position is recorded last.
            dQueryDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(ex), "合计"));
            this.SumColumnsIndex.Add(index);

            // Bills entered after the cut-off are excluded, matching the settlement cut-off
            // applied in GetCanceleDetail.
            dQueryDom.Where.Conditions.Add(DQCondition.LessThanOrEqual("EntryTime", dateTime));

            // The result of AddOrganizationAuthorising replaces dQueryDom, so the returned query
            // is the one with the organization conditions added.
            dQueryDom = AuthorizeUtil.AddOrganizationAuthorising(dQueryDom, "HeadOffice_Organization_ID", "Buyer_Organization_ID", "Dept_Organization_ID", "Staff_Organization_ID"); //添加授权
            // The grid columns are rebuilt each time. Row merging and paging follow the
            // display-format checkboxes, looked up by their texts.
            this.mResultGrid.Columns.Clear();
            this.CreateGridColumns(mResultGrid);
            this.mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            this.mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
            return dQueryDom;
        }

        /// <summary>
        /// Builds the per-bill settled total up to the cut-off. It joins settlement headers
        /// (CancelAccount) to their credit lines and keeps only headers in the two listed bill
        /// states. It also filters the lines on TypeID 196 and on CancelAccount_Time at or before
        /// the cut-off.
        /// </summary>
        private static DQueryDom GetCanceleDetail(DateTime dateTime)
        {
            var cAlias = new JoinAlias(typeof(CancelAccount));
            var icAlias = new JoinAlias(typeof(CancelAccount_Credit));
            var dqD = new DQueryDom(icAlias);
            dqD.From.AddJoin(JoinType.Inner, new DQDmoSource(cAlias), DQCondition.EQ(cAlias, "ID", icAlias, "CancelAccount_ID"));
            dqD.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(cAlias, "BillState", 单据状态.已审核), DQCondition.EQ(cAlias, "BillState", 单据状态.已完毕)));
            dqD.Columns.Add(DQSelectColumn.Field("BillID", icAlias));
            dqD.Columns.Add(DQSelectColumn.Sum(icAlias, "ThisTimeCanceledMoney"));
            dqD.Where.Conditions.Add(DQCondition.EQ(icAlias, "TypeID", 196));
            dqD.Where.Conditions.Add(DQCondition.LessThanOrEqual(cAlias, "CancelAccount_Time", dateTime));
            // Grouping by BillID yields at most one row per bill. The left join in GetQueryDom
            // then adds no duplicate bill rows, so bill amounts are not double counted.
            dqD.GroupBy.Expressions.Add(DQExpression.Field(icAlias, "BillID"));
            return dqD;
        }
    }
}
