/*
 * Builds the 经营汇总表 report page over WorkAnalyse_View. The query panel collects a date range,
 * multi-select organisation filters, a cost bill, a cost kind, a tax mode and the grouping fields
 * to show, and GetQueryDom turns these into one grouped query. GetQueryDom first stores the root
 * alias and a left join to WorkAnalyse_CostBillDetailSum_View in the alias and costView fields. It
 * then calls the column builders in a fixed order; apart from the grouping columns, each adds SUM
 * expressions keyed on BillType and the date conditions from GetDQExpression. When expense detail
 * is ticked, GetDistinctSubjectName runs a separate query first to find which BillType values get
 * their own columns. Ratio columns use NullIfZero denominators in SQL, the grid's DataFilter
 * re-types them as percentages, and only the amount columns are recorded in SumColumnsIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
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
using FendaVan.Web.Pages.Reports;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WPFFrameworks;
namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Keeps the controls built in AddQueryControls as fields, so GetQueryDom and the column
    /// builders can read the user's choices later.
    /// </summary>
    public class WorkAnalyse : ReportPageAuthorized<Sale.BO.Views.WorkAnalyse_View>
    {
        /// <summary>
        /// Cost bill picker. Its Value becomes the CostBill_ID used both in the cost join and in
        /// expCost, and an empty value switches expCost to a null comparison.
        /// </summary>
        private ChoiceBox chbCost;
        /// <summary>
        /// Alias of the joined cost summary view. It is assigned in GetQueryDom before any
        /// Create*Column method reads its Factoryprice, CostOfSales or CostOfExamine field.
        /// </summary>
        private JoinAlias costView;
        /// <summary>
        /// The department, zone and buyer class boxes are kept because their DisplayValue feeds
        /// both the container parameters and the tree depth of the matching grouping column.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// Grouping fields to show. Item values are view property names, except the tenth,
        /// CostDetail, which is read by position as Items[9] and switches on expense detail columns
        /// instead of adding a grouping.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// Display options matched by text: 合并单元格 sets row grouping and 分页 sets paging on the
        /// result grid.
        /// </summary>
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Cost kind. Its item values 1, 2 and 3 are matched in four switch statements, each of
        /// which picks the cost view field name.
        /// </summary>
        private DropDownList ddlCostBill; 
        /// <summary>
        /// Tax mode. Its item texts 含税 and 不含税 are looked up with FindByText in the ratio and
        /// profit builders, so renaming an item changes which branch runs.
        /// </summary>
        private DropDownList quota;
        /// <summary>
        /// Date range. GetDQExpression turns non-empty entries into Date conditions, and MaxInput
        /// also gives the cutoff for the ending balance.
        /// </summary>
        private DFDateInput MinInput;
        private DFDateInput MaxInput;
        /// <summary>
        /// Root source alias of the main dom, set in GetQueryDom. Every column builder qualifies
        /// its fields with it, so none of them may run before it is assigned.
        /// </summary>
        private JoinAlias alias;
        protected override string Caption
        {
            get { return "经营汇总表"; }
        }

        protected override string RoleName
        {
            // The role name is the caption with the 财务报表. prefix, so changing Caption changes
            // RoleName as well.
            get { return "财务报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Enabled before base.InitForm runs, so the flag is already in place during the base
            // form setup.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column. GetQueryDom clears the grid columns and calls this again on
            // every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Each pair of table.Add calls below puts a label in column 0 and its control in
            // column 1 on the current row, then advances row.
            var table = new TableLayoutPanel(2, 14);          
            var shopSelectColumn = new HLayoutPanel();
            var layout = new TableLayoutPanel(1, 1);
            // shopSelectColumn later holds the Buyer tree condition, laid out below the main
            // table.
            layout.Add(0, 1, 0, 1, shopSelectColumn);
            vPanel.Add(table);
            vPanel.Add(layout);

            // Label width passed to every label on the form.
            int width = 4;
            int row = 0;

            #region 
            MinInput = new DFDateInput();
            MaxInput = new DFDateInput()
            {
                DefaultTime = DateInputDefaultTime.EndOfDay
            };
            var panel = new Panel();
            panel.Controls.Add(MinInput);
            panel.Controls.Add(new LiteralControl("→"));
            panel.Controls.Add(MaxInput);
            table.Add(0, 1, row, row + 1, new SimpleLabel("日期", width));
            // The earlier row argument is read before row += 1 runs, so the panel spans rows 0 to
            // 1 and row moves on to 1. The later row = row + 1 arguments work the same way.
            table.Add(1, 2, row, row += 1, panel);

            #endregion
            //授权会计单位
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], width));
            // Each filter is a multi-select choice box linked into mQueryContainer under its field
            // name. The link is given long.Parse as its converter, so the selected keys must be
            // numeric text.
            var Account = QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部");
            table.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(Account, s => long.Parse(s)), "AccountingUnit_ID"));

            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[WorkAnalyse_View.Properties.Dept_ID], width));
            // The Dept, Zone and BuyerClass boxes are cast back to DFChoiceBox and kept in fields,
            // because GetQueryDom and AddSelectedColumns read their DisplayValue again. The staff
            // and head office boxes are not kept.
            DeptSelect = table.Add(1, 2, row, row = row + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[WorkAnalyse_View.Properties.Dept_ID], "授权部门"), s => long.Parse(s)), WorkAnalyse_View.Properties.Dept_ID));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[WorkAnalyse_View.Properties.Zone_ID], width));
            ZoneSelect = table.Add(1, 2, row, row = row + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[WorkAnalyse_View.Properties.Zone_ID], "地区全部"), s => long.Parse(s)), WorkAnalyse_View.Properties.Zone_ID));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[WorkAnalyse_View.Properties.Staff_ID], width));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[WorkAnalyse_View.Properties.Staff_ID], "授权员工"), s => long.Parse(s)), WorkAnalyse_View.Properties.Staff_ID));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[WorkAnalyse_View.Properties.BuyerClass_ID], width));
            BuyerClassSelect = table.Add(1, 2, row, row = row + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[WorkAnalyse_View.Properties.BuyerClass_ID], "客户分类全部"), s => long.Parse(s)), WorkAnalyse_View.Properties.BuyerClass_ID));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[WorkAnalyse_View.Properties.HeadOffice_ID], width));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[WorkAnalyse_View.Properties.HeadOffice_ID], "授权往来客户"), s => long.Parse(s)), WorkAnalyse_View.Properties.HeadOffice_ID));

            table.Add(0, 1, row, row + 1, new SimpleLabel("成本单选择", width));
            // Unlike the filters above, the cost bill box is not linked into mQueryContainer;
            // GetQueryDom reads its Value directly.
            chbCost = table.Add(1, 2, row, row = row + 1, new ChoiceBox("成本全部"));
            chbCost.EnableInputArgument = true;
            chbCost.EnableTopItem = true;
            chbCost.Width = Unit.Pixel(130);

            table.Add(0, 1, row, row + 1, new SimpleLabel("成本选择", width));
            // InitDropDownList and InitQuotaDropDownList create these lists and also store them in
            // ddlCostBill and quota, which the column builders read later.
            table.Add(1, 2, row, row=row + 1, InitDropDownList());
            table.Add(0, 1, row, row + 1, new SimpleLabel("经营指标", width));
            table.Add(1, 2, row, row = row + 1, InitQuotaDropDownList());
            // A Buyer classification tree condition, registered in the container under the key
            // $tree.
            mQueryContainer.Add(shopSelectColumn.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof (Buyer)), "添加购货客户分类条件")), "$tree");

            //第二部分
            row = row + 1;
            table.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, row, row = row + 1, ShowFieldList);
            // Each value is a WorkAnalyse_View property name, which AddSelectedColumns uses as a
            // group-by field and, for most items, as a select column.
            ShowFieldList.Items.Add(new ListItem("会计单位", WorkAnalyse_View.Properties.AccountingUnit_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.Dept_Name].Prompt, WorkAnalyse_View.Properties.Dept_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.Zone_Name].Prompt, WorkAnalyse_View.Properties.Zone_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.Staff_Name].Prompt, WorkAnalyse_View.Properties.Staff_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.BuyerClass_Name].Prompt, WorkAnalyse_View.Properties.BuyerClass_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.HeadOffice_Code].Prompt, WorkAnalyse_View.Properties.HeadOffice_Code));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.HeadOffice_Name].Prompt, WorkAnalyse_View.Properties.HeadOffice_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.Buyer_Code].Prompt, WorkAnalyse_View.Properties.Buyer_Code));          
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[WorkAnalyse_View.Properties.Buyer_Name].Prompt, WorkAnalyse_View.Properties.Buyer_Name));
            // Must stay the tenth item, because GetQueryDom tests Items[9] to decide whether to
            // add the expense detail columns.
            ShowFieldList.Items.Add(new ListItem("费用明细", "CostDetail"));


            table.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection =RepeatDirection.Horizontal;
            table.Add(1, 2, row, row = row + 1, ShowTypeList);
            // Both lists are also registered in mQueryControls under their captions.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段",ShowFieldList);
            // Merged cells start off and pagination starts on.
            var mergeCell = new ListItem("合并单元格") { Selected = false };
            var pagination = new ListItem("分页") { Selected = true };
            ShowTypeList.Items.Add(mergeCell);
            ShowTypeList.Items.Add(pagination);
        }

        protected override DQueryDom GetQueryDom()
        {
            // The three tree filters' display values are written into the container as parameters
            // before either dom is built from it.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            IDQSelectColumn col = null;
            // base.GetQueryDom is called twice. dom becomes the report query, and expenseDom is
            // used only by GetDistinctSubjectName to find the BillType values for the expense
            // columns.
            DQueryDom dom = base.GetQueryDom();
            DQueryDom expenseDom = base.GetQueryDom();
            // Must be assigned here, before any Add* method runs, since they all build field
            // references on alias.
            alias = dom.From.RootSource.Alias;
            // The date conditions. The array is empty when both inputs are empty, and
            // GetDQExpression throws if a filled-in date is invalid.
            IDQExpression[] expressions = GetDQExpression();
            List<IDQExpression> expCost = new List<IDQExpression>();
            var costID = chbCost.Value;

            // A new cost view alias is created on each query and kept in costView for the
            // Create*Column methods.
            costView = new JoinAlias(typeof(WorkAnalyse_CostBillDetailSum_View));

            // The left join keeps every report row. Rows with no matching cost row for this
            // Goods_ID and cost bill keep their sales figures and get NULL cost fields.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(costView), DQCondition.And(
                DQCondition.EQ(alias, "Goods_ID", costView, "Goods_ID"),
                DQCondition.EQ(costView, "CostBill_ID", costID)));
            // expCost repeats the cost bill filter as a row condition inside the cost expressions.
            // When no cost bill is chosen, it compares CostBill_ID with a null value instead.
            if (!string.IsNullOrEmpty(costID))
            {
                expCost.Add(DQExpression.EQ(DQExpression.Field(costView, "CostBill_ID"), DQExpression.Value(costID)));
            }
            else
            {
                expCost.Add(DQExpression.EQ(DQExpression.Field(costView, "CostBill_ID"), DQExpression.Value(null)));
            }

            // Grouping columns are added first, so they lead the result, and both doms are grouped
            // by the same ticked fields.
            AddSelectedColumns(dom, expenseDom);
            #region dom添加列
            // The builders run in this order, which sets the left-to-right column order and the
            // positions recorded in SumColumnsIndex. col stays null here, because each builder
            // receives it by value.
            AddSaleColumns(dom, col, expressions);
            //查询往来余额要求的条件
            AddCurrentColumns(col, dom, expressions);
            AddCostColumns(dom, col, expressions, expCost.ToArray());
            // Items[9] is the CostDetail entry. The expense detail step runs its own database
            // query, so it happens only when that entry is ticked.
            if (ShowFieldList.Items[9].Selected)
            {
                //费用明细
                AddExpenseColumns(dom, expenseDom, col, expenseDom.From.RootSource.Alias, expressions);
            }
            AddSumExpenseColumns(dom, col, expressions);
            AddSumCostAndExpenseColumn(dom, col, expressions, expCost.ToArray());
            AddTargetColumns(dom, col, expressions, expCost.ToArray());
            #endregion
            // AddOrganizationAuthorising returns the dom to use, so its result replaces dom;
            // AddBillDateAuthorising is then applied to that dom on the Date field.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Buyer_Organization_ID", "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID", "Staff_Organization_ID", "Dept_Organization_ID");
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "Date");

            // The columns are rebuilt on every query, so the grid reflects the columns of the dom
            // built above.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Both options are looked up by caption, so these texts must match the items created
            // in AddQueryControls.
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

        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            // The delegate walks every cell of the result table by row and column index, and
            // changes only the cells in the four ratio columns.
            mResultGrid.DataFilter = tbl =>
            {
                var count = tbl.Columns.Count;
                Money<金额>? money;
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    var row = tbl.Rows[i];
                    for (int j = 0; j < count; j++)
                    {
                        // Ratio columns come back as Money<金额>. Each non-null value is re-wrapped
                        // as Money<百分数> with the same number, so a gross margin of 0.4 keeps the
                        // value 0.4 under the percentage type.
                        if ("经营指标|毛利率" == tbl.Columns[j].Name)
                        {
                            money = (Money<金额>?)row[j];
                            if (money != null)
                                row[j] = (Money<百分数>)money.Value.Value;
                        }
                        if ("经营指标|销售费用率" == tbl.Columns[j].Name)
                        {
                            money = (Money<金额>?)row[j];
                            if (money != null)
                                row[j] = (Money<百分数>)money.Value.Value;
                        }
                        if ("经营指标|回款费用率" == tbl.Columns[j].Name)
                        {
                            money = (Money<金额>?)row[j];
                            if (money != null)
                                row[j] = (Money<百分数>)money.Value.Value;
                        }
                        // Names are compared against the full caption, including the 经营指标| prefix
                        // used when the ratio columns were created.
                        if ("经营指标|净利润率" == tbl.Columns[j].Name)
                        {
                            money = (Money<金额>?)row[j];
                            if (money != null)
                                row[j] = (Money<百分数>)money.Value.Value;
                        }
                    }
                }
            };
        }

        private void AddSelectedColumns(DQueryDom dom, DQueryDom expenseDom)
        {
            // For each ticked field except CostDetail, expenseDom is grouped by the plain field
            // name, so the expense lookup is broken down the same way as the report.
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected && item.Value != "CostDetail")
                {
                    expenseDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                    switch (item.Value)
                    {
                        case WorkAnalyse_View.Properties.Dept_Name:
                            // Dept, Zone and BuyerClass go through Util.AddTreeColumn, with a
                            // depth from GetDepth based on the filter's DisplayValue, instead of a
                            // plain select and group-by.
                            Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue));
                            break;
                        case WorkAnalyse_View.Properties.Zone_Name:
                            Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue));
                            break;
                        case WorkAnalyse_View.Properties.BuyerClass_Name:
                            Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue));
                            break;
                        default:
                            // Other fields are selected from the root alias and grouped on the
                            // same expression, so each result row is one combination of the ticked
                            // fields.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value, alias));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(alias, item.Value));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// col arrives as null and is reassigned here as a scratch variable. Because it is passed
        /// by value, the caller's variable stays null.
        /// </summary>
        private void AddSaleColumns(DQueryDom dom, IDQSelectColumn col,IDQExpression[] expressions)
        {

            // One column per sales BillType. A row adds its Money only when its BillType matches
            // and the date conditions hold; otherwise it yields NULL, which SUM skips. Captions
            // become 销售|<type>.
            string[] columnNames = new string[] { "销售发货", "销售退货", "冲帐" };
            foreach (string item in columnNames)
            {
                col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.EQ(alias, "BillType", item), DQCondition.And(expressions)),
                    DQExpression.Field(alias, "Money"),
                    DQExpression.NULL)
                    ), "销售|" + item);
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }

            // Net sales adds up the Money of all three sales types under the same date conditions.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
              DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
              DQExpression.Field(alias, "Money"),
              DQExpression.NULL)
              ), "销售|净销售额");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            // The tax-exclusive amount covers 销售发货 and 销售退货 only. Each row's Money is divided by 1
            // + TaxRate, with a missing rate taken as 0; Money 113 at TaxRate 0.13 gives 113 /
            // 1.13 = 100.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Divide(DQExpression.LogicCase(
              DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
              DQExpression.Field(alias, "Money"),
              DQExpression.NULL), DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0))
))), "销售|不含税额");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            // Three-type sales amount per row, reused as the minuend of the tax column.
            var expression = DQExpression.LogicCase(
              DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
              DQExpression.Field(alias, "Money"),
              DQExpression.NULL);
            // Tax per row is the three-type amount minus the tax-exclusive amount: the 113 at 0.13
            // row gives 113 − 100 = 13, and a row with no TaxRate gives 0.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(expression, DQExpression.Divide(DQExpression.LogicCase(
              DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
              DQExpression.Field(alias, "Money"),
              DQExpression.NULL), DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0))
))
)), "销售|税额");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }
        private void AddCurrentColumns(IDQSelectColumn col, DQueryDom dom, IDQExpression[] expressions)
        {
            // The whole method is skipped when the ShowFieldList item whose text is 购货客户 is
            // ticked. FindByText compares against item texts, which for most items are field
            // prompts.
            if (ShowFieldList.Items.FindByText("购货客户").Selected)
            {
                return;
            }
            //本期收款

            var tempRecvExpression = DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "收款单"), DQCondition.And(expressions)),
                                              DQExpression.Field(alias, "Money"),
                                              DQExpression.Value(0)), DQExpression.Value(0));

            // 本期收款 per row is 收款单 Money minus 退款单 Money, each counted within the dates and 0
            // otherwise, summed per group; receipts of 600 and a refund of 50 give 550.
            col = DQSelectColumn.Create(DQExpression.Sum(
                DQExpression.Subtract(tempRecvExpression,DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "退款单"), DQCondition.And(expressions)),
                                              DQExpression.Field(alias, "Money"),
                                              DQExpression.Value(0)),DQExpression.Value(0)))),"本期收款");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            

            //期末往来余额 = 期初往来余额(当前日期之前的余额)+本期发生
            DateTime maxTime;
            // With no end date, the fixed cutoff date written here is used, so every row up to it
            // counts.
            if (MaxInput.IsEmpty)
            {
                maxTime = new DateTime(2079, 6, 6, 23, 0, 0);
            }
            else
            {
                maxTime = MaxInput.Date;
            }
            // The balance tests only Date <= cutoff and not the start date, so it covers all rows
            // up to the end date.
            IDQExpression dateEx = DQCondition.LessThanOrEqual(alias, "Date", maxTime);
            // Adds the Money of 销售发货, 销售退货, 冲帐 and 退款单 rows; the next steps subtract 收款单 and then
            // 其他冲帐单 Money. IfNull keeps a failed case at 0 so the subtractions stay numeric.
            IDQExpression tempEndRemainExpre = DQExpression.IfNull(
                DQExpression.LogicCase(
                    DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐"), DQCondition.EQ(alias, "BillType", "退款单")), dateEx),
                    DQExpression.Field(alias, "Money"),
                    DQExpression.Value(0)
                    ), DQExpression.Value(0));
            IDQExpression temp2EndRemainExpre = DQExpression.Subtract(tempEndRemainExpre,
                                                                      DQExpression.IfNull(DQExpression.LogicCase(
                                                                          DQCondition.And(DQCondition.EQ(alias, "BillType", "收款单"), dateEx),
                                                                          DQExpression.Field(alias, "Money"),
                                                                          DQExpression.Value(0)), DQExpression.Value(0)));
            // Example: sales 1000, refund 50, receipt 600 and other offset 100 give 1000 + 50 −
            // 600 − 100 = 350 as 期末往来余额.
            col = DQSelectColumn.Create(DQExpression.Sum(
                DQExpression.Subtract(temp2EndRemainExpre,

                                      DQExpression.IfNull(DQExpression.LogicCase(
                                          DQCondition.And(DQCondition.EQ(alias, "BillType", "其他冲帐单"), dateEx),
                                          DQExpression.Field(alias, "Money"),
                                          DQExpression.Value(0)), DQExpression.Value(0))
                    )), "期末往来余额");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }
        //成本选择
        private void AddCostColumns(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,IDQExpression[] expCost)
        {
            // Maps the selected cost kind to a cost view field name. A DropDownList holds a single
            // selection, so normally one 销售成本 column is added.
            foreach (ListItem item in ddlCostBill.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            //销售成本=当前的成本数量*viewCost.制造成本
                            CreateCostColumn("Factoryprice",dom,col,expressions,expCost);
                            break;
                        case "2":
                           CreateCostColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            CreateCostColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }
        #region 费用明细
        private void AddExpenseColumns(DQueryDom dom, DQueryDom expenseDom, IDQSelectColumn col, JoinAlias expenseAlias, IDQExpression[] expressions)
        {
            // Subject names come from a separate query. The list holds the raw reader values, and
            // an empty name is captioned (空).
            ArrayList subjectNames = GetDistinctSubjectName(expenseDom, expressions);
            foreach (object item in subjectNames)
            {
                string itemName = item.ToString().Length != 0 ? item.ToString() : "(空)";
                // Each subject column sums Money, with NULL Money taken as 0, for rows of that
                // BillType within the dates. Rows of other types yield NULL from the case, which
                // SUM skips.
                col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(DQExpression.EQ(DQExpression.Field(alias,"BillType"), DQExpression.Value(item)), DQCondition.And(expressions)), DQExpression.IfNull(DQExpression.Field(alias,"Money"),DQExpression.Value(0)))), "费用|" + itemName);
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
        }
        //费用合计
        private void AddSumExpenseColumns(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions)
        {
            // 费用合计 sums Money for 销售发货, 销售退货, 冲帐, 收款单, 其他冲帐单 and 退款单 within the dates. The same
            // six-type sum reappears in the expense ratios, the cost plus expense total and net
            // profit.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(
                    DQCondition.InEQ(alias,"BillType","销售发货","销售退货","冲帐","收款单","其他冲帐单","退款单"),
                    DQCondition.And(expressions)),DQExpression.Field(alias,"Money"),DQExpression.NULL)),"费用合计");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }
        #endregion
        //成本及费用合计
        private void AddSumCostAndExpenseColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,IDQExpression[] expCost)
        {
            // The same cost kind dispatch as AddCostColumns, feeding 成本及费用合计 instead.
            foreach (ListItem item in ddlCostBill.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            //销售成本=当前的成本数量*viewCost.制造成本
                            CreateSumCostAndExpenseColumn("Factoryprice", dom, col, expressions, expCost);
                            break;
                        case "2": 
                            CreateSumCostAndExpenseColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            CreateSumCostAndExpenseColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }
        #region 经营指标
        private void AddTargetColumns(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,IDQExpression[] expCost)
        {
            // The call order fixes the column order: gross profit, sales expense rate, collection
            // expense rate, then net profit.
            AddGrossProfit(dom,col,expressions,expCost);
            AddSaleCostColumn(dom,col,expressions);
            AddGatheringCostColumn(dom, col, expressions);
            AddNetColumn(dom,col,expressions,expCost);
        }
        private void AddGrossProfit(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,IDQExpression[] expCost)
        {
            // The gross margin and gross profit columns use the cost field picked by the selected
            // cost kind.
            foreach (ListItem item in ddlCostBill.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            //毛利率=（销售额-成本）/销售额
                            CreateGrossProfitColumn("Factoryprice", dom, col, expressions, expCost);
                            break;
                        case "2":
                            CreateGrossProfitColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            CreateGrossProfitColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }
        private void AddSaleCostColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions)
        {
            //销售费用率=费用合计/净销售额
            if (quota.Items.FindByText("含税").Selected)
            {

                // 含税 ratio: the six-type sum divided by net sales. NullIfZero turns a zero
                // denominator into NULL, so the ratio becomes NULL instead of failing; 50 / 1000
                // gives 0.05.
                var expression = DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(
                        DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"),
                        DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL));
                col = DQSelectColumn.Create(
                 DQExpression.Divide(expression,
                 DQExpression.NullIfZero(
                 DQExpression.Sum(
                        DQExpression.LogicCase(DQCondition.And(
                        DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")),
                        DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL))))

                    , "经营指标|销售费用率");
                // Ratio columns are not added to SumColumnsIndex.
                dom.Columns.Add(col);
            }
            else if (quota.Items.FindByText("不含税").Selected)
            {
                // 不含税 ratio: same numerator, but the denominator is the tax-exclusive sales of
                // 销售发货 and 销售退货, as in 销售|不含税额. When neither text is selected, no column is added.
                var expr = DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(
                        DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"),
                        DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL));

                col = DQSelectColumn.Create(
 DQExpression.Divide(expr,
 DQExpression.NullIfZero(
 DQExpression.Sum(
        DQExpression.Divide(DQExpression.LogicCase(DQCondition.And(
        DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")),
        DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL),
        DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0)))))))
                    , "经营指标|销售费用率");

                dom.Columns.Add(col);
            }
        }
        //回款费用率 = 费用合计/回款金额
        private void AddGatheringCostColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions)
        {
            // Uses the same skip condition as AddCurrentColumns, so this ratio and 本期收款 appear or
            // disappear together.
            if (ShowFieldList.Items.FindByText("购货客户").Selected)
            {
                return;
            }
            var expr = DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(
                DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"),
                DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.NULL));

            var tempRecvExpression  =  DQExpression.IfNull(DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "收款单"), DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0));
            // 回款费用率 is the six-type sum divided by NullIfZero of net receipts (收款单 minus 退款单). For
            // example 50 / (600 − 100) = 0.1, and the result is NULL when net receipts are zero.
            col = DQSelectColumn.Create(DQExpression.Divide(
                expr,
                 DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Subtract(tempRecvExpression,
                      DQExpression.IfNull(
                      DQExpression.LogicCase(DQCondition.And(DQCondition.EQ(alias, "BillType", "退款单"), DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.Value(0))
                      , DQExpression.Value(0)))))

                    ), "经营指标|回款费用率");
            dom.Columns.Add(col);
        }
        private void AddNetColumn(DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,IDQExpression[] expCost)
        {
            // The same dispatch again, for the net profit columns.
            foreach (ListItem item in ddlCostBill.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "1":
                            CreateNetColumn("Factoryprice", dom, col, expressions, expCost);
                            break;
                        case "2":
                            CreateNetColumn("CostOfSales", dom, col, expressions, expCost);
                            break;
                        case "3":
                            CreateNetColumn("CostOfExamine", dom, col, expressions, expCost);
                            break;
                    }
                }
            }
        }
        #endregion
        //成本单选择框
        private DropDownList InitDropDownList()
        {
            // Values 1, 2 and 3 pair with Factoryprice, CostOfSales and CostOfExamine in the
            // switch statements.
            ddlCostBill = new DropDownList();
            ddlCostBill.Items.Add(new ListItem("制造成本", "1"));
            ddlCostBill.Items.Add(new ListItem("销售成本", "2"));
            ddlCostBill.Items.Add(new ListItem("考核成本", "3"));
            return ddlCostBill;
        }
        //经营指标:含税，不含税
        private DropDownList InitQuotaDropDownList()
        {
            // The builders look these items up by their texts, not by their values.
            quota = new DropDownList();
            quota.Items.Add(new ListItem("含税", "1"));
            quota.Items.Add(new ListItem("不含税", "2"));
            return quota;
        }

        private ArrayList GetDistinctSubjectName(DQueryDom expenseDom, IDQExpression[] expressions)
        {
            ArrayList list = new ArrayList();
            // BillType and Sum(Money) become the first two columns, read below as reader[0] and
            // reader[1]. Grouping by BillType on top of the ticked fields gives one row per field
            // combination and type.
            expenseDom.Columns.Add(DQSelectColumn.Field("BillType"));
            expenseDom.Columns.Add(DQSelectColumn.Sum("Money", "Money"));
            expenseDom.GroupBy.Expressions.Add(DQExpression.Field("BillType"));

            // Limits the query to the six types and rebuilds the date conditions by calling
            // GetDQExpression again.
            expenseDom.Where.Conditions.Add(DQCondition.And(DQCondition.InEQ("BillType","销售发货","销售退货","冲帐","收款单","其他冲帐单","退款单"),DQCondition.And(GetDQExpression())));
            // Authorisation here covers three organization fields, against five on the main dom.
            expenseDom = AuthorizeUtil.AddOrganizationAuthorising(expenseDom, "Buyer_Organization_ID", "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID");
            // The query runs right away in its own session, before the main dom is executed.
            using (IDmoSession session = Dmo.NewSession())
            {
                using (IDQDataReader reader = session.ExecuteReader(expenseDom))
                {
                    while (reader.Read())
                    {
                        // A type is added the first time it shows up with a non-zero sum, and
                        // later rows of the same type are skipped. A type whose sums are zero in
                        // every group gets no column, while 收款单 with sums 0 then 200 is added on
                        // its second row.
                        if (!list.Contains(reader[0]))
                        {
                            if (!Convert.ToDecimal(reader[1]).Equals(new Decimal(0)))
                            {
                                list.Add(reader[0]);
                            }
                        }
                    }
                }
            }
            return list;
        }

        private IDQExpression[] GetDQExpression()
        {
            List<IDQExpression> result = new List<IDQExpression>();
            // Empty inputs add no condition. A filled-in but invalid date throws with the message
            // 请输入正确日期.
            if (!MinInput.IsEmpty)
            {
                if (!MinInput.IsValid)
                {
                    throw new ApplicationException("请输入正确日期！");
                }
                // Lower bound, inclusive, on the unqualified Date field.
                result.Add(DQExpression.GreaterThanOrEqual(DQExpression.Field("Date"), DQExpression.Value(MinInput.Date)));
            }
            if (!MaxInput.IsEmpty)
            {
                if (!MaxInput.IsValid)
                {
                    throw new ApplicationException("请输入正确日期！");
                }
                // Upper bound, also inclusive.
                result.Add(DQExpression.LessThanOrEqual(DQExpression.Field("Date"), DQExpression.Value(MaxInput.Date)));
            }

            // Returns zero, one or two conditions, which callers wrap in DQCondition.And.
            return result.ToArray();

        }

        private void CreateCostColumn(string costType, DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            // 销售成本 sums unit cost from the cost view times MainUnitNum for 销售发货, 销售退货 and 冲帐 rows
            // that pass the date and cost bill conditions; cost 8 × 10 units gives 80. The caption
            // is the same for all three cost kinds.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions),DQCondition.And(expCost)),
                DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum")))), "销售成本");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }

        private void CreateSumCostAndExpenseColumn(string costType, DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {
            // Cost part per row, or 0 when the case fails or the join found no cost.
            var expression = DQExpression.IfNull(DQExpression.LogicCase(
                            DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                            DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum"))),
                            DQExpression.Value(0));
            
            // Adds the six-type Money (0 otherwise) to the cost on each row, then sums. A 销售发货 row
            // with Money 113 and cost 80 gives 193, and a 收款单 row of 200 gives 200.
            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Add(expression,DQExpression.IfNull(
                DQExpression.LogicCase(DQCondition.And(
                    DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"),
                    DQCondition.And(expressions)), DQExpression.Field(alias, "Money"), DQExpression.Value(0)), DQExpression.Value(0)))), "成本及费用合计");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }
        private void CreateGrossProfitColumn(string costType,DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions,IDQExpression[] expCost)
        {
            // 含税: exp is the three-type Money or 0, and exp2 sums exp minus cost. 毛利率 = exp2 /
            // NullIfZero(net sales), so sales of 1000 with cost 600 give 400 / 1000 = 0.4.
            if (quota.Items.FindByText("含税").Selected)
            {
                var exp = DQExpression.IfNull(DQExpression.LogicCase(
                        DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                        DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Value(0));
                var exp2 = DQExpression.Sum(DQExpression.Subtract(exp, DQExpression.IfNull
                                                        (DQExpression.LogicCase(
                                                                  DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                                                                  DQExpression.Multiply(
                                                                      DQExpression.Field(costView, costType),
                                                                      DQExpression.Field(alias, "MainUnitNum"))
                                                              ), DQExpression.Value(0))));
                col = DQSelectColumn.Create(
                   DQExpression.Divide(exp2
                   , DQExpression.NullIfZero
                         (DQExpression.Sum(
                         DQExpression.LogicCase(
                           DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                           DQExpression.Field(alias, "Money"),
                           DQExpression.NULL))))
                                   , "经营指标|毛利率");
                dom.Columns.Add(col);
                // vv rebuilds the same cost term, so 毛利润 equals the numerator of 毛利率. Only the
                // profit amount goes into SumColumnsIndex.
                var vv = DQExpression.IfNull
                                  (DQExpression.LogicCase(
                                      DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                                      DQExpression.Multiply(
                                          DQExpression.Field(costView, costType),
                                          DQExpression.Field(alias, "MainUnitNum"))
                                      ), DQExpression.Value(0))
                             ;
                var v2 = DQExpression.Sum(DQExpression.Subtract(exp, vv));
                col = DQSelectColumn.Create(v2
                                          , "经营指标|毛利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
            else if (quota.Items.FindByText("不含税").Selected)
            {
                // 不含税: the sales side is Money / (1 + TaxRate) for 销售发货 and 销售退货 only, while the
                // cost subtracted still includes 冲帐 rows. Money 1130 at 0.13 gives 1000; with cost
                // 600, the margin is 400 / 1000 = 0.4.
                var expt = DQExpression.IfNull(
                                              DQExpression.Divide(DQExpression.LogicCase(
                                                   DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                                                   DQExpression.Field(alias, "Money"),
                                                   DQExpression.NULL),
                                          DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0))))
                                          , DQExpression.Value(0));
                var exp2 = DQExpression.Sum(DQExpression.Subtract(expt, DQExpression.IfNull(DQExpression.LogicCase(
                        DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                        DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum"))),
                      DQExpression.Value(0))));
                col = DQSelectColumn.Create(
                   DQExpression.Divide(
                   exp2,
                   DQExpression.NullIfZero(
                   DQExpression.Sum(
                   DQExpression.Divide(DQExpression.LogicCase(
                           DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                           DQExpression.Field(alias, "Money"),
                           DQExpression.NULL),
                      DQExpression.Add(DQExpression.Value(1),
                  DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0)))))))
                               , "经营指标|毛利率");
                dom.Columns.Add(col);
                // 毛利润 repeats exp2's expression as a separate amount column.
                var v2 = DQExpression.Sum(DQExpression.Subtract(expt, DQExpression.IfNull(DQExpression.LogicCase(
                        DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                        DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum"))),
                      DQExpression.Value(0))));
                col = DQSelectColumn.Create(v2
                                          , "经营指标|毛利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
            
        }
        private void CreateNetColumn(string costType, DQueryDom dom, IDQSelectColumn col, IDQExpression[] expressions, IDQExpression[] expCost)
        {

            // 含税, per row: three-type Money minus cost minus six-type Money, each 0 when its case
            // fails, then summed. A 收款单 row of 200 adds 0 − 0 − 200 = −200. 净利润率 divides this sum
            // by NullIfZero(net sales).
            if (quota.Items.FindByText("含税").Selected)
            {
                var exp = DQExpression.IfNull(DQExpression.LogicCase(
                        DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                        DQExpression.Field(alias, "Money"), DQExpression.NULL), DQExpression.Value(0));
                var exp2 = DQExpression.Subtract(exp, DQExpression.IfNull
                                                                   (DQExpression.LogicCase(
                                                                       DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                                                                       DQExpression.Multiply(
                                                                           DQExpression.Field(costView, costType),
                                                                           DQExpression.Field(alias, "MainUnitNum"))),
                                                                     DQExpression.Value(0)));
                var exp3 = DQExpression.Sum(
                    DQExpression.Subtract(exp2, DQExpression.IfNull
                        (DQExpression.LogicCase(
                            DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"), DQCondition.And(expressions)),
                            DQExpression.Field(alias, "Money"),
                            DQExpression.Value(0)
                            ), DQExpression.Value(0)
                                    ))
                    );
                col = DQSelectColumn.Create(DQExpression.Divide(
                    exp3
                   , DQExpression.NullIfZero(DQExpression.Sum(
                     DQExpression.LogicCase(
                       DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions)),
                       DQExpression.Field(alias, "Money"),
                       DQExpression.NULL))))
                                       , "经营指标|净利润率");
                dom.Columns.Add(col);
                
                // v1 and v2 rebuild exp2 and exp3, so 净利润 equals the numerator of 净利润率.
                var v1 = DQExpression.Subtract(exp, DQExpression.IfNull
                                  (DQExpression.LogicCase(
                                      DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                                      DQExpression.Multiply(
                                          DQExpression.Field(costView, costType),
                                          DQExpression.Field(alias, "MainUnitNum"))
                                      ), DQExpression.Value(0)));

                var v2 = DQExpression.Sum(DQExpression.Subtract(v1, DQExpression.IfNull
                        (DQExpression.LogicCase(
                            DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"), DQCondition.And(expressions)),
                            DQExpression.Field(alias, "Money"),
                            DQExpression.Value(0)              ), DQExpression.Value(0)
                                    )));
                col = DQSelectColumn.Create(v2
                                          , "经营指标|净利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
            else if (quota.Items.FindByText("不含税").Selected)
            {
                // 不含税: exp3 and exp5 are the same tax-exclusive sales term, and exp2 and exp6 the
                // same sales minus cost term. exp4 feeds the ratio and exp6 the 净利润 amount.
                var exp3 = DQExpression.IfNull(
                                              DQExpression.Divide(DQExpression.LogicCase(
                                                   DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                                                   DQExpression.Field(alias, "Money"),
                                                   DQExpression.NULL),
                                          DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0))))
                                          , DQExpression.Value(0));
                var exp2 = DQExpression.Subtract(exp3, DQExpression.IfNull(DQExpression.LogicCase(
                        DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                        DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum"))),
                      DQExpression.Value(0)));
                var exp5 = DQExpression.IfNull(
                                             DQExpression.Divide(DQExpression.LogicCase(
                                                  DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                                                  DQExpression.Field(alias, "Money"),
                                                  DQExpression.NULL),
                                         DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0))))
                                         , DQExpression.Value(0));
                var exp6 = DQExpression.Subtract(exp5, DQExpression.IfNull(DQExpression.LogicCase(
                        DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货"), DQCondition.EQ(alias, "BillType", "冲帐")), DQCondition.And(expressions), DQCondition.And(expCost)),
                        DQExpression.Multiply(DQExpression.Field(costView, costType), DQExpression.Field(alias, "MainUnitNum"))),
                      DQExpression.Value(0)));
                var exp4 = DQExpression.Sum(DQExpression.Subtract(exp2, DQExpression.IfNull(
                         DQExpression.LogicCase(DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"), DQCondition.And(expressions)),
                              DQExpression.Field(alias,"Money"),
                             DQExpression.Value(0))
                             ,DQExpression.Value(0))));
                // The denominator is the tax-exclusive sales of 销售发货 and 销售退货, guarded by
                // NullIfZero.
                col = DQSelectColumn.Create(DQExpression.Divide(
                    exp4,
                    DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Divide(DQExpression.LogicCase(
                          DQCondition.And(DQCondition.Or(DQCondition.EQ(alias, "BillType", "销售发货"), DQCondition.EQ(alias, "BillType", "销售退货")), DQCondition.And(expressions)),
                          DQExpression.Field(alias, "Money"),
                          DQExpression.NULL),
                      DQExpression.Add(DQExpression.Value(1), DQExpression.IfNull(DQExpression.Field(alias, "TaxRate"), DQExpression.Value(0)))))))
                                       , "经营指标|净利润率");
                dom.Columns.Add(col);
                // The net profit amount is the per-row exp6 minus the six-type Money, summed, and
                // it is the only column of this branch recorded in SumColumnsIndex.
                col = DQSelectColumn.Create(DQExpression.Sum(
                    DQExpression.Subtract(exp6, DQExpression.IfNull(
                         DQExpression.LogicCase(DQCondition.And(DQCondition.InEQ(alias, "BillType", "销售发货", "销售退货", "冲帐", "收款单", "其他冲帐单", "退款单"), DQCondition.And(expressions)),
                              DQExpression.Field(alias,"Money"),
                             DQExpression.Value(0))
                             ,DQExpression.Value(0)))), "经营指标|净利润");
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
            }
        }
    }
}
