/*
 * Builds a report page over UnEnterAccount_View rows, with filters for accounting unit, head
 * office, bill type, bill ID and buyer order, a list of fields to show, and options for merged
 * cells and paging. AddQueryControls builds the filter controls and both checkbox lists and stores
 * the lists in fields. GetQueryDom reads those fields, so it depends on AddQueryControls having
 * run first. It replaces the base query's columns with the checked fields, sums quantities and
 * money, averages price, groups by everything else, then adds authorization filters and resets the
 * result grid.
 */
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.Web.Pages.Utils;
using System.Web.UI.WebControls;


namespace FendaVan.Web.Pages.Reports
{
    class UnEnterAccount : ReportPageAuthorized<UnEnterAccount_View>
    {
        protected override string Caption
        {
            get { return "未入帐明细查询"; }
        }

        protected override string RoleName
        {
            // The role name is built from Caption, so changing the caption also changes the role a
            // user needs to open this report.
            get { return "销售报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Excel export is switched on before the base initialization runs, so the flag is
            // already set while the base builds the form.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only one auto column is added. GetQueryDom clears the grid and calls this again on
            // every query, so the columns shown follow whichever fields were selected.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel table = new TableLayoutPanel(2, 7);
            vPanel.Add(table);



            int lableWidth = 4;
            // rowCount moves down one row per filter. C# evaluates arguments left to right, so in
            // each value-cell call both row arguments get the current row and the post-increment
            // advances rowCount afterwards. For example, the first pair lands on row 0 and the
            // next on row 1.
            int rowCount = 0;
            table.Add(0, 1, rowCount, rowCount + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], lableWidth));
            
            // Each selected value of the multi-select choice box is converted with long.Parse, so
            // a non-numeric value would throw a FormatException. The link is registered under
            // AccountingUnit_ID.
            table.Add(1, 2, rowCount, rowCount++, mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"],"授权会计单位"), s=>long.Parse(s)),"AccountingUnit_ID"));


            table.Add(0, 1, rowCount, rowCount + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], lableWidth));
            table.Add(1, 2, rowCount, rowCount++, mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            table.Add(0, 1, rowCount, rowCount + 1, new DFLabel(mDFInfo.Fields["BillType"], lableWidth));
            // Bill type, bill ID and buyer order are plain text-box filters, each registered under
            // its field name.
            table.Add(1, 2, rowCount, rowCount++, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillType"]), "BillType"));

            table.Add(0, 1, rowCount, rowCount + 1, new DFLabel(mDFInfo.Fields["BillID"], lableWidth));
            table.Add(1, 2, rowCount, rowCount++, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"));

            table.Add(0, 1, rowCount, rowCount + 1, new DFLabel(mDFInfo.Fields["BuyerOrder_ID"], lableWidth));
            table.Add(1, 2, rowCount, rowCount++, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"));


            //显示栏
            table.Add(0, 1, rowCount, rowCount + 1, new SimpleLabel("显示字段", lableWidth),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 5;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, rowCount, rowCount++, ShowFieldList);
            // Each item's value must be a field name of the view, because GetQueryDom uses it
            // directly as a select and group-by column. The item's text is that field's prompt.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillType"].Prompt, "BillType"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillState"].Prompt, "BillState"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderTime"].Prompt, "OrderTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ArriveTime"].Prompt, "ArriveTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EntryTime"].Prompt, "EntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1"].Prompt, "SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));

            //显示样式
            table.Add(0, 1, rowCount, rowCount + 1, new SimpleLabel("显示格式", lableWidth),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, rowCount, rowCount++, ShowTypeList);
            //登记查询
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Merge cells starts unchecked and paging starts checked. GetQueryDom looks these
            // items up by their exact text, so renaming one here without changing the lookup makes
            // FindByText return null.
            ListItem mergeCellsItem = new ListItem("合并单元格");
            mergeCellsItem.Selected = false;
            ListItem pagingItem = new ListItem("分页");
            pagingItem.Selected = true;
            ShowTypeList.Items.Add(mergeCellsItem);
            ShowTypeList.Items.Add(pagingItem);
        }

        protected override DQueryDom GetQueryDom()
        {
            // Whatever else the base query set up is kept, but its select list is discarded and
            // rebuilt from the checked fields.
            DQueryDom dom = base.GetQueryDom();

            dom.Columns.Clear();
            // sumstartIndex is the current column's position in the rebuilt select list. It
            // advances for every selected field, not only for summed ones.
            int sumstartIndex = 0;

            for (int i=0;i<ShowFieldList.Items.Count;i++)
            {
                ListItem item=ShowFieldList.Items[i];
                if (item.Selected)
                {
                    
                    switch (item.Value)
                    {
                        case "SecondaryUnit1Num":
                        case "UnitNum":
                        case "Money":
                            // Quantity and money columns are summed, and their positions are
                            // recorded in SumColumnsIndex. For example, checking BillType,
                            // Goods_Name, UnitNum and Money gives columns 0 to 3, so positions 2
                            // and 3 are recorded.
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(sumstartIndex);
                            break;
                        case "Price":
                            // Price is averaged over each group, not summed.
                            dom.Columns.Add(DQSelectColumn.Avg(item.Value));
                            break;
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            // Every other selected field is both selected and grouped on, so the
                            // query returns one row per distinct combination of those values.
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    sumstartIndex++;
                }
            }

            // The authorization helpers receive the organization columns of buyer, head office and
            // accounting unit, and OrderTime as the bill date column.
            Utils.AuthorizeUtil.AddOrganizationAuthorising(dom,
                                                            "Buyer_Organization_ID",
                                                            "HeadOffice_Organization_ID",
                                                            "AccountingUnit_Organization_ID");
            Utils.SaleAuthorizeUtil.AddBillDateAuthorising(dom, "OrderTime");
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Row grouping and paging are set from the format checkboxes on every query, so
            // unchecking an option turns it off again for the next run.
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

        /// <summary>
        /// Both lists are created in AddQueryControls and read in GetQueryDom. They stay null until
        /// AddQueryControls has run.
        /// </summary>
        private CheckBoxList ShowTypeList;
        private CheckBoxList ShowFieldList;
    }
}
