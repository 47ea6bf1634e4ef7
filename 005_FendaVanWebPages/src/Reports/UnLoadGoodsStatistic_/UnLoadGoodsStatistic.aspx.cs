/*
 * Reports customers with no shipment inside a chosen date window. AddQueryControls builds the
 * filter table: a load-time range that defaults to today, multi-select filters for zone, buyer
 * class, department, staff and buyer, a list of display fields and two display options.
 * GetQueryDom replaces the base query's columns with the selected dimensions plus LoadTime, Money
 * and LoadSpace, and filters on LoadTime against the window. CreateQueryResult sets a data filter
 * that drops rows shipped on the start date and fills LoadSpace with the day gap.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices.DataForm;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using QUASALIA.Report.BO.Views;
using QUASALIA.Report.BL;
using QUASALIA.Report.Web;
using FendaVan.Sale.BL;
using FendaVan.Web.Pages.Utils;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2.QBELinks;
using System.Data;
using QUASALIA.Report;
using FendaVan.Web.Pages;
using FendaVan.WebControls2;
using MongoDB.Bson;
using MongoDB.Driver;

namespace FendaVan.Web.Pages.Reports.UnLoadGoodsStatistic_ {
    /// <summary>
    /// 未发货客户统计
    /// </summary>
    public class UnLoadGoodsStatistic : ReportPageAuthorized<UnLoadGoodsStatistic_View> {

        /// <summary>
        /// The zone, buyer class and department selectors are kept in fields because GetQueryDom
        /// reads their DisplayValue to set container parameters and tree depths. The staff and
        /// buyer selectors are only registered with the query container.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox BuyerClassSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;

        private DFDateInput MinInput;
        private DFDateInput MaxInput;

        protected override string Caption { get { return "未发货客户统计"; } }

        protected override string RoleName { get { return "储运报表." + Caption; } }

        protected override void InitForm(HtmlForm form) {
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid) {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel) {
            // Each row puts a label in column 0 and the control in column 1. The ++i in the second
            // Add moves the next pair down one row.
            TableLayoutPanel table = new TableLayoutPanel(2, 12);
            vPanel.Add(table);
            int labelWidth = 4; int i = 0;

            MinInput = new DFDateInput();
            MaxInput = new DFDateInput();
            // Both ends start at today, so a first query finds customers whose last load time is
            // outside today.
            MinInput.Value = DateTime.Today;
            MaxInput.Value = DateTime.Today;

            Panel panel = new Panel();
            panel.Controls.Add(MinInput);
            panel.Controls.Add(new LiteralControl("→"));
            panel.Controls.Add(MaxInput);
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["LoadTime"], labelWidth));
            table.Add(1, 2, i, ++i, panel);

            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], labelWidth));
            // Each multi-select link is registered with the query container under its field name.
            // Its selected values are parsed to long IDs, so a non-numeric value would throw a
            // FormatException.
            ZoneSelect = table.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s))
            , "Zone_ID"));

            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], labelWidth));
            BuyerClassSelect = table.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s))
            , "BuyerClass_ID"));
            
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], labelWidth));
            DeptSelect = table.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s))
            , "Dept_ID"));

            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], labelWidth));
            table.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s))
            , "Staff_ID"));

            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], labelWidth));
            table.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户"), s => long.Parse(s))
            , "Buyer_ID"));

            #region 显示字段
            table.Add(0, 1, i, i + 1, new SimpleLabel("显示字段"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, i, ++i, ShowFieldList);

            // Item values are field names that GetQueryDom switches on, and the prompts come from
            // the view's field metadata.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            #endregion

            #region 显示格式

            table.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", labelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, i, ++i, ShowTypeList);
            //添加查询追踪
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Merged cells start off and paging starts on. GetQueryDom finds these items again by
            // this exact text.
            ListItem item1 = new ListItem("合并单元格"); item1.Selected = false;
            ListItem item2 = new ListItem("分页"); item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
            #endregion
        }

        protected override DQueryDom GetQueryDom() {
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            DQueryDom dom = base.GetQueryDom();
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });
            // The base query's columns are cleared so the result holds only the dimensions chosen
            // below and the fixed load columns.
            dom.Columns.Clear();
            // index is passed by reference to AddTreeColumn and advanced once for each selected
            // field, so tree columns for later fields follow those already added.
            int index = 0;
            foreach (ListItem item in ShowFieldList.Items) {
                if (!item.Selected) continue;
                switch (item.Value) {
                    case "Dept_Name":
                        // Department, buyer class and zone are tree dimensions, so their column
                        // depth comes from GetDepth with the selector's current display value.
                        Util.AddTreeColumn(dom, "Dept", this.GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref index);
                        break;
                    case "BuyerClass_Name":
                        Util.AddTreeColumn(dom, "BuyerClass", this.GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref index);
                        break;
                    case "Zone_Name":
                        Util.AddTreeColumn(dom, "Zone", this.GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref index);
                        break;
                    default:
                        // Every other field becomes a plain column and is also grouped on, because
                        // the query is grouped.
                        dom.Columns.Add(DQSelectColumn.Field(item.Value));
                        dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                        break;
                }
                index++;
            }

            //上次发货日期,最近一次发货日期
            dom.Columns.Add(DQSelectColumn.Field("LoadTime", "上次发货日期"));
            //订货金额
            dom.Columns.Add(DQSelectColumn.Field("Money"));
            dom.Columns.Add(DQSelectColumn.Field("LoadSpace"));
            // LoadTime, Money and LoadSpace are grouped as well, so each distinct combination with
            // the chosen dimensions forms one row.
            dom.GroupBy.Expressions.Add(DQExpression.Field("LoadTime"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Money"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("LoadSpace"));

            // Both ends empty finds rows never loaded. Both ends set keeps load times outside the
            // window: with Min on the 1st and Max on the 10th, a load on the 5th is excluded and
            // one on the 12th is kept. Min alone keeps loads on or before it, and Max alone keeps
            // loads on or after it.
            if (string.IsNullOrEmpty(MinInput.Value.ToString()) && string.IsNullOrEmpty(MaxInput.Value.ToString())) {
                dom.Where.Conditions.Add(DQCondition.IsNull(DQExpression.Field("LoadTime")));//发货时间为null
            }
            else if (!string.IsNullOrEmpty(MinInput.Value.ToString()) && !string.IsNullOrEmpty(MaxInput.Value.ToString())) {
                dom.Where.Conditions.Add(DQCondition.Or(
                                DQCondition.LessThan("LoadTime", MinInput.Date),
                                DQCondition.GreaterThan("LoadTime", MaxInput.Date)));
            }
            else if (!string.IsNullOrEmpty(MinInput.Value.ToString()) && string.IsNullOrEmpty(MaxInput.Value.ToString())) {
                dom.Where.Conditions.Add(DQCondition.LessThanOrEqual("LoadTime", MinInput.Date));//发货时间小于给定时间
            }
            else {
                dom.Where.Conditions.Add(DQCondition.GreaterThanOrEqual("LoadTime", MaxInput.Date));
            }
            // Grid columns are rebuilt on every query so the auto column matches the new column
            // set.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // The display options are read back on every query, so toggling them takes effect
            // without rebuilding the controls.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected) {
                mResultGrid.EnableRowsGroup = true;
            } else {
                mResultGrid.EnableRowsGroup = false;
            }
            if (ShowTypeList.Items.FindByText("分页").Selected) {
                mResultGrid.AllowPaging = true;
            } else {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }

        protected override void CreateQueryResult(VLayoutPanel vPanel) {
            base.CreateQueryResult(vPanel);
            //数据过滤
            mResultGrid.DataFilter = tbl => {
                List<int> removeRowIndex = new List<int>();
                for(int i =0;i<tbl.Rows.Count;i++){
                    var row = tbl.Rows[i];
                    if (row["LoadTime"] != null) {
                        DateTime itemTime = (DateTime)row["LoadTime"];
                        // Only the date parts are compared. A zero Days value means the load fell
                        // on the same calendar day as the start date, and that row is dropped.
                        TimeSpan minus = MinInput.Date - itemTime.Date;
                        if (minus.Days == 0) {
                            removeRowIndex.Add(i);
                        }
                        // LoadSpace is overwritten with the whole days from the load date to the
                        // start date. A load on the 3rd with Min on the 10th gives 7, and a load
                        // after Min gives a negative number.
                        row["LoadSpace"] = (MinInput.Date - itemTime.Date).Days;
                    }
                }
                for (int i = removeRowIndex.Count - 1; i >= 0; i--) {
                    tbl.Rows.RemoveAt(removeRowIndex[i]);
                }
            };
        }
    }
}
