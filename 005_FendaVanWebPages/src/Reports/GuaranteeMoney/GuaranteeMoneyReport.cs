/*
 * Builds a deposit ledger report over GuaranteeMoney_Union_View: users filter by date range and by
 * multi-selected accounting units, departments, staff, buyers and head offices, then choose which
 * descriptive fields to show and whether to merge cells or page. AddQueryControls creates these
 * controls and keeps the department chooser and two checkbox lists in fields. GetQueryDom must run
 * after it, since it reads those fields to rebuild the query. It replaces the base query's columns
 * with one column per checked field plus three summed amount columns, groups and orders by date,
 * and adds organisation and bill-date authorisation. It also rebuilds the grid and sets row
 * grouping and paging from the format choices.
 */
using System;
using System.Linq;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.BO;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;
using System.Web.UI.WebControls;
using FendaVan.Sale.BL;
using System.Web.UI.HtmlControls;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Reports.GuaranteeMoney
{
    internal class GuaranteeMoneyReport : ReportPageAuthorized<GuaranteeMoney_Union_View>
    {
        #region 变量...

        /// <summary>
        /// Set in AddQueryControls; GetQueryDom reads its DisplayValue both as the "Dept" container
        /// parameter and to work out the department tree depth.
        /// </summary>
        DFChoiceBox DeptSelect;
        /// <summary>
        /// Each item's value is a view field name, so GetQueryDom can turn a checked item directly
        /// into a select column and a group-by field.
        /// </summary>
        CheckBoxList ShowFieldList;
        /// <summary>
        /// Items carry only text, and GetQueryDom looks them up by that text, so the text and the
        /// lookups must stay identical.
        /// </summary>
        CheckBoxList ShowTypeList;
        protected override string Caption
        {
            get { return "保证金明细帐"; }
        }
        protected override string RoleName
        {
            // Built from the caption, e.g. "财务报表." + "保证金明细帐" gives "财务报表.保证金明细帐".
            get { return "财务报表." + Caption; }
        }

        #endregion


        #region 初始化...

        protected override void InitForm(HtmlForm form)
        {
            // Set before calling base.InitForm, so the flag is already true while the base
            // initialisation runs.
            this.EnableExcelExport = true;

            base.InitForm(form);
        }

        #endregion

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // GetQueryDom clears the grid columns and calls this again for every query, so the
            // grid always starts from this single auto column.
            grid.Columns.Add(new DFBrowseGridAutoColumn(new string[0]));
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            int gridLine = 4;

            var TableQueryControl = new TableLayoutPanel(2, 16);
            vPanel.Add(TableQueryControl);
            var NameQueryControl = new HLayoutPanel();
            vPanel.Add(NameQueryControl, new VLayoutOption(HorizontalAlign.Center));

            // Each pair puts a label at (row, row + 1) without changing row; the control then
            // passes row and row += 1, which moves down one row. For example, with row 0 both sit
            // in row 0 and row becomes 1.
            int row = 0;
            //First row
            TableQueryControl.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Date], gridLine));
            // The range binds to the MinDate and MaxDate query fields and is given today's date,
            // with the time of day removed.
            TableQueryControl.Add(1, 2, row, row += 1, QueryCreator.TimeRange(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Date], mQueryContainer, GuaranteeMoney_Union_View.Field.MinDate, GuaranteeMoney_Union_View.Field.MaxDate, DateTime.Now.Date));

            TableQueryControl.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.AccountingUnit_ID], gridLine));
            // Selected values are turned back into ids with long.Parse, which throws on any value
            // that is not numeric.
            TableQueryControl.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.AccountingUnit_ID], "授权会计单位全部"), s => long.Parse(s)), GuaranteeMoney_Union_View.Field.AccountingUnit_ID));

            TableQueryControl.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Dept_ID], gridLine));
            // The link returned by AddLink is cast through object to DFChoiceBox, which throws
            // InvalidCastException if it is not one. The result is kept so GetQueryDom can read
            // the department selection.
            DeptSelect = TableQueryControl.Add(1, 2, row, row += 1, (DFChoiceBox)(object)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Dept_ID], "授权部门"), s => long.Parse(s)), GuaranteeMoney_Union_View.Field.Dept_ID));

            TableQueryControl.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Staff_ID], gridLine));
            TableQueryControl.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Staff_ID], "授权员工"), s => long.Parse(s)), GuaranteeMoney_Union_View.Field.Staff_ID));

            TableQueryControl.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Buyer_ID], gridLine));
            TableQueryControl.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Buyer_ID], "授权购货客户全部"), s => long.Parse(s)), GuaranteeMoney_Union_View.Field.Buyer_ID));

            TableQueryControl.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.HeadOffice_ID], gridLine));
            TableQueryControl.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.HeadOffice_ID], "授权往来客户全部"), s => long.Parse(s)), GuaranteeMoney_Union_View.Field.HeadOffice_ID));

            TableQueryControl.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", gridLine), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            TableQueryControl.Add(1, 2, row, row += 1, ShowFieldList);
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.BillID].Prompt, GuaranteeMoney_Union_View.Field.BillID));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.BillType].Prompt, GuaranteeMoney_Union_View.Field.BillType));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Date].Prompt, GuaranteeMoney_Union_View.Field.Date));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.AccountingUnit_Name].Prompt, GuaranteeMoney_Union_View.Field.AccountingUnit_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Buyer_Name].Prompt, GuaranteeMoney_Union_View.Field.Buyer_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.HeadOffice_Name].Prompt, GuaranteeMoney_Union_View.Field.HeadOffice_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Dept_Name].Prompt, GuaranteeMoney_Union_View.Field.Dept_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[GuaranteeMoney_Union_View.Field.Staff_Name].Prompt, GuaranteeMoney_Union_View.Field.Staff_Name));

            TableQueryControl.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", gridLine), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            TableQueryControl.Add(1, 2, row, row += 1, ShowTypeList);
            // Registered under their labels so the base page's query-control collection knows
            // about both lists.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Merging starts unchecked and paging starts checked.
            ListItem Merge = new ListItem("合并单元格");
            Merge.Selected = false;
            ListItem Number = new ListItem("分页");
            Number.Selected = true;
            ShowTypeList.Items.Add(Merge);
            ShowTypeList.Items.Add(Number);
        }

        protected override DQueryDom GetQueryDom()
        {
            IDQSelectColumn col = null;
            // The department display value is stored on the container before base.GetQueryDom
            // builds the query from that container.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            DQueryDom dom = base.GetQueryDom();
            // The base columns are dropped, so only the checked fields and the sum columns below
            // appear.
            dom.Columns.Clear();
            //添加汇总基础排序
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(GuaranteeMoney_Union_View.Field.Date));
            // Date is always grouped, even when it is not checked for display, so the sums are
            // always split per date.
            dom.GroupBy.Expressions.Add(DQExpression.Field(GuaranteeMoney_Union_View.Field.Date));
            // Counts the checked fields. It is passed by ref to AddTreeColumn, which may move it
            // further.
            int i = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case GuaranteeMoney_Union_View.Field.Dept_Name:
                            // Department is not added as a plain field but as a tree column, with
                            // a depth taken from Dept_TreeDepth and the current department
                            // selection.
                            Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref i);
                            break;
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }

                    i++;
                }
            }
            // col is still null here. AddGoodsColumns only reassigns its own parameter copy, so
            // this local never changes.
            AddGoodsColumns(dom, col);

            // The returned query replaces dom, so the four organisation fields are authorised on
            // whatever query comes back.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom,
                GuaranteeMoney_Union_View.Field.AccountingUnit_Organization_ID,
                GuaranteeMoney_Union_View.Field.Buyer_Organization_ID,
                GuaranteeMoney_Union_View.Field.Dept_Organization_ID,
                GuaranteeMoney_Union_View.Field.Staff_Organization_ID);
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, GuaranteeMoney_Union_View.Field.Date);
            // Rebuilt every time so the grid matches the columns chosen in this query.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Both branches copy the checkbox state. If the item text changes, FindByText returns
            // null and this line throws.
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

        private void AddGoodsColumns(DQueryDom dom, IDQSelectColumn col)
        {
            // Each sum column's position after it is appended is recorded in SumColumnsIndex. For
            // example, with two plain fields checked, the three sums land at indexes 2, 3 and 4.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field(GuaranteeMoney_Union_View.Field.Debit)), "借方");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));

            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field(GuaranteeMoney_Union_View.Field.Credit)), "贷方");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));

            // Balance uses DQSelectColumn.SumUp, not DQSelectColumn.Create as the debit and credit
            // columns do.
            col = DQSelectColumn.SumUp(DQExpression.Sum(DQExpression.Field(GuaranteeMoney_Union_View.Field.Balance)), "余额");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }
    }
}
