/*
 * Builds a query page that sums invoice current-account rows into an opening balance, period
 * debit, period credit and closing balance, grouped by whichever descriptive fields the user
 * checks. AddQueryControls lays out the filter controls and registers them with the query
 * container; GetQueryDom later reads those same controls and inputs. GetQueryDom starts from the
 * base query, replaces its select list with the chosen grouping columns and four conditional sums,
 * and applies organization and bill-date authorization. It also records where the sum columns sit
 * in SumColumnsIndex and rebuilds the result grid to match the new column set.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;


namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page over InvoiceCurrentAccount_Union_View; the base class supplies the query
    /// container, field info, result grid and the GetQueryDom pipeline that this class overrides.
    /// </summary>
    public class InvoiceCurrentAccountGatherReport : ReportPageAuthorized<InvoiceCurrentAccount_Union_View>
    {
        #region 控件

        /// <summary>
        /// 部门下拉框
        /// </summary>
        DFChoiceBox DeptSelect;

        /// <summary>
        /// 客户分类下拉框
        /// </summary>
        DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// 地区下拉框
        /// </summary>
        DFChoiceBox ZoneSelect;

        /// <summary>
        /// Checked items name the fields to group and show; GetQueryDom switches on each item's
        /// Value, so values must stay equal to view field names.
        /// </summary>
        CheckBoxList ShowFieldList;
        /// <summary>
        /// Holds the two display toggles, looked up by their text in GetQueryDom, so item texts
        /// must match those lookups.
        /// </summary>
        CheckBoxList ShowTypeList;

        #endregion

        /// <summary>
        ///查询标题
        /// </summary>
        protected override string Caption
        {
            // The caption text is also the last part of RoleName.
            get
            {
                return "发票往来明细帐汇总";
            }
        }

        /// <summary>
        /// 菜单权限
        /// </summary>           
        protected override string RoleName
        {
            // The permission key is built from the caption, so changing Caption also changes which
            // role grants access.
            get
            {
                return "发票管理报表." + this.Caption;
            }
        }

        /// <summary>
        /// The export flag is set before calling base.InitForm, so it already holds whatever the
        /// base method does with it.
        /// </summary>
        protected override void InitForm(HtmlForm form)
        {
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column lets the grid show whatever columns the query returns, which
            // vary with the checked fields.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Two layout columns (label, control) and eleven rows; the code below fills the first
            // ten rows.
            TableLayoutPanel panel = new TableLayoutPanel(2, 11);
            vPanel.Add(panel);

            // Each label is placed at index and its control at index++, so a pair shares a row and
            // the next pair moves down; for example the date pair takes row 0 and the accounting
            // unit pair row 1.
            int index = 0;
            int dfLabelWidth = 4;

            #region 查询条件控件 日期段 会计单位 部门 地区 员工 客户分类 往来客户 税票信息 显示字段 显示格式

            panel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Date_FIELD],dfLabelWidth));
            // Registers the inputs "minDate" and "maxDate", which GetQueryDom reads by those names
            // to build the period sums.
            panel.Add(1, 2, index, index++ + 1, QueryCreator.DateRange(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Date_FIELD], mQueryContainer, "minDate", "maxDate"));           
            panel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.AccountingUnit_ID_FIELD], dfLabelWidth));
            // Single-choice accounting unit filter; GetQueryDom reads it back to add a per-unit
            // test inside every sum.
            panel.Add(1, 2, index, index++ + 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.AccountingUnit_ID_FIELD], "授权会计单位全部"), InvoiceCurrentAccount_Union_View.AccountingUnit_ID_FIELD));  
            panel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Dept_ID_FIELD], dfLabelWidth));
            // Multi-select link whose selected values are turned into longs with long.Parse; the
            // box is kept in a field because GetQueryDom needs its DisplayValue for the tree
            // column depth.
            DeptSelect = panel.Add(1, 2, index,index++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Dept_ID_FIELD], "授权部门"), s => long.Parse(s)), InvoiceCurrentAccount_Union_View.Dept_ID_FIELD));
            panel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Zone_ID_FIELD], dfLabelWidth));
            // Kept in ZoneSelect for the same reason as DeptSelect.
            ZoneSelect = panel.Add(1, 2, index, index++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Zone_ID_FIELD], "地区全部"), s => long.Parse(s)), InvoiceCurrentAccount_Union_View.Zone_ID_FIELD));
            panel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Staff_ID_FIELD], dfLabelWidth));
            // Staff filter is not kept in a field, since GetQueryDom does not read it directly.
            panel.Add(1, 2, index,index++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.Staff_ID_FIELD], "授权员工"), s => long.Parse(s)), InvoiceCurrentAccount_Union_View.Staff_ID_FIELD));
            panel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.BuyerClass_ID_FIELD], dfLabelWidth));
            // Kept in BuyerClassSelect so GetQueryDom can read its DisplayValue.
            BuyerClassSelect = panel.Add(1, 2, index, index++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.BuyerClass_ID_FIELD], "客户分类全部"), s => long.Parse(s)), InvoiceCurrentAccount_Union_View.BuyerClass_ID_FIELD));
            panel.Add(0, 1, index, index + 1, new SimpleLabel("往来客户", dfLabelWidth));
            // Filters by head office ID but is labelled as the counterparty customer.
            panel.Add(1, 2, index,index++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.HeadOffice_ID_FIELD], "授权往来客户全部"), s => long.Parse(s)), InvoiceCurrentAccount_Union_View.HeadOffice_ID_FIELD));
            panel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["HeadOffice_Tax_ID"], dfLabelWidth));
            // Addressed by the literal field name "HeadOffice_Tax_ID" in field info, link key and
            // label alike.
            panel.Add(1, 2, index,index++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_Tax_ID"], "税票信息"), s => long.Parse(s)), "HeadOffice_Tax_ID"));      
            panel.Add(0, 1, index, index + 1, new SimpleLabel("显示字段",dfLabelWidth), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            panel.Add(1, 2, index, index++ + 1, ShowFieldList);
            // Dept, zone and buyer class items become tree columns in GetQueryDom; every other
            // item becomes a plain column plus group-by.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[InvoiceCurrentAccount_Union_View.TaxName_FIELD].Prompt, InvoiceCurrentAccount_Union_View.TaxName_FIELD));
            panel.Add(0, 1, index, index + 1, new SimpleLabel("显示格式", dfLabelWidth), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            panel.Add(1, 2, index, index++ + 1, ShowTypeList);
            // Registers both checkbox lists under their captions in the base query control set.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            ListItem li = new ListItem("合并单元格");
            ListItem li2 = new ListItem("分页");
            // Paging starts checked and cell merging unchecked.
            li2.Selected = true;
            ShowTypeList.Items.Add(li);
            ShowTypeList.Items.Add(li2);
            
            #endregion
            
            // The base call runs after this page's rows are added to vPanel.
            base.AddQueryControls(vPanel);
        }

        protected override DQueryDom GetQueryDom()
        {
            // Hands the display values of the three tree filters to the query container under the
            // names Dept, BuyerClass and Zone.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            //日期起止范围字段
            //获取日期范围起始值
            object FromDate = mQueryContainer.GetInput("minDate");
            object EndDate = mQueryContainer.GetInput("maxDate");
            object AccountingUnit = mQueryContainer.GetInput("AccountingUnit_ID");

            // With no start date, a fixed early date is used, so every row counts as in period and
            // the opening balance has no rows to sum.
            if (FromDate == null)
            {
                FromDate = new DateTime(1900, 1, 1, 12, 0, 0);
            }
            if (EndDate == null)
            {
                // With no end date, a fixed late date is used as the inclusive upper bound for the
                // period and closing sums.
                EndDate = new DateTime(2079, 6, 6, 23, 0, 0);
            }

            // The base query carries the filter conditions gathered from the query container.
            DQueryDom dom = base.GetQueryDom();
            // The start date bounds the period columns, not the rows: the opening balance comes from the rows before it.
            if (mQueryContainer.GetInput("minDate") != null) dom.Where.Conditions.RemoveAt(0);
            // Adds organization checks on the department and staff organization fields.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID");            

            // Drops the base select list; the result then holds only the grouping columns and the
            // four sums added below.
            dom.Columns.Clear();
            int columnIndex = 0;
            foreach (ListItem li in ShowFieldList.Items)
            {
                if (li.Selected)
                {
                    // If no field is checked, the loop adds nothing and the query returns only the
                    // four sums.
                    switch (li.Value)
                    {
                        case "Dept_Name":
                            // Tree columns get a depth from GetDepth with the configured tree
                            // depth and the current selection; columnIndex goes by ref so
                            // Util.AddTreeColumn can move it.
                            Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref columnIndex);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref columnIndex);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref columnIndex);
                            break;
                        default:
                            // Selecting and grouping by the same field gives one summed row per
                            // distinct value, such as one row per head office code.
                            dom.Columns.Add(DQSelectColumn.Field(li.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));

                            break;
                    }
                    // Each checked field moves columnIndex on by one after its columns are added.
                    columnIndex++;
                }
            }


            //期初余额
            DQSelectColumn column;
            // Opening balance sums Balance over rows dated strictly before FromDate; other rows
            // give null and add nothing, e.g. balances of 100 and 50 before the start give 150.
            if (AccountingUnit == null)
            {
              column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQExpression.LessThan(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(FromDate)),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Balance_FIELD),
                           DQExpression.Value(null))), "期初余额");
            }
            else
            {
                // With an accounting unit chosen, a row must also belong to that unit to count.
                column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQCondition.And(DQExpression.LessThan(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(FromDate)), DQExpression.EQ(DQExpression.Field(InvoiceCurrentAccount_Union_View.AccountingUnit_ID_FIELD), DQExpression.Value(AccountingUnit))),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Balance_FIELD),
                           DQExpression.Value(null))), "期初余额");
            }
                        
            dom.Columns.Add(column);
            // Records the column position so the base page can treat it as a summed column.
            SumColumnsIndex.Add(dom.Columns.IndexOf(column));


            //本期合计
            //借方
            if (AccountingUnit == null)
            {
                // Debit sums rows with FromDate <= Date <= EndDate, both ends inclusive, so a row
                // dated exactly at FromDate is in the period and not in the opening balance.
                column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(FromDate)), DQExpression.LessThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(EndDate))),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Debit_FIELD),
                           DQExpression.Value(null))), "借方");
            }
            else
            {
                // Same period test plus the accounting unit match.
                column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(FromDate)),
                           DQExpression.LessThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(EndDate)),
                           DQExpression.EQ(DQExpression.Field(InvoiceCurrentAccount_Union_View.AccountingUnit_ID_FIELD), DQExpression.Value(AccountingUnit))),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Debit_FIELD),
                           DQExpression.Value(null))), "借方");
            }
            
            dom.Columns.Add(column);
            // Records the debit column position with the other sum columns.
            SumColumnsIndex.Add(dom.Columns.IndexOf(column));

            //贷方
            if (AccountingUnit == null)
            {                
                // Credit uses the same inclusive period test as debit.
                column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(FromDate)),
                           DQExpression.LessThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(EndDate))),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Credit_FIELD),
                           DQExpression.Value(null))), "贷方");
            }
            else
            {
                // Same period and accounting unit tests as the debit branch, over the Credit
                // field.
                column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQCondition.And(DQExpression.GreaterThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(FromDate)),
                           DQExpression.LessThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(EndDate)),
                           DQExpression.EQ(DQExpression.Field(InvoiceCurrentAccount_Union_View.AccountingUnit_ID_FIELD), DQExpression.Value(AccountingUnit))),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Credit_FIELD),
                           DQExpression.Value(null))), "贷方");
            }
            
            dom.Columns.Add(column);
            // Records the credit column position with the other sum columns.
            SumColumnsIndex.Add(dom.Columns.IndexOf(column));


            // The closing balance takes rows up to and including EndDate, as the period columns
            // do, so a row dated exactly at EndDate counts in the debit, credit and closing
            // balance.
            if (AccountingUnit == null)
            {                 
                //余额
                column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQExpression.LessThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(EndDate)),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Balance_FIELD),
                           DQExpression.Value(null))), "余额");
             }
             else
             {
               // Accounting unit variant of the closing balance; e.g. a balance of 100 before the
               // start plus 20 inside the period gives opening 100 and closing 120.
               column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(
                           DQCondition.And(DQExpression.LessThanOrEqual(DQExpression.Field(InvoiceCurrentAccount_Union_View.Date_FIELD), DQExpression.Value(EndDate)),
                           DQExpression.EQ(DQExpression.Field(InvoiceCurrentAccount_Union_View.AccountingUnit_ID_FIELD), DQExpression.Value(AccountingUnit))),
                           DQExpression.Field(InvoiceCurrentAccount_Union_View.Balance_FIELD),
                           DQExpression.Value(null))), "余额");
             }
                    
            dom.Columns.Add(column);
            // Records the closing balance column position, the last of the four sums.
            SumColumnsIndex.Add(dom.Columns.IndexOf(column));

            // Applies organization checks over the head office, accounting unit, staff and
            // department organization fields to the fully built query.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID", "Staff_Organization_ID", "Dept_Organization_ID");
            // Adds the bill-date authorization on the view's Date field.
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, InvoiceCurrentAccount_Union_View.Date_FIELD);

            mResultGrid.Columns.Clear();
            // Rebuilds the grid columns on each query so the grid follows the newly chosen column
            // set.
            CreateGridColumns(mResultGrid);

            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                // Merges equal adjacent grouping cells when "合并单元格" is checked.
                this.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                this.mResultGrid.EnableRowsGroup = false;
            }

            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                // Paging follows the "分页" box, which starts checked.
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }

            // The returned query carries the grouping columns, the four sums and every
            // authorization condition added above.
            return dom;
        }

    }
}
