/*
 * Builds a receivables summary report page: a query form with a date range, an accounting unit,
 * multi-select organization filters, a buyer-class tree condition and two checkbox lists, then
 * turns those inputs into one grouped query. GetQueryDom starts from the base page's query, drops
 * its start-date filter, applies organization, role-schema and bill-date authorization, and adds
 * one grouping column per checked field. It then appends four summed columns: opening balance,
 * debit, credit and closing balance. Each sum is a conditional CASE over BillDate, so one grouped
 * query yields both the balance before the period and the movements within it. DeptSelect,
 * ZoneSelect, BuyerClassSelect and queryRange are assigned while the form is built and read back
 * in GetQueryDom, so the form methods must run first.
 */
using System;
using System.Linq;
using FendaVan.Web.Pages;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale.BO;
using System.Web.UI.WebControls;
using FendaVan.Sale.BL;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;

namespace FendaVan.Web.Pages.Reports
{
    public class CurrentAccountReport : ReportPageAuthorized<CurrentAccount_View>
    {
        /// <summary>
        /// Kept as fields because GetQueryDom reads their DisplayValue to pick tree depths; the
        /// staff and head-office selectors are reached only through mQueryContainer.
        /// </summary>
        DFChoiceBox DeptSelect, ZoneSelect, BuyerClassSelect;
        CheckBoxList ShowFieldList;
        CheckBoxList ShowTypeList;
        /// <summary>
        /// Stays null until AddQueryDateRange runs; GetQueryDom writes to it without a null check.
        /// </summary>
        QueryDateRange queryRange;
        protected override string Caption { get { return "应收明细帐汇总"; } }

        protected override string RoleName
        {
            // The permission name is built from the caption, so changing Caption also changes the
            // role this page demands.
            get { return "财务报表." + Caption; }
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // Set before base.InitForm runs, so the flag is already on during the base setup.
            EnableExcelExport = true;
            base.InitForm(form);
        }
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // GetQueryDom clears the grid and calls this again on every query, so the grid is
            // rebuilt after the query columns change.
            grid.Columns.Add(
               new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Two columns by nine rows, one row per label/control pair below: date, accounting
            // unit, dept, zone, staff, buyer class, head office, fields and formats.
            TableLayoutPanel table = new TableLayoutPanel(2, 9);
            HLayoutPanel buyerClasses = new HLayoutPanel();
            TableLayoutPanel tableOption = new TableLayoutPanel(1, 1);
            tableOption.Add(0, 1, 0, 1, buyerClasses);
            vPanel.Add(table);
            vPanel.Add(tableOption);
            int row = 0;
            int prompt = 4;
            table.Add(0, 1, row, row + 1,
                new DFLabel(mDFInfo.Fields["BillDate"], 3));
            // C# evaluates arguments left to right, so the third argument reads the old row and
            // `row += 1` then gives the end row and advances the counter. For example, row 0 spans
            // 0..1 and leaves row at 1.
            table.Add(1, 2, row, row += 1,
                QueryCreator.TimeRange(mDFInfo.Fields["BillDate"], mQueryContainer,
                    "MinDate", "MaxDate", DateTime.Now.Date, null));

            table.Add(0, 1, row, row + 1,
                new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], prompt));
            table.Add(1, 2, row, row += 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(
                     mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), "AccountingUnit_ID"));

            table.Add(0, 1, row, row + 1,
                new DFLabel(mDFInfo.Fields["Dept_ID"], prompt));
            // Selected IDs arrive as strings and the delegate parses each into a long; a
            // non-numeric value makes long.Parse throw a FormatException.
            DeptSelect = table.Add(1, 2, row, row += 1,
                (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                    mDFInfo.Fields["Dept_ID"], "授权部门"), delegate(string s)
                        {
                            return long.Parse(s);
                        }), "Dept_ID"));

            table.Add(0, 1, row, row + 1,
                new DFLabel(mDFInfo.Fields["Zone_ID"], prompt));
            ZoneSelect = table.Add(1, 2, row, row += 1,
                (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                    mDFInfo.Fields["Zone_ID"], "地区全部"), delegate(string s)
                        {
                            return long.Parse(s);
                        }), "Zone_ID"));


            table.Add(0, 1, row, row + 1,
                new DFLabel(mDFInfo.Fields["Staff_ID"], prompt));
            table.Add(1, 2, row, row += 1,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                    mDFInfo.Fields["Staff_ID"], "授权员工"), delegate(string s)
                        {
                            return long.Parse(s);
                        }), "Staff_ID"));

            table.Add(0, 1, row, row + 1,
                new DFLabel(mDFInfo.Fields["BuyerClass_ID"], prompt));
            BuyerClassSelect = table.Add(1, 2, row, row += 1,
                (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                    mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), delegate(string s)
                        {
                            return long.Parse(s);
                        }), "BuyerClass_ID"));

            table.Add(0, 1, row, row + 1,
                new DFLabel(mDFInfo.Fields["HeadOffice_ID"], prompt));
            table.Add(1, 2, row, row += 1,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                    mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), delegate(string s)
                        {
                            return long.Parse(s);
                        }), "HeadOffice_ID"));

            JoinAlias buyer = new JoinAlias(typeof(Buyer));
            // When its AddAlias is invoked, the buyer-class tree condition inner-joins Buyer on
            // the root's Buyer_ID = Buyer.ID. That lets the condition refer to the buyer alias,
            // and rows with no matching buyer drop out. It is registered under the key "$tree".
            mQueryContainer.Add(buyerClasses.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), buyer,
                "添加购货客户分类条件") { AddAlias = (DQueryDom d) =>
                {
                    d.From.AddJoin(JoinType.Inner, new DQDmoSource(buyer),
                        DQCondition.EQ(d.From.RootSource.Alias, "Buyer_ID", buyer, "ID"));
                } }), "$tree");
            table.Add(0, 1, row, row + 1,
                new SimpleLabel("显示字段", prompt), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, row, row += 1, ShowFieldList);
            // The item values are view field names; GetQueryDom treats Dept_Name, Zone_Name and
            // BuyerClass_Name as tree columns and uses the rest directly as field names. The order
            // of these items sets the order of the added group and sort keys.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            table.Add(0, 1, row, row + 1,
                new SimpleLabel("显示格式", prompt), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, row, row += 1, ShowTypeList);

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
            // These run before base.GetQueryDom, handing the container the display value of each
            // tree selector.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            // queryRange gets the raw inputs, keeping null for an open bound; only value1 and
            // value2 below receive fallback dates.
            queryRange.QueryBeginDate = (DateTime?)base.mQueryContainer.GetInput("MinDate");
            queryRange.QueryEndDate = (DateTime?)base.mQueryContainer.GetInput("MaxDate");

            object value1 = base.mQueryContainer.GetInput("MinDate");
            object value2 = base.mQueryContainer.GetInput("MaxDate");
            object AccountingUnit = base.mQueryContainer.GetInput("AccountingUnit_ID");
            // An empty bound falls back to a fixed distant date, so each BillDate comparison below
            // always has a concrete value.
            if (value1 == null)
            {
                value1 = new DateTime(1900, 1, 1, 12, 0, 0);
            }
            if (value2 == null)
            {
                value2 = new DateTime(2079, 6, 6, 23, 0, 0);
            }
            DQueryDom dom = base.GetQueryDom();
            // The start date bounds the period columns, not the rows: the opening balance comes from the rows before it.
            if (mQueryContainer.GetInput("MinDate") != null) dom.Where.Conditions.RemoveAt(0);
            //授权部门与员工
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "Dept_Name")
                    {
                        // The depth of the tree column is derived from the selector's current
                        // display value through GetDepth.
                        Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue));
                    }
                    else if (item.Value == "BuyerClass_Name")
                    {
                        Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue));
                    }
                    else if (item.Value == "Zone_Name")
                    {
                        Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue));
                    }
                    else
                    {
                        // Each plainly selected field is selected, grouped and sorted on, so
                        // checking more fields splits the sums into finer rows.
                        dom.Columns.Add(DQSelectColumn.Field(item.Value));
                        dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                        dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(item.Value));
                    }
                }
            }
            //添加期初余额
            IDQSelectColumn openingBalance;
            if (AccountingUnit == null)
            {
                // Bills strictly before the start date feed the opening balance; other rows give
                // NULL, which SQL SUM ignores. For example, with a start of March 1, a bill dated
                // March 1 goes to debit/credit and not here. A group with no earlier bills yields
                // NULL rather than 0.
                openingBalance = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQExpression.LessThan(DQExpression.Field("BillDate"), DQExpression.Value(value1)),
                    DQExpression.Field("Balance"), DQExpression.Value(null))), "期初余额");
            }
            else
            {
                // With an accounting unit chosen, the unit match sits inside the CASE as well, so
                // only that unit's bills contribute to this sum.
                openingBalance = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQCondition.And(DQExpression.LessThan(DQExpression.Field("BillDate"), DQExpression.Value(value1)), 
                        DQExpression.EQ(DQExpression.Field("AccountingUnit_ID"),
                        DQExpression.Value(AccountingUnit))),
                    DQExpression.Field("Balance"), DQExpression.Value(null))), "期初余额");
            }
            dom.Columns.Add(openingBalance);
            // Each aggregate's column position is recorded in SumColumnsIndex right after it is
            // added, so the indices follow the actual column order.
            SumColumnsIndex.Add(dom.Columns.IndexOf(openingBalance));

            //添加借贷余额结算列
            IDQSelectColumn debit;
            if (AccountingUnit == null)
            {
                // Debit and credit cover the closed range from value1 to value2, the complement of
                // the opening balance's strict less-than test.
                debit = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQCondition.And(
                    DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value1)),
                    DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value2))),
                    DQExpression.Field("Debit"), DQExpression.Value(null))), "借方");
            }
            else
            {
                debit = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQCondition.And(
                    DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value1)),
                    DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value2)),
                    DQExpression.EQ(DQExpression.Field("AccountingUnit_ID"), DQExpression.Value(AccountingUnit))),
                    DQExpression.Field("Debit"), DQExpression.Value(null))), "借方");
            }
            dom.Columns.Add(debit);
            SumColumnsIndex.Add(dom.Columns.IndexOf(debit));
            IDQSelectColumn credit;
            if (AccountingUnit == null)
            {
                credit = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQCondition.And(
                    DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value1)),
                    DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value2))),
                    DQExpression.Field("Credit"), DQExpression.Value(null))), "贷方");
            }
            else
            {
                credit = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQCondition.And(
                    DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value1)),
                    DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value2)),
                    DQExpression.EQ(DQExpression.Field("AccountingUnit_ID"), DQExpression.Value(AccountingUnit))),
                    DQExpression.Field("Credit"), DQExpression.Value(null))), "贷方");
            }
            dom.Columns.Add(credit);
            SumColumnsIndex.Add(dom.Columns.IndexOf(credit));
            IDQSelectColumn balance;
            if (AccountingUnit == null)
            {
                // The closing balance sums Balance for bills on or before value2, matching debit
                // and credit, which include bills dated exactly value2. Keep these boundaries in mind
                // when changing either side.
                balance = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value2)),
                    DQExpression.Field("Balance"), DQExpression.Value(null))), "余额");
            }
            else
            {
                balance = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQCondition.And(DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(value2)), 
                        DQExpression.EQ(DQExpression.Field("AccountingUnit_ID"),
                        DQExpression.Value(AccountingUnit))),
                    DQExpression.Field("Balance"), DQExpression.Value(null))), "余额");
            }
            dom.Columns.Add(balance);
            SumColumnsIndex.Add(dom.Columns.IndexOf(balance));

            //has default schema
            if (CurrentUser.RoleSchema == "default")
            {
                // Users with the "default" schema are further restricted by head office and
                // accounting unit organization. Schemas other than "default" and "ho" get neither
                // extra filter.
                dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID" });
            }
            else if (CurrentUser.RoleSchema == "ho")
            {
                // For "ho" users the head office ID is the user name minus its first two
                // characters. For example, a name of "ho123" gives 123. A name that is shorter
                // than two characters or not numeric after them makes this call throw.
                dom.Where.Conditions.Add(DQCondition.EQ("HeadOffice_ID", Convert.ToInt64(CurrentUser.Name.Substring(2))));
            }
            // Bill-date authorization is applied after all the columns are added, as the final
            // filter on the query.
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "BillDate");
            //产生新的列名称
            this.mResultGrid.Columns.Clear();
            // The columns are rebuilt after the query has gained its new columns, so the grid
            // shows the selected fields and the four sums.
            this.CreateGridColumns(this.mResultGrid);
            return dom;
        }

        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // This is the only place queryRange is assigned.
            queryRange = vbox.Add(new QueryDateRange());
        }
    }
}
