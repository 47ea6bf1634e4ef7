/*
 * Builds an account detail report page. Query controls collect a date range, filters for
 * accounting unit, department, zone, staff, buyer class and head office, plus a choice of grouping
 * fields. GetQueryDom turns these into a grouped query that sums Debit, Credit and Balance. Before
 * the Balance column is appended, GetInitialBalance runs a second query over the same FROM and
 * WHERE to total the balance dated before the start date, and the result is kept in ViewState.
 * DataFilter then adds that opening amount to the on-screen grid and the Excel export.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using SaleAccount = FendaVan.Sale.BO.Account;
using Money = Forks.Utils.Money<FendaVan.WPFFrameworks.金额>;

namespace FendaVan.Web.Pages.Reports
{
    public class CurrentAccountDetailReport : ReportPageAuthorized<CurrentAccount_View>
    {
        #region FIELDS

        /// <summary>
        /// Kept as fields because GetQueryDom reads their DisplayValue, both to set container
        /// parameters and to choose a tree depth for the name columns.
        /// </summary>
        DFChoiceBox DeptSelect;
        DFChoiceBox BuyerClassSelect;
        DFChoiceBox ZoneSelect;
        /// <summary>
        /// Item values are field names that GetQueryDom switches on, so each value must match a
        /// view field.
        /// </summary>
        CheckBoxList ShowFieldList;
        /// <summary>
        /// GetQueryDom finds these items by their text, so renaming an item's text here breaks that
        /// lookup.
        /// </summary>
        CheckBoxList ShowTypeList;
        /// <summary>
        /// Created by AddQueryDateRange; GetQueryDom writes the chosen dates into it, so that
        /// method must have run first.
        /// </summary>
        QueryDateRange queryRange;

        #endregion

        #region ABSTRACT

        protected override string Caption { get { return "应收明细帐"; } }
        /// <summary>
        /// The permission role name is derived from Caption, so changing the caption also changes
        /// which role grants access.
        /// </summary>
        protected override string RoleName { get { return "财务报表." + Caption; } }
        private Action<DFDataTable> DataFilter
        {
            get
            {
                return new Action<DFDataTable>((tbl) =>
                {
                    // The adjustment assumes the last three result columns are the Debit sum, the
                    // Credit sum and the Balance sum, in that order. GetQueryDom appends them last
                    // for this reason.
                    int balance_idx = tbl.Columns.Count - 1;
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        DFDataRow dr = tbl.Rows[i];
                        // Shifts each row's balance by the opening amount; with InitialBalance 100
                        // and a row value of 20 the cell becomes 120.
                        dr[balance_idx] = InitialBalance + (Money)dr[balance_idx];
                    }
                    // The totals row is rebuilt as opening plus Debit total minus Credit total,
                    // with a missing total counted as zero; opening 100, debit 50 and credit 30
                    // give 120.
                    tbl.SumRow[balance_idx] = InitialBalance + (tbl.SumRow[balance_idx - 2] == null ? (Money)0 : (Money)tbl.SumRow[balance_idx - 2])
                                                - (tbl.SumRow[balance_idx - 1] == null ? (Money)0 : (Money)tbl.SumRow[balance_idx - 1]);
                });
            }
        }

        protected override void InitForm(global::System.Web.UI.HtmlControls.HtmlForm form)
        {
            this.EnableExcelExport = true;
            // Assigned before base.InitForm so exported rows get the same opening-balance
            // adjustment as the grid.
            this.FiltExportData = DataFilter;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column lets the grid show whatever columns the built query selects.
            // GetQueryDom clears the grid and calls this again for each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            // Two columns: labels go in column 0 and inputs in column 1. In each pair the second
            // Add pre-increments qRowIndex, so the next pair moves down one row.
            TableLayoutPanel qTable = new TableLayoutPanel(2, 13);
            HLayoutPanel hPanel = new HLayoutPanel();
            TableLayoutPanel mainPanel = new TableLayoutPanel(1, 1);
            mainPanel.Add(0, 1, 0, 1, hPanel);
            vPanel.Add(qTable);
            vPanel.Add(mainPanel);
            int qRowIndex = 0;
            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new DFLabel(mDFInfo.Fields["BillDate"], 3));
            // Defaults the start of the range to today with no end date. GetQueryDom and
            // GetInitialBalance read the inputs back by the keys MinDate and MaxDate.
            qTable.Add(1, 2, qRowIndex, ++qRowIndex, QueryCreator.TimeRange(mDFInfo.Fields["BillDate"], mQueryContainer, "MinDate", "MaxDate", DateTime.Now.Date, null));

            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4));
            qTable.Add(1, 2, qRowIndex, ++qRowIndex, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["AccountingUnit_ID"],
                "授权会计单位全部"), "AccountingUnit_ID"));
            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], 4));
            // Multi-select links parse each selected value with long.Parse, so a non-numeric value
            // throws FormatException.
            this.DeptSelect =
                qTable.Add(1, 2, qRowIndex, ++qRowIndex, (DFChoiceBox)mQueryContainer.AddLink(
                    new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));
            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], 4));
            this.ZoneSelect =
                qTable.Add(1, 2, qRowIndex, ++qRowIndex, (DFChoiceBox)mQueryContainer.AddLink(
                    new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));
            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], 4));
            qTable.Add(1, 2, qRowIndex, ++qRowIndex, mQueryContainer.AddLink(
                    new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));

            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], 4));
            this.BuyerClassSelect =
               qTable.Add(1, 2, qRowIndex, ++qRowIndex, (DFChoiceBox)mQueryContainer.AddLink(
                   new ChoiceBoxMultiSelectLink(
                       QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));

            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], 4));
            qTable.Add(1, 2, qRowIndex, ++qRowIndex, mQueryContainer.AddLink(
                    new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));
            var buyer = new JoinAlias(typeof(Buyer));
            // Registered under "$tree". When used, it inner-joins Buyer on the root source's
            // Buyer_ID so that buyer-class conditions can filter rows.
            mQueryContainer.Add(hPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), buyer, "添加购货客户分类条件")
            {
                AddAlias = d =>
                {
                    d.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(buyer), DQCondition.EQ(d.From.RootSource.Alias, "Buyer_ID", buyer, "ID"));
                }
            }), "$tree");
            //可选的显示字段
            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new SimpleLabel("显示字段", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            qTable.Add(1, 2, qRowIndex, ++qRowIndex,
                this.ShowFieldList = new CheckBoxList()
                {
                    RepeatColumns = 5,
                    RepeatDirection = RepeatDirection.Horizontal,
                });
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStoreIDs"].Prompt, "SaleOutStoreIDs"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillDate"].Prompt, "BillDate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfBillDate"].Prompt, "DayOfBillDate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MonthOfBillDate"].Prompt, "MonthOfBillDate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TenDaysOfBillDate"].Prompt, "TenDaysOfBillDate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillType"].Prompt, "BillType"));

            //添加显示格式，[分页]or[单元格合并]
            qTable.Add(0, 1, qRowIndex, qRowIndex + 1, new SimpleLabel("显示格式", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            qTable.Add(1, 2, qRowIndex, ++qRowIndex,
                this.ShowTypeList = new CheckBoxList()
                {
                    RepeatColumns = 6,
                    RepeatDirection = RepeatDirection.Horizontal,
                });
            // Both check lists are registered in mQueryControls under their captions alongside the
            // other query inputs.
            mQueryControls.Add("显示格式", this.ShowTypeList);

            mQueryControls.Add("显示字段", this.ShowFieldList);
            this.ShowTypeList.Items.Add(new ListItem("合并单元格")
            {
                Selected = false
            });
            // Paging is on and cell merging off by default; GetQueryDom copies these choices to
            // the grid.
            this.ShowTypeList.Items.Add(new ListItem("分页")
            {
                Selected = true
            });

        }

        protected override DQueryDom GetQueryDom()
        {
            // Runs before base.GetQueryDom so the container holds the current selections when the
            // base builds the query.
            Util.SetContainerParameters(this.mQueryContainer, "Dept", this.DeptSelect.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "BuyerClass", this.BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "Zone", this.ZoneSelect.DisplayValue);
            this.queryRange.QueryBeginDate = (DateTime?)this.mQueryContainer.GetInput("MinDate");
            this.queryRange.QueryEndDate = (DateTime?)this.mQueryContainer.GetInput("MaxDate");
            DQueryDom dom = base.GetQueryDom();
            // Department and staff organisation limits are added before the grouping columns, so
            // they apply to every role schema.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });//部门，员工组织权限
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (!item.Selected)
                    continue;
                switch (item.Value)
                {
                    case "MonthOfBillDate":
                    case "DayOfBillDate":
                    case "BillDate":
                        // Date fields are also ordered, so rows come out by date; the other fields
                        // are only grouped.
                        dom.Columns.Add(DQSelectColumn.Field(item.Value));//SELECT
                        dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                        dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(item.Value)); //ORDER BY
                        break;
                    case "Dept_Name":
                        // Tree-backed names go through Util.AddTreeColumn with a depth derived
                        // from the current selection rather than a plain field column.
                        Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, this.DeptSelect.DisplayValue));
                        break;
                    case "BuyerClass_Name":
                        Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, this.BuyerClassSelect.DisplayValue));
                        break;
                    case "Zone_Name":
                        Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, this.ZoneSelect.DisplayValue));
                        break;
                    default:
                        dom.Columns.Add(DQSelectColumn.Field(item.Value));//SELECT
                        dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                        break;
                }
            }
            var sum = DQSelectColumn.Sum("Debit");
            dom.Columns.Add(sum); //SELECT
            // Each sum's column index is recorded in SumColumnsIndex.
            SumColumnsIndex.Add(dom.Columns.IndexOf(sum));
            var sum1 = DQSelectColumn.Sum("Credit");
            dom.Columns.Add(sum1); //SELECT
            SumColumnsIndex.Add(dom.Columns.IndexOf(sum1));
            if (this.CurrentUser.RoleSchema == "default")
            {
                dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID" });//表头客户，会计单位组织权限
            }
            else if (this.CurrentUser.RoleSchema == "ho")
            {
                // For the "ho" schema the head office ID is parsed from the user name after its
                // first two characters, so "ho123" filters HeadOffice_ID to 123. A non-numeric
                // remainder throws FormatException.
                dom.Where.Conditions.Add(DQCondition.EQ("HeadOffice_ID", Convert.ToInt64(this.CurrentUser.Name.Substring(2))));//授权总店缩小数据范围,“ho”+总店ID
            }
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "BillDate");  //单据日期权限
            // Runs after every WHERE condition is in place, because GetInitialBalance copies
            // dom.Where. The opening amount then respects the same filters and authorisation as
            // the report rows.
            this.InitialBalance = GetInitialBalance(dom);
            // Appended last so DataFilter's last-column index lands on it. The caption embeds the
            // opening amount computed just above.
            var sum2 = DQSelectColumn.SumUp(DQExpression.Sum(DQExpression.Field("Balance")), "余额|期初:" + this.InitialBalance); //hack
            dom.Columns.Add(sum2); //SUM
            SumColumnsIndex.Add(dom.Columns.IndexOf(sum2));

            this.mResultGrid.Columns.Clear();
            CreateGridColumns(this.mResultGrid);
            // Both lookups use item text, so they depend on the exact captions added in
            // AddQueryControls.
            this.mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            this.mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
            return dom;
        }

        private Money GetInitialBalance(DQueryDom dom)
        {
            // Despite the variable name, this is the start of the range. Everything dated before
            // it makes up the opening balance.
            object maxDate = mQueryContainer.GetInput("MinDate");
            // With no start date, the cutoff falls back to 1900-01-01 12:00.
            var maxReportDate = maxDate ?? new DateTime(1900, 1, 1, 12, 0, 0);
            //取值查询围：日期区间之前的数据
            Money amount = 0;   //期初
            // Reuses the report's FROM so joins such as the buyer tree join still apply.
            DQueryDom d = new DQueryDom(dom.From);
            foreach (IDQExpression expr in dom.Where.Conditions)
            {
                d.Where.Conditions.Add(expr);
            }
            d.Columns.Add(DQSelectColumn.Sum("Balance")); //SELECT
            d.Where.Conditions.Add(DQExpression.LessThan(DQExpression.Field("BillDate"), DQExpression.Value(maxReportDate)));
            if (maxDate != null)
            {
                // Only the first iteration can match index 0, so this removes whichever condition
                // sits first in dom.Where from the copy, and only when a start date was given.
                foreach (IDQExpression expr in dom.Where.Conditions)
                {
                    //遍历与日期无关的WHERE条件，当前DOM的第一个与日期无关的条件和下一个与日期条件同级，也要加上
                    if (dom.Where.Conditions.IndexOf(expr) == 0)
                    {
                        d.Where.Conditions.Remove(expr);
                        break;
                    }
                }
            }
            using (IDmoSession s = Dmo.NewSession())
            {
                // An empty result yields null and leaves the opening amount at zero.
                amount = (Money?)s.ExecuteScalar(d) ?? amount;
            }
            return amount;
        }

        private Money InitialBalance
        {
            get
            {
                // Kept in ViewState so the value survives postbacks. It reads as zero until
                // GetQueryDom first sets it.
                object o = ViewState["InitialBalance"];
                if (o != null)
                    return (Money)o;
                return 0;
            }
            set
            {
                ViewState["InitialBalance"] = value;
            }
        }

        protected override void CreateQueryResult(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            // Attached after the base creates the grid so displayed rows get the same
            // opening-balance adjustment as the export.
            mResultGrid.DataFilter = DataFilter;//结果过滤函数
        }

        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            this.queryRange = vbox.Add(new QueryDateRange());
        }

        #endregion

    }
}
