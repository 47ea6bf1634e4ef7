/*
 * Builds a filterable expense-analysis report page on top of ReportPageAuthorized.
 * AddQueryControls lays out label/control pairs in a two-column table, registers each filter in
 * mQueryContainer, and keeps several choice boxes and two checkbox lists in fields. GetQueryDom
 * reads those fields, so it depends on AddQueryControls having run first. It pushes the
 * tree-filter display values into the container, then takes the base query and adds organization
 * authorising. It replaces the select list with the checked display fields, grouping by plain
 * fields and summing AllocateMoney, and finally sets the result grid's grouping and paging from
 * the display-format checkboxes.
 */
using System;
using FendaVan.WPFFrameworks;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;

using MongoDB.Driver;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;

using QUASALIA.Report.BO;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Web.Pages.Utils;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.Sale.BO.Views;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page whose query and grid are typed on ExpenseAnalyse_View; the generic base supplies
    /// mDFInfo, mQueryContainer, mQueryControls and mResultGrid used throughout.
    /// </summary>
    class ExpenseAnalyse : ReportPageAuthorized<ExpenseAnalyse_View>
    {
        /// <summary>
        /// Choice boxes kept as fields so GetQueryDom can read their DisplayValue when passing
        /// container parameters and choosing tree-column depths.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox BuyerClassSelect;
        private DFChoiceBox SubjectSelect;
        /// <summary>
        /// Its checked items decide which view fields become query columns, and in what order.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// Its items are looked up by their text in GetQueryDom to switch merged cells and paging
        /// on or off.
        /// </summary>
        private CheckBoxList ShowTypeList;

        protected override string Caption { get { return "费用分析"; } }

        /// <summary>
        /// Composes the role from a fixed prefix plus Caption, giving "费用申报报表.费用分析".
        /// </summary>
        protected override string RoleName { get { return "费用申报报表." + Caption; } }
        protected override void InitForm(HtmlForm form)
        {
            // Set before the base call, so the flag is already true while base.InitForm runs.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {   
            // A single auto column; GetQueryDom clears the grid's columns and calls this again on
            // every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
           
            // Nineteen rows, one for each label/control pair added below, with column 0 for labels
            // and column 1 for controls. A new filter row needs this count raised.
            TableLayoutPanel table = new TableLayoutPanel(2, 19);
            vPanel.Add(table);
            int specifiedFiledWidth = 4;
            int rowIndex = 0;
            // Each label spans rowIndex to rowIndex + 1 without moving the counter. The control
            // beside it uses ++rowIndex as its end row, which also advances to the next row. For
            // example, the BillID pair occupies rows 0 to 1 and leaves rowIndex at 1.
            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["BillID"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"));
            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["MakeBillTime"], specifiedFiledWidth));
            // The range's lower bound defaults to today's date and its upper bound to null,
            // leaving it open; the two ends go into the container as MinMakeBillTime and
            // MaxMakeBillTime.
            table.Add(1, 2, rowIndex, ++rowIndex, QueryCreator.TimeRange(this.mDFInfo.Fields["MakeBillTime"], mQueryContainer, "MinMakeBillTime", "MaxMakeBillTime", DateTime.Now.Date, default(Nullable<DateTime>)));

            //单据时间
            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["BillTime"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, QueryCreator.TimeRange(this.mDFInfo.Fields["BillTime"], mQueryContainer, "MinBillTime", "MaxBillTime", DateTime.Now.Date, default(Nullable<DateTime>)));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["BillType"], specifiedFiledWidth));
            DeptSelect =table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["BillType"], "生成方式"), "BillType"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["AccountingUnit_ID"], specifiedFiledWidth));
            // The multi-select link turns each selected value string into a long with long.Parse,
            // so a non-numeric value would throw FormatException.
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), delegate(String s) { return long.Parse(s); }), "AccountingUnit_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["Zone_ID"], specifiedFiledWidth));
            // The cast lets the returned control be kept in a DFChoiceBox field for later reads in
            // GetQueryDom.
            ZoneSelect = table.Add(1, 2, rowIndex, ++rowIndex, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), delegate(String s) { return long.Parse(s); }), "Zone_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["Dept_ID"], specifiedFiledWidth));
            DeptSelect = table.Add(1, 2, rowIndex, ++rowIndex, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), delegate(String s) { return long.Parse(s); }), "Dept_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["Staff_ID"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), delegate(String s) { return long.Parse(s); }), "Staff_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["Subject_ID"], specifiedFiledWidth));
            SubjectSelect = table.Add(1, 2, rowIndex, ++rowIndex, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Subject_ID"], "科目"), delegate(String s) { return long.Parse(s); }), "Subject_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["BuyerClass_ID"], specifiedFiledWidth));
            BuyerClassSelect = table.Add(1, 2, rowIndex, ++rowIndex, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), delegate(String s) { return long.Parse(s); }), "BuyerClass_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["HeadOffice_ID"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), delegate(String s) { return long.Parse(s); }), "HeadOffice_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["Buyer_ID"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), delegate(String s) { return long.Parse(s); }), "Buyer_ID"));

            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["GoodsClass_ID"], specifiedFiledWidth));
            GoodsClassSelect = table.Add(1, 2, rowIndex, ++rowIndex, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), delegate(String s) { return long.Parse(s); }), "GoodsClass_ID"));
            
            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["AccountBill_ID"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountBill_ID"], "帐单"), delegate(String s) { return long.Parse(s); }), "AccountBill_ID"));

            //单据状态
            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["BillState"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true, false), "BillState"));
           
            //备注
            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["Remark"], specifiedFiledWidth));
            table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Remark"]), "Remark"));
            
            //描述
            table.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields["Describe"], specifiedFiledWidth));
            // The typed return of table.Add lets the width be set on the control just added.
            DFTextBox Describe = table.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Describe"]), "Describe"));
            Describe.Width = 265;

            // Labels for the two checkbox lists are top-aligned, because each list can wrap over
            // several lines.
            table.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示字段", specifiedFiledWidth), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            table.Add(1, 2, rowIndex, ++rowIndex, ShowFieldList);
            // With 20 items at 5 per row, the list shows as 4 rows.
            ShowFieldList.RepeatColumns = 5;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;

            // Each item's value is a view field name that GetQueryDom uses directly as a column or
            // group expression. The order of these adds is therefore the order of the result
            // columns.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ExpenseAccountID"].Prompt, "ExpenseAccountID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Describe"].Prompt, "Describe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MakeBillTime"].Prompt, "MakeBillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillTime"].Prompt, "BillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillType"].Prompt, "BillType"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Subject_Name"].Prompt, "Subject_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountBill_ID"].Prompt, "AccountBill_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AllocateMoney"].Prompt, "AllocateMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            

            table.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示格式", specifiedFiledWidth), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            table.Add(1, 2, rowIndex, ++rowIndex, ShowTypeList);
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            // Both lists are registered with the base's query controls under their caption texts.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Merged cells start unchecked and paging starts checked.
            ListItem item1 = new ListItem("合并单元格");
            item1.Selected = false;
            ListItem item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }
        protected override DQueryDom GetQueryDom()
        {
            // These parameters are set before base.GetQueryDom builds the query, so the container
            // already holds them when it does.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Subject", SubjectSelect.DisplayValue);
            DQueryDom queryDom = base.GetQueryDom();
            // The first authorising pass uses the department, staff and organization columns; the
            // returned query replaces the local one.
            queryDom = AuthorizeUtil.AddOrganizationAuthorising(queryDom, "Dept_Organization_ID", "Staff_Organization_ID", "Organization_ID");

            // Any columns set by the base are dropped, so only checked fields are selected. If
            // nothing is checked, no columns are added here.
            queryDom.Columns.Clear();
            int j = 0;
            foreach (System.Web.UI.WebControls.ListItem listItem in ShowFieldList.Items)
            {
                if (listItem.Selected == true)
                {
                    switch (listItem.Value)
                    {
                        // AllocateMoney is summed rather than grouped. Its position j is recorded
                        // in SumColumnsIndex.
                        case "AllocateMoney":
                            queryDom.Columns.Add(DQSelectColumn.Sum(listItem.Value, null));
                            SumColumnsIndex.Add(j);
                            break;
                        // Tree fields are handed to Util.AddTreeColumn with a depth from GetDepth,
                        // based on the matching tree depth and the selected value. j is passed by
                        // ref so the helper can change the running position.
                        case ("Dept_Name"):
                            Util.AddTreeColumn(queryDom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref j);
                            break;
                        case ("BuyerClass_Name"):
                            Util.AddTreeColumn(queryDom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref j);
                            break;
                        case ("GoodsClass_Name"):
                            Util.AddTreeColumn(queryDom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref j);
                            break;
                        case ("Zone_Name"):
                            Util.AddTreeColumn(queryDom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref j);
                            break;
                        case ("Subject_Name"):
                            Util.AddTreeColumn(queryDom, "Subject", GetDepth(Subject_TreeDepth, SubjectSelect.DisplayValue), ref j);
                            break;
                     
                        // Each other checked field is both selected and grouped by, so the sum
                        // comes out once per distinct combination. For example, checking only
                        // BillType and AllocateMoney gives one row per bill type with its total
                        // money.
                        default:
                            queryDom.Columns.Add(DQSelectColumn.Field(listItem.Value));

                            queryDom.GroupBy.Expressions.Add(DQExpression.Field(listItem.Value));
                            break;
                    }
                    // j advances once per checked item, after any change the tree helper made.
                    j++;
                }

            }
            // The second authorising pass covers the head office, accounting unit and buyer
            // organization columns.
            queryDom = AuthorizeUtil.AddOrganizationAuthorising(queryDom, "HeadOffice_Organization_ID", "AccountingUnitOrganization_ID", "Buyer_Organization_ID");
            // Adds the bill-date authorising condition on the BillTime field.
            SaleAuthorizeUtil.AddBillDateAuthorising(queryDom,"BillTime");
            // The grid columns are rebuilt after the select list changes, so the grid matches the
            // new query.
            base.mResultGrid.Columns.Clear();
            CreateGridColumns(this.mResultGrid);
           
            // FindByText needs the exact item texts added in AddQueryControls; a changed text
            // would make the lookup return null here.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected == true)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // Unchecking paging makes the grid show all result rows at once.
            if (ShowTypeList.Items.FindByText("分页").Selected == true)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return queryDom;
        }
    }
}
