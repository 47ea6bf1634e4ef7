/*
 * Builds a sales summary report page that filters on bill date, zone, department, staff, buyer
 * class and head office, then totals money per bill type. AddQueryControls lays out the filters
 * and two check-box lists and keeps references to several of these controls in fields. GetQueryDom
 * reads those fields, so it depends on AddQueryControls having run first. It then takes the base
 * query, replaces its columns with the ticked grouping fields plus one conditional sum per bill
 * type, and records each sum column's position in SumColumnsIndex. Finally it applies organisation
 * and bill-date authorisation and rebuilds the result grid columns.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Field metadata looked up through mDFInfo.Fields by name comes from the Collect_All_View type
    /// argument, so each field name used below must exist on that view.
    /// </summary>
    public class SaleCollectReport : ReportPageAuthorized<Collect_All_View>
    {
        /// <summary>
        /// These three choice boxes stay null until AddQueryControls runs; GetQueryDom reads their
        /// DisplayValue to build the tree and department query parameters.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// Each item's Value is a view field name that GetQueryDom uses both as a select column and
        /// as a group-by expression.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// This list is registered in mQueryControls under "显示格式"; its two items start with merge
        /// unticked and paging ticked.
        /// </summary>
        private CheckBoxList ShowTypeList;

        protected override string Caption
        {
            get
            {
                return "销售综合业务汇总表";
            }
        }

        protected override string RoleName
        {
            get
            {
                // The role name is derived from Caption, so changing the caption text also changes
                // the role that access is checked against.
                return "财务报表." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm so the flag is already true while the base class
            // initialises the form.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // GetQueryDom clears the grid and calls this again, so every query starts from just
            // this one auto column.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Column 0 holds the labels and column 1 holds the input controls.
            var table = new TableLayoutPanel(2, 9);
            vPanel.Add(table);

            // Each block advances rowindex through the compound assignment inside the control's
            // Add call. Arguments are evaluated left to right, so the third argument still has the
            // old value: with rowindex 0, the label and control both span rows 0 to 1, and
            // rowindex ends at 1.
            int rowindex = 0;
            int labelwidth = 4;
            {//业务日期
                // This label uses a width of 3, while every other label uses labelwidth.
                table.Add(0, 1, rowindex, rowindex + 1, new DFLabel(mDFInfo.Fields["BillDate"], 3));
                // The two input names MinBillDate and MaxBillDate are the keys GetQueryDom reads
                // back with GetInput.
                table.Add(1, 2, rowindex, rowindex += 1, QueryCreator.DateRange(mDFInfo.Fields["BillDate"], mQueryContainer, "MinBillDate", "MaxBillDate"));
            }

            {//地区
                table.Add(0, 1, rowindex, rowindex + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], labelwidth));
                // The box is registered in the query container under Zone_ID and also kept in
                // ZoneSelect for the GetZoneField parameter.
                ZoneSelect = table.Add(1, 2, rowindex, rowindex += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Zone_ID"], "地区全部"), "Zone_ID"));
            }

            {//部门
                table.Add(0, 1, rowindex, rowindex + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], labelwidth));
                DeptSelect = table.Add(1, 2, rowindex, rowindex += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Dept_ID"], "授权部门"), "Dept_ID"));
            }

            {//员工
                table.Add(0, 1, rowindex, rowindex + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], labelwidth));
                // Each selected staff value is converted with long.Parse, so a value that is not
                // numeric would throw a FormatException.
                table.Add(1, 2, rowindex, rowindex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));
            }

            {//客户分类
                table.Add(0, 1, rowindex, rowindex + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], labelwidth));
                BuyerClassSelect = table.Add(1, 2, rowindex, rowindex += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), "BuyerClass_ID"));
            }

            {//授权往来客户
                table.Add(0, 1, rowindex, rowindex + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], labelwidth));
                // Head office uses the same multi-select link pattern as staff, with the same
                // long.Parse conversion of each selected value.
                table.Add(1, 2, rowindex, rowindex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));
            }

            {//显示字段
                // The label is top-aligned because the check-box list beside it can span more than
                // one row.
                table.Add(0, 1, rowindex, rowindex + 1, new SimpleLabel("显示字段", labelwidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
                ShowFieldList = new CheckBoxList();
                // Four columns with the eight items added below gives two rows of check boxes.
                ShowFieldList.RepeatColumns = 4;
                ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
                table.Add(1, 2, rowindex, rowindex += 1, ShowFieldList);
                // The prompt from the view's metadata is the visible text, and the field name is
                // the value that GetQueryDom passes to DQSelectColumn.Field.
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MonthOfBillDate"].Prompt, "MonthOfBillDate"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfBillDate"].Prompt, "DayOfBillDate"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            }

            {//显示格式
                table.Add(0, 1, rowindex, rowindex + 1, new SimpleLabel("显示格式", labelwidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
                ShowTypeList = new CheckBoxList();
                ShowTypeList.RepeatColumns = 4;
                ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
                table.Add(1, 2, rowindex, rowindex += 1, ShowTypeList);
                mQueryControls.Add("显示格式", ShowTypeList);
                mQueryControls.Add("显示字段", ShowFieldList);
                // The ListItem(string) constructor uses the text as the value as well, so these
                // items are identified by their captions.
                ListItem li1 = new ListItem("合并单元格");
                li1.Selected = false;
                ListItem li2 = new ListItem("分页");
                li2.Selected = true;
                ShowTypeList.Items.Add(li1);
                ShowTypeList.Items.Add(li2);
            }

        }

        protected override DQueryDom GetQueryDom()
        {
            // These parameters come from the display values of the choice boxes, so they reflect
            // the current selection on each postback.
            mQueryContainer.Parameters["GetDeptField"] = FendaVan.WPFFrameworks.DeptBill.GetDeptQueryField(DeptSelect.DisplayValue);
            mQueryContainer.Parameters["GetBuyerClassField"] = "BuyerClass_" + FendaVan.WPFFrameworks.TreeBaseInfo.GetQueryField(BuyerClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetZoneField"] = "Zone_" + FendaVan.WPFFrameworks.TreeBaseInfo.GetQueryField(ZoneSelect.DisplayValue);
            // A null result means the bound was left empty; it is then replaced by a fixed
            // far-past or far-future date so the range checks below still have both bounds.
            object mind = mQueryContainer.GetInput("MinBillDate");
            object maxd = mQueryContainer.GetInput("MaxBillDate");
            if (mind == null)
                mind = new DateTime(1900, 1, 1, 12, 00, 00);
            if (maxd == null)
                maxd = new DateTime(2079, 6, 6, 23, 00, 00);
            // The base query is first restricted by the department and staff organisation fields
            // before its columns are rebuilt.
            var query = base.GetQueryDom();
            query = AuthorizeUtil.AddOrganizationAuthorising(query, "Dept_Organization_ID", "Staff_Organization_ID");
            // Clearing the columns drops whatever the base query selected. Grouping then comes
            // only from the ticked fields: with none ticked there is no GROUP BY and the sums
            // collapse into one totals row.
            query.Columns.Clear();
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    // For example, ticking Dept_Name and Zone_Name adds both as columns and
                    // groups, giving one row per department and zone pair.
                    query.Columns.Add(DQSelectColumn.Field(item.Value));
                    query.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                }
            }
            {//零售核心金额：BillType==4
                // Rows outside the date range or of another bill type yield null inside the CASE,
                // and SUM skips nulls. A group with no matching rows therefore gets null for this
                // column rather than 0.
                var soreCore = DQSelectColumn.Create(DQExpression.Sum(
                        DQExpression.LogicCase(
                          DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(mind)),
                                          DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(maxd)),
                                          DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(4))),
                          DQExpression.Field("Money"),
                          DQExpression.Value(null))),
                   "零售");
                query.Columns.Add(soreCore);
                // IndexOf right after Add returns the column's position, so SumColumnsIndex
                // follows the order in which the sum columns are added.
                SumColumnsIndex.Add(query.Columns.IndexOf(soreCore));
            {//销售核心金额：BillType==1
                var SaleCore = DQSelectColumn.Create(DQExpression.Sum(
                        DQExpression.LogicCase(
                          DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(mind)),
                                          DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(maxd)),
                                          DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(1))),
                          DQExpression.Field("Money"),
                          DQExpression.Value(null))),
                   "销售");
                query.Columns.Add(SaleCore);
                SumColumnsIndex.Add(query.Columns.IndexOf(SaleCore));

                {//退货核心金额: BillType==2
                    var SaleBackCore = DQSelectColumn.Create(DQExpression.Sum(
                            DQExpression.LogicCase(
                              DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(mind)),
                                              DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(maxd)),
                                              DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(2))),
                              DQExpression.Field("Money"),
                              DQExpression.Value(null))),
                       "退货");
                    query.Columns.Add(SaleBackCore);
                    SumColumnsIndex.Add(query.Columns.IndexOf(SaleBackCore));

                    {//帐款调整核心金额：BillType==3
                        var  moneyadjustCore = DQSelectColumn.Create(DQExpression.Sum(
                                 DQExpression.LogicCase(
                                   DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(mind)),
                                                   DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(maxd)),
                                                   DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(3))),
                                   DQExpression.Field("Money"),
                                   DQExpression.Value(null))),
                            "冲账");
                        query.Columns.Add(moneyadjustCore);
                        SumColumnsIndex.Add(query.Columns.IndexOf(moneyadjustCore));

                        {//净销售 = 销售 + 退货 + 冲账 + 零售
                            // The condition accepts bill types 1 to 4 in one CASE. For a group
                            // whose sale, return, adjustment and retail sums are 100, 30, null and
                            // 50, this column gives 180. Types 6 and 7 are excluded.
                            var NetsaleCore = DQSelectColumn.Create(DQExpression.Sum(
                                    DQExpression.LogicCase(
                                      DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(mind)),
                                                      DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(maxd)),
                                                      DQCondition.Or(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(1)),
                                                              DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(2)),
                                                              DQCondition.EQ(DQExpression.Field("BillType"), DQExpression.Value(3)),
                                                              DQCondition.EQ(DQExpression.Field("BillType"), DQExpression.Value(4)))),
                                      DQExpression.Field("Money"),
                                      DQExpression.Value(null))),
                               "净销售");
                            query.Columns.Add(NetsaleCore);
                            SumColumnsIndex.Add(query.Columns.IndexOf(NetsaleCore));
                            {//帐扣费用核心金额: BillType==6
                                // Same conditional-sum pattern as above, restricted to BillType 6
                                // and added as its own column after the net total.
                                var InternalFeeCore = DQSelectColumn.Create(DQExpression.Sum(
                                           DQExpression.LogicCase(
                                             DQCondition.And(
                                                               DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(mind)),
                                                               DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(maxd)),
                                                               DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(6))),
                                                DQExpression.Field("Money"),
                                                DQExpression.Value(null))),
                                          "帐扣费用");
                                query.Columns.Add(InternalFeeCore);
                                SumColumnsIndex.Add(query.Columns.IndexOf(InternalFeeCore));


                                {//内部费用核心金额: BillType==7
                                    // Same conditional-sum pattern for BillType 7, the last sum
                                    // column, so it ends up last in SumColumnsIndex.
                                    var InternalExpenseCore = DQSelectColumn.Create(DQExpression.Sum(
                                              DQExpression.LogicCase(
                                                DQCondition.And(
                                                                  DQExpression.GreaterThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(mind)),
                                                                  DQExpression.LessThanOrEqual(DQExpression.Field("BillDate"), DQExpression.Value(maxd)),
                                                                  DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(7))),
                                                   DQExpression.Field("Money"),
                                                   DQExpression.Value(null))),
                                             "内部费用");
                                    query.Columns.Add(InternalExpenseCore);
                                    SumColumnsIndex.Add(query.Columns.IndexOf(InternalExpenseCore));

                                    // The head office organisation restriction is applied after
                                    // all columns are built, and the returned query replaces the
                                    // local reference.
                                    query = AuthorizeUtil.AddOrganizationAuthorising(query, "HeadOffice_Organization_ID");
                                    SaleAuthorizeUtil.AddBillDateAuthorising(query, "BillDate");
                                    // The grid is rebuilt on every query, so columns from an
                                    // earlier run with a different field selection do not remain.
                                    mResultGrid.Columns.Clear();
                                    CreateGridColumns(mResultGrid);
                                    return query;
                                }
                            }
                        }
                    }
                }
            }
            }
        }
    }
}
