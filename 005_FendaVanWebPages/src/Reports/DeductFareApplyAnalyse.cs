/*
 * Builds a report page over DeductFareApply records where the user filters by dates, department,
 * staff, accounting unit, customers, bill state and summary, then picks which fields to show.
 * AddQueryControls lays out the filter panel and keeps the department box and two checkbox lists
 * in fields. GetQueryDom reads those controls at query time: it replaces the select columns with
 * the checked fields, groups by each of them and sums the amount. It also rebuilds the grid and
 * sets cell merging and paging. AddQueryControls must have run before GetQueryDom, which
 * dereferences all three fields.
 */
using System;
using System.CodeDom;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FendaVan.WebControls2;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;


namespace FendaVan.Web.Pages.Reports
{
    class DeductFareApplyAnalyse : ReportPageAuthorized<FendaVan.Sale.BO.DeductFareApply>
    {
        /// <summary>
        /// Kept so GetQueryDom can read its display value and pick the department query field.
        /// </summary>
        private DFChoiceBox _deptSelect;
        /// <summary>
        /// Item values are field names, except the amount item, whose value is its text.
        /// </summary>
        CheckBoxList _showFieldList;
        CheckBoxList _showTypeList;

        protected override string Caption
        {
            get
            {
                return "帐扣费用申报单分析";
            }
        }
        /// <summary>
        /// Built from Caption, so changing the caption also changes the required role name.
        /// </summary>
        protected override string RoleName
        {
            get
            {
                return "费用申报报表." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // One auto column. GetQueryDom clears the grid and calls this again on every query, so
            // the grid follows whatever columns the query selects.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Each filter takes one of the 12 rows, with its label in column 0 and its editor in
            // column 1. The twelve rows are the ten filters plus the two checkbox lists.
            TableLayoutPanel popPanel = new TableLayoutPanel(2, 12);
            vPanel.Add(popPanel);

            int iRow = 0;

            // In the next Add, the third argument reads iRow before the fourth argument evaluates
            // iRow += 1. For example, with iRow 0 the editor spans rows 0 to 1 and iRow becomes 1
            // for the next pair.
            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["ApplyDate"], 4));
            // The lower bound defaults to today and the upper bound to null.
            popPanel.Add(1, 2, iRow, iRow += 1, QueryCreator.DateRange(mDFInfo.Fields["ApplyDate"], mQueryContainer, "MinApplyDate", "MaxApplyDate", DateTime.Today, null));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["CheckAccountDate"], 4));
            popPanel.Add(1, 2, iRow, iRow += 1, QueryCreator.DateRange(mDFInfo.Fields["CheckAccountDate"], mQueryContainer, "MinCheckAccountDate", "MaxCheckAccountDate", DateTime.Today, null));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], 4));
            _deptSelect = popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Dept_ID"], "授权部门"), "Dept_ID"));
            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["Staff_ID2"], 4));
            // The link turns each selected value string into Int64 with Int64.Parse, so a value
            // that is not numeric throws FormatException.
            popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID2"], "员工全部"), delegate(string s) { return Int64.Parse(s); }), "Staff_ID2"));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], 4));
            popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), delegate(string s) { return Int64.Parse(s); }), "Staff_ID"));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4));
            popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), delegate(string s) { return Int64.Parse(s); }), "AccountingUnit_ID"));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], 4));
            popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), delegate(string s) { return Int64.Parse(s); }), "HeadOffice_ID"));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], 4));
            popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), delegate(string s) { return Int64.Parse(s); }), "Buyer_ID"));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["BillState"], 4));
            popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true, false), "BillState"));

            popPanel.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["Summary"], 4));
            popPanel.Add(1, 2, iRow, iRow += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Summary"]), "Summary"));

            popPanel.Add(0, 1, iRow, iRow + 1, new SimpleLabel("显示字段", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            _showFieldList = new CheckBoxList() { RepeatColumns = 5, RepeatDirection = RepeatDirection.Horizontal };
            popPanel.Add(1, 2, iRow, iRow += 1, _showFieldList);
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["ID"].Prompt, "ID"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApplyDate"].Prompt, "ApplyDate"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["CheckAccountDate"].Prompt, "CheckAccountDate"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));  
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code")); 
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Summary"].Prompt, "Summary"));
            // With no value given, Value equals the text "金额", which is the case GetQueryDom
            // matches to add the sum.
            _showFieldList.Items.Add(new ListItem("金额"));              

            popPanel.Add(0, 1, iRow, iRow + 1, new SimpleLabel("显示格式", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            _showTypeList = new CheckBoxList(){RepeatColumns=6,RepeatDirection = RepeatDirection.Horizontal};
            popPanel.Add(1, 2, iRow, iRow += 1, _showTypeList);

            mQueryControls.Add("显示格式" , _showTypeList);
            mQueryControls.Add("显示字段" , _showFieldList);

            // Merging starts off and paging starts on. GetQueryDom finds both items by these exact
            // texts.
            ListItem itemMerge = new ListItem("合并单元格") { Selected = false };
            ListItem itemPaging = new ListItem("分页") { Selected = true };          
            _showTypeList.Items.Add(itemMerge);           
            _showTypeList.Items.Add(itemPaging);
            
        }

        protected override DQueryDom GetQueryDom()
        {
            // Set before base.GetQueryDom runs, so the base query build sees the department field
            // chosen from the box's display value.
            mQueryContainer.Parameters["GetDeptField"] = DeptBill.GetDeptQueryField(_deptSelect.DisplayValue);
            DQueryDom queryDom = base.GetQueryDom();
            queryDom = AuthorizeUtil.AddOrganizationAuthorising(queryDom,
            "Dept_Organization_ID", "Staff_Organization_ID");
            // Drops whatever columns the base query selected. Only the checked fields below
            // remain.
            queryDom.Columns.Clear();
            // j counts selected items only, so it equals the index of the column just added. For
            // example, checking ID, Summary and 金额 records index 2 in SumColumnsIndex.
            int j = 0;
            foreach (ListItem item in _showFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "金额":
                            queryDom.Columns.Add(DQSelectColumn.Sum("ApplyMoney"));                            
                            SumColumnsIndex.Add(j);
                            break;                        
                        default:
                            queryDom.Columns.Add(DQSelectColumn.Field(item.Value));
                            // Every selected non-amount field is grouped on, so rows are totals
                            // per distinct combination. With only 金额 checked, the query returns a
                            // single grand-total row. With nothing checked, the query selects no
                            // columns.
                            queryDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    j++;
                }
            }

            // The organisation filter for head office and accounting unit is applied after the
            // columns and grouping are built.
            queryDom = AuthorizeUtil.AddOrganizationAuthorising(queryDom, "HeadOffice_Organization_ID", "AccountingUnitOrganization_ID");
            SaleAuthorizeUtil.AddBillDateAuthorising(queryDom, "ApplyDate");
            // The grid is rebuilt on every query so its columns match the new selection.
            this.mResultGrid.Columns.Clear();
            CreateGridColumns(this.mResultGrid);
            // FindByText depends on the exact texts added in AddQueryControls. If either text is
            // renamed, the lookup returns null and .Selected throws.
            mResultGrid.EnableRowsGroup = _showTypeList.Items.FindByText("合并单元格").Selected;
            mResultGrid.AllowPaging = _showTypeList.Items.FindByText("分页").Selected;
            return queryDom;
        }
        
    }
}
