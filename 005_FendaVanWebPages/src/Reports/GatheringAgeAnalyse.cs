/*
 * Builds the advance-receipt aging report page. AddQueryControls lays out the filter boxes, seven
 * day-range buckets and the display options, and GetQueryDom later turns those controls into a
 * grouped query. The choice boxes, end date, bucket controls and checkbox lists are fields shared
 * by both methods, so AddQueryControls must run first or GetQueryDom dereferences null fields. The
 * query selects the ticked grouping fields, then one summed LeftMoney column per bucket measured
 * from the end date, then a grand total, and records the summed columns' positions in
 * SumColumnsIndex. It also keeps only audited or completed bills and sets grid grouping and paging
 * from the display-format checkboxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.Ioc.AccountBillAgeReadIn;
using Forks.EnterpriseServices.Ioc;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 预收账龄分析
    /// </summary>
    public class GatheringAgeAnalyse : global::FendaVan.Web.Pages.Reports.ReportPageAuthorized<Sale_Gathering_View>
    {
        protected override string Caption { get { return "预收帐龄分析"; } }
        /// <summary>
        /// The role key is the finance-report prefix joined to Caption, giving "财务报表.预收帐龄分析", so
        /// renaming Caption also changes the role name.
        /// </summary>
        protected override string RoleName { get { return "财务报表." + Caption; } }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // Excel export is switched on before the base form setup runs.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // One auto column is added rather than fixed columns, since the select list varies
            // with the ticked fields; GetQueryDom clears the grid and rebuilds it through this
            // method on every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// The Dept, BuyerClass and Zone boxes are kept because GetQueryDom reads their
        /// DisplayValue for container parameters and tree depth.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox BuyerClassSelect;
        private DFChoiceBox ZoneSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Seven age buckets in ascending order; each can add at most one summed column.
        /// </summary>
        private DayRangeSelect dayRangeSelect1;
        private DayRangeSelect dayRangeSelect2;
        private DayRangeSelect dayRangeSelect3;
        private DayRangeSelect dayRangeSelect4;
        private DayRangeSelect dayRangeSelect5;
        private DayRangeSelect dayRangeSelect6;
        private DayRangeSelect dayRangeSelect7;
        /// <summary>
        /// Cut-off date for the aging; GetQueryDom refuses to run without it.
        /// </summary>
        private DFDateTimeInput endDate;

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // In each Add call the first pair of numbers is the column span and the second the row
            // span, with i as the current row; labels sit in column 0, inputs in column 1 and the
            // buckets in column 2.
            TableLayoutPanel layoutPanel = new TableLayoutPanel(4, 14);
            vPanel.Add(layoutPanel);
            int width = 4;
            int i = 0;
            HLayoutPanel vLayout1 = new HLayoutPanel();
            LiteralControl lineLiteral = new LiteralControl("<h2>查询条件</h2>");
            vLayout1.Add(lineLiteral);
            layoutPanel.Add(0, 1, i, i + 1, vLayout1, new TableLayoutOption(HorizontalAlign.Right, VerticalAlign.NotSet));
            i = 1;
            // Each label spans i..i+1 and its input i..++i, so both share one row and the
            // pre-increment moves to the next row; the left side ends with the accounting unit on
            // row 10, leaving i at 11.
            layoutPanel.Add(0, 1, i, i + 1, new SimpleLabel("帐龄截止日期", width));
            layoutPanel.Add(1, 2, i, ++i, endDate = new DFDateTimeInput());
            endDate.Value = DateTime.Today;
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Date"], width));
            // The date range filter is bound to the container parameters MinDate and MaxDate.
            layoutPanel.Add(1, 2, i, ++i, QueryCreator.TimeRange(mDFInfo.Fields["Date"], mQueryContainer, "MinDate", "MaxDate"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], width));
            // Each multi-select box is registered as a link on its ID field; selected values
            // arrive as strings and are parsed to long IDs, so a non-numeric value makes
            // long.Parse throw.
            ZoneSelect = layoutPanel.Add(1, 2, i, ++i,
                (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], width));
            BuyerClassSelect = layoutPanel.Add(1, 2, i, ++i,
                (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], width));
            DeptSelect = layoutPanel.Add(1, 2, i, ++i,
                (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["GatheringOrRefundMentManner_ID"], width));
            layoutPanel.Add(1, 2, i, ++i,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GatheringOrRefundMentManner_ID"], "Sale_收款类型"), s => long.Parse(s)), "GatheringOrRefundMentManner_ID"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Account_ID"], width));
            layoutPanel.Add(1, 2, i, ++i,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Account_ID"], "授权帐户全部"), s => long.Parse(s)), "Account_ID"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], width));
            layoutPanel.Add(1, 2, i, ++i,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], width));
            layoutPanel.Add(1, 2, i, ++i,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));
            layoutPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], width));
            layoutPanel.Add(1, 2, i, ++i,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                (ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), s => long.Parse(s)), "AccountingUnit_ID"));
            // The bucket column restarts at row 1, beside the left column.
            i = 1;
            layoutPanel.Add(2, 3, i, ++i, new SimpleLabel("时间段选择"));
            // Default buckets are 1–10, 11–30, 31–60, 61–90, 91–180 and 181–360 days, then more
            // than 360 from 361; they hold unless configuration supplies at least seven sections.
            int minValue1 = 1;
            int maxValue1 = 10;
            int minValue2 = 11;
            int maxValue2 = 30;
            int minValue3 = 31;
            int maxValue3 = 60;
            int minValue4 = 61;
            int maxValue4 = 90;
            int minValue5 = 91;
            int maxValue5 = 180;
            int minValue6 = 181;
            int maxValue6 = 360;
            int minValue7 = 361;
            List<AccountAgeSectionService> list = new List<AccountAgeSectionService>();
            // Sections come from the IoC container under "AccountAgeSections"; null keeps the
            // defaults, and every element is cast to AccountAgeSectionService, so an element of
            // another type throws InvalidCastException.
            ArrayList resultList = IocFactory.Create<ArrayList>("AccountAgeSections");
            if (resultList != null)
            {
                foreach (object item in resultList)
                {
                    list.Add((AccountAgeSectionService)item);
                }
                // Defaults are replaced only with seven or more sections, using the first seven in
                // order; a null bound becomes 0. The seventh section's MaxValue is never read
                // because the last bucket is open-ended, and with six sections every default
                // stays.
                if (list.Count >= 7)
                {
                    minValue1 = list[0].MinValue != null ? (int)list[0].MinValue : 0;
                    maxValue1 = list[0].MaxValue != null ? (int)list[0].MaxValue : 0;

                    minValue2 = list[1].MinValue != null ? (int)list[1].MinValue : 0;
                    maxValue2 = list[1].MaxValue != null ? (int)list[1].MaxValue : 0;

                    minValue3 = list[2].MinValue != null ? (int)list[2].MinValue : 0;
                    maxValue3 = list[2].MaxValue != null ? (int)list[2].MaxValue : 0;

                    minValue4 = list[3].MinValue != null ? (int)list[3].MinValue : 0;
                    maxValue4 = list[3].MaxValue != null ? (int)list[3].MaxValue : 0;

                    minValue5 = list[4].MinValue != null ? (int)list[4].MinValue : 0;
                    maxValue5 = list[4].MaxValue != null ? (int)list[4].MaxValue : 0;

                    minValue6 = list[5].MinValue != null ? (int)list[5].MinValue : 0;
                    maxValue6 = list[5].MaxValue != null ? (int)list[5].MaxValue : 0;

                    minValue7 = list[6].MinValue != null ? (int)list[6].MinValue : 0;
                }
            }
            // The buckets fill rows 2 to 8, leaving i at 9.
            dayRangeSelect1 = layoutPanel.Add(2, 3, i, ++i, new DayRangeSelect(minValue1, maxValue1));
            dayRangeSelect2 = layoutPanel.Add(2, 3, i, ++i, new DayRangeSelect(minValue2, maxValue2));
            dayRangeSelect3 = layoutPanel.Add(2, 3, i, ++i, new DayRangeSelect(minValue3, maxValue3));
            dayRangeSelect4 = layoutPanel.Add(2, 3, i, ++i, new DayRangeSelect(minValue4, maxValue4));
            dayRangeSelect5 = layoutPanel.Add(2, 3, i, ++i, new DayRangeSelect(minValue5, maxValue5));
            dayRangeSelect6 = layoutPanel.Add(2, 3, i, ++i, new DayRangeSelect(minValue6, maxValue6));
            // The last bucket takes only a lower bound, using the greater-than type.
            dayRangeSelect7 = layoutPanel.Add(2, 3, i, ++i, new DayRangeSelect(minValue7, DayRangeSelectType.大于));
            // Skipping two rows brings i to 11, where the left column ended, so the display
            // options sit below both columns.
            i += 2;
            layoutPanel.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;

            // Spans columns 1 to 4 on row 11; the item order below fixes the order of grouping
            // columns in the result.
            layoutPanel.Add(1, 4, i, ++i, ShowFieldList);
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GatheringOrRefundMentManner_Name"].Prompt, "GatheringOrRefundMentManner_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Account_Name"].Prompt, "Account_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));

            layoutPanel.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            // Row 12 is the last row of the 14-row layout (rows 0–13).
            layoutPanel.Add(1, 2, i, ++i, ShowTypeList);
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            ListItem item1;
            ListItem item2;
            // Merge cells is off and paging on by default; GetQueryDom looks both items up by this
            // exact text, so renaming either here without changing it there makes FindByText
            // return null.
            item1 = new ListItem("合并单元格");
            item1.Selected = false;
            item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }

        protected override DQueryDom GetQueryDom()
        {
            // Every bucket is measured from endDate.Date, so the query stops here when the cut-off
            // date is empty.
            if (endDate.Value == null)
            {
                throw new ApplicationException("帐龄截止日期不能为空");
            }
            // Tree selections are pushed into the query container before the base query is built;
            // the same DisplayValue strings later decide tree depth.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            DQueryDom dom = base.GetQueryDom();
            // Organization authorization is applied on the department and staff organization
            // fields.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });
            // The base select columns are dropped and rebuilt below; the base grouping and where
            // conditions remain.
            dom.Columns.Clear();
            // i is the index of the next result column, used to record the summed columns by
            // position.
            int i = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    if (item.Value.Equals("HeadOffice_Name"))
                    {
                        dom.Columns.Add(DQSelectColumn.Field("HeadOffice_Name"));
                        dom.GroupBy.Expressions.Add(DQExpression.Field("HeadOffice_Name"));
                    }
                    else if (item.Value.Equals("Dept_Name"))
                    {
                        // Tree fields pass i by reference, so its value can change inside
                        // AddTreeColumn, and the i++ below still adds one more.
                        Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref i);
                    }
                    else if (item.Value.Equals("BuyerClass_Name"))
                    {
                        Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref i);
                    }
                    else if (item.Value.Equals("Zone_Name"))
                    {
                        Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref i);
                    }
                    else
                    {
                        // A plain field gets one select column plus a matching group-by, so sums
                        // break down per value.
                        dom.Columns.Add(DQSelectColumn.Field(item.Value));
                        dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                    }
                    i++;
                }
            }
            // Each bucket sums LeftMoney by Date relative to endDate.Date; when the call returns
            // true its index is recorded and i advances. With Staff_Name and HeadOffice_Name
            // ticked, i starts at 2, and if all seven return true they take indexes 2 to 8.
            if (dayRangeSelect1.CreateCaseSumByDayRangeSelect(dom, "Date", "LeftMoney", endDate.Date)) { SumColumnsIndex.Add(i++); };
            if (dayRangeSelect2.CreateCaseSumByDayRangeSelect(dom, "Date", "LeftMoney", endDate.Date)) { SumColumnsIndex.Add(i++); };
            if (dayRangeSelect3.CreateCaseSumByDayRangeSelect(dom, "Date", "LeftMoney", endDate.Date)) { SumColumnsIndex.Add(i++); };
            if (dayRangeSelect4.CreateCaseSumByDayRangeSelect(dom, "Date", "LeftMoney", endDate.Date)) { SumColumnsIndex.Add(i++); };
            if (dayRangeSelect5.CreateCaseSumByDayRangeSelect(dom, "Date", "LeftMoney", endDate.Date)) { SumColumnsIndex.Add(i++); };
            if (dayRangeSelect6.CreateCaseSumByDayRangeSelect(dom, "Date", "LeftMoney", endDate.Date)) { SumColumnsIndex.Add(i++); };
            if (dayRangeSelect7.CreateCaseSumByDayRangeSelect(dom, "Date", "LeftMoney", endDate.Date)) { SumColumnsIndex.Add(i++); };
            // The grand total of LeftMoney comes last; in the example it lands at index 9.
            dom.Columns.Add(DQSelectColumn.Sum("LeftMoney", "合计"));
            // The total's index is recorded without advancing i. The where clause that follows
            // must be a DQGroupCondition for the cast to work, and it gains an OR so only bills
            // whose state is audited or completed are counted.
            SumColumnsIndex.Add(i);
            ((DQGroupCondition)dom.Where).Conditions
                .Add(DQCondition.Or(DQCondition.EQ("BillState", 单据状态.已审核),
                DQCondition.EQ("BillState", 单据状态.已完毕)));
            // Grid columns are rebuilt for each query so they match the new select list.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Row grouping follows the merge-cells checkbox, which is off by default.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // Paging follows the paging checkbox, which is ticked by default.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }
    }
}
