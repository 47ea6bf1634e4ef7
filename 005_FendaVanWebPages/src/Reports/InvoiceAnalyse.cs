/*
 * Builds an invoice ledger report page. It lays out filter controls and a display-format checkbox
 * list, then turns the base query into a grouped summary. GetQueryDom narrows the query by
 * organization authorization and swaps its select columns for five grouped fields and three summed
 * money columns, recording where the sums sit in SumColumnsIndex. It then rebuilds the grid
 * columns and sets row merging and paging from the checkboxes. GetQueryDom reads ShowTypeList, so
 * AddQueryControls must have run on the same instance first.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;
using FendaVan.Sale;
using QUASALIA.Report.BO.Views;
using FendaVan.WebControls2;
using FendaVan.Sale.NamedValueTemplate;
using Forks.Utils;
using FendaVan.Sale.BO;
namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 发票台帐
    /// </summary>
    public class InvoiceAnalyse : FendaVan.Web.Pages.Reports.ReportPageAuthorized<QUASALIA.Report.BO.Views.InvoiceAnalyse_View>
    {
        /// <summary>
        /// 报表标题
        /// </summary>
        protected override string Caption
        {
            get
            {
                return "发票台帐";
            }
        }

        protected override string RoleName
        {
            get
            {
                // With the current Caption this returns "发票管理报表.发票台帐", so renaming the caption
                // also changes the role string.
                return "发票管理报表." + this.Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            // The flag is set before base.InitForm runs, so any setup in the base already sees
            // export turned on.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }
        /// <summary>
        /// 重载CreateGridColumns方法
        /// </summary>
        /// <param name="grid"></param>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // GetQueryDom clears the grid columns and calls this again after it replaces the query
            // columns.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        private CheckBoxList ShowTypeList;

        protected override void  AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel mTableLayout = new TableLayoutPanel(4, 9);
            vPanel.Add(mTableLayout);

            int mLableLength = 4;
            // Each label spans currRow to currRow + 1, and each control passes currRow += 1 as its
            // end argument. C# evaluates arguments left to right, so the control starts on the
            // same row and currRow then advances. For example, the first pair takes row 0 to 1 and
            // leaves currRow at 1.
            int currRow = 0;

            //发票号
            mTableLayout.Add(0, 1, currRow, currRow + 1, new DFLabel(mDFInfo.Fields["Invoice_NO"], mLableLength));
            mTableLayout.Add(1, 2, currRow, currRow += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Invoice_NO"]), "Invoice_NO"));

            //录票日期
            mTableLayout.Add(0, 1, currRow, currRow + 1, new DFLabel(mDFInfo.Fields["AccountDate"], mLableLength));
            // The entry-date range defaults to today and registers its bounds as MinDate and
            // MaxDate.
            mTableLayout.Add(1, 2, currRow, currRow += 1, QueryCreator
            .TimeRange(mDFInfo.Fields["AccountDate"], mQueryContainer, "MinDate", "MaxDate", DateTime.Now.Date));

            //往来客户
            mTableLayout.Add(0, 1, currRow, currRow + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], mLableLength));
            // Selected keys go through long.Parse, so a non-numeric value throws a
            // FormatException.
            mTableLayout.Add(1, 2, currRow, currRow += 1, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            //税票信息
            mTableLayout.Add(0, 1, currRow, currRow + 1, new DFLabel(mDFInfo.Fields["Tax_ID"], mLableLength));
            mTableLayout.Add(1, 2, currRow, currRow += 1, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Tax_ID"], "税票信息"), s => long.Parse(s)), "Tax_ID"));

            //会计单位
            mTableLayout.Add(0, 1, currRow, currRow + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], mLableLength));
            mTableLayout.Add(1, 2, currRow, currRow += 1, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));

            //核销状态
            mTableLayout.Add(0, 1, currRow, currRow + 1, new DFLabel(mDFInfo.Fields["State"], mLableLength));
            mTableLayout.Add(1, 2, currRow, currRow += 1, mQueryContainer.Add(QueryCreator.DFNameValueInputEnableMultiSelection<核销状态>(mDFInfo.Fields["State"]), "State"));

            //显示格式
            mTableLayout.Add(0, 1, currRow, currRow + 1, new SimpleLabel("显示格式", mLableLength)
                                            , new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

            // Kept in a field because GetQueryDom reads its checked state when building the query.
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;

           mTableLayout.Add(1, 2, currRow, currRow += 1, ShowTypeList);

            this.mQueryControls.Add("显示格式", ShowTypeList);

            // The defaults are no cell merging and paging on.
            ListItem lst1 = new ListItem("合并单元格");
            lst1.Selected = false;
            ListItem lst2 = new ListItem("分页");
            lst2.Selected = true;

            ShowTypeList.Items.Add(lst1);
            ShowTypeList.Items.Add(lst2);
        }

        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            DQueryDom dom = base.GetQueryDom();

            // Restricts rows by the organization IDs of both the accounting unit and the head
            // office.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "AccountingUnit_Organization_ID", "HeadOffice_Organization_ID" });

            // Drops whatever columns the base query selected, so only the grouped and summed
            // columns below remain.
            dom.Columns.Clear();
            // i tracks the index of the next select column. The five grouped fields take indices 0
            // to 4, so the sums land at 5, 6 and 7.
            int i = 0;
            //添加合计列之后，合计行有特殊处理
            #region 发票分组
            dom.Columns.Add(DQSelectColumn.Field("Invoice_NO"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Invoice_NO"));
            i++;

            //税票信息
            dom.Columns.Add(DQSelectColumn.Field("Tax_Name"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Tax_Name"));

            i++;

            //往来客户
            dom.Columns.Add(DQSelectColumn.Field("HeadOffice_Name"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("HeadOffice_Name"));
            i++;

            //发票日期
            dom.Columns.Add(DQSelectColumn.Field("Invoice_Date"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Invoice_Date"));
            i++;

            //录票日期
            dom.Columns.Add(DQSelectColumn.Field("AccountDate"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("AccountDate"));
            i++;

            // Each money column is summed per group, and its index is stored so the total row can
            // handle it.
            dom.Columns.Add(DQSelectColumn.Sum("InvoiceSumMoney"));
            this.SumColumnsIndex.Add(i);
            i++;

            dom.Columns.Add(DQSelectColumn.Sum("AlreadyCanceledMoney"));
            this.SumColumnsIndex.Add(i);
            i++;

            dom.Columns.Add(DQSelectColumn.Sum("LeftMoney"));
            this.SumColumnsIndex.Add(i);
            i++;
            #endregion

            //一定要在切换正确的Columns之后，再执行下面的代码
            mResultGrid.Columns.Clear();
            // Must come after the query columns are replaced, because the grid columns are rebuilt
            // to match them.
            CreateGridColumns(mResultGrid);

            // FindByText returns null when no item has that text. The lookup works only while this
            // text matches the item added in AddQueryControls; renaming either one makes this line
            // throw a NullReferenceException.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }

            // The same exact-text rule applies to the paging item.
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
    }
}
