/*
 * Builds a report page that lists customers whose last order time is missing or falls outside a
 * chosen date range. AddQueryControls lays out a date range, multi-select filters for zone, buyer
 * class, department, staff and customer, and two checkbox lists for the output fields and the
 * display format. GetQueryDom turns those choices into a grouped query with only the ticked fields
 * plus fixed order-time, money and Order_Space columns, and it sets grid grouping and paging.
 * DataFilter then runs over the returned rows, both in the grid and in the Excel export, to fill
 * Order_Space and drop some rows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Web.Pages.Reports;

namespace FendaVan.Web.Pages.Reports
{
    public class Sale_UnReserveStatistic : ReportPageAuthorized<UnReserveStatistic_View>
    {
        /// <summary>
        /// The zone, buyer-class and department boxes are kept as fields because GetQueryDom reads
        /// their DisplayValue. The staff and customer boxes are only registered with the query
        /// container.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox BuyerClassSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        private DFDateInput MinInput;
        private DFDateInput MaxInput;
        protected override string Caption { get { return "未订货客户统计"; } }
        protected override string RoleName { get { return "销售报表." + Caption; } }
        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            //导出Excel相关功能
            EnableExcelExport = true;
            // Exported rows pass through the same row filter as the grid, so Order_Space is filled
            // and the same rows are dropped in the file.
            FiltExportData = DataFilter;

            //以下是缺省的新增基本属性设置
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column, so the grid shows whatever columns GetQueryDom selects.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            var basicQueryPanel = new TableLayoutPanel(2, 12);
            vPanel.Add(basicQueryPanel);
            int width = 4;
            int i = 0;
            //时间控件
            MinInput = new DFDateInput();
            MaxInput = new DFDateInput();
            MinInput.Value = DateTime.Today;
            MaxInput.Value = DateTime.Today;
            MaxInput.DefaultTime = DateInputDefaultTime.EndDateTime;
            Panel panel = new Panel();
            panel.Controls.Add(MinInput);
            panel.Controls.Add(new LiteralControl("→"));
            panel.Controls.Add(MaxInput);
            // The label and its control share a row. The label spans rows i to i+1, and the
            // control's argument list reads i and then evaluates i += 1, so it spans the same row
            // and leaves i on the next one.
            basicQueryPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["OrderTime"], width));
            basicQueryPanel.Add(1, 2, i, i += 1, panel);
            //地区选择
            basicQueryPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], width));
            // AddLink binds the box to the Zone_ID query field as a multi-select. Each chosen
            // value is parsed with long.Parse, so only numeric ids are accepted.
            ZoneSelect = basicQueryPanel.Add(1, 2, i, i += 1,
                (DFChoiceBox)mQueryContainer.AddLink(
                new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                    FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部") , s => long.Parse(s) )
                , "Zone_ID"));
            //分类选择
            basicQueryPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], width));
            BuyerClassSelect = basicQueryPanel.Add(1, 2, i, i += 1,
                (DFChoiceBox)mQueryContainer.AddLink(
                new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                    FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s))
                , "BuyerClass_ID"));
            //部门员工选择
            basicQueryPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], width));
            DeptSelect = basicQueryPanel.Add(1, 2, i, i += 1,
                (DFChoiceBox)mQueryContainer.AddLink(
                new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                    FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s))
                , "Dept_ID"));
            basicQueryPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], width));
            basicQueryPanel.Add(1, 2, i, i += 1,
                mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                    FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s))
                , "Staff_ID"));
            //客户选择
            basicQueryPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["ID"], width));
            basicQueryPanel.Add(1, 2, i, i += 1,
                    mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["ID"], "购货客户全部"), s => long.Parse(s))
                    , "ID"));
            //显示字段
            basicQueryPanel.Add(0, 1, i, i + 1, new SimpleLabel("显示字段"),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            basicQueryPanel.Add(1, 2, i, i += 1, ShowFieldList);
            // The item values are field names. GetQueryDom switches on them to add either a tree
            // column or a plain grouped field.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Code"].Prompt, "Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Name"].Prompt, "Name"));
            //显示格式
            basicQueryPanel.Add(0, 1, i, i + 1, new SimpleLabel("显示格式",width),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            basicQueryPanel.Add(1, 2, i, i += 1, ShowTypeList);
            // Both checkbox lists are registered as query controls under their captions, alongside
            // the linked filter boxes.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            ListItem item1 = new ListItem("合并单元格");
            item1.Selected = false;
            ListItem item2 = new ListItem("分页");
            // Paging starts ticked and cell merging starts unticked. GetQueryDom looks these items
            // up by text, so their captions must match.
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }
        protected override DQueryDom GetQueryDom()
        {
            //获取包含树层次的链接
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            // Only the start date is required, because DataFilter measures Order_Space from
            // MinInput.
            if (MinInput.Value == null) { throw new ApplicationException("查询起始日期不能为空!"); }
            var domain = base.GetQueryDom();
            // Limits the rows to the organizations the user is authorized for, checked on both the
            // department and the staff organization.
            domain = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(domain, "Dept_Organization_ID", "Staff_Organization_ID");
            // The base columns are dropped so the result holds only the ticked fields plus the
            // fixed trailing columns.
            domain.Columns.Clear();
            int count = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "Dept_Name":
                            // Department, buyer class and zone are added as tree columns whose
                            // depth is worked out from the current selection. count is passed by
                            // reference and is also increased by one after each ticked item.
                            FendaVan.Sale.BL.Util.AddTreeColumn(domain, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref count);
                            break;
                        case "BuyerClass_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(domain, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref count);
                            break;
                        case "Zone_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(domain, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref count);
                            break;
                        default:
                            // Every other ticked field is both selected and grouped, so the rows
                            // collapse to distinct combinations.
                            domain.Columns.Add(DQSelectColumn.Field(item.Value));
                            domain.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    count++;
                }
            }
            //固定结尾列：上次订货时间，订金，订金计算天数
            domain.Columns.Add(DQSelectColumn.Field("OrderTime", "上次订货日期"));
            domain.Columns.Add(DQSelectColumn.Field("Money"));
            domain.Columns.Add(DQSelectColumn.Field("Order_Space"));
            // The fixed columns are grouped too, so a customer with several distinct order time
            // and money pairs can appear more than once.
            domain.GroupBy.Expressions.Add(DQExpression.Field("OrderTime"));
            domain.GroupBy.Expressions.Add(DQExpression.Field("Money"));
            domain.GroupBy.Expressions.Add(DQExpression.Field("Order_Space"));
            // A row is kept when OrderTime is null, before the start date, or after the end date,
            // which means no order inside the range.
            domain.Where.Conditions.Add(DQCondition.Or(
                        DQCondition.IsNull(DQExpression.Field("OrderTime")),
                        DQCondition.LessThan("OrderTime",MinInput.Value),
                        DQCondition.GreaterThan("OrderTime",MaxInput.Value)
                    ));

            // The grid columns are rebuilt on each query because the selected columns change with
            // the ticked fields.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);

            //依据各种显示格式设置Grid的显示状态
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                // Row grouping follows the "merge cells" tick.
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return domain;
        }
        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            // The grid is created by the base call, so the filter can only be attached after it.
            mResultGrid.DataFilter = DataFilter;
        }

        private Action<DFDataTable> DataFilter
        {
            get
            {
                return tbl =>
                    {
                        // Indexes of the rows to remove are collected first, so removing rows does
                        // not upset the loop.
                        List<int> list = new List<int>();
                        for (int i = 0; i < tbl.Rows.Count; i++)
                        {
                            DFDataRow item = tbl.Rows[i];
                            //计算订金计算天数
                            if (item["OrderTime"] != null)
                            {
                                var orderTime = ((DateTime)item["OrderTime"]);
                                var money = (Money<FendaVan.WPFFrameworks.金额>?)item["Money"];
                                // A row is dropped when its order date is the start date itself or
                                // its money equals zero. A null money does not match zero here.
                                if (((TimeSpan)(MinInput.Date - orderTime.Date)).Days == 0 || money == (Money<FendaVan.WPFFrameworks.金额>)0)
                                {
                                    list.Add(i);
                                }
                                // This is the number of whole days from the order date to the
                                // start date. An order 5 days before the start gives 5, and an
                                // order after the end date gives a negative value.
                                item["Order_Space"] = (MinInput.Date - ((DateTime)item["OrderTime"]).Date).Days;
                            }
                        }
                        // Removal runs from the highest index down, so the earlier indexes in the
                        // list still point at the right rows.
                        for (int i = list.Count - 1; i >= 0; i--)
                        {
                            tbl.Rows.RemoveAt(list[i]);
                        }
                    };
            }
        }

    }
}
