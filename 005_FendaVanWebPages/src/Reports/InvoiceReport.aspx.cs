/*
 * Produces a sales-invoice analysis over Invoice_Detail_View. The user sets filters, picks the
 * fields to show from one checkbox list and the display options from another. GetQueryDom limits
 * rows to the user's authorised organisations, then builds the selected columns. Quantity and
 * money fields are summed and every other chosen field is grouped, so the report's level of detail
 * follows whichever fields are ticked. The display options also turn row merging and paging on or
 * off for the result grid, and one of them can change how the price column is built.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages;
using QUASALIA.Report.BO.Views;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    public class InvoiceReport : ReportPageAuthorized<Invoice_Detail_View>
    {
        /// <summary>
        /// Read back in GetQueryDom by item text, so those texts must stay identical in both
        /// methods.
        /// </summary>
        private CheckBoxList ShowTypeList; 
        /// <summary>
        /// Read in GetQueryDom by item value; each value is the view field it selects.
        /// </summary>
        private CheckBoxList ShowFieldList;//得到前台显示字段用

        protected override string Caption
        {
            get { return "销售发票分析"; }
        }

        protected override string RoleName
        {
            get
            {
                // Built from Caption, so changing the caption also changes this role name.
                return "发票管理报表." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            EnableExcelExport = true;
            base.InitForm(form);//生成Form
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel tblPnl = new TableLayoutPanel(4, 11);
            vPanel.Add(tblPnl);
            // Width shared by every label on the query panel.
            int LableWidth = 4;

            // 查询条件
            int i = 0;
            // Each filter occupies row i; the ++i inside the control's call moves to the next row.
            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["ID"], LableWidth));
            tblPnl.Add(1, 2, i, ++i, mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(mDFInfo.Fields["ID"]), "ID"));
            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Invoice_Date"], LableWidth));
            tblPnl.Add(1, 2, i, ++i, QueryCreator.TimeRange(mDFInfo.Fields["Invoice_Date"], mQueryContainer, "MinInvoiceDate", "MaxInvoiceDate", DateTime.Now.Date));

            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["InvoiceNO"], LableWidth));
            tblPnl.Add(1, 2, i, ++i, DFControlCreator.NumRange(mDFInfo.Fields["InvoiceNO"], mQueryContainer, "MinNO", "MaxNO", 100));

            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["InvoiceType_ID"], LableWidth));
            tblPnl.Add(1, 2, i, ++i, mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBox(mDFInfo.Fields["InvoiceType_ID"], "Sale_发票类型"), "InvoiceType_ID"));

            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], LableWidth));
            // The multi-select links turn each selected value into a long with long.Parse before
            // it reaches the query.
            tblPnl.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));

            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], LableWidth));
            tblPnl.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Tax_ID"], LableWidth));
            tblPnl.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Tax_ID"], "税票信息"), s => long.Parse(s)), "Tax_ID"));

            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BillState"], LableWidth));
            var BillState = tblPnl.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true, false), "BillState"));
            // Sets the bill-state box's starting value from SaleUtil.SetBillState.
            BillState.Value = SaleUtil.SetBillState(BillState);

            tblPnl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Labels"], LableWidth));
            tblPnl.Add(1, 2, i, ++i, mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(mDFInfo.Fields["Labels"]), "Labels"));

            tblPnl.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", LableWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 5;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tblPnl.Add(1, 2, i, ++i, ShowFieldList);
            // The order of these items is the order the chosen columns appear in the result.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Invoice_Date"].Prompt, "Invoice_Date"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ID"].Prompt, "ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InvoiceNO"].Prompt, "InvoiceNO"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InvoiceType_Name"].Prompt, "InvoiceType_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Tax_Name"].Prompt, "Tax_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TaxNo"].Prompt, "TaxNo"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TaxAddressTel"].Prompt, "TaxAddressTel"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TaxAccount"].Prompt, "TaxAccount"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Summary"].Prompt, "Summary"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OtherMoney"].Prompt, "OtherMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_TaxRate"].Prompt, "Goods_TaxRate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NotIncludingTaxMoney"].Prompt, "NotIncludingTaxMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));


            tblPnl.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", LableWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 5;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tblPnl.Add(1, 2, i, ++i, ShowTypeList);

            // Both lists are registered with the page's query controls under their caption names.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            ListItem b1 = new ListItem("合并单元格");
            b1.Selected = false;

            ListItem b2 = new ListItem("分页");
            b2.Selected = true;

            ListItem b3 = new ListItem("平均单价");
            b3.Selected = false;

            // Items are added as average price, merge cells, then paging; only paging starts
            // ticked.
            ShowTypeList.Items.Add(b3);
            ShowTypeList.Items.Add(b1);
            ShowTypeList.Items.Add(b2);
        }

        protected override DQueryDom GetQueryDom()
        {
            DQueryDom queryDom = base.GetQueryDom();
            // Adds authorisation on both the accounting-unit and head-office organisation fields,
            // so rows are limited by both.
            queryDom = AuthorizeUtil.AddOrganizationAuthorising(queryDom, new string[] { "AccountingUnit_Organization_ID", "HeadOffice_Organization_ID" });

            // Drops the base columns; only the fields ticked in ShowFieldList are selected, and
            // ticking none leaves the query with no columns.
            queryDom.Columns.Clear();
            // Counts the ticked fields, Price included; this count is the position recorded for
            // each summed column. With Invoice_Date, Goods_Name and Money ticked, Money is
            // recorded at index 2.
            int c = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "UnitNum":
                        case "Money":
                        case "NotIncludingTaxMoney":
                            // Quantity and money fields are summed rather than grouped, and their
                            // positions are kept in SumColumnsIndex.
                            queryDom.Columns.Add( DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(c);
                            break;
                        case "Price":
                            // SaleUtil builds the price column, passing the "平均单价" option along
                            // with Money and UnitNum.
                            SaleUtil.CreateAvgPriceColumn_WhenNeed(queryDom, ShowTypeList, "平均单价",
                                "Money", "UnitNum", "单价", item);
                            break;
                        default:
                            // Each other ticked field is both selected and grouped. Ticking only
                            // HeadOffice_Name and Money therefore gives one row per customer with
                            // that customer's total money.
                            queryDom.Columns.Add(DQSelectColumn.Field(item.Value));
                            queryDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    c++;
                }
            }

            // 重新生成表头
            mResultGrid.Columns.Clear();
            // The grid is rebuilt on every query because the column set depends on the ticked
            // fields.
            CreateGridColumns(mResultGrid);

            // FindByText must find the exact text added in AddQueryControls; if the text differs,
            // it returns null and reading Selected throws.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }

            // Paging follows the "分页" box, which starts ticked.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }

            return queryDom;
        }

    }
}
