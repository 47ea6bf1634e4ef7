/*
 * Defines a sales report page that lists order statistics from the union view, with an optional
 * Excel export. The user filters by bill date range, store and bill state. The query groups one
 * row per bill and goods, showing a computed distribution-target column and summed quantities.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;
using FendaVan.Web.Pages.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;
using QUASALIA.Report.BO.Views;

namespace FendaVan.Web.Pages.Reports
{
    public class OrderStatisticsAnalyse : ReportPage<OrderStatistics_UnionView>
    {
        protected override string Caption
        {
            get
            {
                return "订货统计表";
            }
        }

        protected override string RoleName
        {
            get
            {
                // The role name places the caption under the sales-report group, so renaming
                // Caption also changes this role name.
                return string.Format("销售报表.{0}", Caption);
            }
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel tblPanel = new TableLayoutPanel(2, 5);
            vPanel.Add(tblPanel);

            int row = 0;
            tblPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BillDateTime"], 4));
            // The date range defaults to start at today's date, with no upper bound. Because `row
            // += 1` is the last argument, the control spans from row to row+1 and then advances
            // the counter. For example, the first pair occupies row 0–1 and leaves row at 1.
            tblPanel.Add(1, 2, row, row += 1,
                QueryCreator.TimeRange(mDFInfo.Fields["BillDateTime"], mQueryContainer, "MinBillDateTime", "MaxBillDateTime", DateTime.Now.Date, null));

            //仓库
            tblPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Store_ID"], 4));
            tblPanel.Add(1, 2, row, row += 1,
                mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(mDFInfo.Fields["Store_ID"], "授权仓库全部"), "Store_ID"));

            //单据状态
            tblPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BillState"], 4));
            tblPanel.Add(1, 2, row, row += 1, mQueryContainer.Add<DFNamedValueInput<单据状态>>(QueryCreator.一般单据状态(mDFInfo.Fields["BillState"], true, false), "BillState"));
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override DQueryDom GetQueryDom()
        {
            DQueryDom dom = base.GetQueryDom();
            // The array order sets the column order. Every field that is not summed also becomes a
            // group-by key.
            var fields = new string[] { "BillDateTime", "BillType", "ID", "配货对象", "Goods_Code", "Goods_Name", "Goods_Type", "Goods_SecondaryUnit1", "SecondaryUnit1Num", "Goods_MainUnit", "MainUnitNum", };

            foreach (var propertyName in fields)
            {
                switch (propertyName)
                {
                    case "配货对象":
                        // For orders this uses the buyer name, and for transfer-out bills the
                        // receiving store name. Any other bill type yields null.
                        IDQExpression exp = DQExpression.LogicCase(
                              DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value("订单")),
                              DQExpression.Field("Buyer_Name"),
                              DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value("调拨出库单")),
                              DQExpression.Field("InStore_Name"),
                              DQExpression.NULL);

                        dom.Columns.Add(DQSelectColumn.Create(exp, propertyName));
                        // The continue skips adding a plain field and group-by key for the
                        // computed column.
                        continue;
                    case "SecondaryUnit1Num":
                    case "MainUnitNum":
                        // Quantities are summed within each group instead of being grouped on.
                        dom.Columns.Add(DQSelectColumn.Sum(DQSelectColumn.Field(propertyName)));
                        continue;
                }
                dom.Columns.Add(DQSelectColumn.Field(propertyName));
                dom.GroupBy.Expressions.Add(DQExpression.Field(propertyName));
            }
            // The case expression reads these two fields, so they must be grouped even though they
            // are not selected directly.
            dom.GroupBy.Expressions.Add(DQExpression.Field("Buyer_Name"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("InStore_Name"));

            return dom;

        }
    }
}
