/*
 * Builds a receivables analysis report page over OverDateDue_View rows. It lays out filter
 * controls plus checkboxes for the grouping fields and display format, then turns those choices
 * into a grouped, summed query. GetQueryDom rebuilds the select list from scratch: the chosen name
 * fields, fixed customer and credit columns, and summed money columns whose positions go into
 * SumColumnsIndex. It then adds organization authorization and sets grid merging and paging. After
 * loading, a data filter set in CreateQueryResult overwrites OverCreditMoney with the amount by
 * which total receivables exceed the credit limit. AddQueryControls must run before GetQueryDom,
 * because GetQueryDom reads the controls it assigns.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.Web.Pages.Utils;

using Forks.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;

using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Web.Pages.Reports
{
    public class OverDateDueAnalyse : ReportPageAuthorized<OverDateDue_View>
    {
        /// <summary>
        /// These three choice boxes are kept as fields because GetQueryDom reads their DisplayValue
        /// twice: to set container parameters and to pick the tree column depth.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox BuyerClassSelect;
        private DFChoiceBox ZoneSelect;
        /// <summary>
        /// ShowFieldList holds the name fields that become both select and group-by columns.
        /// ShowTypeList holds the two display toggles, which GetQueryDom looks up by their text.
        /// </summary>
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        protected override string Caption
        {
            get { return "应收款分析"; }
        }
        protected override string RoleName
        {
            // The required role is built from Caption, so changing the caption also changes which
            // role may open the report.
            get { return "财务报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // GetQueryDom clears the grid columns and calls this again each time it builds a
            // query, so the grid ends up with just this one auto column.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Column 0 holds labels, column 1 holds inputs, and cur is the current row. The label
            // goes in rows cur to cur+1. The input call passes cur and then ++cur, so it gets the
            // same row span and advances cur. For example, the first pair uses rows 0 to 1 and
            // leaves cur at 1; the eight pairs fill eight of the nine rows.
            TableLayoutPanel lqContainer = new TableLayoutPanel(2, 9);
            vPanel.Add(lqContainer);
            int w = 4;//标签占用列数
            int cur = 0;
            lqContainer.Add(0, 1, cur, cur + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], w));
            // Each multi-select link parses the selected values with long.Parse and binds them to
            // the named field in the query container. The caption text is the entry shown for an
            // all or authorized selection.
            ZoneSelect = lqContainer.Add(1, 2, cur, ++cur, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));

            lqContainer.Add(0, 1, cur, cur + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], w));
            BuyerClassSelect = lqContainer.Add(1, 2, cur, ++cur, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));

            lqContainer.Add(0, 1, cur, cur + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], w));
            DeptSelect = lqContainer.Add(1, 2, cur, ++cur, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));

            lqContainer.Add(0, 1, cur, cur + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], w));
            // Staff, head office and accounting unit are registered only as container links;
            // GetQueryDom never reads them back, so no field keeps them.
            lqContainer.Add(1, 2, cur, ++cur, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));

            lqContainer.Add(0, 1, cur, cur + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], w));
            lqContainer.Add(1, 2, cur, ++cur, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            lqContainer.Add(0, 1, cur, cur + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], w));
            lqContainer.Add(1, 2, cur, ++cur, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), s => long.Parse(s)), "AccountingUnit_ID"));

            lqContainer.Add(0, 1, cur, cur + 1, new SimpleLabel("显示字段", w), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            lqContainer.Add(1, 2, cur, ++cur, ShowFieldList);
            // Item values are view field names that GetQueryDom uses directly as column names.
            // Zone_Name, BuyerClass_Name and Dept_Name are special-cased there as tree columns.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));

            lqContainer.Add(0, 1, cur, cur + 1, new SimpleLabel("显示格式", w), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            lqContainer.Add(1, 2, cur, ++cur, ShowTypeList);

            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // GetQueryDom finds these items with FindByText, so their texts must stay identical to
            // the strings it searches for. By default, cell merging is off and paging is on.
            ListItem li1 = new ListItem("合并单元格");
            li1.Selected = false;
            ListItem li2 = new ListItem("分页");
            li2.Selected = true;
            ShowTypeList.Items.Add(li1);
            ShowTypeList.Items.Add(li2);
        }

        protected override DQueryDom GetQueryDom()
        {
            // The three tree filters' display values are stored as container parameters before
            // base.GetQueryDom is called.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            DQueryDom query = base.GetQueryDom();
            // The base columns are discarded and every column comes from the code below. Each
            // plain, non-summed column is therefore also added to GroupBy.
            query.Columns.Clear();
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    if (item.Value.Equals("Dept_Name"))
                    {
                        // Tree fields get their column through Util.AddTreeColumn, with a depth
                        // from GetDepth based on the tree depth and the current selection. The
                        // continue skips the plain field and group-by pair.
                        Util.AddTreeColumn(query, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue));
                        continue;
                    }
                    else if (item.Value.Equals("BuyerClass_Name"))
                    {
                        Util.AddTreeColumn(query, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue));
                        continue;
                    }
                    else if (item.Value.Equals("Zone_Name"))
                    {
                        Util.AddTreeColumn(query, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue));
                        continue;
                    }
                    else
                    {
                        // Any other checked name, which here means accounting unit or staff, is
                        // selected and grouped as it stands.
                        query.Columns.Add(DQSelectColumn.Field(item.Value));
                        query.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                    }
                }
            }
            {
                // The head office code and name and CreditMoney are always selected and grouped,
                // so each output row is one customer within the chosen grouping fields.
                query.Columns.Add(DQSelectColumn.Field("HeadOffice_Code"));
                query.GroupBy.Expressions.Add(DQExpression.Field("HeadOffice_Code"));
            }
            {
                query.Columns.Add(DQSelectColumn.Field("HeadOffice_Name"));
                query.GroupBy.Expressions.Add(DQExpression.Field("HeadOffice_Name"));
            }

            {
                query.Columns.Add(DQSelectColumn.Field("CreditMoney"));
                query.GroupBy.Expressions.Add(DQExpression.Field("CreditMoney"));
            }
            {
                // Sums Money minus AlreadyOpenInvoiceMoney, treating nulls as 0. For example,
                // Money 1000 with 300 invoiced adds 700. The column's index is recorded in
                // SumColumnsIndex, as for each summed column below.
                var column1 = DQSelectColumn.Create(
                    DQExpression.Sum(
                        DQExpression.Subtract(
                            DQExpression.IfNull(DQExpression.Field("Money"), DQExpression.Value(0)),
                            DQExpression.IfNull(DQExpression.Field("AlreadyOpenInvoiceMoney"), DQExpression.Value(0)))), "未开票应收款");
                query.Columns.Add(column1);
                SumColumnsIndex.Add(query.Columns.IndexOf(column1));
            }
            {
                // A plain sum of invoiced amounts; unlike the column above, nulls are not replaced
                // with 0 here.
                var column1 = DQSelectColumn.Sum(
                    DQSelectColumn.Field("AlreadyOpenInvoiceMoney"));
                query.Columns.Add(column1);
                SumColumnsIndex.Add(query.Columns.IndexOf(column1));
            }
            {
                var column1 = DQSelectColumn.Create(
                    DQExpression.Sum(DQExpression.Field("Money")),
                    "应收款合计");
                query.Columns.Add(column1);
                SumColumnsIndex.Add(query.Columns.IndexOf(column1));
            }
            {
                // A row adds its uninvoiced amount only when the date difference between EntryTime
                // and today exceeds CreditDays; otherwise it yields null, which the sum ignores.
                // For example, a difference of 40 with CreditDays 30, Money 1000 and 300 invoiced
                // adds 700. A difference of 20 adds nothing.
                var column1 = DQSelectColumn.Create(
                    DQExpression.Sum(
                        DQExpression.LogicCase(
                            DQCondition.GreaterThan(
                                DQExpression.DateDiff(DQExpression.Field("EntryTime"),
                                    DQExpression.Value(DateTime.Today)),
                                    DQExpression.Field("CreditDays")),
                                    DQExpression.Subtract(
                                        DQExpression.IfNull(DQExpression.Field("Money"), DQExpression.Value(0)),
                                        DQExpression.IfNull(DQExpression.Field("AlreadyOpenInvoiceMoney"), DQExpression.Value(0))),
                                    DQExpression.Value(null))),
                    "未开票超帐期金额");
                query.Columns.Add(column1);
                SumColumnsIndex.Add(query.Columns.IndexOf(column1));
                
            }

            {
                // Uses the same overdue test as the column above, but sums the invoiced amount
                // instead.
                var column1 = DQSelectColumn.Create(
                    DQExpression.Sum(
                        DQExpression.LogicCase(
                        DQCondition.GreaterThan(
                            DQExpression.DateDiff(DQExpression.Field("EntryTime"),
                                DQExpression.Value(DateTime.Today)),
                                DQExpression.Field("CreditDays")),
                                DQExpression.Field("AlreadyOpenInvoiceMoney"),
                                DQExpression.Value(null))),
                    "已开票超帐期金额");
                query.Columns.Add(column1);
                SumColumnsIndex.Add(query.Columns.IndexOf(column1));
            }
            {
                // OverCreditMoney is selected and grouped as queried. The data filter in
                // CreateQueryResult replaces it only on rows where total receivables exceed
                // CreditMoney.
                query.Columns.Add(DQSelectColumn.Field("OverCreditMoney"));
                query.GroupBy.Expressions.Add(DQExpression.Field("OverCreditMoney"));
            }

            // The returned query is reassigned. Rows are restricted through the head office, staff
            // and department organization ID fields.
            query = AuthorizeUtil.AddOrganizationAuthorising(query, new string[] { "HeadOffice_Organization_ID", "Staff_Organization_ID", "Dept_Organization_ID" });

            // The grid columns, row merging and paging are all reset on every query build from the
            // current checkbox states.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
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
            return query;
        }

        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            // Runs over the loaded table and reads the total by its alias, which must match the
            // "应收款合计" name given above. Rows with a null total or credit are left unchanged. For
            // example, a total of 1200 with credit 1000 sets 200, while a total of 900 keeps the
            // queried value.
            mResultGrid.DataFilter = tbl =>
            {
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    DFDataRow row = tbl.Rows[i];
                    Money<金额>? money1 = (Money<金额>?)row["应收款合计"];
                    Money<金额>? money2 = (Money<金额>?)row["CreditMoney"];
                    if (money1 != null && money2 != null)
                    {
                        if (money1.Value.Value - money2.Value.Value > 0)
                        {
                            row["OverCreditMoney"] = (Money<金额>?)(money1.Value.Value - money2.Value.Value);
                        }
                    }
                }
            };
        }
    }
}
