/*
 * Builds a report page over InvoiceCurrentAccount_Union_View. Query controls set a date range, an
 * accounting unit, multi-select departments, zones, staff, buyer classes and customers, the fields
 * to show and two display options. GetQueryDom turns the chosen fields into select and group-by
 * columns and appends debit, credit and balance sums. It also computes an opening balance from
 * matching rows dated before the start date. That value is kept in ViewState through
 * InitialBalance. DataFilter, which both the result grid and Excel export use, adds it to each
 * row's balance and rebuilds the total row's balance.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FendaVan.WPFFrameworks;

using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

using Forks.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;

using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.Reports;

using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.BL;

namespace FendaVan.Web.Pages.Reports
{
    public class InvoiceCurrentAccountReport : ReportPageAuthorized<InvoiceCurrentAccount_Union_View>
	{
        DFChoiceBox DeptSelect,BuyerClassSelect,ZoneSelect;
        CheckBoxList ShowFieldList, ShowTypeList;
        protected override string Caption
        {
            get
            {
                return "发票往来明细帐";
            }
        }
        protected override string RoleName
        {
            get
            {
                return "发票管理报表." + this.Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            this.EnableExcelExport = true;
            // Excel export gets the same filter as the grid, so exported balances also include the
            // opening balance.
            this.FiltExportData = this.DataFilter;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Columns come from whatever GetQueryDom selected, so the grid needs no fixed column
            // list; GetQueryDom rebuilds it on each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel layout = new TableLayoutPanel(2, 11);
            vPanel.Add(layout);
            // Each label/control pair takes one row. The label call uses i and i + 1, and the
            // control call's ++i moves to the next row; with i = 0 both span rows 0 to 1, and then
            // i is 1.
            int i = 0;

            layout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Date"], 4));
            layout.Add(1, 2, i, ++i, QueryCreator.DateRange(mDFInfo.Fields["Date"], mQueryContainer, "minDate", "maxDate"));

            layout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4));
            layout.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), "AccountingUnit_ID"));

            layout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], 4));            
            // Arguments are evaluated left to right, so the third argument is the old i and the
            // fourth is i + 1. Each selected value string goes through long.Parse, which throws on
            // text that is not an integer.
            DeptSelect = layout.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));

            layout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], 4));
            ZoneSelect = layout.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));
            layout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], 4));
            layout.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));
            
            layout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], 4));
            BuyerClassSelect = layout.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"],"客户分类全部"),s=>long.Parse(s)),"BuyerClass_ID"));

            layout.Add(0, 1, i, i + 1, new SimpleLabel("往来客户", 4));
            layout.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));
            
            layout.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", 4), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            ShowFieldList = new System.Web.UI.WebControls.CheckBoxList() { RepeatColumns = 5, RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal };
            layout.Add(1, 2, i, ++i, ShowFieldList);
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Date"].Prompt,"Date"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillType"].Prompt, "BillType"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Invoice_NO"].Prompt, "Invoice_NO"));

            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TaxName"].Prompt, "TaxName"));

            layout.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", 4), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));

            ShowTypeList = new System.Web.UI.WebControls.CheckBoxList() { RepeatColumns =6, RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal };
            layout.Add(1, 2, i, ++i, ShowTypeList);
            // Both lists are registered under their captions alongside the other query controls.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            ShowTypeList.Items.Add(new ListItem("合并单元格") { Selected = false });            
            ShowTypeList.Items.Add(new ListItem("分页") { Selected = true });
        }

        protected override DQueryDom GetQueryDom()
        {
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            DQueryDom dom = base.GetQueryDom();
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID");

            // Only the ticked fields plus the three sums stay selected. Each ticked field is also
            // grouped on, so the sums come out per combination of shown values.
            dom.Columns.Clear();
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "Invoice_NO":                            
                            // The number is shown only where BillType equals "销售发票"; other rows
                            // get the case expression's default.
                            dom.Columns.Add(DQSelectColumn.Create(
                                DQExpression.LogicCase(
                                    DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value("销售发票")),
                                    DQExpression.Field(item.Value) 
                                ), "发票号"
                            ));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            // BillType is grouped as well, so the case expression has a single
                            // value within each group.
                            dom.GroupBy.Expressions.Add(DQExpression.Field("BillType"));
                            break;
                        case "Date":
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            // Ordering by Date happens only when Date is ticked; otherwise this
                            // loop adds no ordering.
                            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(item.Value));
                            break;
                        case "Dept_Name":
                            Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue));
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue));
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue));
                            break;
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                }
            }
            {
                var debitColumn = DQSelectColumn.Sum("Debit");
                dom.Columns.Add(debitColumn);
                // The position of each summed column is recorded in SumColumnsIndex right after it
                // is added, so the index matches the final column order.
                SumColumnsIndex.Add(dom.Columns.IndexOf(debitColumn));
                var creditColumn = DQSelectColumn.Sum("Credit");
                dom.Columns.Add(creditColumn);
                SumColumnsIndex.Add(dom.Columns.IndexOf(creditColumn));

                dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID", "Staff_Organization_ID", "Dept_Organization_ID");
                SaleAuthorizeUtil.AddBillDateAuthorising(dom, "Date");
                // This must run before the balance column is added, because its caption embeds the
                // value. It copies the conditions dom has at this point, so it includes the
                // authorising added above.
                InitialBalance = GetInitialBalance(dom);

                // The balance column is added last. DataFilter depends on that order: balance
                // last, credit just before it and debit two before it.
                var balanceColumn = DQSelectColumn.SumUp(DQExpression.Sum(DQExpression.Field("Balance")), "余额|期初:" + InitialBalance);
                dom.Columns.Add(balanceColumn);
                SumColumnsIndex.Add(dom.Columns.IndexOf(balanceColumn));
                // Grid columns are cleared and recreated on every query so they follow the newly
                // chosen fields.
                mResultGrid.Columns.Clear();
                CreateGridColumns(mResultGrid);                            
                mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
                mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;                
                return dom;
            }
        }

        private Money<金额> GetInitialBalance(DQueryDom dom)
        {
            // The start date comes from the "minDate" input that the date range control
            // registered.
            var minDate = mQueryContainer.GetInput("minDate");
            // Without a start date the cutoff is noon on 1900-01-01, so the opening balance counts
            // only rows dated before that moment.
            var realMinDate = minDate ?? new DateTime(1900, 1, 1, 12, 0, 0);
            var iDom = new DQueryDom(new JoinAlias(typeof(InvoiceCurrentAccount_Union_View)));
            foreach (var item in dom.Where.Conditions)
            {                
                iDom.Where.Conditions.Add(item);
            }            
            // Only the balance is summed here, so the query returns a single scalar.
            iDom.Columns.Add(DQSelectColumn.Sum("Balance"));
            iDom.Where.Conditions.Add(DQExpression.LessThan(DQExpression.Field("Date"), DQExpression.Value(realMinDate)));
            // When a start date was entered, the object that is first in dom's conditions is
            // removed from iDom. Removal works by reference, because iDom holds the same condition
            // objects.
            if (minDate != null)
            {
                foreach (var item in dom.Where.Conditions)
                {
                    if (dom.Where.Conditions.IndexOf(item) == 0)
                    {
                        iDom.Where.Conditions.Remove(item);
                        break;
                    }
                }
            }            
            // The result stays 0 when the scalar is null, for example when no row matches.
            var result = (Money<金额>)0;
            using (var session = Dmo.NewSession())
            {
                var temp = (Money<金额>?)session.ExecuteScalar(iDom);
                result = temp.HasValue ? temp.Value : result;
            }
            return result;
        }
        /// <summary>
        /// Kept in ViewState so that a value set in GetQueryDom is still available when DataFilter
        /// runs on later postbacks.
        /// </summary>
        private Money<金额> InitialBalance
        {
            get
            {
                var value = ViewState["InitialBalance"];
                if (value == null)
                {
                    // Before any query has run, the opening balance reads as 0.
                    return (Money<金额>)0;
                }
                else
                {
                    return (Money<金额>)value;
                }
            }
            set
            {
                ViewState["InitialBalance"] = value;
            }
        }

        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            mResultGrid.DataFilter = this.DataFilter;
        }
        private Action<DFDataTable> DataFilter
        {
            get
            {
                return (tbl) =>
                {
                    // Assumes the balance is the last column, as GetQueryDom adds it last.
                    var index = tbl.Columns.Count - 1;
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        var row = tbl.Rows[i];
                        // Each row's balance is shifted by the opening balance. With
                        // InitialBalance 100 and a row balance of 20, the row shows 120.
                        row[index] = (Money<金额>)(InitialBalance + (Money<金额>)row[index]);                        
                    }
                    // The total balance is rebuilt as opening balance plus total debit minus total
                    // credit, with a null total read as 0. With 100, debit 50 and credit 30 it
                    // becomes 120.
                    tbl.SumRow[index] = (Money<金额>)(InitialBalance + ((tbl.SumRow[index - 2] == null) ? (Money<金额>)0 : (Money<金额>)tbl.SumRow[index - 2]) - ((tbl.SumRow[index - 1] == null) ? (Money<金额>)0 : (Money<金额>)tbl.SumRow[index - 1]));
                };
            }
        }
    }
}
