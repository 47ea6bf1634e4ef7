/*
 * Builds a guarantee-money summary report page: a query form for date range, accounting unit,
 * department, staff, buyer and head office, plus two checkbox lists choosing the grouping fields
 * and the grid's display options. GetQueryDom takes the base query and replaces its select list
 * with one column per ticked field, grouped. It then appends four SUM-over-CASE columns keyed on
 * Date: opening balance, debit, credit and closing balance. Their positions go into
 * SumColumnsIndex. Organization authorization is applied, then the grid's columns, row merging and
 * paging are reset from the options. AddQueryControls must run before GetQueryDom, because it
 * creates DeptSelect, ShowFieldList and ShowTypeList, which GetQueryDom reads.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using DQuery = Forks.EnterpriseServices.DomainObjects2.DQuery;


namespace FendaVan.Web.Pages.Reports.GuaranteeMoney
{
    public class GuaranteeMoneyGatherReport : ReportPageAuthorized<GuaranteeMoney_Union_View>
    {
        /// <summary>
        /// Kept as a field because GetQueryDom reads its DisplayValue twice: once as the "Dept"
        /// container parameter and once to pick the department tree depth.
        /// </summary>
        private DFChoiceBox DeptSelect;

        /// <summary>
        /// Item values are field names that GetQueryDom puts straight into the select and group-by
        /// lists. Item order therefore sets the column order.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// GetQueryDom looks up its items by display text, so the two texts added in
        /// AddQueryControls must stay identical to the ones searched for there.
        /// </summary>
        private CheckBoxList ShowTypeList;

        protected override string Caption
        {
            get
            {
                return "保证金明细帐汇总";
            }
        }

        protected override string RoleName
        {
            get
            {
                // The role is derived from Caption, so renaming the caption also changes the role
                // a user must hold.
                return "财务报表." + Caption;
            }
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // Set ahead of the base call, so the base form setup already sees export enabled.
            EnableExcelExport = true;
            base.InitForm(form);            
        }       

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column is the whole column set; GetQueryDom clears the grid and calls
            // this again on every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel qpanel = new TableLayoutPanel(2, 16);

            vPanel.Add(qpanel);

            HLayoutPanel tipPanel = new HLayoutPanel();
            vPanel.Add(tipPanel, new VLayoutOption(HorizontalAlign.Center));

            // Height passed to every label in the form.
            int rowHeigth = 4;

            int currentRow = 0;
            int nextRow = 0;

            // Row-advance pattern: the label cell sets nextRow = currentRow + 1, and the control
            // cell reads the old currentRow before assigning nextRow to it. Both cells therefore
            // span the same row. For example, the date pair spans rows 0 to 1 and leaves
            // currentRow at 1.
            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new SimpleLabel("日期", rowHeigth));
            // The inputs are registered under "MinDate" and "MaxDate", and GetQueryDom reads them
            // back by those exact names.
            qpanel.Add(1, 2, currentRow, currentRow = nextRow, QueryCreator.TimeRange(mDFInfo.Fields[MetaData.Request_TableFields.Date], mQueryContainer, "MinDate", "MaxDate",
                DateTime.Now.Date, null));
            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new DFLabel(mDFInfo.Fields[MetaData.GuaranteeMoney.AccountingUnit_ID], rowHeigth));            
            // GetQueryDom reads this input by the key "AccountingUnit_ID". When it is set, every
            // aggregate column adds an equality test on the unit.
            qpanel.Add(1, 2, currentRow, currentRow = nextRow, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields[MetaData.GuaranteeMoney.AccountingUnit_ID], "授权会计单位全部"), "AccountingUnit_ID"));
            
            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new DFLabel(mDFInfo.Fields[MetaData.GuaranteeMoney.Dept_ID], rowHeigth));
            // The returned control is cast to DFChoiceBox and kept in DeptSelect. Selected values
            // are converted with long.Parse, so a non-numeric value would throw FormatException.
            DeptSelect = qpanel.Add(1, 2, currentRow, currentRow = nextRow
                , (DFChoiceBox)(this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[MetaData.GuaranteeMoney.Dept_ID], "授权部门"), s => long.Parse(s))
               , "Dept_ID")));

            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new DFLabel(mDFInfo.Fields[MetaData.GuaranteeMoney.Staff_ID], rowHeigth));
            // Same multi-select link pattern as the department box, but the control is not kept.
            qpanel.Add(1, 2, currentRow, currentRow = nextRow
                , mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[MetaData.GuaranteeMoney.Staff_ID], "授权员工"), s => long.Parse(s))
                , "Staff_ID"));

            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new DFLabel(mDFInfo.Fields[MetaData.GuaranteeMoney.Buyer_ID], rowHeigth));
            qpanel.Add(1, 2, currentRow, currentRow = nextRow
                , mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[MetaData.GuaranteeMoney.Buyer_ID], "授权购货客户全部"), s => long.Parse(s))
                , "Buyer_ID"));

            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new DFLabel(mDFInfo.Fields[MetaData.GuaranteeMoney.HeadOffice_ID], rowHeigth));
            qpanel.Add(1, 2, currentRow, currentRow = nextRow
                , mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[MetaData.GuaranteeMoney.HeadOffice_ID], "授权往来客户全部"), s => long.Parse(s))
                , "HeadOffice_ID"));

            // Top alignment keeps the label level with the first line of the multi-column checkbox
            // list.
            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new SimpleLabel("显示字段", rowHeigth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 5;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            qpanel.Add(1, 2, currentRow, currentRow = nextRow, ShowFieldList);

            // Dept_Name is the only value GetQueryDom handles specially; the other four become
            // plain grouped fields.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[MetaData.GuaranteeMoney.AccountingUnit_Name].Prompt, MetaData.GuaranteeMoney.AccountingUnit_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[MetaData.GuaranteeMoney.Dept_Name].Prompt, MetaData.GuaranteeMoney.Dept_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[MetaData.GuaranteeMoney.Staff_Name].Prompt, MetaData.GuaranteeMoney.Staff_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[MetaData.GuaranteeMoney.Buyer_Name].Prompt, MetaData.GuaranteeMoney.Buyer_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[MetaData.GuaranteeMoney.HeadOffice_Name].Prompt, MetaData.GuaranteeMoney.HeadOffice_Name));
  
            qpanel.Add(0, 1, currentRow, nextRow = currentRow + 1, new SimpleLabel("显示格式", rowHeigth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 2;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            qpanel.Add(1, 2, currentRow, currentRow = nextRow, ShowTypeList);

            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Defaults are merged cells off and paging on; GetQueryDom maps them onto the grid on
            // each query.
            ListItem ShowTypeItem = new ListItem("合并单元格");
            ShowTypeItem.Selected = false;
            ListItem ShowTypeItem2 = new ListItem("分页");
            ShowTypeItem2.Selected = true;

            ShowTypeList.Items.Add(ShowTypeItem);
            ShowTypeList.Items.Add(ShowTypeItem2);
        }

        protected override DQuery.DQueryDom GetQueryDom()
        {
            // Passes the department choice into the container before base.GetQueryDom builds its
            // query from mQueryContainer.
            Sale.BL.Util.SetContainerParameters(mQueryContainer,"Dept",DeptSelect.DisplayValue);            
            IDQSelectColumn sumcolumn;

            object MinDate=this.mQueryContainer.GetInput("MinDate");
            object MaxDate=this.mQueryContainer.GetInput("MaxDate");
            object AccountingUnit = this.mQueryContainer.GetInput("AccountingUnit_ID");
            // With no start date, a far-past value is used. The opening-balance test Date <
            // MinDate then matches nothing, and the debit and credit columns cover everything up
            // to MaxDate.
            if (MinDate == null)
            {
                MinDate = new DateTime(1900, 1, 1, 12, 0, 0);
            }
            // With no end date, a far-future value is used, so the period and closing columns
            // include all later rows.
            if (MaxDate == null)
            {
                MaxDate = new DateTime(2079, 6, 6, 23, 0, 0);
            }

            // The base query is taken only for its conditions; its columns are discarded right
            // after.
            DQuery.DQueryDom dom = base.GetQueryDom();
            // The start date bounds the period columns, not the rows: the opening balance comes from the rows before it.
            if (mQueryContainer.GetInput("MinDate") != null) dom.Where.Conditions.RemoveAt(0);

            // Only the ticked fields and the four sums remain in the select list; the grouping is
            // built alongside them below.
            dom.Columns.Clear();
            
            //添加要显示的列
            int indexValue = 0;
            // indexValue counts the output position of the grouping columns. AddTreeColumn takes
            // it by ref, so the department branch can shift it. The later sum columns are located
            // with IndexOf, not with this counter.
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    string fieldValue = item.Value;
                    switch (fieldValue)
                    {
                        case FendaVan.Sale.BO.MetaData.GuaranteeMoney.Dept_Name:
                            // Unlike the default branch, no group-by expression is added here; any
                            // grouping for the department columns is left to AddTreeColumn.
                            Sale.BL.Util.AddTreeColumn(dom, Sale.BO.MetaData.GuaranteeMoney.Dept, GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref indexValue); break;
                        default:
                            // Each plain field is both selected and grouped, so the sums below
                            // total per distinct combination. With nothing ticked there is no
                            // grouping, and the sums form a single total row.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    indexValue++;
                }
            }

            //添加期初余额
            if (AccountingUnit == null)
            {
                // The CASE yields Balance for rows dated before MinDate and null otherwise, so
                // later rows add nothing. For example, balances of 100 before the start and 40
                // inside the period give an opening figure of 100.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQExpression.LessThan(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MinDate)),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Balance),
                                    DQExpression.Value(null))), "期初余额");
            }
            else {
                // The unit filter sits inside the CASE rather than in the WHERE clause, so it only
                // limits which rows feed this sum.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(
                                    DQExpression.LessThan(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MinDate)),
                                    DQExpression.EQ(DQExpression.Field(MetaData.Request_TableFields.AccountingUnit_ID), DQExpression.Value(AccountingUnit))),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Balance), 
                                    DQExpression.Value(null))), "期初余额");
            }
            dom.Columns.Add(sumcolumn);
            // Records the column position so the sums can be found later; IndexOf stays correct
            // however many columns the department tree added.
            SumColumnsIndex.Add(dom.Columns.IndexOf(sumcolumn));

            //添加借方
            if (AccountingUnit == null)
            {
                // Period debit: both date bounds are inclusive, so rows dated exactly MinDate or
                // MaxDate are counted.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(
                                    DQExpression.GreaterThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MinDate)),
                                    DQExpression.LessThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MaxDate))),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Debit), 
                                    DQExpression.Value(null))), "借方");
            }
            else {
                // Same inclusive date window, with the accounting-unit test added to the CASE.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(
                                    DQExpression.GreaterThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MinDate)),
                                    DQExpression.LessThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MaxDate)),
                                    DQExpression.EQ(DQExpression.Field(MetaData.Request_TableFields.AccountingUnit_ID), DQExpression.Value(AccountingUnit))),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Debit),
                                    DQExpression.Value(null))), "借方");
            }
            dom.Columns.Add(sumcolumn);
            SumColumnsIndex.Add(dom.Columns.IndexOf(sumcolumn));

            //添加贷方
            if (AccountingUnit == null)
            {
                // Period credit uses the same inclusive window as the debit column.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(
                                    DQExpression.GreaterThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MinDate)),
                                    DQExpression.LessThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MaxDate))),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Credit),
                                    DQExpression.Value(null))), "贷方");
            }
            else {
                // Same window and unit test as the debit column, applied to Credit.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(
                                    DQExpression.GreaterThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MinDate)),
                                    DQExpression.LessThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MaxDate)),
                                    DQExpression.EQ(DQExpression.Field(MetaData.Request_TableFields.AccountingUnit_ID), DQExpression.Value(AccountingUnit))),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Credit),
                                    DQExpression.Value(null))), "贷方");
            }

            dom.Columns.Add(sumcolumn);
            SumColumnsIndex.Add(dom.Columns.IndexOf(sumcolumn));

            //添加余额
            if (AccountingUnit == null)
            {
                // The closing figure sums Balance over rows dated on or before MaxDate. It is
                // computed separately from the other columns, not derived as opening plus debit
                // minus credit.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQExpression.LessThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MaxDate)),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Balance),
                                    DQExpression.Value(null))), "余额");
            }
            else {
                // The closing sum includes every row up to MaxDate, including those before
                // MinDate. In the example above it gives 100 + 40 = 140.
                sumcolumn = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(
                                    DQExpression.LessThanOrEqual(DQExpression.Field(MetaData.Request_TableFields.Date), DQExpression.Value(MaxDate)),
                                    DQExpression.EQ(DQExpression.Field(MetaData.Request_TableFields.AccountingUnit_ID), DQExpression.Value(AccountingUnit))),
                                    DQExpression.Field(MetaData.GuaranteeMoney.Balance),
                                    DQExpression.Value(null))), "余额");
            }
            dom.Columns.Add(sumcolumn);
            SumColumnsIndex.Add(dom.Columns.IndexOf(sumcolumn));

            // The result is assigned back to dom because the organization restrictions are applied
            // through the returned query.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "AccountingUnit_Organization_ID", "Buyer_Organization_ID", "Dept_Organization_ID", "Staff_Organization_ID");
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "Date");

            // The grid is rebuilt on each query so its columns follow the freshly built select
            // list.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);

            // FindByText returns null for a missing text, so this relies on the item added in
            // AddQueryControls.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }

            // Paging follows the second display option, which is ticked by default.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }
    }
}
