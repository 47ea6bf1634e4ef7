/*
 * Shows a gift-certificate analysis report in which the user picks filters and which fields to
 * display, with rows grouped and totalled by the chosen fields. AddQueryControls builds the filter
 * form, a field checklist and a format checklist. GetQueryDom builds the query: it lets the base
 * page read the filters, swaps the selected columns for the ticked fields, and sets row merging
 * and paging on the result grid. The department selector and both checklists are kept in fields so
 * that GetQueryDom can read the controls AddQueryControls created, so AddQueryControls must run
 * first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using FendaVan.Web.Pages.Utils;

using Forks.Utils;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page bound to the GiftCertificateAnalyse_View, whose field metadata in mDFInfo
    /// supplies the labels, prompts and query fields used below.
    /// </summary>
    class GiftCertificateAnalyseReport : ReportPage<FendaVan.Sale.BO.Views.GiftCertificateAnalyse_View>
    {
        protected override string Caption {
            get { return "礼券单分析"; }
        }
        protected override string RoleName {
            get {
                // The role name joins a fixed prefix, a '.' character and Caption, so editing
                // Caption also changes the role this page requires.
                return "财务报表" + '.' + this.Caption;
            }
        }
        /// <summary>
        /// Kept in a field because GetQueryDom reads its DisplayValue to set the department query
        /// parameter.
        /// </summary>
        DFChoiceBox DeptSelect;
        CheckBoxList ShowFieldList;
        CheckBoxList ShowTypeList;
        protected override void InitForm(HtmlForm form) {
            this.EnableExcelExport = true;
            base.InitForm(form);
        }
        protected override void CreateGridColumns(DFBrowseGrid grid) {
            // Adds one auto column here, but GetQueryDom clears the grid and rebuilds it through
            // base.CreateGridColumns rather than this override.
            grid.Columns.Add(new FendaVan.WebControls2.DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// Controls fill two label/input column pairs: columns 0–1 hold the left filters and
        /// columns 2–3 the right ones, with i as the current row.
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel) {
            TableLayoutPanel tablePanel = new TableLayoutPanel(4, 14);
            vPanel.Add(tablePanel);
            HLayoutPanel hPanel = new HLayoutPanel();
            vPanel.Add(hPanel, new VLayoutOption(HorizontalAlign.Center));

            #region 查询条件
            int labelSpan = 4;
            int i = 0;
            tablePanel.Add<DFLabel>(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["Buyer_ID"], labelSpan));
            // C# evaluates arguments left to right, so the start row is i and the end row is i+1,
            // and ++i then moves the next pair down one row. Each input is also registered in
            // mQueryContainer under a key as well as being placed in the panel.
            tablePanel.Add<DFChoiceBox>(1, 2, i, ++i, mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Buyer_ID"], "授权购货客户"), "Buyer_ID"));
            tablePanel.Add<DFLabel>(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["Dept_ID"], labelSpan));
            DeptSelect = tablePanel.Add<DFChoiceBox>(1, 2, i, ++i, mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Dept_ID"], "授权部门"), "Dept_ID"));
            tablePanel.Add<DFLabel>(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["Staff_ID"], labelSpan));
            tablePanel.Add<DFChoiceBox>(1, 2, i, ++i, mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Staff_ID"], "授权员工"), "Staff_ID"));
            tablePanel.Add<DFLabel>(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["SaleManner"], labelSpan));
            tablePanel.Add<DFTextBox>(1, 2, i, ++i, mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(this.mDFInfo.Fields["SaleManner"]), "SaleManner"));
            tablePanel.Add<DFLabel>(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["Store_ID"], labelSpan));
            tablePanel.Add<DFChoiceBox>(1, 2, i, ++i, mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Store_ID"], "授权仓库"), "Store_ID"));
            tablePanel.Add<DFLabel>(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["BillState"], labelSpan));
            // The bill-state input is kept in a local so its starting value can be set right after
            // it is created.
            DFNamedValueInput<单据状态> state = tablePanel.Add<DFNamedValueInput<单据状态>>(1, 2, i, ++i, mQueryContainer.Add<DFNamedValueInput<单据状态>>(QueryCreator.一般单据状态(this.mDFInfo.Fields["BillState"]), "BillState"));
            // Value is cleared first so that SaleUtil.SetBillState is handed an empty input and
            // its result becomes the only initial value.
            state.Value = null;
            state.Value = SaleUtil.SetBillState(state);
            tablePanel.Add<DFLabel>(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["CallBackState"], labelSpan));
            tablePanel.Add<DFNamedValueInput<收回状态>>(1, 2, i, ++i, mQueryContainer.Add<DFNamedValueInput<收回状态>>(QueryCreator.DFNameValueInput<收回状态>(this.mDFInfo.Fields["CallBackState"]), "CallBackState"));

            // Resets the row counter so the right-hand filters start at the top beside the left
            // ones.
            i = 0;
            tablePanel.Add<DFLabel>(2, 3, i, i + 1, new DFLabel(this.mDFInfo.Fields["StartDate"], labelSpan));
            // The range helper registers two container keys, MinStartDate and MaxStartDate, for
            // the lower and upper bounds. The validity date below uses a date range rather than a
            // time range.
            tablePanel.Add<Control>(3, 4, i, ++i, QueryCreator.TimeRange(this.mDFInfo.Fields["StartDate"], this.mQueryContainer, "MinStartDate", "MaxStartDate"));
            tablePanel.Add<DFLabel>(2, 3, i, i + 1, new DFLabel(this.mDFInfo.Fields["ValidityDate"], labelSpan));
            tablePanel.Add<Control>(3, 4, i, ++i, QueryCreator.DateRange(this.mDFInfo.Fields["ValidityDate"], this.mQueryContainer, "MinValidityDate", "MaxValidityDate"));
            tablePanel.Add<DFLabel>(2, 3, i, i + 1, new DFLabel(this.mDFInfo.Fields["GiftCertificate_ID"], labelSpan));
            tablePanel.Add<DFTextBox>(3, 4, i, ++i, mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(this.mDFInfo.Fields["GiftCertificate_ID"]), "GiftCertificate_ID"));
            tablePanel.Add<DFLabel>(2, 3, i, i + 1, new DFLabel(this.mDFInfo.Fields["GiftCertificateKinds"], labelSpan));
            tablePanel.Add<DFTextBox>(3, 4, i, ++i, mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(this.mDFInfo.Fields["GiftCertificateKinds"]), "GiftCertificateKinds"));
            tablePanel.Add<DFLabel>(2, 3, i, i + 1, new DFLabel(this.mDFInfo.Fields["GiftCertificateCode"], labelSpan));
            tablePanel.Add<DFTextBox>(3, 4, i, ++i, mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(this.mDFInfo.Fields["GiftCertificateCode"]), "GiftCertificateCode"));
            tablePanel.Add<DFLabel>(2, 3, i, i + 1, new DFLabel(this.mDFInfo.Fields["AccountingUnit_ID"], labelSpan));
            tablePanel.Add<DFChoiceBox>(3, 4, i, ++i, mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), "AccountingUnit_ID"));

            // The left column took rows 0–6 and left i at 7, while the right column took rows 0–5
            // and left i at 6. Adding 1 makes i 7, so the checklists start on the first row free
            // in both columns.
            i += 1;
            #region 显示字段
            tablePanel.Add<SimpleLabel>(0, 1, i, i + 1, new SimpleLabel("显示字段", labelSpan), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tablePanel.Add<CheckBoxList>(1, 4, i, ++i, ShowFieldList);
            // Each item shows the field prompt as its text and uses the field name as its value;
            // GetQueryDom uses that value as the column and group-by name.
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["StartDate"].Prompt, "StartDate"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["ValidityDate"].Prompt, "ValidityDate"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["GiftCertificate_ID"].Prompt, "GiftCertificate_ID"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["SaleManner"].Prompt, "SaleManner"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["GiftCertificateCode"].Prompt, "GiftCertificateCode"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["GiftCertificateKinds"].Prompt, "GiftCertificateKinds"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Money"].Prompt, "Money"));
            // Built from text alone, so ListItem.Value returns the text, and GetQueryDom's switch
            // matches on that text to add a count column.
            ShowFieldList.Items.Add(new ListItem("礼券张数"));
            ShowFieldList.Items.Add(new ListItem("礼券合计金额"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["GiftCertificateCallBack_ID"].Prompt, "GiftCertificateCallBack_ID"));
            #endregion
            #region 显示格式
            tablePanel.Add<SimpleLabel>(0, 1, i, i + 1, new SimpleLabel("显示格式", labelSpan), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tablePanel.Add<CheckBoxList>(1, 4, i, ++i, ShowTypeList);
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Default format: merged cells are off and paging is on.
            ListItem shtl = new ListItem("合并单元格");
            shtl.Selected = false;
            ListItem shpg = new ListItem("分页");
            shpg.Selected = true;
            #region
            ShowTypeList.Items.Add(shtl);
            ShowTypeList.Items.Add(shpg);
            #endregion
            #endregion
            #endregion
        }
        protected override DQueryDom GetQueryDom()
        {
            // The department field parameter is set from the selected department's display text
            // before the base query is built from the container.
            mQueryContainer.Parameters["GetDeptField"] = DeptBill. GetDeptQueryField(DeptSelect.DisplayValue);
            DQueryDom dom = base.GetQueryDom();

            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID");
            // The base query's columns are dropped and rebuilt from the ticked fields only; if
            // nothing is ticked, the column list stays empty.
            dom.Columns.Clear();
            int ColumnCount = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected == true)
                {
                    // Plain fields go into both the select list and the group-by list, so the two
                    // aggregate items are computed per distinct combination. For example, ticking
                    // Dept_Name and 礼券张数 gives one row per department holding its count of
                    // records.
                    switch (item.Value)
                    {
                        case "礼券合计金额":
                            // Totals the Money field within each group under the caption 礼券合计金额.
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("Money")), "礼券合计金额"));
                            break;
                        case "礼券张数":
                            dom.Columns.Add(DQSelectColumn.Count("礼券张数"));
                            break;
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    ColumnCount++;
                }

            }
            // Organisation authorisation is applied a second time, now over five organisation
            // fields, after the columns and grouping have been rebuilt.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom,
         "Buyer_Organization_ID",
         "Store_Organization_ID",
         "AccountingUnit_Organization_ID",
             "Dept_Organization_ID", "Staff_Organization_ID");
            // Grid columns are cleared and rebuilt on every query so that they follow the newly
            // chosen result columns.
            mResultGrid.Columns.Clear();
            base.CreateGridColumns(mResultGrid);
            // FindByText finds both format items because AddQueryControls always adds them; the
            // grid settings simply mirror the checkbox states.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {         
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

            return dom;
        }
    }
}
